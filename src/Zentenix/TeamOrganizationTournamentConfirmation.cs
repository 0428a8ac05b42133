/*
 * Runs the tournament entry dialog. It shows a confirmation page, sends the server entry request,
 * and then shows a result or caution page built from the current tournament's limits. CoOpen takes
 * an EntryInfo and picks the first page. SetCautionData redraws the labels and buttons for an
 * ErrorType and stores that type in errorType. OnClick reads errorType to decide whether a button
 * closes the dialog, returns to the main menu or sends the entry. RunEntry(int) sends
 * SetTournamentEntry and maps the reply status to a page or a system error dialog, and the caution
 * pages read the reply's unmatch flags to mark which limits failed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.Define;

namespace Zentenix
{
    public class TeamOrganizationTournamentConfirmation : UIElement
    {
        /// <summary>
        /// OK is the lone button on single-button pages, while OC_OK and OC_Cancel form the confirm
        /// and cancel pair; InitButtons shows one layout or the other.
        /// </summary>
        [Serializable]
        public class ButtonGroup
        {
            public UIButton OK;     //エラーOK・大会エントリー決定
            public UIButton OC_OK;  //確認　決定
            public UIButton OC_Cancel;  //確認　キャンセル
        }

        /// <summary>
        /// Window_Explantory carries the message text on plain pages. The Conditions_ labels list
        /// the limits on the caution pages, with Conditions_Caution as their heading.
        /// </summary>
        [Serializable]
        public class LabelGroup
        {
            public UILabel Header_Title;

            public UILabel Window_Explantory;

            public UILabel Conditions_Cost;
            public UILabel Conditions_Legend;
            public UILabel Conditions_Original;
            public UILabel Conditions_League;
            public UILabel Conditions_Owner;
            public UILabel Conditions_Class;
            public UILabel Conditions_Ticket;
            public UILabel Conditions_Caution;
        }

        /// <summary>
        /// Server status codes for entry refusals, compared with response.status in RunEntry(int)
        /// alongside the shared StatusCode values.
        /// </summary>
        private enum ErroCode
        {
            EntryCoutnOver = 2701,          //エントリー可能回数が上限
            EntryTimeOver = 2702,           //開始15分前を超えている
            EntryOrderCondition = 2703,     //オーダー条件を満たしていません
            EntryDuplicate = 2704,          //重複エントリー
        }

        /// <summary>
        /// Page the dialog is showing. None is -1, so the other members count up from 0. A member
        /// with no case in CoOpen, such as None or NotPlayreData, reaches its default branch and
        /// opens the confirmation page.
        /// </summary>
        public enum ErrorType
        {
            None = -1,

            NotEntry,
            NotConditions,
            NotOrder,
            NotSetting,
            RunEntry,
            Entry,
            NotPlayreData,
            NoEntryBack,

            UseTicketCheck,
        }

        /// <summary>
        /// Passed as the open argument: type chooses the first page, tournamentId goes into the
        /// entry request, and info.isChanged set to true stops the request from being sent.
        /// </summary>
        public class EntryInfo
        {
            public int tournamentId;

            public TeamOrganizationInfo info;

            public ErrorType type;
        }

        public ButtonGroup Buttons;
        public LabelGroup Labels;

        [SerializeField] private GameObject BackGround;

        /// <summary>
        /// Written only by SetCautionData and read by OnClick, so button handling follows the page
        /// that was drawn last.
        /// </summary>
        private ErrorType errorType;
        // 大会エントリーサーバー処理
        private SetTournamentEntry.Response response;
        private TournamentSceneWorker tournamentSceneWorker;

        /// <summary>
        /// Set in CoOpen. RunEntry(int) and OnClick dereference it, so the dialog must have been
        /// opened through CoOpen with an EntryInfo before an entry is sent.
        /// </summary>
        private EntryInfo info;

        private void Start()
        {
            EventDelegate.Add(Buttons.OK.onClick, OnClick);
            EventDelegate.Add(Buttons.OC_OK.onClick, OnClick);
            EventDelegate.Add(Buttons.OC_Cancel.onClick, OnClick);

            tournamentSceneWorker = SceneManager.FindWorker<TournamentSceneWorker>();
        }

        private void Update()
        {
        }

        protected override IEnumerator CoOpen(object o)
        {
            // Polls once per frame until application data is ready, because the pages read
            // tournament info and item specs.
            while (!ApplicationCore.dataReady)
            {
                yield return null;
            }

            // The argument must be an EntryInfo; any other object makes this cast throw
            // InvalidCastException.
            info = (EntryInfo)o;
            var tournamentInfo = TournamentSceneWorker.currentTournamentInfo;

            switch (info.type)
            {
                case ErrorType.NoEntryBack:
                    NoEntryBack();
                    break;
                // A re-entry (isReEntry == 1) skips the ticket page and goes straight to the plain
                // confirmation. Otherwise the ticket page shows the item name and counts first.
                case ErrorType.UseTicketCheck:
                    if (tournamentInfo.isReEntry == 1)
                    {
                        RunEntry();
                    }
                    else
                    {
                        SetCautionData(info.type);
                    }
                    break;
                // The request is started without waiting, so base.CoOpen runs while the reply is
                // pending, and the reply handler redraws the page when it arrives.
                case ErrorType.Entry:
                    StartCoroutine(RunEntry(info.tournamentId));
                    break;
                default:
                    RunEntry();
                    break;
            }

            yield return StartCoroutine(base.CoOpen(o));
        }

        /// <summary>
        /// Draws the page for the given type and opens through base.CoOpen directly. This skips the
        /// data wait and leaves info untouched, so pages that act on info need an earlier CoOpen.
        /// </summary>
        public IEnumerator Open(ErrorType error)
        {
            SetCautionData(error);
            yield return StartCoroutine(base.CoOpen(new object()));
        }

        public void OnClick()
        {
            var tournamentInfo = TournamentSceneWorker.currentTournamentInfo;

            // OK and OC_OK share one handler; which of them is visible depends on InitButtons.
            if (UIButton.current == Buttons.OK ||
                   UIButton.current == Buttons.OC_OK)
            {
                SeHandler.Instance.Play(0);
                switch (errorType)
                {
                    case ErrorType.NotEntry:
                    case ErrorType.NoEntryBack:
                        Close();
                        PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.MainMenu));
                        break;
                    case ErrorType.Entry:
                        Close();
                        PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.MainMenu));
                        // After OK on the finished entry page, the tournament list is updated for
                        // this tournamentId with the value 1.
                        SceneManager.FindWorker<TournamentSceneWorker>().UpdateTournamentList(info.tournamentId, 1);
                        break;
                    case ErrorType.NotConditions:
                    case ErrorType.NotOrder:
                    case ErrorType.NotSetting:
                        Close();
                        break;
                    case ErrorType.RunEntry:
                        // The dialog stays open here so that the reply handler in RunEntry(int)
                        // can redraw it with the result.
                        StartCoroutine(RunEntry(info.tournamentId));
                        break;
                    // Closes, then finds the dialog element and opens it again with the same info,
                    // now typed Entry, so that CoOpen's Entry case sends the request.
                    case ErrorType.UseTicketCheck:
                        Close();
                        var popup = UIElement.FindElement<TeamOrganizationTournamentConfirmation>(null);
                        info.type = ErrorType.Entry;
                        popup.Open(info);
                        break;
                }
            }
            else if (UIButton.current == Buttons.OC_Cancel)
            {
                SeHandler.Instance.Play(1);
                // These three types are the ones InitButtons gives a Cancel button, so cancel only
                // needs to close for them.
                switch (errorType)
                {
                    case ErrorType.RunEntry:
                    case ErrorType.NoEntryBack:
                    case ErrorType.UseTicketCheck:
                        Close();
                        break;
                }
            }
        }

        private void RunEntry()
        {
            SetCautionData(ErrorType.RunEntry);
        }
        private void NoEntryBack()
        {
            SetCautionData(ErrorType.NoEntryBack);
        }

        /// <summary>
        /// If the team organization has unsaved changes (isChanged), shows the NotSetting page and
        /// sends nothing. Otherwise it sends SetTournamentEntry for tournamentId, and the handler
        /// maps the reply status to a page; some statuses go to a system dialog that leads to
        /// GoToMain.
        /// </summary>
        private IEnumerator RunEntry(int tournamentId)
        {
            if (info.info.isChanged)
            {
                SetCautionData(ErrorType.NotSetting);
            }
            else
            {
                var service = new SetTournamentEntry();
                var tournamentInfo = TournamentSceneWorker.currentTournamentInfo;
                service.request.tournamentId = tournamentId;

                ProtocolManager.Request(service);
                service.onReceiveResponse += (s) =>
                {
                    // Kept in the field because SetOwnerStateCaution and checkOrder read its
                    // unmatch flags when the NotConditions or NotOrder page is drawn.
                    response = service.response;

                    // Success shows the finished entry page; its OK marks the tournament entered.
                    if (response.status == (int)Define.ErrorCode.StatusCode.SUCCESS)
                    {
                        SetCautionData(ErrorType.Entry);
                    }
                    else if (response.status == (int)ErroCode.EntryCoutnOver ||
                             response.status == (int)ErroCode.EntryDuplicate)
                    {
                        // 処理しない
                    }
                    else if (response.status == (int)ErroCode.EntryTimeOver)
                    {
                        // Count-over and duplicate replies fall through the branch above without a
                        // redraw, so the page that was showing stays as it was.
                        SetCautionData(ErrorType.NotEntry);
                    }
                    else if (response.status == (int)Define.ErrorCode.StatusCode.TICKET_NOT_ENOUGH)
                    {
                        // Ticket shortage and team-over replies share the NotConditions page,
                        // which marks the failing owner level, class and ticket limits.
                        SetCautionData(ErrorType.NotConditions);
                    }
                    else if (response.status == (int)ErroCode.EntryOrderCondition)
                    {
                        SetCautionData(ErrorType.NotOrder);
                    }
                    else if (response.status == (int)Define.ErrorCode.StatusCode.TOURNAMENT_END)
                    {
                        // 大会終了
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status, GoToMain, false);
                    }
                    else if (response.status == (int)Define.ErrorCode.StatusCode.TOURNAMENT_TEAM_OVER)
                    {
                        // チームオーバー
                        SetCautionData(ErrorType.NotConditions);
                    }
                    else if (response.status == (int)Define.ErrorCode.StatusCode.TOURNAMENT_ENTRY_OVER)
                    {
                        // エントリー締め切り
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status, GoToMain, false);
                    }
                    else if (response.status == 0)
                    {
                        // A status of 0 is treated like SUCCESS and shows the finished page;
                        // statuses not listed go to the system error dialog.
                        SetCautionData(ErrorType.Entry);
                    }
                    else
                    {
                        // 予期せぬステータスエラー 
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status, GoToMain, false);
                    }
                };
                // Keeps the coroutine alive until the request task finishes.
                yield return WaitTask(service);
            }
        }

        /// <summary>
        /// Callback for the system error dialogs; the pressed button is ignored. It closes the
        /// dialog, posts the main menu cue and ends the tournament if a worker is found.
        /// </summary>
        private void GoToMain(SystemDialogManager.Button button)
        {
            Close();
            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.MainMenu));
            var tournamentSceneWorker = SceneManager.FindWorker<TournamentSceneWorker>();
            if(tournamentSceneWorker != null)
            {
                tournamentSceneWorker.TerminateTournament();
            }

        }

        /// <summary>
        /// Hides every message and condition label and the background first, then shows only what
        /// the type needs, so nothing from an earlier page lingers. Header_Title is not reset, so
        /// NotEntry, NotConditions, NotOrder and NotSetting keep the title written last.
        /// </summary>
        private void SetCautionData(ErrorType type)
        {
            var tournamentInfo = TournamentSceneWorker.currentTournamentInfo;

            errorType = type;

            Labels.Window_Explantory.gameObject.SetActive(false);
            Labels.Conditions_Caution.gameObject.SetActive(false);

            Labels.Conditions_Cost.gameObject.SetActive(false);
            Labels.Conditions_Legend.gameObject.SetActive(false);
            Labels.Conditions_Original.gameObject.SetActive(false);
            Labels.Conditions_League.gameObject.SetActive(false);

            Labels.Conditions_Owner.gameObject.SetActive(false);
            Labels.Conditions_Class.gameObject.SetActive(false);
            Labels.Conditions_Ticket.gameObject.SetActive(false);

            BackGround.SetActive(false);

            // Buttons are set before the labels so that the layout matches the type stored above.
            InitButtons(type);

            switch (type)
            {
                case ErrorType.NotEntry:
                    Labels.Window_Explantory.gameObject.SetActive(true);
                    Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ERROR_ENTRY_TIME_PAST);
                    break;
                case ErrorType.NotConditions:
                    Labels.Conditions_Caution.gameObject.SetActive(true);
                    Labels.Conditions_Owner.gameObject.SetActive(true);
                    Labels.Conditions_Class.gameObject.SetActive(true);
                    Labels.Conditions_Ticket.gameObject.SetActive(true);
                    // Reads unmatch flags from response, so that field must already hold a server
                    // reply.
                    SetOwnerStateCaution();
                    break;
                case ErrorType.NotOrder:
                    BackGround.SetActive(true);
                    Labels.Conditions_Caution.gameObject.SetActive(true);
                    Labels.Conditions_Cost.gameObject.SetActive(true);
                    Labels.Conditions_Legend.gameObject.SetActive(true);
                    Labels.Conditions_Original.gameObject.SetActive(true);
                    Labels.Conditions_League.gameObject.SetActive(true);
                    // Also reads the reply's unmatch flags, so response must already be set.
                    checkOrder();
                    break;
                case ErrorType.NotSetting:
                    Labels.Window_Explantory.gameObject.SetActive(true);
                    Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_ORDER_UNSET);
                    break;
                case ErrorType.RunEntry:
                    Labels.Header_Title.text = GetText(TextId.TOURNAMENT_CONFIRMED);
                    Labels.Window_Explantory.gameObject.SetActive(true);
                    Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_RUN);
                    break;
                case ErrorType.Entry:
                    Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ENTRY);
                    Labels.Window_Explantory.gameObject.SetActive(true);
                    Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_FINISH);
                    break;
                case ErrorType.NoEntryBack:
                    Labels.Header_Title.text = GetText(TextId.TOURNAMENT_ENTRY);
                    Labels.Window_Explantory.gameObject.SetActive(true);
                    Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_NOT_END);
                    break;
                case ErrorType.UseTicketCheck:
                    Labels.Header_Title.text = GetText(TextId.TOURNAMENT_CONFIRMED);
                    Labels.Window_Explantory.gameObject.SetActive(true);
                    // The ticket item's name, the required ticket count and the held ticket count
                    // fill the three wildcards of the message.
                    var itemName = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(tournamentInfo.ticketId).Name;
                    Labels.Window_Explantory.text = GetText(TextId.TOURNAMENT_ENTRY_RUN_VALID_ITEM, new Dictionary<TextWildCard, string> { { TextWildCard.LineFesOpenDate, itemName }, { TextWildCard.TournamentTicketType, tournamentInfo.requiredTicketNum.ToString() }, { TextWildCard.LaboTicket, tournamentInfo.ticketNum.ToString() } });
                    break;
            }
        }

        private void InitButtons(ErrorType type)
        {
            switch (type)
            {
                case ErrorType.RunEntry:
                case ErrorType.NoEntryBack:
                case ErrorType.UseTicketCheck:
                    Buttons.OK.gameObject.SetActive(false);
                    Buttons.OC_OK.gameObject.SetActive(true);
                    Buttons.OC_Cancel.gameObject.SetActive(true);
                    break;
                default:
                    Buttons.OK.gameObject.SetActive(true);
                    Buttons.OC_OK.gameObject.SetActive(false);
                    Buttons.OC_Cancel.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Fills the three condition labels in order with the active owner-level, class and ticket
        /// limits. Each limit takes the first free label, and unused labels stay hidden and empty.
        /// Example: level bounds both 0, a class bound set and requiredTicketNum 2 give label 1 the
        /// class limit, label 2 the ticket limit, and leave label 3 hidden.
        /// </summary>
        private void SetOwnerStateCaution()
        {
            var tournamentInfo = TournamentSceneWorker.currentTournamentInfo;

            bool isOwnerTextOpen = false;
            bool isClassTextOpen = false;
            bool isItemTextOpen = false;

            // UIラベル配列
            var uiLabels = new List<UILabel>(){ Labels.Conditions_Owner, Labels.Conditions_Class, Labels.Conditions_Ticket };

            Labels.Conditions_Caution.text = GetText(TextId.TOURNAMENT_ENTRY_PLAYER_NONE); 

            foreach (var r in uiLabels)
            {
                r.text = string.Empty; // テキストの初期化
                r.gameObject.SetActive(false); //gameobject初期化

                // A limit counts as active when either bound is nonzero. The open flag keeps it
                // from being used for a second label, and SetLimitClearText gets true when the
                // reply's unmatch flag is 0.
                if ((tournamentInfo.levelFrom != 0 || tournamentInfo.levelTo != 0) && !isOwnerTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = GetText(TextId.TOURNAMENT_OWNERLIMIT, new Dictionary<TextWildCard, string>() { { TextWildCard.TournamentRankLimit, TournamentSceneWorker.GetOwnerLevelLimitText(tournamentInfo) } });
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentLevelUnmatch == 0) ? true : false);
                    isOwnerTextOpen = true;
                }
                // クラス制限
                else if ((tournamentInfo.classFrom != 0 || tournamentInfo.classTo != 0) && !isClassTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = GetText(TextId.TOURNAMENT_CLASSLIMIT, new Dictionary<TextWildCard, string>() { { TextWildCard.TournamentPlayerClassLimit, TournamentSceneWorker.GetClassLimitText(tournamentInfo) } });
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentClassUnmatch == 0) ? true : false);
                    isClassTextOpen = true;
                }
                else if (tournamentInfo.requiredTicketNum != 0 && !isItemTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = GetText(TextId.TOURNAMENT_ENTRY_ITEM, new Dictionary<TextWildCard, string>() { { TextWildCard.TournamentTicketName, MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName(CommonDefine.PresentType.ITEM, tournamentInfo.ticketId, 0) }, { TextWildCard.TournamentTicketType, tournamentInfo.requiredTicketNum.ToString() } });
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentTicketUnmatch == 0) ? true : false);
                    isItemTextOpen = true;
                }
            }
        }

        /// <summary>
        /// Fills the four order labels in order with the active restrictions, checked as cost,
        /// league, legend, original, team, over-age, under-age, foreign, normal and team number.
        /// Cost and league treat 0 as no limit, the range checks treat -1 as no limit, and team
        /// number needs a value above 0. Only the first four active restrictions get a label.
        /// Example: cost and legend set, everything else off, gives label 1 cost, label 2 legend,
        /// and labels 3 and 4 hidden.
        /// </summary>
        private void checkOrder()
        {
            var tournamentInfo = TournamentSceneWorker.currentTournamentInfo;

            bool isCostTextOpen = false;
            bool isLegendTextOpen = false;
            bool isOriginalTextOpen = false;
            bool isLeagueTextOpen = false;
            bool isTeamTextOpen = false;
            bool isOverAgeTextOpen = false;
            bool isUnderAgeTextOpen = false;
            bool isForeignTextOpen = false;
            bool isNormalTextOpen = false;
            bool isTeamNumberTextOpen = false;

            // UIラベル配列
            var uiLabels = new List<UILabel>() { Labels.Conditions_Cost, Labels.Conditions_Legend, Labels.Conditions_Original, Labels.Conditions_League };

            Labels.Conditions_Caution.text = GetText(TextId.TOURNAMENT_ENTRY_ORDER_OVERLIMIT);
            foreach (var r in uiLabels)
            {
                r.text = string.Empty; // テキストの初期化
                r.gameObject.SetActive(false); // gameobject初期化

                if ((tournamentInfo.costFrom != 0 || tournamentInfo.costTo != 0) && !isCostTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = TournamentSceneWorker.GetCostLimitText(tournamentInfo);
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentCostUnmatch == 0) ? true : false);
                    isCostTextOpen = true;
                    continue;
                }
                else if (tournamentInfo.leagueRestriction != 0 && !isLeagueTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = TournamentSceneWorker.GetLeagueLimitText(tournamentInfo);
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentLeagueUnmatch == 0) ? true : false);
                    isLeagueTextOpen = true;

                }
                else if ((tournamentInfo.legendFrom != -1 || tournamentInfo.legendTo != -1) && !isLegendTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = TournamentSceneWorker.GetLegendLimitText(tournamentInfo);
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentLegendUnmatch == 0) ? true : false);
                    isLegendTextOpen = true;
                    continue;
                }
                else if ((tournamentInfo.originalPlayerFrom != -1 || tournamentInfo.originalPlayerTo != -1) && !isOriginalTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = TournamentSceneWorker.GetOriginalLimitText(tournamentInfo);
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentOriginalUnmatch == 0) ? true : false);
                    isOriginalTextOpen = true;
                    continue;
                }
                else if ((tournamentInfo.teamFrom != -1 || tournamentInfo.teamTo != -1) && !isTeamTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = TournamentSceneWorker.GetTeamLimitText(tournamentInfo);
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentTeamUnmatch == 0) ? true : false);
                    isTeamTextOpen = true;
                    continue;
                }
                else if ((tournamentInfo.overAgeFrom != -1 || tournamentInfo.overAgeTo != -1) && !isOverAgeTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = TournamentSceneWorker.GetOverAgeLimitText(tournamentInfo);
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentOverAgeUnmatch == 0) ? true : false);
                    isOverAgeTextOpen = true;
                    continue;
                }
                else if ((tournamentInfo.underAgeFrom != -1 || tournamentInfo.underAgeTo != -1) && !isUnderAgeTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = TournamentSceneWorker.GetUnderAgeLimitText(tournamentInfo);
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentUnderAgeUnmatch == 0) ? true : false);
                    isUnderAgeTextOpen = true;
                    continue;
                }
                else if ((tournamentInfo.foreignFrom != -1 || tournamentInfo.foreignTo != -1) && !isForeignTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = TournamentSceneWorker.GetForeignLimitText(tournamentInfo);
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentForeignUnmatch == 0) ? true : false);
                    isForeignTextOpen = true;
                    continue;
                }
                else if ((tournamentInfo.normalFrom != -1 || tournamentInfo.normalTo != -1) && !isNormalTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = TournamentSceneWorker.GetNormalLimitText(tournamentInfo);
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentNormalUnmatch == 0) ? true : false);
                    isNormalTextOpen = true;
                    continue;
                }
                else if (tournamentInfo.teamNumberLimit > 0 && !isTeamNumberTextOpen)
                {
                    r.gameObject.SetActive(true);
                    r.text = TournamentSceneWorker.GetTeamNumberLimitText(tournamentInfo);
                    TournamentSceneWorker.SetLimitClearText(r.gameObject, (response.tournamentTeamNumberUnmatch == 0) ? true : false);
                    isTeamNumberTextOpen = true;
                    continue;
                }
            }
        }

    }
}
