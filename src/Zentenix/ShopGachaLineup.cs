/*
 * Opening the window with a GachaInfo requests that gacha's prize lineup from the server and fills
 * a text label with one line per entry that matches a locally held player or item spec. CoOpen
 * sends the request and waits. The response handler then either fills the widgets through
 * UpdateWidgets or shows a status error dialog. Only after that does the base open run.
 * UpdateWidgets relies on the scroll view controller created in Start, and the rate URL it stores
 * is what the odds button opens.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using GachaInfo = Zentenix.ProtocolService.Param.GachaInfo;

namespace Zentenix
{
    /// <summary>
    /// Gacha prize lineup; fetches the list from the server on open and shows an odds link when the
    /// server allows.
    /// </summary>
    public class ShopGachaLineup : UIElement
    {
        /// <summary>
        /// Marked Serializable so the two buttons can be assigned together as one nested field in
        /// the Unity inspector.
        /// </summary>
        [Serializable]
        public class ButtonGroup
        {
            public UIButton OddsView;
            public UIButton Close;
        }

        public ButtonGroup Buttons;
        public UILabel error;
        public UILabel explain;
        public UIScrollView scrollView;

        /// <summary>
        /// GetGachaLineupInfo.Response で取得したURL
        /// </summary>
        private string rateURL;
        private AppUIScrollViewController scrollViewController;

        private void Start()
        {
            // Both buttons share one handler, and OnClick tells them apart by comparing
            // UIButton.current.
            EventDelegate.Add(Buttons.OddsView.onClick, OnClick);
            EventDelegate.Add(Buttons.Close.onClick, OnClick);

            scrollViewController = new AppUIScrollViewController(this.scrollView.gameObject, this.scrollView.verticalScrollBar.gameObject, true);
        }

        public override void OnDestroy()
        {
            // The null check covers destruction before Start has created the controller, and
            // clearing the field keeps a repeated call from disposing it twice.
            if (scrollViewController != null) {
                scrollViewController.Dispose();
                scrollViewController = null;
            }
            base.OnDestroy();
        }

        private void Update()
        {
        }

        public void OnClick()
        {
            if (UIButton.current == Buttons.OddsView) {
                SeHandler.Instance.Play(SeHandler.Type.UIDecideSimple);

                // rateURL holds the value from the most recent lineup response handled by
                // UpdateWidgets.
                WebViewHelper.Open(this.rateURL, true);
            }
            else if (UIButton.current == Buttons.Close) {
                // Input is switched off before the close sound and Close run.
                Basic.AllowInput = false;

                SeHandler.Instance.Play(SeHandler.Type.UICancel);

                Close();
            }
        }

        protected override IEnumerator CoOpen(object o)
        {
            GachaInfo gachaInfo = o as GachaInfo;
            if (gachaInfo == null) {
                Debug.LogError("Invalid gachaInfo.");
                // Invalid input stops before the base open, so the window never appears.
                yield break;
            }

            GetGachaLineupInfo service = new GetGachaLineupInfo();
            service.request.gachaId = gachaInfo.gachaId;

            // A non-OK status only shows the dialog and leaves the labels as they were, and CoOpen
            // still goes on to the base open afterwards.
            service.onReceiveResponse += (s) => {
                var response = s.responseObject as GetGachaLineupInfo.Response;
                if (response.status == (int)ErrorCode.StatusCode.OK) {
                    UpdateWidgets(response);
                } else {
                    SystemDialogManager.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
                }
            };

            // The base open waits for the response so the list is filled before the window shows.
            yield return ProtocolManager.Request( service );

            yield return StartCoroutine( base.CoOpen( o ) );
        }

        private void UpdateWidgets(GetGachaLineupInfo.Response response)
        {
			// An empty lineup shows the error label in place of the list.
			if (response.lineUp.Count > 0) {
				error.gameObject.SetActive(false);
				explain.gameObject.SetActive(true);

				var sb = new StringBuilder();
				foreach (GachaLineUpInfo lineUp in response.lineUp) {
					// itemType is read as a PresentType, and any type other than CHARA or ITEM
					// adds no line.
					CommonDefine.PresentType type = (CommonDefine.PresentType)lineUp.itemType;
					if (type == CommonDefine.PresentType.CHARA) {
						// Entries whose player or item spec is not found locally are left out of
						// the list.
						PlayerSpec player = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(lineUp.itemId);
                        if (player != null) {
                            if (!string.IsNullOrEmpty(lineUp.itemText)) {
                                // For example, a player with cost 5 and item text "x" gives "[" +
                                // the cost label + "5] " + last name, first name and "x",
                                // separated by spaces.
                                sb.AppendFormat("[{0}{1}] {2} {3} {4}\n", GetText(TextId.COMM_COST), player.Cost, player.LastName, player.FirstName, lineUp.itemText);
                            } else {
                                sb.AppendFormat("[{0}{1}] {2} {3}\n", GetText(TextId.COMM_COST), player.Cost, player.LastName, player.FirstName);
                            }
                        }
                    } else if (type == CommonDefine.PresentType.ITEM) {
                        ItemSpec item = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(lineUp.itemId);
                        if (item != null) {
                            if (!string.IsNullOrEmpty(lineUp.itemText)) {
                                // Item lines carry only the name and the optional item text, with
                                // no bracketed cost prefix.
                                sb.AppendFormat("{0} {1}\n", item.Name, lineUp.itemText);
                            } else {
                                sb.AppendFormat("{0}\n", item.Name);
                            }
                        }
                    }
                }

                // The whole lineup goes into one label as a single string with a newline after
                // each entry.
                explain.text = sb.ToString();
            }
            else {
                error.gameObject.SetActive(true);
                explain.gameObject.SetActive(false);
            }

			// The scroll view is opened in both branches, after the labels have been switched and
			// filled.
			scrollViewController.Open(false);
                
            // The odds button appears only when displayRate is non-zero; rateURL is stored for the
            // button's web view.
            Buttons.OddsView.gameObject.SetActive(response.displayRate != 0);
            rateURL = response.rateURL;
        }
    }
}
