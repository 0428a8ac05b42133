/*
 * Dialog for spending platinum tickets. Open receives a GetShopPlatinum.Response, which is cached
 * and used for every later calculation. The use count starts at 1 and changes through the max
 * button or a separate drumroll window, whose onClose reports the chosen count. On OK, the
 * projected remaining days are checked. Over 60 shows an error dialog and keeps this window open.
 * Otherwise a UseShopPlatinumTicket request is sent; success shows the new total and then reopens
 * the platinum shop, and any other status shows an error dialog, in both cases before this window
 * closes. cachedResponse and currentUseTicketNum are the shared state every handler reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService;
using UnityEngine;

namespace Zentenix
{
    public class ShopUsePlatinumWindow : AppUIWindow
    {
        AppUIButton selectButton;
        AppUIButton maxButton;
        AppUILabel title;
        AppUILabel caption;
        AppUILabel ticketUseNum;
        AppUILabel ticketCount;
        AppUILabel remainingDays;

        /// <summary>
        /// Number of tickets to use. Open resets it to 1, and the max button or the drumroll window
        /// changes it.
        /// </summary>
        int currentUseTicketNum;

        string platinumSampleTicketName;

        GetShopPlatinum.Response cachedResponse;
        ShopDrumrollPlatinumWindow appUIDrumrollPlatinumWindow;

        public ShopUsePlatinumWindow(AppUIControl parent, GameObject go)
            : base(parent, go, Type.None, true, true)
        {
            InitializeUI();
        }
        
        void InitializeUI()
        {
            // The item's name fills the GENERIC_COST wildcard in every text. If the spec is
            // missing, the name stays null.
            ItemSpec isp = ApplicationModel.Instance.GetItemSpec(60001);
            if (isp != null)
            {
                platinumSampleTicketName = isp.Name;
            }
            
            AppUIButton buttonOK = GetButton("Panel_Use_Platinum_Ticket_Trial/1/Button_OK");
            buttonOK.onClick += OnClickOK;

            AppUIButton buttonCancel = GetButton("Panel_Use_Platinum_Ticket_Trial/1/Button_Cancel");
            buttonCancel.onClick += OnClickCancel;

            selectButton = GetButton("Panel_Use_Platinum_Ticket_Trial/1/Text_Area/Button_Select");
            selectButton.onClick += OnClickSelect;

            maxButton = GetButton("Panel_Use_Platinum_Ticket_Trial/1/Text_Area/Button_Max");
            maxButton.onClick += OnClickMax;

            title = GetLabel("Panel_Use_Platinum_Ticket_Trial/1/Label_Title");
            caption = GetLabel("Panel_Use_Platinum_Ticket_Trial/1/Label_Caption");
            ticketUseNum = GetLabel("Panel_Use_Platinum_Ticket_Trial/1/Text_Area/Label_Count");
            ticketCount = GetLabel("Panel_Use_Platinum_Ticket_Trial/1/Label_Count");
            remainingDays = GetLabel("Panel_Use_Platinum_Ticket_Trial/1/Label_Day_Count");

            // The drumroll window is looked up by name from the scene root rather than under this
            // panel, and is built with no parent control.
            GameObject appUIDrumrollPlatinumGo = PanelRoot.transform.root.gameObject.FindChild("Panel_Set_Drumroll_Platinum_Ticket_Trial", true);
            appUIDrumrollPlatinumWindow = new ShopDrumrollPlatinumWindow(null, appUIDrumrollPlatinumGo);
            // The drumroll reports the chosen count through its close event; see OnCloseDrumroll.
            appUIDrumrollPlatinumWindow.onClose += OnCloseDrumroll;
        }

        void FinalizeUI()
        {
            if (appUIDrumrollPlatinumWindow != null)
            {
                // Disposes the drumroll window this class created, before the base class releases
                // this window.
                appUIDrumrollPlatinumWindow.Dispose();
                appUIDrumrollPlatinumWindow = null;
            }
        }

        public override void Dispose()
        {
            FinalizeUI();

            base.Dispose();
        }
        
        void OnClickOK(object sender, object args)
        {
            // Example: 30 remaining days plus 15 days per ticket times 3 tickets gives 75, which
            // is over 60, so the error dialog is shown. With 2 tickets the total is 60, which is
            // allowed.
            bool flag = (cachedResponse.remainingDays + cachedResponse.ticketDays * currentUseTicketNum) > 60;
            if (flag == true)
            {
                MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoUseTicketError());
            }
            else
            {
                MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoUseTicket());
            }
        }

        void OnClickCancel(object sender, object args)
        {
            Close();
        }

        void OnClickSelect(object sender, object args)
        {
            if (appUIDrumrollPlatinumWindow != null)
            {
                // Passes the cached response and the current count so the drumroll can start from
                // this selection.
                object[] paramArray = new object[] { cachedResponse, currentUseTicketNum };

                appUIDrumrollPlatinumWindow.Open(paramArray);
            }

        }

        void OnClickMax(object sender, object args)
        {
            // Clamped so the count is at least 1, even when ticketMaxCount is 0 or negative.
            currentUseTicketNum = Mathf.Max(1, cachedResponse.ticketMaxCount);
            UpdateWidgets(cachedResponse, currentUseTicketNum);
        }
        
        IEnumerator CoUseTicket()
        {
            UseShopPlatinumTicket service = new UseShopPlatinumTicket();
            service.request.ticketCount = currentUseTicketNum;
            // The handler is attached before the request is sent, so the response is always
            // handled by this closure.
            service.onReceiveResponse += (s) => 
            {
                UseShopPlatinumTicket.Response response = s.responseObject as UseShopPlatinumTicket.Response;
                if (response.status == 0)
                {
                    Dictionary<TextWildCard, string> param1 = new Dictionary<TextWildCard, string>() { { TextWildCard.GENERIC_COST, platinumSampleTicketName } };
                    string title1 = GetText(TextId.SHOP_PLATINUM_SAMPLE_USE_BUTTON, param1);
                    // Recomputes the same total that OnClickOK checked, for the success message.
                    int totalRemainingDays = cachedResponse.remainingDays + cachedResponse.ticketDays * currentUseTicketNum;
                    Dictionary<TextWildCard, string> param2 = new Dictionary<TextWildCard, string>() { { TextWildCard.GENERIC_COST, platinumSampleTicketName }, { TextWildCard.GENERIC_PRICE, totalRemainingDays.ToString() } };
                    string message1 = GetText(TextId.SHOP_PLATINUM_SAMPLE_RESULT_MSG, param2);
                    string buttonStr1 = GetText(TextId.COMM_OK);
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title1, message1, buttonStr1,
                    (results) => 
                    {
                        // Reopens the platinum shop before closing this window, once the user
                        // confirms the dialog.
                        ShopPanel.ReopenPlatinum();
                        Close();
                    }, false, false);
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status, (results) => 
                    {
                        Close();
                    }, false);
                }
            };
            yield return ProtocolManager.Request(service, -1f);
        }

        IEnumerator CoUseTicketError()
        {
            Dictionary<TextWildCard, string> param1 = new Dictionary<TextWildCard, string>() { { TextWildCard.GENERIC_COST, platinumSampleTicketName } };
            string title1 = GetText(TextId.SHOP_PLATINUM_SAMPLE_USE_BUTTON, param1);
            Dictionary<TextWildCard, string> param2 = new Dictionary<TextWildCard, string>() { { TextWildCard.GENERIC_COST, platinumSampleTicketName } };
            string message1 = GetText(TextId.SHOP_PLATINUM_SAMPLE_UNABLE_MSG, param2);
            string buttonStr1 = GetText(TextId.COMM_OK);
            // The dialog has no callback, so this window stays open and the count can still be
            // changed.
            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title1, message1, buttonStr1, null, false, false);

            yield break;
        }


        public override void Open(object args)
        {
            // Any argument that is not a GetShopPlatinum.Response leaves the window unopened.
            cachedResponse = args as GetShopPlatinum.Response;
            if(cachedResponse != null)
            {
                currentUseTicketNum = 1;
                UpdateWidgets(cachedResponse, currentUseTicketNum);

                Open();
            }
        }

        public void UpdateWidgets(GetShopPlatinum.Response response, int count)
        {
            Dictionary<TextWildCard, string> param1 = new Dictionary<TextWildCard, string>() { { TextWildCard.GENERIC_COST, platinumSampleTicketName } };
            title.Text = GetText(TextId.SHOP_PLATINUM_SAMPLE_USE_TITLE, param1);

            Dictionary<TextWildCard, string> param2 = new Dictionary<TextWildCard, string>() { { TextWildCard.GENERIC_COST, platinumSampleTicketName } };
            caption.Text = GetText(TextId.SHOP_PLATINUM_SAMPLE_USE_MSG, param2);

            Dictionary<TextWildCard, string> param3 = new Dictionary<TextWildCard, string>() { { TextWildCard.GENERIC_PLATINUM, count.ToString() } };
            ticketUseNum.Text = GetText(TextId.SHOP_PLATINUM_SAMPLE_MULTIPLE_COUNT, param3);

            int remainingDays1 = response.remainingDays;
            // Example: 10 remaining days, 2 tickets and 7 days per ticket show a change from 10 to
            // 24.
            int remainingDays2 = remainingDays1 + count * response.ticketDays;
            Dictionary<TextWildCard, string> param4 = new Dictionary<TextWildCard, string>() { { TextWildCard.GENERIC_INT, remainingDays1.ToString() }, { TextWildCard.GENERIC_PRICE, remainingDays2.ToString() } };
            remainingDays.Text = GetText(TextId.SHOP_PLATINUM_REST_DATE_CHANGE, param4);

            Dictionary<TextWildCard, string> param5 = new Dictionary<TextWildCard, string>() { { TextWildCard.GENERIC_COUNT, response.ticketCount.ToString() } };
            ticketCount.Text = GetText(TextId.SHOP_PLATINUM_SAMPLE_POSSESSING, param5);
            
            // With one ticket or fewer, both count controls are disabled and the count stays at
            // the 1 set by Open.
            maxButton.Enabled = response.ticketCount > 1;
            selectButton.Enabled = response.ticketCount > 1;
        }

        void OnCloseDrumroll(object sender, object args)
        {
            // args must be a boxed int, otherwise the unboxing cast throws.
            currentUseTicketNum = (int)args;
            UpdateWidgets(cachedResponse, currentUseTicketNum);
        }
    }
}
