/*
 * Drives the battle-point recovery caption panel. It shows one of several caption objects that ask
 * the player to recover BP with recovery tickets or with stones, and turns the player's choice
 * into ExciteMatchCue messages. A caller first supplies state through SetItem (stones, current and
 * max BP) and SetTicketCount (ticket inventory and button wiring). It then opens a flow with
 * SetTicketCaption, SetTicketFreeCaption, SetStoneCaption or SetRecoverCaption. OpenUseTicket
 * picks the UseCaptionObject for a ticket kind, or falls back to the stone caption, and that
 * object tracks the use count and previews the resulting BP. The per-unit stone cost lives in the
 * static ExciteMatchSceneWorker.BpRecoverStone and is requested through ProtocolCommon whenever it
 * is not yet positive.
 */
namespace Zentenix
{
    using UnityEngine;
    using System.Collections.Generic;
    using System;
    using Zentenix.Define;
    using ProtocolService;
    using ProtocolService.Param;

    /// <summary>  
    /// OrderMatchBpCaption 画像
    /// </summary>  
    public class OrderMatchBpCaption : MonoBehaviourExtends
    {
        #region Define
        /// <summary>
        /// BP gained per stone unit on the stone path. For example, three units with 2 BP in hand
        /// preview 2 + 5 × 3 = 17 in SetUseStoneCount, while the stones spent are three times
        /// ExciteMatchSceneWorker.BpRecoverStone.
        /// </summary>
        private const int stoneRecovery = 5;
        #endregion
        #region SerializeProperty
        [SerializeField, Tooltip("ストーン空画像")]
        public CaptionObject StoneEmptyCaption;

        [SerializeField, Tooltip("全回復画像")]
        public CaptionObject RecoverCaption;

        [SerializeField, Tooltip("チケット使用画像")]
        public RecoverCaptionObject RecoverCaptionTicket;

        [SerializeField, Tooltip("チケット無料使用画像")]
        public RecoverCaptionObject RecoverCaptionFree;

        [SerializeField, Tooltip("ストーン回復画像")]
        public StoneRecoverCaptionObject RecoverStone;

        [SerializeField, Tooltip("使用チケット選択画像複数使用")]
        public UseCaptionObject UseTicketFull;

        [SerializeField, Tooltip("使用チケット選択画像１回使用")]
        public UseCaptionObject UseTicket1Select;

        [SerializeField, Tooltip("使用チケット選択画像５回使用")]
        public UseCaptionObject UseTicket5Select;

        [SerializeField, Tooltip("ストーン使用選択画像")]
        public UseCaptionObject UseStoneSelect;
        #endregion
        #region private Member
        /// <summary>
        /// Total of all three ticket kinds, computed in SetTicketCount. SetTicketCaption and
        /// SetTicketFreeCaption fall through to the stone path while it is zero, so SetTicketCount
        /// has to run before them.
        /// </summary>
        private int ticketCount;
        /// <summary>
        /// Stones held, set by SetItem and refreshed from pointInfo after a successful shop
        /// purchase. It is compared against ExciteMatchSceneWorker.BpRecoverStone to choose between
        /// the stone select and the empty-stone caption.
        /// </summary>
        private int stoneCount;
        private int maxBp;
        /// <summary>
        /// Current and maximum BP from SetItem, passed into the SetBp previews of the sub-captions.
        /// </summary>
        private int userBp;
        /// <summary>
        /// BP the pending action needs. OnClickRecoverDecide posts SelectUseBp with it only while
        /// it is positive, and the free flows reset it to zero.
        /// </summary>
        private int needBp;
        private int ticketCount1;
        private int ticketCount5;
        private int ticketCountF;
        /// <summary>
        /// Captions that have a CountLabel, switched among themselves by
        /// ChangeCaption(CaptionObject).
        /// </summary>
        private List<CaptionObject> Captions = new List<CaptionObject>();
        /// <summary>
        /// Root objects of the nine caption variants, switched exclusively by
        /// ChangeCaption(GameObject). Both lists are rebuilt in Start.
        /// </summary>
        private List<GameObject> CaptionObjcets = new List<GameObject>();
        /// <summary>
        /// Copy of the last non-null list given to SetTicketCount. OpenUseTicket looks up ticket
        /// kinds in it, and while it is null every request falls to the stone caption.
        /// </summary>
        private List<RecoverItemInfo> recoverTicketInfos = null;
        #endregion
        #region Serialize Class
        /// <summary>
        /// Plain caption with a count label, a message label and decide/cancel buttons, used for
        /// the empty-stone caption and the recovery-result caption.
        /// </summary>
        [Serializable]
        public class CaptionObject
        {
            public GameObject CapObject;
            public UILabel CountLabel;
            public UILabel RecoverCaptionLabel;
            public UIButton DecideButton;
            public UIButton CancelButton;
        }

        /// <summary>
        /// Ticket-kind chooser with one button for each of the 1, 5 and full kinds, used for both
        /// the normal ticket caption and the free caption.
        /// </summary>
        [Serializable]
        public class RecoverCaptionObject
        {
            public GameObject CapObject;
            public UILabel TitleLabel;
            public UILabel CurrentCountLabel;
            public UILabel NecessaryCountLabel;
            public UILabel RecoverCaptionLabel;
            public UIButton SelectButton1;
            public UIButton SelectButton5;
            public UIButton SelectButtonFull;
            public UIButton CancelButton;

            /// <summary>
            /// Shows current/max BP and the needed BP through TextManager wildcard texts, and
            /// writes nothing when either label is unassigned.
            /// </summary>
            public void SetBp(int userBp, int maxBp, int necessaryBp)
            {
                if (CurrentCountLabel == null || NecessaryCountLabel == null)
                {
                    return;
                }
                this.CurrentCountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_CURRENT,
                                                                        new Dictionary<TextWildCard, string>()
                                                                {{TextWildCard.Count, userBp.ToString()},{TextWildCard.RecoverCount, maxBp.ToString()}});
                this.NecessaryCountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_NEEDED,
                                                                        new Dictionary<TextWildCard, string>()
                                                                {{TextWildCard.Count, necessaryBp.ToString()}});
            }
            /// <summary>
            /// Replaces the click listeners of the three select buttons. Clearing first stops
            /// repeated calls from stacking handlers, and the wrappers invoke the given actions at
            /// click time.
            /// </summary>
            public void SetButtons(Action select1, Action select5, Action selectFull)
            {
                SelectButton1.onClick.Clear();
                SelectButton5.onClick.Clear();
                SelectButtonFull.onClick.Clear();
                EventDelegate.Add(SelectButton1.onClick, () => { select1(); });
                EventDelegate.Add(SelectButton5.onClick, () => { select5(); });
                EventDelegate.Add(SelectButtonFull.onClick, () => { selectFull(); });
            }
        }

        /// <summary>
        /// Confirmation caption for using several items. SetBp caches the BP and inventory, the
        /// player picks a use count with the Max button or a drum roll, and the resulting-BP
        /// preview is rewritten whenever the count changes. The decide handlers in OpenUseTicket
        /// read useCount at click time.
        /// </summary>
        [Serializable]
        public class UseCaptionObject
        {
            public GameObject CapObject;
            public UILabel TitleLabel;
            public UILabel ItemCountLabel;
            public UILabel BpResultLabel;
            public UILabel RecoverCaptionLabel;
            public UIButton DecideButton;
            public UIButton CancelButton;
            /// <summary>
            /// tempRecover, tempItemCount, tempUserBp and tempMaxBp are cached by SetBp so the
            /// count setters and drum rolls can recompute without arguments. SetBp must run before
            /// any of them.
            /// </summary>
            public int tempRecover;
            public int tempItemCount;
            public UIButton SelectButton;
            public UIButton MaxButton;
            public UILabel UseCountLabel;
            public UIDrumrollWindow DrumRoll;
            public UIButton DrumDecide;
            public UIButton DrumCancel;
            /// <summary>
            /// Upper bound of the use count offered by Max and the drum rolls, further limited by
            /// the items held.
            /// </summary>
            private const int maxUseCount = 10;
            public int useCount = 1;
            public int needCount = 1;
            private int tempUserBp;
            private int tempMaxBp;

            /// <summary>
            /// recoverBp is the ticket kind's recoverPoint, or zero for the stone path. itemCount
            /// is the number of tickets of that kind or the stones held. itemId names the item
            /// whose spec supplies the Item wildcard.
            /// </summary>
            public void SetBp(int userBp, int maxBp, int recoverBp, int itemCount, int itemId = 0)
            {
                // The caches are filled before SetUseCount or SetUseStoneCount is called below,
                // because both clamp and compute from them.
                tempRecover = recoverBp;
                tempItemCount = itemCount;
                tempUserBp = userBp;
                tempMaxBp = maxBp;
                string labelCaption = TextId.EXCITE_BP_RESTORE_CONFIRM_MSG_WC;
                // Listeners are cleared on both buttons before one branch adds its own, so a
                // caption reused between ticket and stone use does not keep the other branch's
                // handler.
                if (SelectButton)
                {
                    SelectButton.onClick.Clear();
                }
                if (MaxButton)
                {
                    MaxButton.onClick.Clear();
                }
                // A recoverBp of zero selects the stone path. The count starts at one unit, the
                // preview uses stoneRecovery, and the message key switches to the stone text,
                // which is also written to a UILocalizeCustom when the label has one.
                if (recoverBp == 0)
                {
                    SetUseStoneCount(1);
                    recoverBp = stoneRecovery;
                    labelCaption = TextId.EXCITE_BP_RESTORE_BALL_MSG_WC;
                    UILocalizeCustom txt = RecoverCaptionLabel.GetComponent<UILocalizeCustom>();
                    if (txt)
                    {
                        txt.key = labelCaption;
                    }
                    // PointNum is set as a TextManager wildcard instead of being passed in a
                    // dictionary, because the message for labelCaption is fetched later without
                    // one.
                    MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.PointNum, ExciteMatchSceneWorker.BpRecoverStone.ToString());
                    if (SelectButton != null)
                    {
                        EventDelegate.Add(SelectButton.onClick, () => { SetStoneDrumroll(); });
                    }
                    if (MaxButton != null)
                    {
                        EventDelegate.Add(MaxButton.onClick, () => { SetUseStoneCount(OrderMatchBpCaption.UseCaptionObject.maxUseCount); });
                    }
                }
                else
                {
                    // The ticket path starts at one use, and SetUseCount clamps that to the
                    // tickets held.
                    SetUseCount(1);
                    if (SelectButton != null)
                    {
                        EventDelegate.Add(SelectButton.onClick, () => { SetDrumroll(); });
                    }
                    if (MaxButton != null)
                    {
                        EventDelegate.Add(MaxButton.onClick, () => { SetUseCount(OrderMatchBpCaption.UseCaptionObject.maxUseCount); });
                    }
                }
                string rest = recoverBp.ToString();
                // A full-recovery kind previews as recovering maxBp and shows the full-recovery
                // text in place of a number.
                if (recoverBp == (int)MonoBehaviourSingletonModel.EnumExciteBpTable.Full)
                {
                    recoverBp = maxBp;
                    rest = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_RECOVER_FULL);
                }
                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.RecoverPoint, rest);
                // When GetItemSpec returns null, the Item wildcard is not set here, so the text
                // uses whatever value TextManager already holds for it.
                ItemSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(itemId);
                if (spec != null)
                {
                    MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.Item, spec.Name);
                }
                // GetText is called without a dictionary and relies on the RecoverPoint, PointNum
                // and Item wildcards set above.
                RecoverCaptionLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(labelCaption);
                // This preview covers a single use and overwrites the BpResultLabel text written
                // earlier in this method by SetUseCount or SetUseStoneCount. For example, userBp 3
                // with a 5-point recoverBp shows 8, with no cap at maxBp.
                int result = userBp + recoverBp;
                ItemCountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_TICKET_NUM_WC,
                                                                            new Dictionary<TextWildCard, string>()
                                                                    {{TextWildCard.Num, itemCount.ToString()}});
                BpResultLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_RECOVER_RESULT_WC,
                                                                            new Dictionary<TextWildCard, string>()
                                                                    {{TextWildCard.Count, userBp.ToString()}, { TextWildCard.RecoverCount, maxBp.ToString()}, { TextWildCard.RecoverPoint, result.ToString()}, { TextWildCard.AfterRecoverCount, maxBp.ToString()}});
            }

            /// <summary>
            /// Clamps count down to the tickets held and redraws the count label and the preview.
            /// There is no lower clamp, and nothing happens while UseCountLabel is unassigned,
            /// which leaves useCount unchanged.
            /// </summary>
            public void SetUseCount(int count)
            {
                if (UseCountLabel == null)
                {
                    return;
                }
                if (count > tempItemCount)
                {
                    count = tempItemCount;
                }
                useCount = count;
                UseCountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_RESTORE_MULTIPLE_COUNT,
                                                                           new Dictionary<TextWildCard, string>()
                                                                    {{TextWildCard.Num, useCount.ToString()}});
                // Example: tempUserBp 2, tempRecover 5 and count 3 preview 2 + 5 × 3 = 17. A
                // full-recovery kind adds tempMaxBp per use.
                int recoverPerUse = (tempRecover == (int)MonoBehaviourSingletonModel.EnumExciteBpTable.Full) ? tempMaxBp : tempRecover;
                int result = tempUserBp + (recoverPerUse * useCount);
                BpResultLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_RECOVER_RESULT_WC,
                                                                            new Dictionary<TextWildCard, string>()
                                                                    {{TextWildCard.Count, tempUserBp.ToString()}, { TextWildCard.RecoverCount, tempMaxBp.ToString()}, { TextWildCard.RecoverPoint, result.ToString()}, { TextWildCard.AfterRecoverCount, tempMaxBp.ToString()}});
            }

            /// <summary>
            /// Builds entries 1 to min(maxUseCount, tempItemCount) with 0-based ids and preselects
            /// the current useCount, then rebinds the drum decide button. For example, 4 tickets
            /// give entries 1..4, and a useCount of 2 preselects index 1.
            /// </summary>
            private void SetDrumroll()
            {
                if (DrumRoll == null)
                {
                    return;
                }

                int max = (maxUseCount <= tempItemCount) ? maxUseCount : tempItemCount;
                List<DrumrollElementInfo> elementInfos = new List<DrumrollElementInfo>();
                // With tempItemCount zero or less, the list stays empty.
                for (int i = 1; i <= max; i++)
                {
                    DrumrollElementInfo info = new DrumrollElementInfo(0, string.Empty);
                    info.id = i - 1;
                    info.label = i.ToString();
                    elementInfos.Add(info);
                }

                DrumRoll.SetDrumrollList(elementInfos, useCount - 1); // drumrollのselect番号は0オリジン

                DrumDecide.onClick.Clear();
                EventDelegate.Add(DrumDecide.onClick, DecideDrumroll);
            }

            /// <summary>
            /// Converts the 0-based id of the chosen entry back to a count. When nothing is
            /// selected, the count stays unchanged.
            /// </summary>
            private void DecideDrumroll()
            {
                UIDrumrollElement selectedElement = DrumRoll.GetSelectedElement();
                if (selectedElement == null)
                {
                    return;
                }

                SetUseCount((int)selectedElement.id + 1);
            }

            /// <summary>
            /// count is in stone units, and a total beyond the stones held is floored to whole
            /// units. For example, BpRecoverStone 3, 10 stones and count 10 become 3 units, shown
            /// as 9 stones, with a preview of tempUserBp + 15.
            /// </summary>
            public void SetUseStoneCount(int count)
            {
                if (UseCountLabel == null)
                {
                    return;
                }

                if (count*ExciteMatchSceneWorker.BpRecoverStone > tempItemCount)
                {
                    count = tempItemCount / ExciteMatchSceneWorker.BpRecoverStone;
                }
                
                useCount = count;
                // The count label shows stones spent, not units, while useCount keeps units for
                // the UseStone cue.
                int resultStone = count * ExciteMatchSceneWorker.BpRecoverStone;
                UseCountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_RESTORE_MULTIPLE_COUNT,
                                                                           new Dictionary<TextWildCard, string>()
                                                                    {{TextWildCard.Num, resultStone.ToString()}});
                int result = tempUserBp + (stoneRecovery * count);
                BpResultLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_RECOVER_RESULT_WC,
                                                                            new Dictionary<TextWildCard, string>()
                                                                    {{TextWildCard.Count, tempUserBp.ToString()}, { TextWildCard.RecoverCount, tempMaxBp.ToString()}, { TextWildCard.RecoverPoint, result.ToString()}, { TextWildCard.AfterRecoverCount, tempMaxBp.ToString()}});
            }

            /// <summary>
            /// Stone version of the drum roll: up to maxUseCount units, fewer when stones run
            /// short, each labelled in stones. For example, BpRecoverStone 3 with 14 stones gives
            /// four entries: 3, 6, 9 and 12.
            /// </summary>
            private void SetStoneDrumroll()
            {
                if (DrumRoll == null)
                {
                    return;
                }

                int max = (maxUseCount* ExciteMatchSceneWorker.BpRecoverStone <= tempItemCount) ? maxUseCount : tempItemCount / ExciteMatchSceneWorker.BpRecoverStone;
                List<DrumrollElementInfo> elementInfos = new List<DrumrollElementInfo>();
                for (int i = 1; i <= max; i++)
                {
                    DrumrollElementInfo info = new DrumrollElementInfo(0, string.Empty);
                    info.id = i - 1;
                    info.label = (i * ExciteMatchSceneWorker.BpRecoverStone).ToString();
                    elementInfos.Add(info);
                }

                DrumRoll.SetDrumrollList(elementInfos, useCount - 1); // drumrollのselect番号は0オリジン

                DrumDecide.onClick.Clear();
                EventDelegate.Add(DrumDecide.onClick, DecideStoneDrumroll);
            }

            /// <summary>
            /// Maps the chosen 0-based id back to a number of stone units.
            /// </summary>
            private void DecideStoneDrumroll()
            {
                UIDrumrollElement selectedElement = DrumRoll.GetSelectedElement();
                if (selectedElement == null)
                {
                    return;
                }

                SetUseStoneCount((int)selectedElement.id + 1);
            }
        }

        /// <summary>
        /// Prompt shown when no tickets are counted, offering stone recovery. Its SetBp mirrors
        /// RecoverCaptionObject.SetBp.
        /// </summary>
        [Serializable]
        public class StoneRecoverCaptionObject
        {
            public GameObject CapObject;
            public UILabel TitleLabel;
            public UILabel CurrentCountLabel;
            public UILabel NecessaryCountLabel;
            public UILabel RecoverCaptionLabel;
            public UIButton DecideButton;
            public UIButton CancelButton;

            public void SetBp(int userBp, int maxBp, int necessaryBp)
            {
                if (CurrentCountLabel == null || NecessaryCountLabel == null)
                {
                    return;
                }
                this.CurrentCountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_CURRENT,
                                                                        new Dictionary<TextWildCard, string>()
                                                                {{TextWildCard.Count, userBp.ToString()},{TextWildCard.RecoverCount, maxBp.ToString()}});
                this.NecessaryCountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_NEEDED,
                                                                        new Dictionary<TextWildCard, string>()
                                                                {{TextWildCard.Count, necessaryBp.ToString()}});
            }
            /// <summary>
            /// Rebinds DecideButton to the given action, clearing earlier listeners first.
            /// </summary>
            public void SetButtons(Action decide)
            {
                DecideButton.onClick.Clear();
                EventDelegate.Add(DecideButton.onClick, () => { decide(); });
            }
        }
        #endregion
        #region SerializeMethod
        /// <summary>
        /// Registers the captions that the two ChangeCaption overloads switch between. Until this
        /// runs, both overloads return early because Captions is empty.
        /// </summary>
        void Start()
        {
            this.Captions = new List<CaptionObject>();
            this.Captions.Add(this.StoneEmptyCaption);
            this.Captions.Add(this.RecoverCaption);

            this.CaptionObjcets = new List<GameObject>();
            // A caption root missing from this list would not be hidden when another caption is
            // shown.
            this.CaptionObjcets.Add(this.RecoverCaptionTicket.CapObject);
            this.CaptionObjcets.Add(this.RecoverCaptionFree.CapObject);
            this.CaptionObjcets.Add(this.UseTicketFull.CapObject);
            this.CaptionObjcets.Add(this.RecoverCaption.CapObject);
            this.CaptionObjcets.Add(this.RecoverStone.CapObject);
            this.CaptionObjcets.Add(this.StoneEmptyCaption.CapObject);
            this.CaptionObjcets.Add(this.UseTicket1Select.CapObject);
            this.CaptionObjcets.Add(this.UseTicket5Select.CapObject);
            this.CaptionObjcets.Add(this.UseStoneSelect.CapObject);
        }
        void Update()
        {

        }
        #endregion
        #region PublicMethod
        /// <summary>
        /// Stores stones and BP, then refreshes the stone prompt and stone select. When the cached
        /// stone cost is not yet positive, it requests the cost first and refreshes in the
        /// callback, so the previews then update asynchronously.
        /// </summary>
        public void SetItem(int stone, int user, int max)
        {
            this.stoneCount = stone;
            this.userBp = user;
            this.maxBp = max;
            if (ExciteMatchSceneWorker.BpRecoverStone > 0)
            {
                UpdateUserBp();
            }
            else
            {
                ProtocolCommon.RequestGetUseSCCount(CommonDefine.ConsumptionSce.ExciteRecovery, res =>
                {
                    ExciteMatchSceneWorker.BpRecoverStone = res.useSC;
                    UpdateUserBp();
                });
            }
        }

        /// <summary>
        /// necessaryBP is stored for OnClickRecoverDecide. With no tickets counted, the stone
        /// prompt is shown in place of the ticket chooser.
        /// </summary>
        public void SetTicketCaption(int necessaryBP = 1)
        {
            this.needBp = necessaryBP;
            if (ticketCount <= 0)
            {
                SetTicketEmptyCaption(necessaryBP);
            }
            else
            {
                Appear();
                RecoverCaptionTicket.SetBp(userBp, maxBp, necessaryBP);

                ChangeCaption(RecoverCaptionTicket.CapObject);
            }
        }

        /// <summary>
        /// Shows the stone-recovery prompt with current, max and needed BP.
        /// </summary>
        public void SetTicketEmptyCaption(int necessaryBp)
        {
            Appear();
            RecoverStone.SetBp(userBp, maxBp, necessaryBp);
            ChangeCaption(RecoverStone.CapObject);
        }

        /// <summary>
        /// Enough stones for one unit opens the stone select through OpenUseTicket(Empty). Fewer
        /// stones lead to the empty-stone caption with its buy button.
        /// </summary>
        public void SetStoneCaption()
        {
            if (stoneCount < ExciteMatchSceneWorker.BpRecoverStone)
            {
                SetStoneEmptyCaption();
            }
            else
            {
                OpenUseTicket((int)MonoBehaviourSingletonModel.EnumExciteBpTable.Empty);
            }
        }

        /// <summary>
        /// Fills the message with the per-unit stone cost and the count with the stones held, then
        /// switches both the CaptionObject group and the root group to this caption.
        /// </summary>
        public void SetStoneEmptyCaption()
        {
            Appear();
            StoneEmptyCaption.RecoverCaptionLabel.text = GetText(TextId.EXCITE_BP_RESTORE_BALL_MSG,
                                                                        new Dictionary<TextWildCard, string>()
                                                                {{TextWildCard.PointNum, ExciteMatchSceneWorker.BpRecoverStone.ToString()}});
            StoneEmptyCaption.CountLabel.text = GetText(TextId.TICKET_BALL_NUM,
                                                                        new Dictionary<TextWildCard, string>()
                                                                {{TextWildCard.BallNum, stoneCount.ToString()}});
            ChangeCaption(StoneEmptyCaption);
            ChangeCaption(StoneEmptyCaption.CapObject);
        }

        /// <summary>
        /// Shows count/maxCount and arms OnClickRecoverDecide on the decide button. The handler
        /// removes itself when clicked, so it fires once per arming.
        /// </summary>
        public void SetRecoverCaption(int count, int maxCount)
        {
            Appear();
            RecoverCaption.CountLabel.text = GetText(TextId.TICKET_BP_RECOVER_RESULT,
                                                                        new Dictionary<TextWildCard, string>()
                                                                {{TextWildCard.Count, count.ToString()},{TextWildCard.RecoverCount, maxCount.ToString()}});
            ChangeCaption(RecoverCaption);
            ChangeCaption(RecoverCaption.CapObject);
            EventDelegate.Add(RecoverCaption.DecideButton.onClick, OnClickRecoverDecide);
        }
        
        /// <summary>
        /// Removing the listener first keeps it from firing again on a later click.
        /// </summary>
        private void OnClickRecoverDecide()
        {
            EventDelegate.Remove(RecoverCaption.DecideButton.onClick, OnClickRecoverDecide);
            if (needBp > 0)
            {
                this.PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectUseBp).With(needBp));
            }
        }

        /// <summary>
        /// Activates the caption whose root matches current and deactivates the other entries in
        /// Captions.
        /// </summary>
        private void ChangeCaption(CaptionObject current)
        {
            if (Captions.IsNullOrEmpty())
            {
                return;
            }
            foreach (CaptionObject caption in Captions)
            {
                NGUITools.SetActive(caption.CapObject, caption.CapObject == current.CapObject);
            }
        }

        /// <summary>
        /// Activates the root equal to current and deactivates the other registered roots. It
        /// returns early while Captions is empty, as it is before Start.
        /// </summary>
        private void ChangeCaption(GameObject current)
        {
            if (Captions.IsNullOrEmpty())
            {
                return;
            }
            foreach (GameObject caption in CaptionObjcets)
            {
                NGUITools.SetActive(caption, caption == current);
            }
        }

        /// <summary>
        /// Restarts, from their beginning, the UITweeners on this object in the Appear tween group.
        /// Passing forward false selects the Disappear group instead, which is still played
        /// forward.
        /// </summary>
        private void Appear(bool forward = true)
        {
            UITweener[] UITweeners = GetComponents<UITweener>();
            foreach (var tweener in UITweeners)
            {
                int BACK_FAST_TWEEN_GROUP = forward ? (int)TweenFader.HideShow.Appear : (int)TweenFader.HideShow.Disappear;

                if (tweener.tweenGroup != BACK_FAST_TWEEN_GROUP)
                {
                    continue;
                }

                tweener.ResetToBeginning();
                tweener.PlayForward();
            }
        }

        /// <summary>
        /// Free flow: needBp is zeroed so no SelectUseBp cue follows. With no tickets, the stone
        /// flow opens, requesting the stone cost first when it is not cached.
        /// </summary>
        public void SetTicketFreeCaption()
        {
            needBp = 0;
            if (ticketCount == 0)
            {
                if (ExciteMatchSceneWorker.BpRecoverStone > 0)
                {
                    SetUseStoneFree();
                }
                else
                {
                    ProtocolCommon.RequestGetUseSCCount(CommonDefine.ConsumptionSce.ExciteRecovery, res =>
                    {
                        ExciteMatchSceneWorker.BpRecoverStone = res.useSC;
                        SetUseStoneFree();
                    });
                }
            }
            else
            {
                Appear();
                ChangeCaption(RecoverCaptionFree.CapObject);
            }
        }

        /// <summary>
        /// Zeroes needBp, then shows either the empty-stone caption or the stone select, using the
        /// same stone check as SetStoneCaption.
        /// </summary>
        public void SetUseStoneFree()
        {
            needBp = 0;
            if (stoneCount < ExciteMatchSceneWorker.BpRecoverStone)
            {
                SetStoneEmptyCaption();
            }
            else
            {
                Appear();
                OpenUseTicket((int)MonoBehaviourSingletonModel.EnumExciteBpTable.Empty);
                ChangeCaption(UseStoneSelect.CapObject);
            }
        }

        /// <summary>
        /// Wires the cancel, decide and buy handlers of the ticket, free, stone and empty-stone
        /// captions. When infoList is given, it then records ticket counts and enables the matching
        /// buttons. It returns at once when the ticket caption root is unassigned.
        /// </summary>
        public void SetTicketCount(List<RecoverItemInfo> infoList)
        {
            if (RecoverCaptionTicket.CapObject == null)
            {
                return;
            }
            RecoverCaptionTicket.CancelButton.onClick.Clear();
            EventDelegate.Add(RecoverCaptionTicket.CancelButton.onClick, () =>
            {
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play((int)SoundManager.SeList.CANCEL);
                }
                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CancelBpSelect));
            });

            // Free caption buttons pass the ticket kinds directly. OpenUseTicket falls back to the
            // stone caption when no ticket of that kind is recorded.
            RecoverCaptionFree.SetButtons(() =>
            {
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play((int)SoundManager.SeList.DECISION);
                }
                OpenUseTicket((int)MonoBehaviourSingletonModel.EnumExciteBpTable.One);
            }, () =>
            {
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play((int)SoundManager.SeList.DECISION);
                }
                OpenUseTicket((int)MonoBehaviourSingletonModel.EnumExciteBpTable.Five);
            }, () =>
            {
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play((int)SoundManager.SeList.DECISION);
                }
                OpenUseTicket((int)MonoBehaviourSingletonModel.EnumExciteBpTable.Full);
            });

            RecoverStone.DecideButton.onClick.Clear();
            EventDelegate.Add(RecoverStone.DecideButton.onClick, () =>
            {
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play((int)SoundManager.SeList.DECISION);
                }
                // When the stone cost is not cached, it is requested before SetStoneCaption,
                // because SetStoneCaption compares the stones held against it.
                if (ExciteMatchSceneWorker.BpRecoverStone > 0)
                {
                    SetStoneCaption();
                }
                else
                {
                    ProtocolCommon.RequestGetUseSCCount(CommonDefine.ConsumptionSce.ExciteRecovery, res =>
                    {
                        ExciteMatchSceneWorker.BpRecoverStone = res.useSC;
                        SetStoneCaption();
                    });
                }
            });

            RecoverStone.CancelButton.onClick.Clear();
            EventDelegate.Add(RecoverStone.CancelButton.onClick, () =>
            {
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play((int)SoundManager.SeList.CANCEL);
                }
                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CancelBpSelect));
            });

            StoneEmptyCaption.DecideButton.onClick.Clear();
            EventDelegate.Add(StoneEmptyCaption.DecideButton.onClick, () =>
            {
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play((int)SoundManager.SeList.DECISION);
                }
                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.BuyStone));
                
                // After a successful purchase, the point info is reloaded and stoneCount refreshed
                // before SetStoneCaption checks again. An unsuccessful result posts nothing
                // further.
                MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((bool resultOk) =>
                {
                    if (resultOk)
                    {
                        // 購入後のデータを更新
                        ExciteMatchSceneWorker.GetPointInfo(r =>
                        {
                            PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ReturnBuyStone));
                            stoneCount = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
                            SetStoneCaption();
                        });
                    }
                });
            });
            StoneEmptyCaption.CancelButton.onClick.Clear();
            EventDelegate.Add(StoneEmptyCaption.CancelButton.onClick, () =>
            {
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play((int)SoundManager.SeList.CANCEL);
                }
                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CancelBpSelect));
            });

            // With a null list, the handlers above stay wired, but the counts, recoverTicketInfos
            // and button states keep their previous values.
            if (infoList == null)
            {
                return;
            }

            recoverTicketInfos = new List<RecoverItemInfo>(infoList);

            // Find returns the first entry for each recoverPoint, so further entries of the same
            // kind are ignored.
            RecoverItemInfo info1 = infoList.Find(x => x.recoverPoint == (int)MonoBehaviourSingletonModel.EnumExciteBpTable.One);
            RecoverItemInfo info5 = infoList.Find(x => x.recoverPoint == (int)MonoBehaviourSingletonModel.EnumExciteBpTable.Five);
            RecoverItemInfo infoFull = infoList.Find(x => x.recoverPoint == (int)MonoBehaviourSingletonModel.EnumExciteBpTable.Full);
            int count1 = (info1 != null) ? info1.itemInfo.itemNum : 0;
            int count5 = (info5 != null) ? info5.itemInfo.itemNum : 0;
            int countFull = (infoFull != null) ? infoFull.itemInfo.itemNum : 0;

            // These handlers capture info1, info5 and infoFull from this call. A later call
            // replaces them, because SetButtons clears the old listeners first.
            RecoverCaptionTicket.SetButtons(() =>
            { // BP１回復
                if (info1 != null)
                {
                    OpenUseTicket(info1.recoverPoint);
                }
            }, () =>
            { // BP５回復
                if (info5 != null)
                {
                    OpenUseTicket(info5.recoverPoint);
                }
            }, () =>
            { // BP全回復
                if (infoFull != null)
                {
                    OpenUseTicket(infoFull.recoverPoint);
                }
            });
            ticketCount1 = count1;
            ticketCount5 = count5;
            ticketCountF = countFull;
            // Example: 2 one-point, 0 five-point and 1 full ticket give a ticketCount of 3,
            // disable both five-point buttons and show both full buttons.
            ticketCount = count1 + count5 + ticketCountF;

            bool can1 = count1 > 0;
            bool can5 = count5 > 0;
            bool canF = countFull > 0;
            // A missing one- or five-point kind disables its buttons, while a missing full kind
            // hides its buttons entirely.
            RecoverCaptionTicket.SelectButton1.isEnabled = can1;
            RecoverCaptionFree.SelectButton1.isEnabled = can1;
            RecoverCaptionTicket.SelectButton5.isEnabled = can5;
            RecoverCaptionFree.SelectButton5.isEnabled = can5;
            NGUITools.SetActive(RecoverCaptionTicket.SelectButtonFull.gameObject, canF);
            NGUITools.SetActive(RecoverCaptionFree.SelectButtonFull.gameObject, canF);
        }

        /// <summary>
        /// Reaches the panel through the ExciteMatchSceneWorker's scene hierarchy and forwards to
        /// OpenUseTicket. A missing worker or panel makes the call do nothing.
        /// </summary>
        public static void OpenUseTicketStatic(int num)
        {
            ExciteMatchSceneWorker worker = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (worker == null)
            {
                return;
            }

            OrderMatchBpCaption orderMatchBpCaption = worker.OrderMatchScene.OrderPanel.GamePanel.BpCaptionPanel;
            if (orderMatchBpCaption == null)
            {
                return;
            }

            orderMatchBpCaption.OpenUseTicket(num);
        }

        /// <summary>
        /// num is a recoverPoint value. Empty, or a kind with no recorded ticket, opens the stone
        /// select with stoneCount; otherwise the select for that ticket kind opens with its item
        /// count.
        /// </summary>
        public void OpenUseTicket(int num)
        {
            UseCaptionObject cap = null;
            RecoverItemInfo info = (recoverTicketInfos != null) ? recoverTicketInfos.Find(x => x.recoverPoint == num) : null;
            int count = 0;
            // On the stone path, the message and handlers are set and the caption is shown here,
            // before the count check below. A zero stone count therefore still shows the caption
            // but skips SetBp.
            if (num == (int)MonoBehaviourSingletonModel.EnumExciteBpTable.Empty || info == null)
            {
                count = stoneCount;
                cap = UseStoneSelect;
                cap.RecoverCaptionLabel.text = GetText(TextId.EXCITE_BP_RESTORE_BALL_MSG,
                                                                           new Dictionary<TextWildCard, string>()
                                                                    {{TextWildCard.PointNum, ExciteMatchSceneWorker.BpRecoverStone.ToString()}});
                cap.DecideButton.onClick.Clear();
                cap.CancelButton.onClick.Clear();
                EventDelegate.Add(cap.DecideButton.onClick, () =>
                {
                    if (SeHandler.Instance != null)
                    {
                        SeHandler.Instance.Play((int)SoundManager.SeList.DECISION);
                    }
                    // useCount is read at click time, so it reflects the latest Max or drum roll
                    // choice, in stone units.
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.UseStone).With(cap.useCount)); //ストーン経由で回復
                });
                EventDelegate.Add(cap.CancelButton.onClick, () =>
                {
                    if (SeHandler.Instance != null)
                    {
                        SeHandler.Instance.Play((int)SoundManager.SeList.CANCEL);
                    }
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CancelBpSelect));
                });
                Appear();
                ChangeCaption(cap.CapObject);
            }
            else
            {
                count = info.itemInfo.itemNum;
                if (num == (int)MonoBehaviourSingletonModel.EnumExciteBpTable.One)
                {
                    cap = UseTicket1Select;
                }
                else if (num == (int)MonoBehaviourSingletonModel.EnumExciteBpTable.Five)
                {
                    cap = UseTicket5Select;
                }
                else if (num == (int)MonoBehaviourSingletonModel.EnumExciteBpTable.Full)
                {
                    cap = UseTicketFull;
                }
                else
                {
                    // A recorded kind other than One, Five or Full uses the stone select object,
                    // but with the ticket handlers.
                    cap = UseStoneSelect;
                }

                cap.DecideButton.onClick.Clear();
                cap.CancelButton.onClick.Clear();
                EventDelegate.Add(cap.DecideButton.onClick, () =>
                {
                    if (SeHandler.Instance != null)
                    {
                        SeHandler.Instance.Play((int)SoundManager.SeList.DECISION);
                    }
                    // The cue carries the item id and the chosen use count, in that order.
                    List<int> vals = new List<int>() { info.itemInfo.itemId, cap.useCount };
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.UseBpTicket).With(vals)); //選択ボタン経由で回復
                });
                EventDelegate.Add(cap.CancelButton.onClick, () =>
                {
                    if (SeHandler.Instance != null)
                    {
                        SeHandler.Instance.Play((int)SoundManager.SeList.CANCEL);
                    }
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CancelBpSelect));
                });
            }
            // A zero count returns before SetBp, so the use count and preview are not refreshed.
            if (cap == null || count == 0)
            {
                return;
            }
            Appear();
            ChangeCaption(cap.CapObject);
            // SetBp receives num as recoverBp, so it takes the stone branch only when num is zero.
            if (info != null)
            {
                cap.SetBp(userBp, maxBp, num, count, info.itemInfo.itemId);
            }
            else
            {
                cap.SetBp(userBp, maxBp, num, count);
            }
        }

        /// <summary>
        /// Needs both caption roots. It refreshes the stone prompt with the BP needed from
        /// GetSelectBp, and prepares the stone select with a zero recoverBp so that SetBp runs its
        /// stone branch.
        /// </summary>
        private void UpdateUserBp()
        {
            if ((RecoverStone.CapObject == null) || (this.UseStoneSelect.CapObject == null))
            {
                return;
            }
            
            int recoverBp = ExciteMatchSceneWorker.GetSelectBp();

            RecoverStone.SetBp(userBp, maxBp, recoverBp);
            UseStoneSelect.SetBp(userBp, maxBp, 0, stoneCount);
        }

        #endregion
    }
}
