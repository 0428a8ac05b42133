/*
 * Drives a popup that appears when hometown MP is too low, offering MP recovery tickets or
 * Tsukutama. A HomeTownUICue opens it with a MpRecoverTicketResponse and a facility object, and it
 * starts on either the ticket window or the Tsukutama window. Button handlers then move among the
 * nested windows keyed by PATTERN through ChangeActive. Each decision is posted as a HomeTownCue
 * request with input guarded, and the reply comes back through FinishedExecuteMpRecoverAction or
 * the FinishRequestGetUseSCCount cue. While the static isOpen flag is set, Update rewrites the
 * tracked MP label and the button states every frame from the current pattern.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.HomeTown;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
    public class HomeTownShortageMpPanel : UIElement
        , ICueReceiver<HomeTownUICue>
        , ICueReceiver<HomeTownCue> {

        /// <summary>
        /// Inspector-assigned sub-windows; each one's Pattern field becomes its key in
        /// ticketWindowDic, so each must hold a distinct PATTERN value.
        /// </summary>
        public WindowChoseTicket ChoseTicket;
        public WindowBase UseFiftyTicket;
        public WindowBase UseOneHundredTicket;
        public WindowBase ChoseTsukutama;
        public WindowBase UseItemResult;
        public WindowBase ShortageTsukutama;
        public WindowBase ConfUseTsukutama;

        /// <summary>
        /// Built lazily on the first cue of each stream and reused afterwards.
        /// </summary>
        private Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;
        private Cue.CallBackTable<HomeTownCue> callBackTableHT;

        /// <summary>
        /// Static, so it is shared by every instance of the panel; it gates Update and the
        /// Tsukutama count reply, and is reset on close finish and on destroy.
        /// </summary>
        public static bool isOpen = false;

        public Dictionary<PATTERN, WindowBase> ticketWindowDic;

        /// <summary>
        /// The label that Update keeps rewriting and the text id used to rebuild it; both are
        /// replaced whenever the panel moves to another window.
        /// </summary>
        UILabel currentMpLabel;
        string currentMpLabelTextId;

        /// <summary>
        /// Ticket data from the opening cue; it supplies costMp, the ticket counts and the close
        /// callback.
        /// </summary>
        MpRecoverTicketResponse currentTicket;

        /// <summary>
        /// The last pattern passed to ChangeActive; GetHomeTownMpNow uses it to choose how much
        /// recovery to project.
        /// </summary>
        PATTERN currentWindowPattern;

        /// <summary>
        /// Set from the second element of the opening cue's parameter; at most one of the two is
        /// non-null, and that decides which follow-up cue is posted after a recovery.
        /// </summary>
        FacilityList facilityList;
        GetFacilityDetail facilityDetail;

        /// <summary>
        /// True once a follow-up cue has been posted after a recovery; it stops UIECloseFinished
        /// from invoking closeFinishedAct.
        /// </summary>
        bool isRecover = false;


        /// <summary>
        /// Serializable group of one window's root object, up to three message labels and its
        /// Decide and Cancel buttons.
        /// </summary>
        [Serializable]
        public class WindowBase {
            public enum MESSAGE_PATTERN {
                TOP = 0,
                MIDDLE,
                BOTTOM,
            }

            public HomeTownShortageMpPanel.PATTERN Pattern;
            public GameObject Parent;
            public UILabel MessageTop;
            public UILabel MessageMiddle;
            public UILabel MessageBottom;
            public UIButtonCustom Decide;
            public UIButtonCustom Cancel;

            /// <summary>
            /// Registers one callback for both buttons; the handler then tells which button fired
            /// by comparing UIButton.current.
            /// </summary>
            public void DelegateAllButton(EventDelegate.Callback callback) {
                var buttons = new UIButton[] { this.Decide,this.Cancel };
                UIButtonDelegater.DelegateAddAll(callback, buttons);
            }

            public void ChangeActive(bool active) {
                NGUITools.SetActive(this.Parent, active);
            }

            public void ChangeButtonEnable(UIButton button) {
            }

            public void SetMessages(string topMess, string middleMess, string bottomMess) {
                this.SetMessage(MESSAGE_PATTERN.TOP, topMess);
                this.SetMessage(MESSAGE_PATTERN.MIDDLE, middleMess);
                this.SetMessage(MESSAGE_PATTERN.BOTTOM, bottomMess);
            }

            /// <summary>
            /// Labels left unassigned are skipped, so a window may have fewer than three message
            /// lines.
            /// </summary>
            public void SetMessage(MESSAGE_PATTERN pattern, string mess) {
                if (pattern == MESSAGE_PATTERN.TOP) {
                    if (this.MessageTop != null) { this.MessageTop.text = mess; }
                    return;
                }
                if (pattern == MESSAGE_PATTERN.MIDDLE) {
                    if (this.MessageMiddle != null) { this.MessageMiddle.text = mess; }
                    return;
                }
                if (pattern == MESSAGE_PATTERN.BOTTOM) {
                    if (this.MessageBottom != null) { this.MessageBottom.text = mess; }
                    return;
                }
            }
        }

        /// <summary>
        /// Adds the two ticket buttons to the base window's Decide and Cancel buttons.
        /// </summary>
        [Serializable]
        public class WindowChoseTicket : WindowBase {
            public UIButtonCustom UseFiftyTicket;
            public UIButtonCustom OneHundredTicket;

            /// <summary>
            /// Hides the base method rather than overriding it; it is reached here because
            /// ChoseTicket is declared with this type, and it also registers the base buttons.
            /// </summary>
            public void DelegateAllButton(EventDelegate.Callback callback) {
                base.DelegateAllButton(callback);
                var buttons = new UIButton[] { this.UseFiftyTicket,this.OneHundredTicket };
                UIButtonDelegater.DelegateAddAll(callback, buttons);
            }

            /// <summary>
            /// A count of zero disables that ticket's button; Update then recomputes the state
            /// every frame while the panel is open.
            /// </summary>
            public void InitButtons(int fiftyTicket, int oneHundredTicket) {
                this.UseFiftyTicket.isEnabled = fiftyTicket != 0;
                this.OneHundredTicket.isEnabled = oneHundredTicket != 0;
            }
        }

        /// <summary>
        /// Window identifiers; they must match the Pattern values set on the serialized windows.
        /// </summary>
        public enum PATTERN {
            CHOSE_TICKET = 0,
            USE_FIFTY_TICKET = 1,
            USE_ONE_HUNDRED = 2,
            CHOSE_TSUKUTAMA = 3,
            USE_TICKET_RESUT = 4,
            SHORTAGE_TSUKUTAMA = 5,
            CONF_USE_TSUKUTAMA = 6,
        }

        /// <summary>
        /// Recovery kind sent in ExecuteMpRecoverPostData when a ticket or Tsukutama use is
        /// confirmed.
        /// </summary>
        public enum RECOVER_TYPE {
            USE_TSUKUTAMA = 0,
            USE_MP50 = 1,
            USE_MP100 = 2,
        }


        /// <summary>
        /// Subscribes to both cue streams, then maps patterns to windows and wires each window's
        /// buttons to its click handler.
        /// </summary>
        void Start() {
            AddCueReceiver(Cue.Stream.HomeTownUI, this);
            AddCueReceiver(Cue.Stream.HomeTown, this);


            // Dictionary.Add runs for each entry, so two windows sharing a Pattern throw
            // ArgumentException here.
            this.ticketWindowDic = new Dictionary<PATTERN, WindowBase>() {
                { this.ChoseTicket.Pattern, this.ChoseTicket },
                { this.UseFiftyTicket.Pattern, this.UseFiftyTicket },
                { this.UseOneHundredTicket.Pattern, this.UseOneHundredTicket },
                { this.ChoseTsukutama.Pattern, this.ChoseTsukutama },
                { this.UseItemResult.Pattern, this.UseItemResult },
                { this.ShortageTsukutama.Pattern, this.ShortageTsukutama },
                { this.ConfUseTsukutama.Pattern, this.ConfUseTsukutama },
            };

            this.ChoseTicket.DelegateAllButton(OnClickChoseTicket);
            this.UseFiftyTicket.DelegateAllButton(OnClickUseFiftyTicket);
            this.UseOneHundredTicket.DelegateAllButton(OnClickUseOneHundredTicket);
            this.ChoseTsukutama.DelegateAllButton(OnClickChoseTsukutama);
            this.UseItemResult.DelegateAllButton(OnClickUseItemResult);
            this.ShortageTsukutama.DelegateAllButton(OnClickShortageTsukutama);
            this.ConfUseTsukutama.DelegateAllButton(OnClickConfUseTsukutama);
        }

        /// <summary>
        /// Refreshes the tracked label every frame, so MP shown in the open window follows changes
        /// to the player's point info.
        /// </summary>
        void Update() {
            if (!isOpen) { return; }

            if (this.currentMpLabel != null && this.currentMpLabelTextId != null) {
                this.currentMpLabel.text = this.GetHomeTownMpNow(this.currentMpLabelTextId);
            }

            // Runs for whatever window is current, overriding any button state set when it was
            // opened.
            this.ChangeActiveWindowButtonEnable();
        }

        /// <summary>
        /// Clears the static flag so a destroyed panel does not leave isOpen set for the next one.
        /// </summary>
        void OnDestroy() {
            isOpen = false;
            RemoveCueReceiver(this);

            ChoseTicket = null;
            UseFiftyTicket = null;
            UseOneHundredTicket = null;
            ChoseTsukutama = null;
            UseItemResult = null;
            ShortageTsukutama = null;
            ConfUseTsukutama = null;
        }

        /// <summary>
        /// The Cancel button closes the panel; each ticket button fills the matching confirm window
        /// and switches to it.
        /// </summary>
        void OnClickChoseTicket() {
            if (UIButton.current == this.ChoseTicket.Cancel) {
                SeHandler.Instance.Play(1);
                this.Close();
            }
            else if (UIButton.current == this.ChoseTicket.UseFiftyTicket) {
                SeHandler.Instance.Play(0);
                // Fetches the ticket count through a wildcard before the text is read, so the
                // middle line shows the number of held tickets.
                this.SetWildCard(TextWildCard.SHOP_GAIN_POINT_NUM, this.currentTicket.GetTicketNum(MpTicketType.FiftyPercent).ToString());
                this.UseFiftyTicket.SetMessage(WindowBase.MESSAGE_PATTERN.MIDDLE, GetText(TextId.TICKET_BALL_NUM));
                // The bottom label gets no text here; the next Update fills it, and by then
                // currentWindowPattern is USE_FIFTY_TICKET, so the projected value includes the
                // 50% gain.
                this.SetCurrentMpLabel(this.UseFiftyTicket.MessageBottom, TextId.TICKET_HOMETOWN_MP_RECOVER);
                this.ChangeActive(PATTERN.USE_FIFTY_TICKET);
            }
            else if (UIButton.current == this.ChoseTicket.OneHundredTicket) {
                SeHandler.Instance.Play(0);
                this.SetWildCard(TextWildCard.SHOP_GAIN_POINT_NUM, this.currentTicket.GetTicketNum(MpTicketType.OneHundredPercent).ToString());
                this.UseOneHundredTicket.SetMessage(WindowBase.MESSAGE_PATTERN.MIDDLE, GetText(TextId.TICKET_BALL_NUM));
                this.SetCurrentMpLabel(this.UseOneHundredTicket.MessageBottom, TextId.TICKET_HOMETOWN_MP_RECOVER);
                this.ChangeActive(PATTERN.USE_ONE_HUNDRED);
            }
        }

        void OnClickUseFiftyTicket() {
            if (UIButton.current == this.UseFiftyTicket.Cancel) {
                SeHandler.Instance.Play(1);
                this.Close();
            }
            else if (UIButton.current == this.UseFiftyTicket.Decide) {
                SeHandler.Instance.Play(0);

                // FinishedExecuteMpRecoverAction is passed as the callback for the request result.
                var postData = new ExecuteMpRecoverPostData(RECOVER_TYPE.USE_MP50, this.FinishedExecuteMpRecoverAction);
                this.PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestExecuteMpRecover).With(postData));
                // Input stays blocked until a reply handler calls InputGuard(false).
                WindowManager.InputGuard(true);
            }
        }

        void OnClickUseOneHundredTicket() {
            if (UIButton.current == this.UseOneHundredTicket.Cancel) {
                SeHandler.Instance.Play(1);
                this.Close();
            }
            else if (UIButton.current == this.UseOneHundredTicket.Decide) {
                SeHandler.Instance.Play(0);

                var postData = new ExecuteMpRecoverPostData(RECOVER_TYPE.USE_MP100, this.FinishedExecuteMpRecoverAction);
                this.PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestExecuteMpRecover).With(postData));
                WindowManager.InputGuard(true);
            }
        }

        void OnClickChoseTsukutama() {
            if (UIButton.current == this.ChoseTsukutama.Cancel) {
                SeHandler.Instance.Play(1);
                this.Close();
            }
            else if (UIButton.current == this.ChoseTsukutama.Decide) {
                SeHandler.Instance.Play(0);

                // Asks how many Tsukutama the POINT_SHORT recovery costs; the reply arrives as
                // FinishRequestGetUseSCCount and chooses between the shortage and confirm windows.
                WindowManager.InputGuard(true);
                this.PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetUseSCCount).With(CommonDefine.ConsumptionSce.POINT_SHORT));
            }
        }

        void OnClickShortageTsukutama() {
            if (UIButton.current == this.ShortageTsukutama.Cancel) {
                SeHandler.Instance.Play(1);
                this.Close();
            }
            else if (UIButton.current == this.ShortageTsukutama.Decide) {
                SeHandler.Instance.Play(0);

                // Opens the Tsukutama shop; its callback rebuilds the choose-Tsukutama window text
                // and returns the panel to that window.
                ShopTsukutamaHelper.Instance.Open(resultOk => {
                    this.SetWildCard(TextWildCard.HOMETOWN_MP_RERQUIRED_MP, this.currentTicket.costMp.ToString());
                    this.ChoseTsukutama.SetMessage(WindowBase.MESSAGE_PATTERN.MIDDLE, GetText(TextId.TICKET_HOMETOWN_MP_NEED));
                    this.ChoseTsukutama.SetMessage(WindowBase.MESSAGE_PATTERN.BOTTOM, GetHomeTownMpNow(TextId.TICKET_HOMETOWN_MP_NOW));
                    this.SetCurrentMpLabel(this.ChoseTsukutama.MessageBottom, TextId.TICKET_HOMETOWN_MP_NOW);
                    this.ChangeActive(PATTERN.CHOSE_TSUKUTAMA);
                });
            }
        }

        void OnClickConfUseTsukutama() {
            if (UIButton.current == this.ConfUseTsukutama.Cancel) {
                SeHandler.Instance.Play(1);
                this.Close();
            }
            else if (UIButton.current == this.ConfUseTsukutama.Decide) {
                SeHandler.Instance.Play(0);

                // Uses the same callback as the ticket paths; the recovery type tells the request
                // which resource to spend.
                var postData = new ExecuteMpRecoverPostData(RECOVER_TYPE.USE_TSUKUTAMA, this.FinishedExecuteMpRecoverAction);
                this.PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestExecuteMpRecover).With(postData));
                WindowManager.InputGuard(true);
            }
        }

        /// <summary>
        /// Only Decide is handled; after closing, a follow-up cue goes out carrying whichever
        /// facility object came with the opening cue.
        /// </summary>
        void OnClickUseItemResult() {
            if (UIButton.current == this.UseItemResult.Decide) {
                SeHandler.Instance.Play(1);
                this.Close();
                // Set before posting so that UIECloseFinished skips the opener's close callback
                // once a follow-up cue takes over.
                isRecover = true;

                if (this.facilityList != null) {
                    PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.MPRecoverToBuild).With(this.facilityList));
                }
                else if (this.facilityDetail != null) {
                    PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.MPRecoverToLevelUp).With(this.facilityDetail));
                }
                else {
                    // Neither facility object was supplied, so no cue was posted and
                    // closeFinishedAct is allowed to run on close.
                    isRecover = false;
                }


            }
        }

        /// <summary>
        /// Handles the result of a recovery request for every recovery type.
        /// </summary>
        void FinishedExecuteMpRecoverAction(PointInfo pointInfo) {
            // With no point info, only the confirm window's Tsukutama balance line is refreshed
            // from the current vm value, and the method returns.
            if (pointInfo == null) {
                var point = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
                this.SetWildCard(TextWildCard.MUSIC_GET_MP_NUM, point.ToString());
                this.ConfUseTsukutama.SetMessage(WindowBase.MESSAGE_PATTERN.MIDDLE, GetText(TextId.SHOP_GACHA_CONFIRM_BALL_NUM));
                return;
            }

            WindowManager.InputGuard(false);
            // ChangeActive runs before GetHomeTownMpNow, so the pattern is already
            // USE_TICKET_RESUT and no projected gain is added: mp 80 of 100 shows as 80.
            this.ChangeActive(PATTERN.USE_TICKET_RESUT);
            this.UseItemResult.SetMessage(WindowBase.MESSAGE_PATTERN.MIDDLE, this.GetHomeTownMpNow(TextId.TICKET_HOMETOWN_MP_RECOVER, pointInfo));
            this.SetCurrentMpLabel(this.UseItemResult.MessageMiddle, TextId.TICKET_HOMETOWN_MP_RECOVER);
        }

        /// <summary>
        /// Called when the close animation finishes; it clears the open flag and hands control back
        /// to the opener unless a recovery follow-up was posted.
        /// </summary>
        public void UIECloseFinished() {
            HomeTownShortageMpPanel.isOpen = false;

            if (currentTicket != null && currentTicket.closeFinishedAct != null && !isRecover){
                currentTicket.closeFinishedAct();
            }
        }

        /// <summary>
        /// Only OpenShortageMpPanel is mapped on this stream.
        /// </summary>
        public void OnReceivedCue(HomeTownUICue cue) {
            if (this.callBackTableHTUI == null) {
                this.callBackTableHTUI = new Cue.CallBackTable<HomeTownUICue>() {
                    { HomeTownUICue.Id.OpenShortageMpPanel, OnReceivedCue_ShortageMpPanel },
                };
            }
            this.callBackTableHTUI.Execute(cue);
        }

        /// <summary>
        /// Only FinishRequestGetUseSCCount is mapped on this stream.
        /// </summary>
        public void OnReceivedCue(HomeTownCue cue) {
            if (this.callBackTableHT == null) {
                this.callBackTableHT = new Cue.CallBackTable<HomeTownCue>() {
                    { HomeTownCue.Id.FinishRequestGetUseSCCount, OnReceivedCue_FinishRequestGetUseSCCount },
                };
            }
            this.callBackTableHT.Execute(cue);
        }

        void OnReceivedCue_FinishRequestGetUseSCCount(HomeTownCue cue) {
            // Replies that arrive after the panel has closed are ignored.
            if (!HomeTownShortageMpPanel.isOpen) { return; }

            // useSC is the Tsukutama cost and vm the player's balance; both go into wildcards
            // before any text is fetched.
            var res = (GetUseSCCount.Response)cue.parameter;
            int sce = res.useSC;
            int point = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;

            this.SetWildCard(TextWildCard.HOMETOWN_SCE, sce.ToString());
            this.SetWildCard(TextWildCard.MUSIC_GET_MP_NUM, point.ToString());

            // つくたまが足りないとき
            if (sce > point) {
                this.ShortageTsukutama.SetMessage(WindowBase.MESSAGE_PATTERN.TOP, GetText(TextId.TICKET_HOMETOWN_MP_BALL_CONFIRM));
                this.ShortageTsukutama.SetMessage(WindowBase.MESSAGE_PATTERN.MIDDLE, GetText(TextId.SHOP_GACHA_CONFIRM_BALL_NUM));
                // The text is built while the pattern is still CHOSE_TSUKUTAMA, so there is no
                // projection yet; the next Update rewrites it under the new pattern.
                this.ShortageTsukutama.SetMessage(WindowBase.MESSAGE_PATTERN.BOTTOM, this.GetHomeTownMpNow(TextId.TICKET_HOMETOWN_MP_RECOVER));
                this.SetCurrentMpLabel(this.ShortageTsukutama.MessageBottom, TextId.TICKET_HOMETOWN_MP_RECOVER);
                this.ChangeActive(PATTERN.SHORTAGE_TSUKUTAMA);
                WindowManager.InputGuard(false);
            }
            else {
                this.ConfUseTsukutama.SetMessage(WindowBase.MESSAGE_PATTERN.TOP, GetText(TextId.TICKET_HOMETOWN_MP_BALL_CONFIRM));
                this.ConfUseTsukutama.SetMessage(WindowBase.MESSAGE_PATTERN.MIDDLE, GetText(TextId.SHOP_GACHA_CONFIRM_BALL_NUM));
                this.ConfUseTsukutama.SetMessage(WindowBase.MESSAGE_PATTERN.BOTTOM, this.GetHomeTownMpNow(TextId.TICKET_HOMETOWN_MP_RECOVER));
                this.SetCurrentMpLabel(this.ConfUseTsukutama.MessageBottom, TextId.TICKET_HOMETOWN_MP_RECOVER);
                this.ChangeActive(PATTERN.CONF_USE_TSUKUTAMA);
                WindowManager.InputGuard(false);
            }
        }

        /// <summary>
        /// Expects an object array holding the MpRecoverTicketResponse first and a FacilityList or
        /// GetFacilityDetail second.
        /// </summary>
        void OnReceivedCue_ShortageMpPanel(HomeTownUICue cue) {
            this.isRecover = false;

            // Posted before the parameter check, so the town draw mode switches to popup even when
            // a malformed cue makes the method return early.
            this.PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.DisplayPopup));

            var result = (object[])cue.parameter;
            if (result == null || result.Length < 2) { return; }

            this.currentTicket = (MpRecoverTicketResponse)result[0];
            // The as casts leave whichever type does not match as null.
            this.facilityList = result[1] as FacilityList;
            this.facilityDetail = result[1] as GetFacilityDetail;

            // Keyed by ticket type; when a type appears twice the first entry is kept, the same
            // one GetTicketNum returns.
            var ticketDic = new Dictionary<MpTicketType, MpRecoverTicket>();
            foreach (var ticket in this.currentTicket.mpRecoverTickets) {
                if (ticketDic.ContainsKey((MpTicketType)ticket.recoverType)) {
                    continue;
                }
                else {
                    ticketDic.Add((MpTicketType)ticket.recoverType, ticket);
                }
            }

            // Defaults to the Tsukutama window; any ticket of either kind switches to the ticket
            // window. For example, 0 fifty and 2 hundred tickets give CHOSE_TICKET with only the
            // hundred button enabled.
            PATTERN panelPattern = PATTERN.CHOSE_TSUKUTAMA;
            int fiftyCount = ticketDic.ContainsKey(MpTicketType.FiftyPercent) ? ticketDic[MpTicketType.FiftyPercent].count : 0;
            int oneHandredCount = ticketDic.ContainsKey(MpTicketType.OneHundredPercent) ? ticketDic[MpTicketType.OneHundredPercent].count : 0;
            if ((fiftyCount + oneHandredCount) > 0) {
                panelPattern = PATTERN.CHOSE_TICKET;
                this.ChoseTicket.InitButtons(fiftyCount, oneHandredCount);
                this.SetWildCard(TextWildCard.HOMETOWN_MP_RERQUIRED_MP, this.currentTicket.costMp.ToString());
                this.ChoseTicket.SetMessage(WindowBase.MESSAGE_PATTERN.MIDDLE, GetText(TextId.TICKET_HOMETOWN_MP_NEED));
                this.ChoseTicket.SetMessage(WindowBase.MESSAGE_PATTERN.BOTTOM, this.GetHomeTownMpNow(TextId.TICKET_HOMETOWN_MP_NOW));
                this.SetCurrentMpLabel(this.ChoseTicket.MessageBottom, TextId.TICKET_HOMETOWN_MP_NOW);
            }
            if (panelPattern == PATTERN.CHOSE_TSUKUTAMA) {
                this.SetWildCard(TextWildCard.HOMETOWN_MP_RERQUIRED_MP, this.currentTicket.costMp.ToString());
                this.ChoseTsukutama.SetMessage(WindowBase.MESSAGE_PATTERN.MIDDLE, GetText(TextId.TICKET_HOMETOWN_MP_NEED));
                this.ChoseTsukutama.SetMessage(WindowBase.MESSAGE_PATTERN.BOTTOM, this.GetHomeTownMpNow(TextId.TICKET_HOMETOWN_MP_NOW));
                this.SetCurrentMpLabel(this.ChoseTsukutama.MessageBottom, TextId.TICKET_HOMETOWN_MP_NOW);
            }

            // Set before ChangeActive and Open so the next Update already refreshes the label and
            // buttons.
            HomeTownShortageMpPanel.isOpen = true;

            SeHandler.Instance.Play(3);
            this.ChangeActive(panelPattern);


            Open();
        }

        /// <summary>
        /// Records the pattern, then shows the matching window and hides the others.
        /// </summary>
        void ChangeActive(PATTERN activePattern) {

            currentWindowPattern = activePattern;

            foreach (PATTERN pattern in System.Enum.GetValues(typeof(PATTERN))) {
                if (!this.ticketWindowDic.ContainsKey(activePattern)) { continue; }
                this.ticketWindowDic[pattern].ChangeActive(pattern == activePattern);
            }
        }

        /// <summary>
        /// Chooses which label Update rewrites each frame and the text id used to rebuild it.
        /// </summary>
        void SetCurrentMpLabel(UILabel label, string textId) {
            this.currentMpLabel = label;
            this.currentMpLabelTextId = textId;
        }

        /// <summary>
        /// Sets the now and max MP wildcards, then returns the text for textId. The now value is
        /// the given point info, or the global one when none is passed, plus the gain the current
        /// pattern projects.
        /// </summary>
        string GetHomeTownMpNow(string textId, PointInfo pointInfo = null) {
            var info = pointInfo == null ? MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo : pointInfo;
            int mpRecover = info.mp;

            // A 50% ticket adds half of max, rounded: mp 30, maxmp 101 gives 30 + RoundToInt(50.5)
            // = 80. Nothing is added when mp is already at or above maxmp.
            if (this.currentWindowPattern == PATTERN.USE_FIFTY_TICKET) {
                if (info.mp < info.maxmp) {
                    mpRecover = mpRecover + Mathf.RoundToInt((float)(info.maxmp * 0.5f));
                }
            }
            else if (this.currentWindowPattern == PATTERN.USE_ONE_HUNDRED || this.currentWindowPattern == PATTERN.CONF_USE_TSUKUTAMA) {
                if (info.mp < info.maxmp) {
                    mpRecover = mpRecover + info.maxmp;
                }
            }

            this.SetWildCard(TextWildCard.HOMETOWN_NOW_MP, mpRecover.ToString());
            this.SetWildCard(TextWildCard.HOMETOWN_MAX_MP, info.maxmp.ToString());

            return GetText(textId);
        }

        /// <summary>
        /// Enables each Decide or ticket button only while the ticket's costMp is greater than the
        /// player's current mp. For example, with cost 40 and mp 30 it is enabled, and once mp
        /// reaches 40 it is disabled.
        /// </summary>
        void ChangeActiveWindowButtonEnable() {
            var pointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;

            switch (this.currentWindowPattern) {
                case PATTERN.CHOSE_TICKET:
                    // In the ticket window a button also needs a count above zero; with zero
                    // tickets it stays disabled whatever the MP is.
                    bool isEnableFiftyTs = this.currentTicket.GetTicketNum(MpTicketType.FiftyPercent) == 0 ? false : true;
                    bool isEnableOneTs = this.currentTicket.GetTicketNum(MpTicketType.OneHundredPercent) == 0 ? false : true;

                    var isEnabledFiftyTs = isEnableFiftyTs ? this.currentTicket.costMp > pointInfo.mp : false;
                    this.ChoseTicket.UseFiftyTicket.isEnabled = isEnabledFiftyTs;

                    var isEnabledOneTs = isEnableOneTs ? this.currentTicket.costMp > pointInfo.mp : false;
                    this.ChoseTicket.OneHundredTicket.isEnabled = isEnabledOneTs;

                    break;
                case PATTERN.USE_FIFTY_TICKET:
                    this.UseFiftyTicket.Decide.isEnabled = this.currentTicket.costMp > pointInfo.mp;
                    break;
                case PATTERN.USE_ONE_HUNDRED:
                    this.UseOneHundredTicket.Decide.isEnabled = this.currentTicket.costMp > pointInfo.mp;
                    break;
                case PATTERN.CHOSE_TSUKUTAMA:
                    this.ChoseTsukutama.Decide.isEnabled = this.currentTicket.costMp > pointInfo.mp;
                    break;
                case PATTERN.SHORTAGE_TSUKUTAMA:
                    this.ShortageTsukutama.Decide.isEnabled = this.currentTicket.costMp > pointInfo.mp;
                    break;
                case PATTERN.CONF_USE_TSUKUTAMA:
                    this.ConfUseTsukutama.Decide.isEnabled = this.currentTicket.costMp > pointInfo.mp;
                    break;
            }
        }

        /// <summary>
        /// Payload of a RequestExecuteMpRecover cue: which resource to spend and the callback that
        /// receives the resulting point info.
        /// </summary>
        public class ExecuteMpRecoverPostData {
            public RECOVER_TYPE recoverType;
            public Action<PointInfo> requestFinishedAction;

            public ExecuteMpRecoverPostData(RECOVER_TYPE type, Action<PointInfo> action) {
                this.recoverType = type;
                this.requestFinishedAction = action;
            }
        }

        /// <summary>
        /// Passed in by whoever opens the panel: the MP cost, the held recovery tickets, and the
        /// action run when the panel finishes closing without a recovery follow-up.
        /// </summary>
        public class MpRecoverTicketResponse {
            public int costMp;
            public List<MpRecoverTicket> mpRecoverTickets;
            public Action closeFinishedAct;

            public MpRecoverTicketResponse(int mp, List<MpRecoverTicket> tickets, Action closeAct) {
                this.costMp = mp;
                this.mpRecoverTickets = tickets;
                this.closeFinishedAct = closeAct;
            }

            /// <summary>
            /// Returns the count of the first ticket whose recoverType matches, or 0 when none
            /// match.
            /// </summary>
            public int GetTicketNum(MpTicketType type) {
                var ticketList = this.mpRecoverTickets.FindAll(x => x.recoverType == (int)type);
                if (ticketList.Count == 0) { return 0; }
                return ticketList[0].count;
            }
        }
    }
}
