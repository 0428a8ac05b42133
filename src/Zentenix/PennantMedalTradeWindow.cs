/*
 * Confirmation popup for exchanging one prize. OnOpen stores the prize and a snapshot of the
 * player's medal and SP soul holdings from the prize info response, opens the window and then lays
 * out the UI. UpdateUI picks an icon or a mini card, writes the cost and holding texts, resets the
 * quantity to 1 and computes the selectable maximum. The select button offers a drum roll of
 * quantities, and SetExchangeItemNum rewrites the cost and count labels for the chosen quantity.
 * OK sends the exchange request; on success the popup closes with the response as its argument,
 * otherwise a status error dialog is shown. InitializeUI must run before OnOpen so that the child
 * objects are found.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using MedalPrize = Zentenix.ProtocolService.Param.MedalPrize;

namespace Zentenix
{
    public class PennantMedalTradeWindow : AppUIWindow
    {
        /// <summary>
        /// Hard cap on one exchange's quantity, applied after the limits from holdings and from the
        /// prize's exchangeable count.
        /// </summary>
        private const int EXCHANGE_ITEM_MAX = 10;

        // UI
        private UISprite itemIcon;
        private AppUILabel itemName;
        private AppUILabel medalNumber;
        private AppUILabel confirmLabel1;
        private AppUILabel confirmLabel2;
        private AppUILabel title;
        private AppUIButton enterButton;
        private AppUIButton cancelButton;

        private GameObject miniCardObject;

        private GameObject medalImage;
        private GameObject spSoulImage;

        private GameObject medalPossesionImage;
        private GameObject spSoulPossesionImage;

        private AppUILabel countLabel;
        private AppUILabel possesionLabel;
        private AppUIButton selectButton;

        private MedalPrize medalPrize;

        /// <summary>
        /// Holdings snapshot taken from the prize info response in OnOpen; it is not updated while
        /// the popup stays open.
        /// </summary>
        private int medalNum;
        private int spSoulNum;

        /// <summary>
        /// The chosen quantity, counted from 1, which is what the request sends. The maximum is
        /// derived in UpdateUI.
        /// </summary>
        private int exchangeItemNum;
        private int exchangeItemMaxNum;

        /// <summary>
        /// Read by the scene manager when the popup closes, to scale the granted and spent amounts.
        /// </summary>
        public int ExchangeItemNum { get { return exchangeItemNum; } }

        public PennantMedalTradeWindow(AppUIControl parent, GameObject go, Type type = Type.None) :
            base(parent, go, Type.None, true, true)
        {
        }

        /// <summary>
        /// Plays the open sound before base opening; Close likewise plays the cancel sound before
        /// base closing.
        /// </summary>
        public override void Open()
        {
            SeHandler.Play(SystemSeID.DialogOpen);

            base.Open();
        }

        public override void Close()
        {
            SeHandler.Play(SystemSeID.Cancel);

            base.Close();
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void InitializeUI(GameObject prefab)
        {
            // The icon sprite and the mini card share the Item child as their slot, and UpdateUI
            // shows one and hides the other.
            GameObject obj = UnityExtention.FindChild(gameObject, "Item", true);
            if (obj != null)
            {
                itemIcon = obj.GetComponent<UISprite>();
                if (prefab != null)
                {
                    miniCardObject = NGUITools.AddChild(obj, prefab);
                }
            }

            medalImage = UnityExtention.FindChild(gameObject, "Icon_Medal", true);
            spSoulImage = UnityExtention.FindChild(gameObject, "Icon_SPSoul", true);

            // Holding icons are separate objects from the cost icons above, but both pairs are
            // toggled by the same cost type.
            medalPossesionImage = UnityExtention.FindChild(gameObject, "Icon_Medal1", true);
            spSoulPossesionImage = UnityExtention.FindChild(gameObject, "Icon_SPSoul2", true);

            itemName = GetLabel("Panel_PennantMedal_Confirmation/Label_Item_Name");
            medalNumber = GetLabel("Panel_PennantMedal_Confirmation/Label_Medal");
            confirmLabel1 = GetLabel("Panel_PennantMedal_Confirmation/Label_Confirm_1");
            confirmLabel2 = GetLabel("Panel_PennantMedal_Confirmation/Label_Confirm_2");
            title = GetLabel("Panel_PennantMedal_Confirmation/Header/Label_Title");
            countLabel = GetLabel("Panel_PennantMedal_Confirmation/Set_Num_Select/Label_Count");
            possesionLabel = GetLabel("Panel_PennantMedal_Confirmation/Label_Medal_Num");

            // Each button handler is attached only if the button exists.
            enterButton = GetButton("Panel_PennantMedal_Confirmation/Button_OK");
            if (enterButton != null)
            {
                enterButton.onClick += OnClickEnterButton;
            }

            cancelButton = GetButton("Panel_PennantMedal_Confirmation/Button_Cancel");
            if (cancelButton != null)
            {
                cancelButton.onClick += OnClickCancelButton;
            }

            selectButton = GetButton("Panel_PennantMedal_Confirmation/Set_Num_Select/Button_Num_Select");
            if (selectButton != null)
            {
                selectButton.onClick += OnClickSelectButton;
            }
        }

        private void OnClickEnterButton(System.Object sender, System.Object args)
        {
            // Sends the stored prize's type and id; the quantity comes from exchangeItemNum inside
            // OnExchange.
            OnExchange(medalPrize.prizeType, medalPrize.prizeId);
        }

        private void OnClickCancelButton(System.Object sender, System.Object args)
        {
            Close();
        }

        private void OnClickSelectButton(System.Object sender, System.Object args)
        {
            // Builds the labels "1" up to the maximum, so drum roll index i stands for quantity
            // i+1; for example a maximum of 3 gives "1", "2", "3". The current quantity minus one
            // is the starting index.
            List<string> selectItems = new List<string>();
            for (int i = 1; i <= exchangeItemMaxNum; i++)
            {
                selectItems.Add(i.ToString());
            }

            SystemDrumrollDialogManager.ShowDialog(selectItems, exchangeItemNum - 1, new Color32(194, 56, 13, 255), delegate(int selectedItem)
            {
                // A negative index leaves the quantity unchanged; for example index 2 sets the
                // quantity to 3 and refreshes the labels.
                if (selectedItem >= 0)
                {
                    exchangeItemNum = selectedItem + 1;
                    SetExchangeItemNum(exchangeItemNum);
                }
            });
        }

        public void OnOpen(GetPennantMedalPrizeInfo.Response response, MedalPrize prize)
        {
            medalPrize = prize;

            // Holdings are stored before UpdateUI, which uses them for affordability and for the
            // maximum.
            medalNum = response.medalNum;
            spSoulNum = response.spSoulNum;
            // The window opens before UpdateUI runs, and UpdateUI also activates the game object
            // itself.
            Open();

            UpdateUI();
        }

        private void UpdateUI()
        {
            gameObject.SetActive(true);

            if (medalPrize != null)
            {
                if (itemIcon != null)
                {
                    CommonDefine.PresentType presentType = (CommonDefine.PresentType) medalPrize.prizeType;
                    // Currency and item prizes show the sprite, player and card prizes show the
                    // mini card, and any other type hides both.
                    switch (presentType)
                    {
                        case CommonDefine.PresentType.YP:
                        case CommonDefine.PresentType.Item:
                        case CommonDefine.PresentType.Soul:
                        case CommonDefine.PresentType.SPSoul:
                        case CommonDefine.PresentType.SpecialItem:
                            {
                                itemIcon.enabled = true;
                                miniCardObject.SetActive(false);
                                PennantMedalSceneManager.SetItemIconSprite(itemIcon, medalPrize);
                                break;
                            }
                        case CommonDefine.PresentType.MyPlayer:
                        case CommonDefine.PresentType.Card:
                            {
                                itemIcon.enabled = false;
                                miniCardObject.SetActive(true);
                                PennantMedalSceneManager.SetMiniCard(miniCardObject, medalPrize);
                                break;
                            }
                        default:
                            {
                                itemIcon.enabled = false;
                                miniCardObject.SetActive(false);
                                break;
                            }
                    }
                }
                if (itemName != null)
                {
                    // The prize name may contain an item count wildcard, which is replaced with
                    // prizeNum.
                    Dictionary<TextWildCard, string> wildCards = new Dictionary<TextWildCard, string>
                    {
                        {TextWildCard.ItemNum, medalPrize.prizeNum.ToString()}
                    };
                    itemName.Text = MonoBehaviourSingleton<TextManager>.Instance.ToPreformattedText(medalPrize.name, wildCards);
                }

                // Cost type 0 is paid in medals, compared against medalNum; type 2 is paid in SP
                // soul, compared against spSoulNum. Other types leave these labels as they were.
                if (medalPrize.requiredMedalType == 0)
                {
                    if (medalNumber != null)
                    {
                        medalNumber.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_NEED_MEDAL, new Dictionary<TextWildCard, string>
                        {
                            {TextWildCard.PennantMedalNum, medalPrize.requiredMedalNum.ToString() },
                        },false);
                    }

                    if (possesionLabel != null)
                    {
                        possesionLabel.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_NUM, new Dictionary<TextWildCard, string>
                        {
                            {TextWildCard.PennantMedalPossessionNum, medalNum.ToString()},
                        }, false);
                    }
                }
                else if (medalPrize.requiredMedalType == 2)
                {
                    if (medalNumber != null)
                    {
                        medalNumber.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.MAIN_EXCHANGES_NEED_SP_SOUL, new Dictionary<TextWildCard, string>
                        {
                            {TextWildCard.PennantMedalNum, medalPrize.requiredMedalNum.ToString()},
                        }, false);
                    }

                    if (possesionLabel != null)
                    {
                        possesionLabel.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.MAIN_EXCHANGES_SP_SOUL_POSSESION_COUNT, new Dictionary<TextWildCard, string>
                        {
                            {TextWildCard.PossessionKnTAmount, spSoulNum.ToString()},
                        }, false);
                    }
                }

                // For a cost type other than 0 or 2, all four currency icons are hidden.
                medalImage.SetActive(medalPrize.requiredMedalType == 0);
                spSoulImage.SetActive(medalPrize.requiredMedalType == 2);

                medalPossesionImage.SetActive(medalPrize.requiredMedalType == 0);
                spSoulPossesionImage.SetActive(medalPrize.requiredMedalType == 2);

                // The quantity resets to 1 on every open. SetExchangeItemNum does not read the
                // maximum, so calling it before the maximum is computed is fine.
                exchangeItemNum = 1;
                SetExchangeItemNum(exchangeItemNum);

                if (medalPrize.requiredMedalType == 0)
                {
                    title.Text = GetText(TextId.PENNANT_MEDAL_EXCHANGE_TITLE);
                    // OK is enabled when at least one unit is affordable.
                    enterButton.Enabled = medalPrize.requiredMedalNum <= medalNum;
                    // Example: medalNum 250, requiredMedalNum 40, exchangeableNum 20 gives min(6,
                    // 20) = 6, then min(6, 10) = 6, and the select button is enabled. With
                    // medalNum 30 the maximum is 0, and both OK and select are disabled.
                    exchangeItemMaxNum = Mathf.Min(medalNum / medalPrize.requiredMedalNum, medalPrize.exchangeableNum);
                    exchangeItemMaxNum = Mathf.Min(exchangeItemMaxNum, EXCHANGE_ITEM_MAX);
                    selectButton.Enabled = exchangeItemMaxNum > 1;
                }
                else if (medalPrize.requiredMedalType == 2)
                {
                    title.Text = GetText(TextId.MAIN_EXCHANGES_SP_SOUL_EXCHANGE_TITLE);
                    enterButton.Enabled = medalPrize.requiredMedalNum <= spSoulNum;
                    exchangeItemMaxNum = Mathf.Min(spSoulNum / medalPrize.requiredMedalNum, medalPrize.exchangeableNum);
                    exchangeItemMaxNum = Mathf.Min(exchangeItemMaxNum, EXCHANGE_ITEM_MAX);
                    selectButton.Enabled = exchangeItemMaxNum > 1;
                }
            }
        }

        /// <summary>
        /// Affordability is checked for a single unit, and totalCost scales with the quantity.
        /// Because drum roll quantities never exceed holdings divided by cost, the chosen total
        /// stays within holdings; for example, quantity 3 at cost 40 shows 120. The count label is
        /// updated regardless of cost type.
        /// </summary>
        private void SetExchangeItemNum(int count)
        {
            if (medalPrize.requiredMedalType == 0)
            {
                if (medalPrize.requiredMedalNum <= medalNum)
                {
                    if (confirmLabel2 != null)
                    {
                        confirmLabel2.SetColor(Color.white);

                        int totalCost = count*medalPrize.requiredMedalNum;
                        Dictionary<TextWildCard, string> wildCards = new Dictionary<TextWildCard, string>
                        {
                            {TextWildCard.PennantMedalNum, totalCost.ToString()}
                        };
                        confirmLabel2.Text = GetText(TextId.PENNANT_MEDAL_EXCHANGE_TEXT, wildCards);
                    }
                }
                else
                {
                    if (confirmLabel2 != null)
                    {
                        confirmLabel2.SetColor(Color.red);
                        confirmLabel2.Text = GetText(TextId.PENNANT_MEDAL_EXCHANGE_TEXT_LACK);
                    }
                }
            }
            else if (medalPrize.requiredMedalType == 2)
            {
                if (medalPrize.requiredMedalNum <= spSoulNum)
                {
                    if (confirmLabel2 != null)
                    {
                        confirmLabel2.SetColor(Color.white);
                        int totalCost = count*medalPrize.requiredMedalNum;
                        Dictionary<TextWildCard, string> wildCards = new Dictionary<TextWildCard, string>
                        {
                            {TextWildCard.PennantMedalNum, totalCost.ToString()}
                        };
                        confirmLabel2.Text = GetText(TextId.MAIN_EXCHANGES_SP_SOUL_EXCHANGE_TEXT, wildCards);
                    }
                }
                else
                {
                    if (confirmLabel2 != null)
                    {
                        confirmLabel2.SetColor(Color.red);
                        confirmLabel2.Text = GetText(TextId.MAIN_EXCHANGES_SP_SOUL_EXCHANGE_LACK);
                    }
                }
            }

            if (countLabel != null)
            {
                countLabel.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_EXCHANGE_COUNT, new Dictionary<TextWildCard, string>
                {
                    {TextWildCard.Num, count.ToString()},
                }, false);
            }
        }

        //=== API関係 =================================================

        // アイテム交換リクエスト
        private void OnExchange(int prizeType, int prizeId)
        {
            // The prize identifiers and the current quantity go into the request before it is
            // sent.
            ExchangePennantMedalPrize request = new ExchangePennantMedalPrize();
            request.request.prizeType = prizeType;
            request.request.prizeId = prizeId;
            request.request.exchangeNum = exchangeItemNum;
            request.onReceiveResponse += OnReceiveExchangeResponse;

            ProtocolManager.Request(request);
        }

        private void OnReceiveExchangeResponse(ProtocolServiceBase res)
        {
            // A status of 0 closes the popup with the response, which the scene manager's close
            // handler turns into the result dialog and point updates.
            ExchangePennantMedalPrize.Response response = res.responseObject as ExchangePennantMedalPrize.Response;

            if (response.status == 0)   // 正常終了
            {
                // 交換が成功したときはリザルトにcallbackを送る
                Close(response);
            }
            else
            {
                // After the error dialog is dismissed, base.Close closes the popup directly,
                // bypassing this class's Close override and its cancel sound.
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status, delegate (SystemDialogManager.Button button)
                {
                    base.Close();
                }, false);
            }
        }
    }
} // namespace Zentenix
