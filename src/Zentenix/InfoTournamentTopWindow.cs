/*
 * Builds a tournament information window whose scroll list shows one of two tabs: a reward tab
 * with pickup rewards and a reward table, or an overview tab with the entry count, participation
 * conditions, member limits and notes. Open stores the TournamentInfo argument, starts CoOpen to
 * fetch two server responses in one combined request, and fills the header labels through Setup
 * without waiting. m_isResponseEnd keeps OnOpen and both tab handlers idle until CoOpen has stored
 * both responses. m_isSetuped, set at the end of OnOpen, enables the tab sound. Every tab rebuild
 * clears the scroll view and appends rows made from the scene's prefabs, and table rows fill a
 * left and a right cell side by side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// 大会情報ウィンドウ.
    /// </summary>
    public class InfoTournamentTopWindow : AppUIWindow
    {
        /// <summary>
        /// アクティブな Tab.
        /// </summary>
        public enum ActiveInfoTab
        {
            /// <summary>
            /// m_activeInfoTab starts at Overview, and OnOpen switches on this value to pick which
            /// toggle's handler it runs.
            /// </summary>
            Reward = 0,
            Overview = 1,
        }

        /// <summary>
        /// メンバリミット設定.
        /// </summary>
        private enum MemberLimit
        {
            /// <summary>
            /// Kinds of member-limit cell. AddMemberLimitTable queues them as ints in its own fixed
            /// order, which differs from the order declared here. AddMemberLimitTableElement
            /// switches on them to pick each cell's title and content text.
            /// </summary>
            COST_LIMIT,
            LEGEND_LIMIT,
            ORIGINAL_LIMIT,
            RESTRICTION_LIMIT,
            TEAM_LIMIT,
            OVER_AGE_LIMIT,
            UNDER_AGE_LIMIT,
            FOREIGN_LIMIT,
            NORMAL_LIMIT,
            TEAM_NUMBER_LIMIT,
            /// <summary>
            /// LIMIT_NONE has two roles. It pads an odd number of queued limits so the last row
            /// gets a "-" right cell. Queued alone, it marks a tournament with no member limits,
            /// which prints the UNLIMITED row instead.
            /// </summary>
            LIMIT_NONE,
        }

        /// <summary>
        /// テーブル用の画像種類数.
        /// </summary>
        private const int TABLE_NUM_S = 2;

        /// <summary>
        /// テーブル用の画像種類数.
        /// </summary>
        private const int TABLE_NUM_M = 4;

        /// <summary>
        /// テーブル用の画像種類数.
        /// </summary>
        private const int TABLE_NUM_L = 6;

        /// <summary>
        /// 表示切り替えボタン、達成時報酬一覧あるいは大会概要のどちらを表示しているか.
        /// </summary>
        private ActiveInfoTab m_activeInfoTab = ActiveInfoTab.Overview;

        /// <summary>
        /// スクロールビューコントローラ.
        /// </summary>
        private AppUIScrollViewController m_scrollViewController = null;

        /// <summary>
        /// お知らせ項目共用ユーティリティ.
        /// </summary>
        private InformationDialogUtility m_informationUtil = null;

        /// <summary>
        /// タイトルテキストラベル.
        /// </summary>
        private AppUILabel m_titleLabel = null;

        /// <summary>
        /// 大会期間ラベル.
        /// </summary>
        private AppUILabel m_tournamentLimitTimeLabel = null;

        /// <summary>
        /// 大会期間タイトルラベル.
        /// </summary>
        private AppUILabel m_tournamentLimitTitleLabel = null;

        /// <summary>
        /// 表彰期間ラベル.
        /// </summary>
        private AppUILabel m_rewardLimitTimeLabel = null;

        /// <summary>
        /// 表彰期間タイトルラベル.
        /// </summary>
        private AppUILabel m_rewardLimitTitleLabel = null;

        /// <summary>
        /// 達成時報酬一覧ボタン.
        /// </summary>
        private UIToggle m_rewardToggle;

        /// <summary>
        /// 大会概要ボタン.
        /// </summary>
        private UIToggle m_overviewToggle;

        /// <summary>
        /// 閉じるボタン.
        /// </summary>
        private AppUIButton m_closeButton = null;

        /// <summary>
        /// 大会概要情報.
        /// </summary>
        private ProtocolService.Param.TournamentInfo m_tournamentInfo = null;

        /// <summary>
        /// 達成時報酬一覧取得API.
        /// </summary>
        private ProtocolService.GetTournamentPickupReward.Response m_getTournamentPickupRewardResponse = null;

        /// <summary>
        /// 大会報酬設定取得API.
        /// </summary>
        private ProtocolService.GetTournamentReward.Response m_getTournamentRewardResponse = null;

        /// <summary>
        /// このウィンドウがセットアップされているかどうか.
        /// </summary>
        private bool m_isSetuped = false;

        /// <summary>
        /// リクエストが完了しているかどうか.
        /// </summary>
        private bool m_isResponseEnd = false;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="parent">親コントロール.</param>
        /// <param name="go">ゲームオブジェクト.</param>
        public InfoTournamentTopWindow(AppUIControl parent, GameObject go) : base(parent, go)
        {
            // InitializeUI runs during construction, so the labels, toggles, close button and
            // scroll view controller already exist when Open passes m_scrollViewController to
            // InformationDialogUtility. Without it, that argument would still be null.
            this.InitializeUI();
        }

        /// <summary>
        /// 後始末.
        /// </summary>
        public override void Dispose()
        {
            // Nothing window-specific is released here; cleanup is left to the base window.
            base.Dispose();
        }

        /// <summary>
        /// 更新.
        /// </summary>
        /// <param name="elapsedTime">経過時間.</param>
        public override void Update(float elapsedTime)
        {
            // The window does no per-frame work of its own. It changes only in response to open,
            // toggle and button events and the CoOpen coroutine.
            base.Update(elapsedTime);
        }

        /// <summary>
        /// このウィンドウ開いた時コールされます.
        /// </summary>
        /// <param name="args">引数.</param>
        public override void Open(object args)
        {
            // ParentScene must be an InfoTournamentSceneManager, because every prefab lookup in
            // this class goes through it. Any other scene type makes this cast throw
            // InvalidCastException.
            var scene = (InfoTournamentSceneManager)this.ParentScene;

            // The explanatory-text prefab handed to the utility is the same one this window's
            // AddText instantiates, so text rows added through either path come from one prefab.
            GameObject infoInformationListExplanatoryTextPrefab = scene.GetPrefabObject("label_listitem_explanatorytext");
            GameObject infoInformationListBlankPrefab = scene.GetPrefabObject("listitem_blank_24");
            // The utility gets the small title prefab, while this window's AddTitle instantiates
            // "listitem_title". The two kinds of title therefore come from different prefabs.
            GameObject listitemTitlePrefab = scene.GetPrefabObject("listitem_title_small");
            // This writes into the shared prefab, so every title item made from it afterwards
            // carries this text.
            UILabel listitemTitleLabel = listitemTitlePrefab.FindChild("Label", true).GetComponent<UILabel>();
            listitemTitleLabel.text = this.GetText(TextId.COMM_WEB_DISPLAY_CHANGE_BTN);
            // The player, manager and extra prefabs, plus the scene's mini card prefab, are only
            // handed to the utility. This window never instantiates them itself.
            GameObject playerCardPrefab = scene.GetPrefabObject("listitem_set_player");
            GameObject managerCardPrefab = scene.GetPrefabObject("listitem_set_manager");
            GameObject omakePrefab = scene.GetPrefabObject("listitem_set_omake");

            // A new utility is built on every Open call and bound to the same scroll view
            // controller. Rows it appends interleave with rows added by AddTitle and AddText, in
            // the order the Setup methods call them.
            m_informationUtil = new InformationDialogUtility(
                m_scrollViewController,
                infoInformationListBlankPrefab,
                infoInformationListExplanatoryTextPrefab,
                listitemTitlePrefab,
                playerCardPrefab,
                managerCardPrefab,
                omakePrefab,
                scene.m_miniCardPrefab);
            // args must be a TournamentInfo. CoOpen and Setup both read it right away, so a wrong
            // or null argument fails here.
            m_tournamentInfo = (ProtocolService.Param.TournamentInfo)args;
            // The coroutine runs on the application-wide core, so the requests are not tied to
            // this window's object.
            MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(this.CoOpen());
            // Setup only needs the tournament info, so the header labels fill in before the server
            // responses arrive.
            this.Setup();
        }

        /// <summary>
        /// ウィンドウがオープンしたときのイベント.
        /// </summary>
        /// <param name="sender">送信元.</param>
        /// <param name="args">引数.</param>
        public void OnOpen(object sender, object args)
        {
            // OnOpen can fire before the responses are stored, so nothing is drawn until they
            // exist. CoOpen draws the reward tab itself once they arrive.
            if (m_isResponseEnd == false)
            {
                return;
            }
            // Only the toggle marked to start active is redrawn. With m_activeInfoTab at its
            // initial Overview value, the overview tab is rebuilt here only when its toggle is set
            // to start active.
            switch (m_activeInfoTab)
            {
                case ActiveInfoTab.Reward:
                    // startsActive is the toggle's configured initial state, not its current
                    // value, so this check follows the panel setup rather than a tab the user
                    // picked.
                    if (m_rewardToggle.startsActive)
                    {
                        this.OnChangeReward();
                    }
                    break;
                case ActiveInfoTab.Overview:
                    if (m_overviewToggle.startsActive)
                    {
                        this.OnChangeOverview();
                    }
                    break;
            }

            // The tab sound plays only after this, so tabs drawn during opening stay silent.
            m_isSetuped = true;
        }

        /// <summary>
        /// UIを初期化.
        /// </summary>
        private void InitializeUI()
        {
            // Text
            m_titleLabel = this.GetLabel("Panel_InfoTournament/SceneBG/Label_Title");
            // Setup writes these labels and the title label without null checks, so each of these
            // paths must exist in the panel.
            m_tournamentLimitTimeLabel = this.GetLabel("Panel_InfoTournament/TournamentLimit/Label_Text_Time");
            m_tournamentLimitTitleLabel = this.GetLabel("Panel_InfoTournament/TournamentLimit/Label_Text_Title");
            m_rewardLimitTimeLabel = this.GetLabel("Panel_InfoTournament/RewardLimit/Label_Text_Time");
            m_rewardLimitTitleLabel = this.GetLabel("Panel_InfoTournament/RewardLimit/Label_Text_Title");

            // Button
            const string TabSetRewardPath = "Tab_set/Tab_Reward";
            // gameObject is overwritten with each tab object, so it ends up pointing at the last
            // tab that was looked up.
            this.gameObject = UnityExtention.FindChildPath(this.PanelRoot, TabSetRewardPath);
            // If the reward tab is missing, m_rewardToggle stays null. OnOpen and OnChangeReward
            // both read it without a null check once the responses are in, so the panel must
            // contain this tab.
            if (null != this.gameObject)
            {
                m_rewardToggle = this.gameObject.GetComponent<UIToggle>();
                // EventDelegate callbacks receive no arguments. That is why OnChangeReward reads
                // m_rewardToggle.value itself to learn whether this toggle turned on.
                EventDelegate.Add(m_rewardToggle.onChange, this.OnChangeReward);
            }

            const string TabSetOverviewPath = "Tab_set/Tab_Overview";
            // This is the same lookup and hookup as for the reward tab. After this line,
            // gameObject refers to the overview tab object.
            this.gameObject = UnityExtention.FindChildPath(this.PanelRoot, TabSetOverviewPath);
            if (null != this.gameObject)
            {
                m_overviewToggle = this.gameObject.GetComponent<UIToggle>();
                EventDelegate.Add(m_overviewToggle.onChange, this.OnChangeOverview);
            }

            // The close button is optional. If it is absent, no handler is attached, and the
            // window closes only through CoOpen's failure paths or other callers of Close.
            m_closeButton = this.GetButton("Panel_InfoTournament/Button_Close");
            if (null != m_closeButton)
            {
                // The handler closes through base.Close, which CoOpen's failure paths also reach
                // through this.Close.
                m_closeButton.onClick += this.OnClickClose;
            }

            // スクロールビュー
            GameObject scrollViewGameObject = this.PanelRoot.FindChildPath("Scroll View");
            GameObject scrollBarGameObject = this.PanelRoot.FindChildPath("Scroll Bar");
            // This single controller holds every row of both tabs. SetupReward and SetupOverview
            // empty and refill it rather than keeping one list per tab.
            m_scrollViewController = new AppUIScrollViewController(scrollViewGameObject, scrollBarGameObject, false);

            // OnOpen is hooked last, after both toggles and the scroll view exist, because it
            // reads them.
            this.onOpen += this.OnOpen;
        }

        /// <summary>
        /// 大会達成時報酬リストと大会報酬設定一覧をリクエストして、
        /// ウィンドウを初期化するコルーチン.
        /// </summary>
        /// <returns>コルーチン.</returns>
        private IEnumerator CoOpen()
        {
            // リクエストを作成
            ProtocolServiceList serviceList = new ProtocolServiceList();

            // 大会達成時報酬リスト要求
            var getTournamentPickupReward = new ProtocolService.GetTournamentPickupReward();
            // StartCoroutine runs this coroutine up to its first yield before returning, so this
            // line executes inside Open. Open assigns m_tournamentInfo just before starting the
            // coroutine, and reading tournamentId from a null field would throw
            // NullReferenceException.
            getTournamentPickupReward.request.tournamentId = m_tournamentInfo.tournamentId;
            // Both services go into one list, so RequestMulti sends them together and the
            // coroutine waits only once for both.
            serviceList.Add(getTournamentPickupReward);

            // 大会報酬設定一覧要求
            var getTournamentReward = new ProtocolService.GetTournamentReward();
            getTournamentReward.request.tournamentId = m_tournamentInfo.tournamentId;
            // Both requests carry the same tournament id, so the two stored responses describe the
            // same tournament.
            serviceList.Add(getTournamentReward);

            // リクエスト
            if (serviceList.Count > 0)
            {
                // RequestMulti returns a task, and WaitTask on the application core makes the
                // coroutine resume only after that task finishes. The success check below then
                // decides whether to continue.
                var request = ProtocolManager.RequestMulti(serviceList, false);
                yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(request);
                // If the combined request fails, the window closes without drawing either tab.
                // m_isResponseEnd stays false, so the tab handlers stay inert.
                if (!request.isSuccess)
                {
                    this.Close();
                    yield break;
                }
            }

            //
            // 大会達成時報酬リスト取得
            //
            m_getTournamentPickupRewardResponse = serviceList.GetServiceResponse<ProtocolService.GetTournamentPickupReward>() as ProtocolService.GetTournamentPickupReward.Response;
            // Each response is checked on its own. Either one failing shows the error dialog and
            // closes the window once the user dismisses it.
            if (m_getTournamentPickupRewardResponse.status != (int)Define.ErrorCode.StatusCode.Success)
            {
                // The pickup response is checked before the reward response. When both fail, only
                // the pickup status reaches the error dialog.
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                    (Define.ErrorCode.StatusCode)m_getTournamentPickupRewardResponse.status,
                    s =>
                    {
                        this.Close();
                    });
                // Leaving here keeps m_isResponseEnd false and skips the reward response check
                // entirely.
                yield break;
            }

            //
            // 大会報酬設定一覧取得
            //
            m_getTournamentRewardResponse = serviceList.GetServiceResponse<ProtocolService.GetTournamentReward>() as ProtocolService.GetTournamentReward.Response;
            // This check is reached only when the pickup response succeeded. The reward settings
            // response is judged the same way, by comparing its status with Success.
            if (m_getTournamentRewardResponse.status != (int)Define.ErrorCode.StatusCode.Success)
            {
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                    (Define.ErrorCode.StatusCode)m_getTournamentRewardResponse.status,
                    s =>
                    {
                        this.Close();
                    });
                yield break;
            }

            // This must be set before OnChangeReward, which does nothing while it is false.
            m_isResponseEnd = true;

            // 報酬一覧をセットアップ
            this.OnChangeReward();
        }

        /// <summary>
        /// UIをセットアップ.
        /// </summary>
        private void Setup()
        {
            // タイトル
            Dictionary<TextWildCard, string> replaceDict = new Dictionary<TextWildCard, string>();
            // The title text replaces the TournemantName wildcard with the tournament name. The
            // wildcard is used exactly as the enum spells it.
            replaceDict.Add(TextWildCard.TournemantName, m_tournamentInfo.name);
            m_titleLabel.Text = this.GetText(TextId.INFO_TOURNAMENT_WEB_TITLE, replaceDict);
            m_tournamentLimitTitleLabel.Text = this.GetText(TextId.INFO_TOURNAMENT_WEB_PERIOD_TEXT);
            // The period texts get their own dictionary, so the tournament-name key added for the
            // title does not carry over into them.
            replaceDict.Clear();
            replaceDict = new Dictionary<TextWildCard, string>();
            // The entry start and end dates are inserted as the strings the tournament info holds.
            // This class applies no date formatting.
            replaceDict.Add(TextWildCard.StartDate, m_tournamentInfo.entryStartDate);
            replaceDict.Add(TextWildCard.EndDate, m_tournamentInfo.entryEndDate);
            m_tournamentLimitTimeLabel.Text = this.GetText(TextId.INFO_TOURNAMENT_WEB_PERIOD, replaceDict);

            // 表彰期間
            m_rewardLimitTitleLabel.Text = this.GetText(TextId.INFO_TOURNAMENT_WEB_PRESENT_PERIOD_TEXT);
            replaceDict.Clear();
            replaceDict = new Dictionary<TextWildCard, string>();
            // The award period shows only an end date, taken from resultEndDate through the
            // EndDate wildcard.
            replaceDict.Add(TextWildCard.EndDate, m_tournamentInfo.resultEndDate);
            m_rewardLimitTimeLabel.Text = this.GetText(TextId.INFO_TOURNAMENT_WEB_RANKING_RECEIVE_PERIOD, replaceDict);

            // 開く
            base.Open();
        }

        /// <summary>
        /// 閉じるボタン押下時イベント.
        /// </summary>
        /// <param name="sender">送信元.</param>
        /// <param name="args">イベント引数.</param>
        private void OnClickClose(object sender, object args)
        {
            // Both arguments are ignored, and any click simply closes the window through the base
            // implementation.
            base.Close();
        }

        /// <summary>
        /// 一覧ボタン押下時イベント.
        /// </summary>
        private void OnChangeReward()
        {
            // Toggle changes before the data arrives are ignored. Their content is drawn later
            // from CoOpen or OnOpen.
            if (m_isResponseEnd == false)
            {
                return;
            }
            // onChange fires for both the toggle turning on and the one turning off. Only the one
            // now on rebuilds the list.
            if (m_rewardToggle.value)
            {
                // SetupReward reads both stored responses, which is why it is reached only past
                // the m_isResponseEnd check above.
                this.SetupReward();
            }

            // m_isSetuped becomes true only in an OnOpen call made after the responses are stored.
            // Until then, tab changes are silent, and this includes the reward draw that CoOpen
            // triggers itself.
            if (m_isSetuped)
            {
                SeHandler.Instance.Play(9);
            }
        }

        /// <summary>
        /// 概要ボタン押下時イベント.
        /// </summary>
        private void OnChangeOverview()
        {
            if (m_isResponseEnd == false)
            {
                return;
            }
            // Same guard as the reward tab: only the newly active tab rebuilds.
            if (m_overviewToggle.value)
            {
                // SetupOverview also reads the pickup response for its notes text, so it needs the
                // same data guard as the reward tab.
                this.SetupOverview();
            }

            if (m_isSetuped)
            {
                SeHandler.Instance.Play(9);
            }
        }

        /// <summary>
        /// 達成時報酬一覧の情報をセットアップ.
        /// </summary>
        private void SetupReward()
        {
            // 座標初期化のため一度すべてのアイテムを破棄
            m_scrollViewController.RemoveAll();

            // 報酬情報
            Dictionary<TextWildCard, string> replaceDict = new Dictionary<TextWildCard, string>();
            // The first section title names the tournament. The tournament's detail text follows
            // it, with HTML tag conversion.
            replaceDict.Add(TextWildCard.TournemantName, m_tournamentInfo.name);
            this.AddTitle(this.GetText(TextId.INFO_TOURNAMENT_WEB_ACHIEVED_TITLE_1, replaceDict));
            this.AddText(m_tournamentInfo.tournamentDetail, true /* doConvert */);

            // Blank rows from the utility separate the sections. The order is title, detail text,
            // blank, pickup rewards, two blanks, reward table title, blank, reward table, blank,
            // caution text.
            m_informationUtil.AddBlank();

            // 達成ピックアップ報酬
            this.AddTitle(this.GetText(TextId.INFO_TOURNAMENT_WEB_ACHIEVED_TITLE_2));
            // The pickup section lists players first, then managers, then items, all taken from
            // the same pickupReward object in the pickup response.
            m_informationUtil.AddDetailPlayer(m_getTournamentPickupRewardResponse.pickupReward.miniPlayerInfoList, 0, null, true, false);

            // One Point Effectの説明文言出し分け
            var pickupPlayer =
                m_getTournamentPickupRewardResponse.pickupReward.miniPlayerInfoList.Find(obj => obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0);
            // The effect explanation is added once, right after the player list, when at least one
            // pickup player has a positive point or parameter event power. Find stops at the first
            // such player.
            if (pickupPlayer != null)
            {
                // This text goes through the utility's AddText rather than this window's AddText,
                // so the utility builds and sizes the row.
                m_informationUtil.AddText(this.GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true /* doConvert */);
            }

            m_informationUtil.AddDetailManager(m_getTournamentPickupRewardResponse.pickupReward.managerCardInfoList, 0, null, true, false);
            // Items are passed with ScenePattern.ItemInventory and close the pickup section before
            // the two blank rows.
            m_informationUtil.AddDetailItem(m_getTournamentPickupRewardResponse.pickupReward.itemInfoList, null, ScenePattern.ItemInventory);

            m_informationUtil.AddBlank();
            m_informationUtil.AddBlank();

            // 報酬設定一覧
            this.AddTitle(this.GetText(TextId.INFO_TOURNAMENT_WEB_ACHIEVED_TITLE_3));
            m_informationUtil.AddBlank();
            // The reward table adds its own header row plus one row per reward condition. It sits
            // between the blank above and the caution text below.
            this.AddTournamentRewardTable();

            m_informationUtil.AddBlank();
            // rewardCaution comes from the pickup response, not from the reward settings response,
            // and is converted like the detail text.
            this.AddText(m_getTournamentPickupRewardResponse.rewardCaution, true);

            // スクロールビュー入りなおし
            m_scrollViewController.AdjustScrollPosition();
            // The scroll view is reopened only after every row exists and AdjustScrollPosition has
            // run on the rebuilt list.
            m_scrollViewController.Open(true);
        }

        /// <summary>
        /// 大会概要の情報をセットアップ.
        /// </summary>
        private void SetupOverview()
        {
            // 座標初期化のため一度すべてのアイテムを破棄
            m_scrollViewController.RemoveAll();

            // 大会概要
            this.AddTitle(this.GetText(TextId.INFO_TOURNAMENT_WEB_SUMMARY_TITLE_1));
            Dictionary<TextWildCard, string> replaceDict = new Dictionary<TextWildCard, string>();
            replaceDict.Add(TextWildCard.TournemantName, m_tournamentInfo.name);
            // The tournament name goes into a detail title built by the utility, not into a plain
            // text row.
            m_informationUtil.AddDetailTitle(this.GetText(TextId.INFO_TOURNAMENT_WEB_TOURNAMENT_NAME, replaceDict));

            // 応募人数
            this.AddNumberOfPlayerTable();

            // Each overview table is followed by a blank row, so the entry count, participation
            // and member-limit tables stay apart.
            m_informationUtil.AddBlank();

            // 参加条件
            this.AddParticipationConditionTable();

            m_informationUtil.AddBlank();

            // メンバーリミット
            this.AddMemberLimitTable();

            m_informationUtil.AddBlank();

            // 記載事項
            this.AddTitle(this.GetText(TextId.INFO_TOURNAMENT_WEB_SUMMARY_TITLE_2));
            m_informationUtil.AddBlank();
            // overviewCauiton also comes from the pickup response. The overview tab therefore
            // depends on that response even though it draws no rewards.
            this.AddText(m_getTournamentPickupRewardResponse.overviewCauiton, true);

            // スクロールビュー入りなおし
            m_scrollViewController.AdjustScrollPosition();
            // This ends with the same adjust-then-open sequence as SetupReward, after the list has
            // been fully rebuilt.
            m_scrollViewController.Open(true);
        }

        /// <summary>
        /// タイトルを追加.
        /// </summary>
        /// <param name="text">タイトル文字列.</param>
        private void AddTitle(string text)
        {
            // Each title row is instantiated from "listitem_title" by the scroll view controller.
            // If the controller returns null, nothing is added and the text is dropped.
            var scene = (InfoTournamentSceneManager)this.ParentScene;
            GameObject listitemTitlePrefab = scene.GetPrefabObject("listitem_title");
            GameObject titleItem = m_scrollViewController.AddItemWithUIDragScrollView(listitemTitlePrefab);
            if (titleItem != null)
            {
                // SpriteAdjust runs before SetActive, so the row's background sprite is blanked
                // before the row first shows.
                this.SpriteAdjust(titleItem);
                titleItem.SetActive(true);
                // A missing Label_Title child or UILabel leaves the row in the list without text
                // rather than failing.
                GameObject labelTitleObject = titleItem.FindChildPath("Label_Title");
                if (labelTitleObject != null)
                {
                    UILabel labelTitle = labelTitleObject.GetComponent<UILabel>();
                    if (labelTitle != null)
                    {
                        labelTitle.text = text;
                        labelTitle.NoLocalize();
                    }
                }
            }
        }

        /// <summary>
        /// テキストを追加.
        /// </summary>
        /// <param name="text">テキスト文字列.</param>
        /// <param name="doConvert">アイコンの変換をするか.</param>
        private void AddText(string text, bool doConvert)
        {
            UILabel labelText;

            var scene = (InfoTournamentSceneManager)this.ParentScene;
            GameObject listitemExplanatorytextPrefab = scene.GetPrefabObject("label_listitem_explanatorytext");
            // AddItemWithUIDragScrollView appends the row to the end of the scroll list. The row's
            // height is corrected afterwards by AdjustItemSize.
            GameObject explanatorytextItem = m_scrollViewController.AddItemWithUIDragScrollView(listitemExplanatorytextPrefab);
            // SetActive runs before the null check. A failed instantiation throws here instead of
            // being skipped.
            explanatorytextItem.SetActive(true);
            if (explanatorytextItem != null)
            {
                this.SpriteAdjust(explanatorytextItem);

                // The explanatory-text prefab must carry a BoxCollider, because its size is read
                // without a null check.
                BoxCollider listitemBoxCollider = explanatorytextItem.GetComponent<BoxCollider>();
                // The prefab's collider height is taken before the text is set. It is passed as
                // the base size when the item is resized to the measured text bounds.
                float height = listitemBoxCollider.size.y;

                // The UILabel sits on the row root itself, unlike title rows, whose label is a
                // child object.
                labelText = explanatorytextItem.GetComponent<UILabel>();
                if (labelText != null)
                {
                    if (doConvert)
                    {
                        // With doConvert, HTML tags in the text go through
                        // TextManager.ConvertHtmlTag before display. Every AddText call in this
                        // class passes true.
                        labelText.text = TextManager.ConvertHtmlTag(text);
                        labelText.NoLocalize();
                    }
                    else
                    {
                        labelText.text = text;
                        labelText.NoLocalize();
                    }
                }

                // The item's bounds are measured after the text is set, so the row height follows
                // the wrapped text.
                Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(
                    explanatorytextItem.transform,
                    explanatorytextItem.transform,
                    false,
                    true);

                m_scrollViewController.AdjustItemSize(explanatorytextItem, bound.size.y, false, height);
            }
        }

        /// <summary>
        /// スプライト挿入前に元の画像を非表示にする.
        /// </summary>
        /// <param name="item">一覧に加えeアイテム.</param>
        private void SpriteAdjust(GameObject item)
        {
            UISprite backSprite;
            // Rows without a UISprite on their root object are left unchanged.
            if ((backSprite = item.GetComponent<UISprite>()) != null)
            {
                backSprite.enabled = true;
                // The background sprite stays enabled with an empty name, so the prefab's own
                // image does not show behind the row.
                backSprite.spriteName = string.Empty;
            }
        }

        /// <summary>
        /// 応募人数を追加..
        /// </summary>
        private void AddNumberOfPlayerTable()
        {
            GameObject labelTitle;
            UILabel labelTitleLabel;
            var scene = (InfoTournamentSceneManager)this.ParentScene;
            // The entry count table is two rows: a header made from the title prefab and a single
            // value row.
            GameObject listitemNumplayerTitlePrefab = scene.GetPrefabObject("listitem_table_numplayer_title");
            GameObject tableTitleItem = m_scrollViewController.AddItemWithUIDragScrollView(listitemNumplayerTitlePrefab);
            if (tableTitleItem != null)
            {
                this.SpriteAdjust(tableTitleItem);
                tableTitleItem.SetActive(true);
                labelTitle = tableTitleItem.FindChildPath("Label_TableTitleText");
                if (labelTitle != null)
                {
                    labelTitleLabel = labelTitle.GetComponent<UILabel>();
                    if (labelTitleLabel != null)
                    {
                        labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_NUMBER_PLAYER_TITLE);
                        labelTitleLabel.NoLocalize();
                    }
                }
            }

            // The value row uses the "listitem_table_numplayer" prefab, which the other overview
            // tables also use for their UNLIMITED row.
            GameObject listitemNumplayerPrefab = scene.GetPrefabObject("listitem_table_numplayer");
            // tableTitleItem is reused for the value row. The header row is already in the list
            // and is not touched again.
            tableTitleItem = m_scrollViewController.AddItemWithUIDragScrollView(listitemNumplayerPrefab);
            if (tableTitleItem != null)
            {
                this.SpriteAdjust(tableTitleItem);
                tableTitleItem.SetActive(true);
                labelTitle = tableTitleItem.FindChildPath("Label_TableTitleText");
                if (labelTitle != null)
                {
                    labelTitleLabel = labelTitle.GetComponent<UILabel>();
                    if (labelTitleLabel != null)
                    {
                        Dictionary<TextWildCard, string> replaceDict = new Dictionary<TextWildCard, string>();
                        // entryLimit is printed as a plain number. A value of 0 is shown as 0,
                        // with no unlimited special case in this table.
                        replaceDict.Add(TextWildCard.NumPlayer, m_tournamentInfo.entryLimit.ToString());
                        labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_NUMBER_PLAYER, replaceDict);
                        labelTitleLabel.NoLocalize();
                    }
                }
            }
        }

        /// <summary>
        /// 参加条件を追加.
        /// </summary>
        private void AddParticipationConditionTable()
        {
            GameObject tableConditionSet;
            GameObject labelTitle;
            GameObject labelText;
            UILabel labelTitleLabel;
            // Counts how many of class and level were written as conditions, from 0 to 2. The
            // ticket block later uses this count to find a free cell.
            int conditionsCount = 0;

            var scene = (InfoTournamentSceneManager)this.ParentScene;
            // The header row is added before the all-zero check, so even the UNLIMITED case has
            // its table title.
            GameObject listitemTableConditionsTitlePrefab = scene.GetPrefabObject("listitem_table_conditions_title");
            GameObject tableConditionsTitle = m_scrollViewController.AddItemWithUIDragScrollView(listitemTableConditionsTitlePrefab);
            if (tableConditionsTitle != null)
            {
                this.SpriteAdjust(tableConditionsTitle);
                tableConditionsTitle.SetActive(true);
                labelTitle = tableConditionsTitle.FindChildPath("Label_TableTitleText");
                if (labelTitle != null)
                {
                    labelTitleLabel = labelTitle.GetComponent<UILabel>();
                    if (labelTitleLabel != null)
                    {
                        labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE);
                        labelTitleLabel.NoLocalize();
                    }
                }
            }
            // All zero means no participation conditions. A single UNLIMITED row replaces the
            // condition table, and the method returns early.
            if (m_tournamentInfo.levelFrom == 0 &&
                m_tournamentInfo.levelTo == 0 &&
                m_tournamentInfo.classFrom == 0 &&
                m_tournamentInfo.classTo == 0 &&
                m_tournamentInfo.requiredTicketNum == 0)
            {
                GameObject listitemNumplayerPrefab = scene.GetPrefabObject("listitem_table_numplayer");
                tableConditionsTitle = m_scrollViewController.AddItemWithUIDragScrollView(listitemNumplayerPrefab);
                if (tableConditionsTitle != null)
                {
                    this.SpriteAdjust(tableConditionsTitle);
                    tableConditionsTitle.SetActive(true);
                    labelTitle = tableConditionsTitle.FindChildPath("Label_TableTitleText");
                    if (labelTitle != null)
                    {
                        labelTitleLabel = labelTitle.GetComponent<UILabel>();
                        if (labelTitleLabel != null)
                        {
                            labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_UNLIMITED);
                            labelTitleLabel.NoLocalize();
                        }
                    }
                }

                return;
            }

            // 大会条件
            GameObject listitemConditionsPrefab = scene.GetPrefabObject("listitem_table_conditions");
            // One row with L and R halves holds class and level. The ticket, as a third condition,
            // may need a second row.
            tableConditionSet = m_scrollViewController.AddItemWithUIDragScrollView(listitemConditionsPrefab);

            string classDispSide;
            string levelDispSide;

            // 大会達成条件：クラスがあるか、レベルがあるかで表示する順番を変える
            if (m_tournamentInfo.classFrom != 0 || m_tournamentInfo.classTo != 0)
            {
                // Example: with classFrom 0, classTo 0 and levelFrom 10, level goes to L and a "-"
                // class cell goes to R. Any class bound puts class in L and level in R.
                classDispSide = "L";
                levelDispSide = "R";
            }
            else
            {
                classDispSide = "R";
                levelDispSide = "L";
            }

            // If this row cannot be created, the class, level and ticket cells are all skipped,
            // because the ticket block is inside this check.
            if (tableConditionSet != null)
            {
                // クラス
                this.SpriteAdjust(tableConditionSet);
                tableConditionSet.SetActive(true);
                labelTitle = tableConditionSet.FindChildPath("TableConditions_Set_" + classDispSide + "/Label_Title_TableText");
                if (labelTitle != null)
                {
                    labelTitleLabel = labelTitle.GetComponent<UILabel>();
                    if (labelTitleLabel != null)
                    {
                        if (m_tournamentInfo.classFrom != 0 || m_tournamentInfo.classTo != 0)
                        {
                            labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION);
                            // The count rises only when a class bound exists. A class-free
                            // tournament leaves a "-" title in the class cell.
                            ++conditionsCount;
                        }
                        else
                        {
                            labelTitleLabel.text = "-";
                        }
                        labelTitleLabel.NoLocalize();
                    }
                }

                labelTitle = tableConditionSet.FindChildPath("TableConditions_Set_" + classDispSide + "/Label_TableText");
                if (labelTitle != null)
                {
                    labelTitleLabel = labelTitle.GetComponent<UILabel>();
                    string classFromText = string.Empty;
                    string classFromText2 = string.Empty;
                    string classToText = string.Empty;
                    string classToText2 = string.Empty;

                    // Only a lower class bound: that class plus OVER.
                    if (m_tournamentInfo.classFrom != 0 && m_tournamentInfo.classTo == 0)
                    {
                        classFromText = this.ConvertLeagueRankToString(m_tournamentInfo.classFrom);
                        classFromText2 = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER);
                    }
                    else if (m_tournamentInfo.classFrom == 0 && m_tournamentInfo.classTo != 0)
                    {
                        // With only an upper class bound, the text shows classTo with the UNDER
                        // postfix.
                        classFromText = this.ConvertLeagueRankToString(m_tournamentInfo.classTo);
                        classFromText2 = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER);
                    }
                    else if (m_tournamentInfo.classFrom == m_tournamentInfo.classTo)
                    {
                        // Equal bounds give ONLY. When both are 0 this branch also matches and
                        // calls the converter with 0, but that text is not used, because the label
                        // shows "-" below.
                        classFromText = this.ConvertLeagueRankToString(m_tournamentInfo.classFrom);
                        classFromText2 = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_ONLY);
                    }
                    else
                    {
                        // Different, nonzero bounds give two segments: the lower bound with OVER
                        // and the upper bound with UNDER. They are joined by two spaces below.
                        classFromText = this.ConvertLeagueRankToString(m_tournamentInfo.classFrom);
                        classToText = this.ConvertLeagueRankToString(m_tournamentInfo.classTo);
                        classFromText2 = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER);
                        classToText2 = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER);
                    }

                    if (labelTitleLabel != null)
                    {
                        if (m_tournamentInfo.classFrom != 0 || m_tournamentInfo.classTo != 0)
                        {
                            Dictionary<TextWildCard, string> replaceDict = new Dictionary<TextWildCard, string>();
                            replaceDict.Add(TextWildCard.Class, classFromText);
                            replaceDict.Add(TextWildCard.Postfix, classFromText2);
                            labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_CLASS, replaceDict);
                            // A non-empty second segment exists only in the range case above.
                            if (classToText.Length != 0)
                            {
                                replaceDict.Clear();
                                replaceDict = new Dictionary<TextWildCard, string>();
                                replaceDict.Add(TextWildCard.Class, classToText);
                                replaceDict.Add(TextWildCard.Postfix, classToText2);
                                // Two spaces separate the OVER and UNDER segments, as they do in
                                // AddCommonLimitText.
                                labelTitleLabel.text += "  ";
                                labelTitleLabel.text += this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_CLASS, replaceDict);
                            }
                        }
                        else
                        {
                            labelTitleLabel.text = "-";
                        }
                        labelTitleLabel.NoLocalize();
                    }
                }

                // LV
                labelTitle = tableConditionSet.FindChildPath("TableConditions_Set_" + levelDispSide + "/Label_Title_TableText");
                if (labelTitle != null)
                {
                    labelTitleLabel = labelTitle.GetComponent<UILabel>();
                    if (labelTitleLabel != null)
                    {
                        if (m_tournamentInfo.levelFrom != 0 || m_tournamentInfo.levelTo != 0)
                        {
                            labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_LV);
                            // Counted the same way as the class title. With both class and level
                            // set, conditionsCount reaches 2.
                            ++conditionsCount;
                        }
                        else
                        {
                            labelTitleLabel.text = "-";
                        }
                        labelTitleLabel.NoLocalize();
                    }
                }

                labelTitle = tableConditionSet.FindChildPath("TableConditions_Set_" + levelDispSide + "/Label_TableText");
                if (labelTitle != null)
                {
                    string levelFromText = string.Empty;
                    string levelFromText2 = string.Empty;
                    string levelToText = string.Empty;
                    string levelToText2 = string.Empty;

                    // The level text follows the same branch rules as the class text above, using
                    // raw numbers instead of rank names.
                    if (m_tournamentInfo.levelFrom != 0 && m_tournamentInfo.levelTo == 0)
                    {
                        levelFromText = m_tournamentInfo.levelFrom.ToString();
                        levelFromText2 = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER);
                    }
                    else if (m_tournamentInfo.levelFrom == 0 && m_tournamentInfo.levelTo != 0)
                    {
                        levelFromText = m_tournamentInfo.levelTo.ToString();
                        levelFromText2 = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER);
                    }
                    else if (m_tournamentInfo.levelFrom == m_tournamentInfo.levelTo)
                    {
                        levelFromText = m_tournamentInfo.levelFrom.ToString();
                        levelFromText2 = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_ONLY);
                    }
                    else
                    {
                        // Example: levelFrom 10 and levelTo 30 give the CONDITION_LV text for 10
                        // with OVER, two spaces, then the text for 30 with UNDER. levelFrom 20
                        // with levelTo 0 gives only 20 with OVER.
                        levelFromText = m_tournamentInfo.levelFrom.ToString();
                        levelToText = m_tournamentInfo.levelTo.ToString();
                        levelFromText2 = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER);
                        levelToText2 = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER);
                    }

                    // Unlike in the class cell, the UILabel here is fetched after the texts are
                    // built. The label ends up the same either way.
                    labelTitleLabel = labelTitle.GetComponent<UILabel>();
                    if (labelTitleLabel != null)
                    {
                        if (m_tournamentInfo.levelFrom != 0 || m_tournamentInfo.levelTo != 0)
                        {
                            Dictionary<TextWildCard, string> replaceDict = new Dictionary<TextWildCard, string>();
                            replaceDict.Add(TextWildCard.Level, levelFromText);
                            replaceDict.Add(TextWildCard.Postfix, levelFromText2);
                            labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_LV, replaceDict);
                            if (levelToText.Length != 0)
                            {
                                replaceDict.Clear();
                                replaceDict = new Dictionary<TextWildCard, string>();
                                replaceDict.Add(TextWildCard.Level, levelToText);
                                replaceDict.Add(TextWildCard.Postfix, levelToText2);
                                labelTitleLabel.text += "  ";
                                labelTitleLabel.text += this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_LV, replaceDict);
                            }
                        }
                        else
                        {
                            labelTitleLabel.text = "-";
                        }
                        labelTitleLabel.NoLocalize();
                    }
                }

                // 消費アイテム
                if (m_tournamentInfo.requiredTicketNum != 0)
                {
                    // With both class and level set, conditionsCount is 2 and both cells are
                    // taken, so the default branch adds a second row for the ticket.
                    switch (conditionsCount)
                    {
                        // With no class or level, L holds the level "-" placeholder, which the
                        // ticket then overwrites.
                        case 0:
                            labelTitle = tableConditionSet.FindChildPath("TableConditions_Set_L/Label_Title_TableText");
                            labelText = tableConditionSet.FindChildPath("TableConditions_Set_L/Label_TableText");
                            break;
                        // With one condition, it sits in L because of the side choice above, so R
                        // is free.
                        case 1:
                            labelTitle = tableConditionSet.FindChildPath("TableConditions_Set_R/Label_Title_TableText");
                            labelText = tableConditionSet.FindChildPath("TableConditions_Set_R/Label_TableText");
                            break;
                        default:
                            // The second row's R half is set to "-" and its L half receives the
                            // ticket, so the ticket gets its own row with an empty neighbour cell.
                            listitemConditionsPrefab = scene.GetPrefabObject("listitem_table_conditions");
                            tableConditionSet = m_scrollViewController.AddItemWithUIDragScrollView(listitemConditionsPrefab);
                            if (tableConditionSet == null)
                            {
                                // If the extra row cannot be created, the ticket is not shown and
                                // the method ends.
                                return;
                            }
                            this.SpriteAdjust(tableConditionSet);
                            tableConditionSet.SetActive(true);
                            labelTitle = tableConditionSet.FindChildPath("TableConditions_Set_R/Label_Title_TableText");
                            if (labelTitle != null)
                            {
                                labelTitleLabel = labelTitle.GetComponent<UILabel>();
                                if (labelTitleLabel != null)
                                {
                                    labelTitleLabel.text = "-";
                                    labelTitleLabel.NoLocalize();
                                }
                            }

                            labelText = tableConditionSet.FindChildPath("TableConditions_Set_R/Label_TableText");
                            if (labelText != null)
                            {
                                labelTitleLabel = labelText.GetComponent<UILabel>();
                                if (labelTitleLabel != null)
                                {
                                    labelTitleLabel.text = "-";
                                    labelTitleLabel.NoLocalize();
                                }
                            }

                            labelTitle = tableConditionSet.FindChildPath("TableConditions_Set_L/Label_Title_TableText");
                            labelText = tableConditionSet.FindChildPath("TableConditions_Set_L/Label_TableText");
                            break;
                    }

                    // labelTitle and labelText now point at whichever free cell the switch chose.
                    if (labelTitle != null)
                    {
                        labelTitleLabel = labelTitle.GetComponent<UILabel>();
                        if (labelTitleLabel != null)
                        {
                            labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_ENTRY_ITEM);
                            labelTitleLabel.NoLocalize();
                        }
                    }

                    if (labelText != null)
                    {
                        labelTitleLabel = labelText.GetComponent<UILabel>();
                        if (labelTitleLabel != null)
                        {
                            // The ticket text is the reward item name for ticketId, with
                            // requiredTicketNum as the count, formatted by TextManager as an Item
                            // present.
                            labelTitleLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName(
                                Define.CommonDefine.PresentType.Item,
                                m_tournamentInfo.ticketId,
                                m_tournamentInfo.requiredTicketNum);
                            labelTitleLabel.NoLocalize();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// メンバーリミットを追加.
        /// </summary>
        private void AddMemberLimitTable()
        {
            // tableConditionsSet refers to the row currently being filled. The LinkedList keeps
            // the queued limits in insertion order for the loop below.
            GameObject tableConditionsSet = null;
            int iIndex = 0;
            LinkedList<int> memberLimitConditions = new LinkedList<int>();

            // リーグ制限
            if (m_tournamentInfo.leagueRestriction != 0)
            {
                // Any nonzero leagueRestriction queues the league cell. AddMemberLimitTableElement
                // decides how it is worded.
                memberLimitConditions.AddLast((int)MemberLimit.RESTRICTION_LIMIT);
            }

            // オリジナル選手数
            if (m_tournamentInfo.originalPlayerFrom != -1 ||
                m_tournamentInfo.originalPlayerTo != -1)
            {
                // For player counts, -1 marks an unset bound, so a limit is queued when at least
                // one end is not -1.
                memberLimitConditions.AddLast((int)MemberLimit.ORIGINAL_LIMIT);
            }

            // レジェンド選手数
            if (m_tournamentInfo.legendFrom != -1 ||
                m_tournamentInfo.legendTo != -1)
            {
                memberLimitConditions.AddLast((int)MemberLimit.LEGEND_LIMIT);
            }

            // コスト総計
            if (m_tournamentInfo.costFrom != 0 ||
                m_tournamentInfo.costTo != 0)
            {
                // Cost differs and uses 0 for an unset bound. AddMemberLimitTableElement remaps 0
                // to -1 before formatting.
                memberLimitConditions.AddLast((int)MemberLimit.COST_LIMIT);
            }

            // 球団数
            if (m_tournamentInfo.teamFrom != -1 ||
                m_tournamentInfo.teamTo != -1)
            {
                memberLimitConditions.AddLast((int)MemberLimit.TEAM_LIMIT);
            }

            // 年配選手数
            if (m_tournamentInfo.overAgeFrom != -1 ||
                m_tournamentInfo.overAgeTo != -1)
            {
                memberLimitConditions.AddLast((int)MemberLimit.OVER_AGE_LIMIT);
            }

            // 若手選手数
            if (m_tournamentInfo.underAgeFrom != -1 ||
                m_tournamentInfo.underAgeTo != -1)
            {
                memberLimitConditions.AddLast((int)MemberLimit.UNDER_AGE_LIMIT);
            }

            // 外国人選手数
            if (m_tournamentInfo.foreignFrom != -1 ||
                m_tournamentInfo.foreignTo != -1)
            {
                memberLimitConditions.AddLast((int)MemberLimit.FOREIGN_LIMIT);
            }

            // 通常選手数
            if (m_tournamentInfo.normalFrom != -1 ||
                m_tournamentInfo.normalTo != -1)
            {
                memberLimitConditions.AddLast((int)MemberLimit.NORMAL_LIMIT);
            }

            // リミットを満たす球団の最大数 0は無制限
            if (m_tournamentInfo.teamNumberLimit > 0)
            {
                // Only a positive teamNumberLimit is queued. Zero and negative values are treated
                // as no limit.
                memberLimitConditions.AddLast((int)MemberLimit.TEAM_NUMBER_LIMIT);
            }

            // 無制限の時
            if (memberLimitConditions.Count == 0)
            {
                // An empty queue gets a single LIMIT_NONE, which the loop below turns into the
                // UNLIMITED row.
                memberLimitConditions.AddLast((int)MemberLimit.LIMIT_NONE);
            } // 偶数ではないの時
            else if (memberLimitConditions.Count % 2 == 1)
            {
                // Padding to an even count gives each condition row two cells. Example: three
                // limits become four entries, giving rows [first, second] and [third, "-"].
                memberLimitConditions.AddLast((int)MemberLimit.LIMIT_NONE);
            }

            // The order in which entries were queued above is the display order: league, original,
            // legend, cost, team, over-age, under-age, foreign, normal, team count.
            foreach (int memberLimit in memberLimitConditions)
            {
                // 初回のとき
                if (iIndex == 0)
                {
                    GameObject labelTitle;
                    UILabel labelTitleLabel;
                    var scene = (InfoTournamentSceneManager)this.ParentScene;
                    GameObject listitemTableConditionsTitlePrefab = scene.GetPrefabObject("listitem_table_conditions_title");
                    // The table header is added once, on the first entry, before any condition
                    // row.
                    tableConditionsSet = m_scrollViewController.AddItemWithUIDragScrollView(listitemTableConditionsTitlePrefab);
                    if (tableConditionsSet != null)
                    {
                        this.SpriteAdjust(tableConditionsSet);
                        tableConditionsSet.SetActive(true);
                        labelTitle = tableConditionsSet.FindChildPath("Label_TableTitleText");
                        if (labelTitle != null)
                        {
                            labelTitleLabel = labelTitle.GetComponent<UILabel>();
                            if (labelTitleLabel != null)
                            {
                                labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_2);
                                labelTitleLabel.NoLocalize();
                            }
                        }
                    }

                    // 制限がないとき
                    if (memberLimitConditions.Count == 1 && memberLimit == (int)MemberLimit.LIMIT_NONE)
                    {
                        // A count of 1 holding LIMIT_NONE can come only from the empty queue,
                        // because padding leaves an odd count even and a nonempty even count
                        // unchanged.
                        GameObject listitemNumplayerPrefab = scene.GetPrefabObject("listitem_table_numplayer");
                        tableConditionsSet = m_scrollViewController.AddItemWithUIDragScrollView(listitemNumplayerPrefab);
                        if (tableConditionsSet != null)
                        {
                            this.SpriteAdjust(tableConditionsSet);
                            tableConditionsSet.SetActive(true);
                            labelTitle = tableConditionsSet.FindChildPath("Label_TableTitleText");
                            if (labelTitle != null)
                            {
                                labelTitleLabel = labelTitle.GetComponent<UILabel>();
                                if (labelTitleLabel != null)
                                {
                                    labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_UNLIMITED);
                                    labelTitleLabel.NoLocalize();
                                }
                            }
                        }

                        // This exits the foreach after the UNLIMITED row, so no empty condition
                        // row is added.
                        break;
                    }
                }

                // 偶数回のとき
                if (iIndex % 2 == 0)
                {
                    InfoTournamentSceneManager scene = (InfoTournamentSceneManager)this.ParentScene;
                    GameObject listitemTableConditionsLPrefab = scene.GetPrefabObject("listitem_table_conditions");
                    // Every even index opens a new two-cell row and fills its L half.
                    // tableConditionsSet then holds that row for the next entry.
                    tableConditionsSet = m_scrollViewController.AddItemWithUIDragScrollView(listitemTableConditionsLPrefab);
                    if (tableConditionsSet != null)
                    {
                        this.SpriteAdjust(tableConditionsSet);
                        tableConditionsSet.SetActive(true);
                        this.AddMemberLimitTableElement(tableConditionsSet, (MemberLimit)memberLimit, "L");
                    }
                }

                // 奇数回のとき
                if (iIndex % 2 == 1 && tableConditionsSet != null)
                {
                    // Odd indexes fill the R half of the row opened just before. If that row could
                    // not be created, tableConditionsSet is null and the entry is skipped.
                    this.AddMemberLimitTableElement(tableConditionsSet, (MemberLimit)memberLimit, "R");
                }

                // Example: with four entries, indexes 0 and 2 open rows, and indexes 1 and 3 fill
                // their right halves.
                ++iIndex;
            }
        }

        /// <summary>
        /// メンバーリミットを追加.
        /// </summary>
        /// <param name="item">作成済みアイテム.</param>
        /// <param name="memberLiimt">要素.</param>
        /// <param name="dispSide">左右どちらに表示するか.</param>
        private void AddMemberLimitTableElement(GameObject item, MemberLimit memberLiimt, string dispSide)
        {
            GameObject labelTitle;
            UILabel labelTitleLabel;
            string limitConditionText, limitContentText;

            // Only the league, team and age cases use this dictionary, and they replace it with a
            // fresh one before adding keys.
            Dictionary<TextWildCard, string> replaceDict = new Dictionary<TextWildCard, string>();

            // Each case sets a title text and a content text. Both are written to the cell on the
            // chosen side after the switch.
            switch (memberLiimt)
            {
                case MemberLimit.COST_LIMIT:
                    limitConditionText = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_COST);
                    int costFrom = m_tournamentInfo.costFrom;
                    int costTo = m_tournamentInfo.costTo;
                    // Cost uses 0 as "not set", while the shared formatter expects -1. Both ends
                    // are remapped first, so a 0 bound is not printed as "0 OVER/UNDER".
                    if (costFrom == 0)
                    {
                        costFrom = -1;
                    }
                    if (costTo == 0)
                    {
                        costTo = -1;
                    }
                    // Example: costFrom 0 and costTo 100 become -1 and 100, which
                    // AddCommonLimitText formats as 100 with UNDER.
                    limitContentText = this.AddCommonLimitText(costFrom, costTo, TextId.INFO_TOURNAMENT_WEB_CONDITION_COST, TextWildCard.Cost);
                    break;
                case MemberLimit.LEGEND_LIMIT:
                    limitConditionText = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_LEGEND_PLAYER);
                    // Legend, original, foreign and normal counts pass their raw from/to values,
                    // where -1 already means unset.
                    limitContentText = this.AddCommonLimitText(m_tournamentInfo.legendFrom, m_tournamentInfo.legendTo, TextId.INFO_TOURNAMENT_WEB_CONDITION_LEGEND_PLAYER, TextWildCard.Legend);
                    break;
                case MemberLimit.ORIGINAL_LIMIT:
                    limitConditionText = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_ORIGINAL_PLAYER);
                    limitContentText = this.AddCommonLimitText(m_tournamentInfo.originalPlayerFrom, m_tournamentInfo.originalPlayerTo, TextId.INFO_TOURNAMENT_WEB_CONDITION_ORIGINAL_PLAYER, TextWildCard.Original);
                    break;
                case MemberLimit.RESTRICTION_LIMIT:
                    limitConditionText = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_LEAGUE);
                    // Only 1 maps to central. Every other value reached here is shown as pacific.
                    if (m_tournamentInfo.leagueRestriction == 1)
                    {
                        replaceDict.Clear();
                        replaceDict = new Dictionary<TextWildCard, string>();
                        replaceDict.Add(TextWildCard.League, this.GetText(TextId.TOURNAMENT_LEAGUE_NAME_CENTRAL));
                        limitContentText = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_LEAGUE, replaceDict);
                    }
                    else
                    {
                        replaceDict.Clear();
                        replaceDict = new Dictionary<TextWildCard, string>();
                        replaceDict.Add(TextWildCard.League, this.GetText(TextId.TOURNAMENT_LEAGUE_NAME_PACIFIC));
                        limitContentText = this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_LEAGUE, replaceDict);
                    }
                    break;
                case MemberLimit.TEAM_LIMIT:
                    replaceDict.Clear();
                    replaceDict = new Dictionary<TextWildCard, string>();

                    // teamType is cast to the team enum, and the team's long name fills the title,
                    // so the cell names the team being counted.
                    replaceDict.Add(TextWildCard.BaseballTeamNameLong, TextManager.GetNpbTeamName((Define.CommonDefine.BaseballTeamType)m_tournamentInfo.teamType, TextManager.NpbTeamNameType.Long));
                    limitConditionText = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_TEAM, replaceDict);
                    limitContentText = this.AddCommonLimitText(m_tournamentInfo.teamFrom, m_tournamentInfo.teamTo, TextId.INFO_TOURNAMENT_WEB_CONDITION_TEAM, TextWildCard.Team);
                    break;
                case MemberLimit.OVER_AGE_LIMIT:
                    replaceDict.Clear();
                    replaceDict = new Dictionary<TextWildCard, string>();
                    // The age threshold goes into the title, while the content shows the allowed
                    // count of such players.
                    replaceDict.Add(TextWildCard.OverAge, m_tournamentInfo.overAge.ToString());
                    limitConditionText = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_OLD_OVER, replaceDict);
                    // The counts use the Over wildcard in the content text, separate from the
                    // OverAge wildcard that the title uses.
                    limitContentText = this.AddCommonLimitText(m_tournamentInfo.overAgeFrom, m_tournamentInfo.overAgeTo, TextId.INFO_TOURNAMENT_WEB_CONDITION_OLD_OVER, TextWildCard.Over);
                    break;
                case MemberLimit.UNDER_AGE_LIMIT:
                    replaceDict.Clear();
                    replaceDict = new Dictionary<TextWildCard, string>();
                    // The under-age threshold is filled into the OverAge wildcard. The title text
                    // for UNDER must read that wildcard.
                    replaceDict.Add(TextWildCard.OverAge, m_tournamentInfo.underAge.ToString());
                    limitConditionText = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_OLD_UNDER, replaceDict);
                    limitContentText = this.AddCommonLimitText(m_tournamentInfo.underAgeFrom, m_tournamentInfo.underAgeTo, TextId.INFO_TOURNAMENT_WEB_CONDITION_OLD_UNDER, TextWildCard.Under);
                    break;
                case MemberLimit.FOREIGN_LIMIT:
                    limitConditionText = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_FOREIGNER);
                    limitContentText = this.AddCommonLimitText(m_tournamentInfo.foreignFrom, m_tournamentInfo.foreignTo, TextId.INFO_TOURNAMENT_WEB_CONDITION_FOREIGNER, TextWildCard.Foreigner);
                    break;
                case MemberLimit.NORMAL_LIMIT:
                    limitConditionText = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_NORMAL);
                    limitContentText = this.AddCommonLimitText(m_tournamentInfo.normalFrom, m_tournamentInfo.normalTo, TextId.INFO_TOURNAMENT_WEB_CONDITION_NORMAL, TextWildCard.Normal);
                    break;
                // リミット条件を満たす球団の最大数
                case MemberLimit.TEAM_NUMBER_LIMIT:
                    // The number comes from teamNumberLimit, which is positive here because only
                    // positive values are queued.
                    limitConditionText = this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_TEAM_COUNT);
                    // The same value is passed as both bounds, so the formatter prints one number
                    // with an empty postfix, unless it is 25.
                    limitContentText = this.AddCommonLimitText(m_tournamentInfo.teamNumberLimit, m_tournamentInfo.teamNumberLimit, TextId.INFO_TOURNAMENT_WEB_TABLE_CONTENT_CONDITION_TEAM_COUNT, TextWildCard.MemberTeamNumber);
                    break;
                // LIMIT_NONE lands here and fills its cell with "-" on both lines.
                default:
                    limitConditionText = "-";
                    limitContentText = "-";
                    break;
            }

            // The side string picks TableConditions_Set_L or TableConditions_Set_R. A missing
            // label is skipped, so that part of the cell keeps its prefab text.
            labelTitle = item.FindChildPath("TableConditions_Set_" + dispSide + "/Label_Title_TableText");
            if (labelTitle != null)
            {
                labelTitleLabel = labelTitle.GetComponent<UILabel>();
                if (labelTitleLabel != null)
                {
                    labelTitleLabel.text = limitConditionText;
                    labelTitleLabel.NoLocalize();
                }
            }

            labelTitle = item.FindChildPath("TableConditions_Set_" + dispSide + "/Label_TableText");
            if (labelTitle != null)
            {
                labelTitleLabel = labelTitle.GetComponent<UILabel>();
                if (labelTitleLabel != null)
                {
                    labelTitleLabel.text = limitContentText;
                    labelTitleLabel.NoLocalize();
                }
            }
        }

        /// <summary>
        /// 共通のLimitText登録処理.
        /// </summary>
        /// <param name="from">条件Fromの値.</param>
        /// <param name="to">条件Toの値.</param>
        /// <param name="conditionTextId">条件のTextId.</param>
        /// <param name="conditionWC">条件のTextID用Ver.</param>
        /// <returns>ワイルドカードが適用された条件テキスト.</returns>
        private string AddCommonLimitText(int from, int to, string conditionTextId, TextWildCard conditionWC)
        {
            // The branch order decides the wording: first the 25 test, then equal bounds, then
            // both bounds set, then only from, and otherwise only to.
            string limitContentText;
            Dictionary<TextWildCard, string> replaceDict = new Dictionary<TextWildCard, string>();
            // A "from" of exactly 25 is shown as that value with the ONLY postfix and "to" is
            // ignored. This check runs before the from == to test, so 25/25 also gets ONLY and not
            // an empty postfix.
            if (from == 25)
            {
                replaceDict.Clear();
                replaceDict = new Dictionary<TextWildCard, string>();
                replaceDict.Add(conditionWC, from.ToString());
                replaceDict.Add(TextWildCard.Postfix, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_ONLY));
                limitContentText = this.GetText(conditionTextId, replaceDict);
            }
            else if (from == to)
            {
                // Equal bounds print one number with an empty postfix; for example,
                // teamNumberLimit 3 passed twice gives the text for 3 alone. Both bounds at -1
                // would also land here, but AddMemberLimitTable never queues that case.
                replaceDict.Clear();
                replaceDict = new Dictionary<TextWildCard, string>();
                replaceDict.Add(conditionWC, from.ToString());
                replaceDict.Add(TextWildCard.Postfix, string.Empty);
                limitContentText = this.GetText(conditionTextId, replaceDict);
            }
            else if (from != -1 && to != -1)
            {
                // Example: from 2 and to 5 give the text for 2 with OVER, two spaces, then the
                // text for 5 with UNDER.
                replaceDict.Clear();
                replaceDict = new Dictionary<TextWildCard, string>();
                replaceDict.Add(conditionWC, from.ToString());
                replaceDict.Add(TextWildCard.Postfix, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER));
                limitContentText = this.GetText(conditionTextId, replaceDict);
                limitContentText += "  ";
                replaceDict.Clear();
                replaceDict = new Dictionary<TextWildCard, string>();
                replaceDict.Add(conditionWC, to.ToString());
                replaceDict.Add(TextWildCard.Postfix, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER));
                limitContentText += this.GetText(conditionTextId, replaceDict);
            }
            else if (from != -1)
            {
                // Only a lower bound: from 3 with to -1 gives the text for 3 with OVER.
                replaceDict.Clear();
                replaceDict = new Dictionary<TextWildCard, string>();
                replaceDict.Add(conditionWC, from.ToString());
                replaceDict.Add(TextWildCard.Postfix, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER));
                limitContentText = this.GetText(conditionTextId, replaceDict);
            }
            else
            {
                // Reached when from is -1 and to is set: from -1 with to 4 gives the text for 4
                // with UNDER.
                replaceDict.Clear();
                replaceDict = new Dictionary<TextWildCard, string>();
                replaceDict.Add(conditionWC, to.ToString());
                replaceDict.Add(TextWildCard.Postfix, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER));
                limitContentText = this.GetText(conditionTextId, replaceDict);
            }

            return limitContentText;
        }

        /// <summary>
        /// フィールド号室を「〇〇リーグ」といった文言に変換する.
        /// </summary>
        /// <param name="leagueRank">差違対象のフィールド号室数値.</param>
        /// <returns>フィールド号室の文言.</returns>
        private string ConvertLeagueRankToString(int leagueRank)
        {
            string classString;
            // Unknown or out-of-range values fall back to the RANK2 text rather than failing.
            switch ((Define.CommonDefine.League)leagueRank)
            {
                // The class number is cast to the League enum. Only L_2 through L_7 have their own
                // rank texts.
                case Define.CommonDefine.League.L_2:
                    classString = this.GetText(TextId.COMM_RANK2);
                    break;
                case Define.CommonDefine.League.L_3:
                    classString = this.GetText(TextId.COMM_RANK3);
                    break;
                case Define.CommonDefine.League.L_4:
                    classString = this.GetText(TextId.COMM_RANK4);
                    break;
                case Define.CommonDefine.League.L_5:
                    classString = this.GetText(TextId.COMM_RANK5);
                    break;
                case Define.CommonDefine.League.L_6:
                    classString = this.GetText(TextId.COMM_RANK6);
                    break;
                case Define.CommonDefine.League.L_7:
                    classString = this.GetText(TextId.COMM_RANK7);
                    break;
                default:
                    classString = this.GetText(TextId.COMM_RANK2);
                    break;
            }
            // The condition suffix is appended here. Callers get a rank name with the suffix, for
            // example the RANK3 text followed by the condition text.
            classString = classString + this.GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION);
            return classString;
        }

        /// <summary>
        /// 報酬設定一覧を追加.
        /// </summary>
        private void AddTournamentRewardTable()
        {
            GameObject labelTitle;
            UILabel labelTitleLabel;
            var scene = (InfoTournamentSceneManager)this.ParentScene;
            // The reward table header is one row with two columns, for the condition and the
            // reward.
            GameObject listitemTableRewardTitlePrefab = scene.GetPrefabObject("listitem_table_reward_title");
            GameObject tableTitleItem = m_scrollViewController.AddItemWithUIDragScrollView(listitemTableRewardTitlePrefab);
            if (tableTitleItem != null)
            {
                this.SpriteAdjust(tableTitleItem);
                tableTitleItem.SetActive(true);
                labelTitle = tableTitleItem.FindChildPath("TableTitleText_set/Label_TableTitleText_1");
                if (labelTitle != null)
                {
                    labelTitleLabel = labelTitle.GetComponent<UILabel>();
                    if (labelTitleLabel != null)
                    {
                        labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_TITLE_CONDITION);
                        labelTitleLabel.NoLocalize();
                    }
                }
                labelTitle = tableTitleItem.FindChildPath("TableTitleText_set/Label_TableTitleText_2");
                if (labelTitle != null)
                {
                    labelTitleLabel = labelTitle.GetComponent<UILabel>();
                    if (labelTitleLabel != null)
                    {
                        labelTitleLabel.text = this.GetText(TextId.INFO_TOURNAMENT_WEB_TITLE_REWARD);
                        labelTitleLabel.NoLocalize();
                    }
                }
            }

            // The fixed rows are added in this order: placings from best to worst, then
            // participation, victory and representative. Ranking rows follow them.
            this.AddTournamentRewardTableElement(m_getTournamentRewardResponse.best1RewardList, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_CHAMPION));
            // Each fixed condition gets a row even when its list is empty. An empty list uses the
            // small prefab, keeps the prefab's icon state and shows an empty reward text.
            this.AddTournamentRewardTableElement(m_getTournamentRewardResponse.best2RewardList, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_SECOND));
            this.AddTournamentRewardTableElement(m_getTournamentRewardResponse.best4RewardList, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_BEST4));
            this.AddTournamentRewardTableElement(m_getTournamentRewardResponse.best8RewardList, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_BEST8));
            this.AddTournamentRewardTableElement(m_getTournamentRewardResponse.best16RewardList, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_BEST16));
            this.AddTournamentRewardTableElement(m_getTournamentRewardResponse.participationRewardList, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_PARTICIPATION));
            this.AddTournamentRewardTableElement(m_getTournamentRewardResponse.victoryRewardList, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_WIN));
            // The representative row uses the generic CONDITION text as its condition label rather
            // than a text of its own.
            this.AddTournamentRewardTableElement(m_getTournamentRewardResponse.representativeRewardList, this.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION));

            // 個別報酬こちらを追加していく
            if (m_getTournamentRewardResponse.rankingRewardList != null)
            {
                // Ranking rows follow in the order the response lists them. A null ranking list
                // just means there are no ranking rows.
                foreach (ProtocolService.Param.RankingRewardInfo info in m_getTournamentRewardResponse.rankingRewardList)
                {
                    string rankingRange;
                    // A single rank uses the one-value text. A range uses the two-value text, for
                    // example 11 to 20 giving Ranking=11 and Ranking2=20.
                    if (info.rankBegin == info.rankEnd)
                    {
                        Dictionary<TextWildCard, string> replaceDict = new Dictionary<TextWildCard, string>();
                        replaceDict.Add(TextWildCard.Ranking, info.rankBegin.ToString());
                        rankingRange = this.GetText(TextId.COMM_WEB_RANK_REWARD_CONDITION, replaceDict);
                    }
                    else
                    {
                        Dictionary<TextWildCard, string> replaceDict = new Dictionary<TextWildCard, string>();
                        replaceDict.Add(TextWildCard.Ranking, info.rankBegin.ToString());
                        replaceDict.Add(TextWildCard.Ranking2, info.rankEnd.ToString());
                        rankingRange = this.GetText(TextId.COMM_WEB_RANK_REWARD_CONDITION_RANGE, replaceDict);
                    }
                    // Each ranking entry reuses the same row builder, with the formatted rank text
                    // as its condition.
                    this.AddTournamentRewardTableElement(info.rewardItemList, rankingRange);
                }
            }
        }

        /// <summary>
        /// 報酬設定一覧を追加.
        /// </summary>
        /// <param name="rewardInfoList">報酬情報リスト.</param>
        /// <param name="titleText">タイトル.</param>
        private void AddTournamentRewardTableElement(List<ProtocolService.Param.RewardInfo> rewardInfoList, string titleText)
        {
            GameObject labelText, depends;
            UILabel labelTextLabel;
            InfoTournamentSceneManager scene = (InfoTournamentSceneManager)this.ParentScene;

            GameObject listitemTableRewardPrefab;
            // The row prefab grows with the reward count: up to 2 uses s, up to 4 uses m, and up
            // to 6 uses l. More than 6 also uses l, which has no larger prefab.
            if (rewardInfoList.Count <= TABLE_NUM_S)
            {
                listitemTableRewardPrefab = scene.GetPrefabObject("listitem_table_reward_s");
            }
            else if (rewardInfoList.Count <= TABLE_NUM_M)
            {
                listitemTableRewardPrefab = scene.GetPrefabObject("listitem_table_reward_m");
            }
            else if (rewardInfoList.Count <= TABLE_NUM_L)
            {
                listitemTableRewardPrefab = scene.GetPrefabObject("listitem_table_reward_l");
            }
            else
            {
                listitemTableRewardPrefab = scene.GetPrefabObject("listitem_table_reward_l");
            }
            // One row is appended per condition. Its first column gets the condition text and its
            // second column gets the reward names.
            GameObject tableTitleItem = m_scrollViewController.AddItemWithUIDragScrollView(listitemTableRewardPrefab);
            if (tableTitleItem != null)
            {
                this.SpriteAdjust(tableTitleItem);
                tableTitleItem.SetActive(true);
                labelText = tableTitleItem.FindChildPath("TableText_set/Label_TableText_1");
                if (labelText != null)
                {
                    labelTextLabel = labelText.GetComponent<UILabel>();
                    if (labelTextLabel != null)
                    {
                        labelTextLabel.text = titleText;
                        labelTextLabel.NoLocalize();
                    }
                }
                // Only the first reward picks the icon, and player-type rewards use a separate
                // icon object. Toggling both objects keeps a reused prefab from showing two icons.
                // An empty list keeps the prefab's own icon state.
                if (rewardInfoList.Count > 0)
                {
                    // The first reward's type decides which icon object is shown and which sprite
                    // it gets. Later rewards only add lines of text.
                    switch ((Define.CommonDefine.PresentType)rewardInfoList[0].type)
                    {
                        // Player falls through to PlayerByName, so both share the player icon.
                        case Define.CommonDefine.PresentType.Player:    // プレイヤー

                        case Define.CommonDefine.PresentType.PlayerByName:
                            depends = tableTitleItem.FindChildPath("Icon_Item");
                            if (depends != null)
                            {
                                depends.SetActive(false);
                            }
                            depends = tableTitleItem.FindChildPath("Icon_Item_Player");
                            if (depends != null)
                            {
                                depends.SetActive(true);
                                UISprite sprite = depends.GetComponent<UISprite>();
                                if (sprite != null)
                                {
                                    // The icon name is derived from the first reward's type and id
                                    // and applied to the player icon's sprite.
                                    ItemImageUtility.SetSprite(
                                        sprite,
                                        ApplicationModel.GetAchievedItemIconName(
                                        (Define.CommonDefine.PresentType)rewardInfoList[0].type,
                                        rewardInfoList[0].id));
                                }
                            }
                            break;
                        default:
                            depends = tableTitleItem.FindChildPath("Icon_Item_Player");
                            if (depends != null)
                            {
                                depends.SetActive(false);
                            }
                            depends = tableTitleItem.FindChildPath("Icon_Item");
                            if (depends != null)
                            {
                                depends.SetActive(true);
                                UISprite sprite = depends.GetComponent<UISprite>();
                                if (sprite != null)
                                {
                                    // Non-player rewards put their icon name, built the same way,
                                    // on the Icon_Item sprite instead.
                                    ItemImageUtility.SetSprite(
                                        sprite,
                                        ApplicationModel.GetAchievedItemIconName(
                                        (Define.CommonDefine.PresentType)rewardInfoList[0].type,
                                        rewardInfoList[0].id));
                                }
                            }
                            break;
                    }
                }

                labelText = tableTitleItem.FindChildPath("TableText_set/Label_TableText_2");
                if (labelText != null)
                {
                    labelTextLabel = labelText.GetComponent<UILabel>();
                    if (labelTextLabel != null)
                    {
                        // The reward column is cleared first, because the names are appended to it
                        // one by one.
                        labelTextLabel.text = string.Empty;
                        // A null list would throw at the Count check above. This method assumes
                        // every list from the response is non-null, unlike rankingRewardList,
                        // which is checked.
                        for (int idx = 0; idx < rewardInfoList.Count; ++idx)
                        {
                            // Each line is the achieved-reward name for the entry's type, id and
                            // num. Example: three rewards give three lines joined by two newlines,
                            // with none after the last.
                            labelTextLabel.text += MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName(
                                (Define.CommonDefine.PresentType)rewardInfoList[idx].type,
                                rewardInfoList[idx].id,
                                rewardInfoList[idx].num);
                            labelTextLabel.NoLocalize();

                            // 最終行のとき改行を行わない
                            if (idx != rewardInfoList.Count - 1)
                            {
                                labelTextLabel.text += Environment.NewLine;
                            }
                        }
                    }
                }
            }
        }
    }
}
