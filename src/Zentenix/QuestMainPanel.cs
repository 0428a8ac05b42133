/*
 * Drives the quest screen's main panel. It waits for quest cues that open the screen, builds a
 * scrolling list of quest rows for the selected panel (rookie, pennant, achievements or daily) and
 * tab, and slides the first rows into place. The quest data object from the first open cue is kept
 * and reused by every later rebuild. The fields panelType, rookieTabType and achieveTabType decide
 * which scroll view, prefab and category filter ListOpen uses. Side-bar and tab clicks update
 * those fields and the top bar's help button, then call ListOpen followed by the CoOpen coroutine;
 * ListOpen turns input off and CoOpen turns it back on, so the two run as a pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.Quest;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// Registers itself as a receiver for QuestCue messages. OnReceivedCue routes two cue ids to
	/// their handlers, and the handlers choose the panel to show.
	/// </summary>
	public class QuestMainPanel : UIElement, ICueReceiverBase, ICueReceiver<QuestCue>
	{
        //リストのアイテムの高さ
        const int ListItemHeight = 160;
        //アニメーションさせるリストの最大数
        const int ListMaxNum     = 3;

        /// <summary>
        /// The order matters. MakeRookieList compares spec.QuestCategory with the int value of this
        /// enum, so TeamOrganization through Open must stay 0 to 3 in the same order as the rookie
        /// quest categories. ToParticularPanelInit also casts a StartUpTab straight into this enum
        /// by its underlying number.
        /// </summary>
        public enum RookiePanelTab
        {
            TeamOrganization,
            Pennant,
            HomeTown,
            Open,
        }

        /// <summary>
        /// Seconds CoOpen waits after playing the open tweens, before first-time descriptions and
        /// re-enabling input. ListOpen resets it to 0.1 and adds the delay of the last animated
        /// row; for example, a last-row delay of 0.3 gives 0.4 s.
        /// </summary>
        float delayTime = 0;

        /// <summary>
        /// The four side-bar buttons. Start wires all of them to OnClickSideBar, which tells them
        /// apart by reference through UIButton.current.
        /// </summary>
        [Serializable]
        public class ButtonCollection
        {
            public UIButton Rookie;
            public UIButton Daily;
            public UIButton Pennant;
            public UIButton Achievements;
        }
        public ButtonCollection Buttons;
        /// <summary>
        /// Tab buttons inside the rookie panel, all wired to OnClickRookieTab and matched by
        /// reference against UIButton.current.
        /// </summary>
        [Serializable]
        public class RookieTabCollection
        {
            public UIButton TeamOrganization;
            public UIButton Pennant;
            public UIButton HomeTown;
            public UIButton Open;
        }
        public RookieTabCollection RookieTab;
        /// <summary>
        /// Tab buttons inside the achievements panel. Alubum maps to AchieveType.Alubum and Other
        /// maps to AchieveType.Another in OnClickAchieveTab.
        /// </summary>
        [Serializable]
        public class AchieveTabCollection
        {
            public UIButton Result;
            public UIButton HomeTown;
            public UIButton Alubum;
            public UIButton Other;
        }
        public AchieveTabCollection AchieveTab;
        [Serializable]
        public class WidgetCollection
        {
            //下の階層でもUIButtonを持っているので他の名前をつける
            public GameObject ButtonRookieObj;
            public GameObject ButtonDailyObj;
        }
        /// <summary>
        /// BadgeObj and BadgeLabel are paired by index and filled in the order of the counts from
        /// GetNoClearRookieQuestInfo. totalBadgeObj and totalLabel show the sum of those counts.
        /// </summary>
        [Serializable]
        public class BadgeCollection
        {
            public GameObject[] BadgeObj;
            public UILabel[] BadgeLabel;

            public UILabel totalLabel;

            public GameObject totalBadgeObj;
        }
        public WidgetCollection widget;
        public BadgeCollection badge;

        public UIButton OpenButtonRookie;               //新人クエスト
        public UIButton OpenButtonDaily;                //デイリー
        public UIScrollView[] scrollViews;              //互換性が効かないので必要分作る
        public GameObject[] listPrefabs;                //互換性が効かないので必要分作る

        //サウンド再生オブジェクト
        public GameObject simpleEventPlayer;

        public UIButton OpenButtonAchivement;           //功績ボタン
        public GameObject SidePanel;                    //サイドパネル

        /// <summary>
        /// Built lazily on the first cue received and reused for every later cue.
        /// </summary>
        private Cue.CallBackTable<QuestCue> callBackTable;
        /// <summary>
        /// Stored from the first open cue only. Later cues leave it in place even when they carry
        /// another object.
        /// </summary>
        private QuestAchievementsInfo Quest;
        /// <summary>
        /// Written only in ToParticularPanelInit's fallback branch, to pick whose UIPlayTween
        /// components CoOpen plays.
        /// </summary>
        private UIButton openButton;                    // 初回配属が終わっていた場合開くボタン
        public QuestType panelType;                               //現在の開いているパネル
        /// <summary>
        /// The UIPlayTween components CoOpen plays forward. Every path that leads to CoOpen assigns
        /// them first, from the button of the panel being opened.
        /// </summary>
        private UIPlayTween[] playTweens;
        private RookiePanelTab rookieTabType;
        private AchieveType achieveTabType;
        /// <summary>
        /// The last panel switched to. OnClickSideBar compares the new panelType against it and
        /// skips the rebuild when they match.
        /// </summary>
        private QuestType savePanelType;

        private ButtonColorController colorController;  // サイドボタンのカラーコントローラ

		// Main Top Bar
		TopBarSceneWorker topBar;

		public QuestMainPanel()
		{
		}
		
		/// <summary>
		/// AutoAllowInput is set before base.Awake runs, so the base class already sees it off
		/// during its own Awake.
		/// </summary>
		public override void Awake()
		{
            AutoAllowInput = false;
			base.Awake();
		}

		/// <summary>
		/// FirstButtonControllerSet does nothing until colorController exists. So the order here
		/// matters: an open cue handled before this method runs skips the side-bar highlighting and
		/// button re-enabling.
		/// </summary>
		void Start()
		{
			topBar = SceneManager.FindWorker<TopBarSceneWorker>();

			AddCueReceiver(Cue.Stream.Quest, this);

            UIButton[] buttons = new UIButton[]{ Buttons.Rookie, Buttons.Daily, Buttons.Pennant, Buttons.Achievements };
            UIButtonDelegater.DelegateAddAll(OnClickSideBar, buttons);

            // The Daily button is hidden from the start, and both open handlers also hide its
            // wrapper object.
            if(Buttons.Daily != null) NGUITools.SetActive(Buttons.Daily.gameObject, false);

            UIButton[] buttonsRookie = new UIButton[] { RookieTab.TeamOrganization, RookieTab.Pennant, RookieTab.HomeTown , RookieTab.Open };
            UIButtonDelegater.DelegateAddAll(OnClickRookieTab, buttonsRookie);

            UIButton[] buttonsAchieve = new UIButton[] { AchieveTab.Result, AchieveTab.HomeTown, AchieveTab.Alubum, AchieveTab.Other };
            UIButtonDelegater.DelegateAddAll(OnClickAchieveTab, buttonsAchieve);

            // These are the default tabs used when a side-bar press switches panel before any tab
            // has been pressed.
            rookieTabType = RookiePanelTab.TeamOrganization;
            achieveTabType = AchieveType.Result;

            colorController = SidePanel.AddComponent<ButtonColorController>();

            NGUIExtensions.ResetToBeginning(OpenButtonRookie.gameObject);
            NGUIExtensions.ResetToBeginning(OpenButtonDaily.gameObject);
        }

        void Update()
        {

        }

		public override void OnDestroy()
		{
			// Unregisters from the cue stream, so cues are no longer routed to a destroyed panel.
			RemoveCueReceiver(this);
			base.OnDestroy();
		}

		public void OnReceivedCue(QuestCue cue)
		{
			// The table is created on the first call only. Its entries map each handled cue id to
			// its private handler.
			if (callBackTable == null) {
                callBackTable = new Cue.CallBackTable<QuestCue>() {
                    { QuestCue.Id.MainPanelOpen,		OnReceivedCue_MainPanelOpen },
                    { QuestCue.Id.ToParticularPanel,    OnReceivedCue_ToParticularPanel},
				};
			}
			callBackTable.Execute(cue);
		}

        /// <summary>
        /// クエスト画面準備
        /// </summary>
        /// <param name="cue"></param>
        private void OnReceivedCue_MainPanelOpen(QuestCue cue)
        {
            // The cue parameter must be a QuestAchievementsInfo. Only the first open stores it;
            // later opens reuse the stored object.
            if (Quest == null) { Quest = (QuestAchievementsInfo)cue.parameter; }
            widget.ButtonDailyObj.SetActive(false);
            // The rookie button and its uncleared-quest badges only appear while rookie quests
            // remain uncleared.
            widget.ButtonRookieObj.SetActive(!Quest.isRookieClear);
            if (!Quest.isRookieClear){
                QuestNoClearInfomationSet();
            }
            FirstButtonControllerSet();

            // Pennant is the default panel. savePanelType is set too, so pressing Pennant on the
            // side bar straight away hits OnClickSideBar's early return. panelType must be set
            // before ListOpen, which reads it to choose the scroll view, prefab and list builder.
            panelType = savePanelType = QuestType.Pennant;
            ListOpen();
            UIElement.Tween tween = new UIElement.Tween();
            tween.Group = 1;
            tween.TargetIfExternal = gameObject;
            StartCoroutine(CoActionTween(new List<UIElement.Tween>() {
                                        tween,
            }));
            // playTweens is assigned before CoOpen starts, because CoOpen plays them after its 0.2
            // s wait. The true argument adds the window slide-in sound.
            playTweens = Buttons.Pennant.GetComponents<UIPlayTween>();
            StartCoroutine(CoOpen(true));
        }

        /// <summary>
        /// 新人クエスト未クリア情報表示
        /// </summary>
        private void QuestNoClearInfomationSet()
        {
            // Example: counts [2, 0, 1] show badge 0 with "2", hide badge 1, and show badge 2 with
            // "1". The total badge then shows "3"; a total of 0 hides the total badge.
            List<int> noClearQuests = Quest.GetNoClearRookieQuestInfo();
            int i = 0;
            foreach (int server in noClearQuests)
            {
                // Each badge is shown first and hidden again when its count is not positive. A
                // zero count therefore leaves the badge off and its old label text untouched.
                badge.BadgeObj[i].SetActive(true);
                if (server > 0) {
                    badge.BadgeLabel[i].text = server.ToString();
                }else{
                    badge.BadgeObj[i].SetActive(false);
                }
                i++;
            }
            int total = noClearQuests.Sum(l => l);
            badge.totalBadgeObj.SetActive(true);
            if (total > 0) {
                badge.totalLabel.text = total.ToString();
            }else {
                badge.totalBadgeObj.SetActive(false);
            }
        }

        /// <summary>
        /// ボタン再有効化と選択中ボタンを白枠表示
        /// </summary>
        /// <param name="startupWindow">最初に開いたウインドウ</param>
        private void FirstButtonControllerSet(
            QuestSceneWorker.StartUpWindow startupWindow = QuestSceneWorker.StartUpWindow.Pennant)
        {
            // colorController is created in Start. Until then this method returns at once, without
            // re-enabling or highlighting any button.
            if (colorController == null)
            {
                return;
            }

            // The colour controller receives the name of the button to highlight together with the
            // full list of side-bar button names.
            List<string> buttonNames = new List<string>()
            {
                "Button_Rookie", "Button_Daily", "Button_Pennant", "Button_Achievements"
            };

            // All four buttons are re-enabled first. The start window's button is then disabled,
            // so it stays as the current selection and cannot be pressed again. Any other startup
            // window value only re-enables the buttons.
            this.Buttons.Daily.isEnabled = true;
            this.Buttons.Rookie.isEnabled = true;
            this.Buttons.Pennant.isEnabled = true;
            this.Buttons.Achievements.isEnabled = true;

            if (startupWindow == QuestSceneWorker.StartUpWindow.Achievements)
            {
                colorController.SetButtonList("Button_Achievements", buttonNames);

				// The achievements start sets the help scene id and pushes the home-town
				// achievement help. This matches ToParticularPanelInit, which opens this window on
				// the HomeTown category.
				if (topBar != null)
				{
					topBar.HelpButton.SetSceneId(UnifiedUrl.Id.Quest);
					topBar.HelpButton.Push(UnifiedUrl.Id.QuestAchievementHometown);
				}

                this.Buttons.Achievements.isEnabled = false;

            }
            else if (startupWindow == QuestSceneWorker.StartUpWindow.Pennant)
            {
				if (topBar != null)
				{
					topBar.HelpButton.Push(UnifiedUrl.Id.QuestPennant);
				}

                colorController.SetButtonList("Button_Pennant", buttonNames);
                this.Buttons.Pennant.isEnabled = false;

            } else if (startupWindow == QuestSceneWorker.StartUpWindow.Rookie)
            {
				if (topBar != null)
				{
					topBar.HelpButton.Push(UnifiedUrl.Id.QuestRookie);
				}

                colorController.SetButtonList("Button_Rookie", buttonNames);
                this.Buttons.Rookie.isEnabled = false;
            }
        }

        /// <summary>
        /// 開いた時に特定のパネルを表示
        /// </summary>
        /// <param name="cue"></param>
        private void OnReceivedCue_ToParticularPanel(QuestCue cue)
        {
            // The parameter must be a ChangeMainPanelTypes. The quest object inside it is used
            // only when none is stored yet.
            var param = (ChangeMainPanelTypes)cue.parameter;
            if (Quest == null) { Quest = param.quest; }

            widget.ButtonDailyObj.SetActive(false);
            widget.ButtonRookieObj.SetActive(!Quest.isRookieClear);
            //ここで初期化
            ToParticularPanelInit(param.windowType, param.startTab);
            // ToParticularPanelInit has just set panelType, the tab fields and playTweens.
            // ListOpen and CoOpen read those fields afterwards, so this order must hold.
            FirstButtonControllerSet(param.windowType);
            ListOpen();
            StartCoroutine(CoOpen(true));
        }

        /// <summary>
        /// ヘルプボタンをセット
        /// </summary>
		/// <param name="sceneId">シーンID</param>
        private void HelpButtonSet(UnifiedUrl.Id sceneId)
        {
			if (topBar != null)
			{
				// Pop removes the previous panel's help entry before the new one is pushed.
				// Without a top bar, nothing changes.
				topBar.HelpButton.Pop();
				if (sceneId != UnifiedUrl.Id.QuestAchievements)
				{
					topBar.HelpButton.Push(sceneId);
				}
				else
				{
					// Special Handling for Achievements
					AchieveHelpButtonSet();
				}
			}
        }

        /// <summary>
        /// 実績のヘルプボタンをセット
        /// </summary>
        private void AchieveHelpButtonSet()
        {
            // Result and any other achievement type fall through to the general achievements help
            // entry.
            if (achieveTabType == AchieveType.HomeTown)
            {
				topBar.HelpButton.Push(UnifiedUrl.Id.QuestAchievementHometown);
            }
            else if (achieveTabType == AchieveType.Alubum)
            {
				topBar.HelpButton.Push(UnifiedUrl.Id.QuestAchievementAlbum);
            }
            else if (achieveTabType == AchieveType.Another)
            {
				topBar.HelpButton.Push(UnifiedUrl.Id.QuestAchievementOther);
            }
            else
            {
				topBar.HelpButton.Push(UnifiedUrl.Id.QuestAchievements);
            }
        }
        
        /// <summary>
        /// パネルを開く
        /// サイドバーのボタンを押したときのみ。
        /// </summary>
        private void OnClickSideBar()
		{
            // All side-bar buttons are re-enabled. The pressed one is disabled again in its branch
            // below, so the current panel's button cannot be pressed.
            Buttons.Daily.isEnabled = true;
            Buttons.Rookie.isEnabled = true;
            Buttons.Pennant.isEnabled = true;
            Buttons.Achievements.isEnabled = true;

            if (UIButton.current == Buttons.Rookie)
			{
                Buttons.Rookie.isEnabled = false;
				panelType = QuestType.Rookie;
				HelpButtonSet(UnifiedUrl.Id.QuestRookie);
                playTweens = Buttons.Rookie.GetComponents<UIPlayTween>();

            }
            else if (UIButton.current == Buttons.Pennant)
            {
				HelpButtonSet(UnifiedUrl.Id.QuestPennant);
                Buttons.Pennant.isEnabled = false;
				panelType = QuestType.Pennant;
                playTweens = Buttons.Pennant.GetComponents<UIPlayTween>();
            }
            else if (UIButton.current == Buttons.Achievements)
			{
				HelpButtonSet(UnifiedUrl.Id.QuestAchievements);
                Buttons.Achievements.isEnabled = false;
				panelType = QuestType.Achievements;
                playTweens = Buttons.Achievements.GetComponents<UIPlayTween>();
            }

			// Pressing the panel already shown returns here with no sound, rebuild or tween. So
			// does a press matching no branch, because panelType stays unchanged. The help entry
			// and playTweens have already been updated by then.
			if (panelType == savePanelType) return;
            savePanelType = panelType;
            SeHandler.Instance.Play(0);
			ListOpen();

            StartCoroutine(CoOpen(false));
		}

        /// <summary>
        /// 新人クエストのタブを押したとき
        /// </summary>
		private void OnClickRookieTab()
        {
			// A tab press stays inside the rookie panel and leaves savePanelType alone. The list
			// is rebuilt even when the same tab is pressed again.
			panelType = QuestType.Rookie;
            playTweens = Buttons.Rookie.GetComponents<UIPlayTween>();
			if (UIButton.current == RookieTab.TeamOrganization)
            {
				rookieTabType = RookiePanelTab.TeamOrganization;
            }
            else if (UIButton.current == RookieTab.Pennant)
            {                
				rookieTabType = RookiePanelTab.Pennant;
            }
            else if (UIButton.current == RookieTab.HomeTown)
			{				
				rookieTabType = RookiePanelTab.HomeTown;
            }
            else if (UIButton.current == RookieTab.Open)
            {
				rookieTabType = RookiePanelTab.Open;
            }
            SeHandler.Instance.Play(SystemSeID.TabSwitch);
            // Rebuilds the rookie list under the new rookieTabType filter, then CoOpen replays the
            // rookie button's tweens without the slide-in sound.
            ListOpen();
            StartCoroutine(CoOpen());
        }
		/// <summary>
		/// 功績クエストのタブを押したとき
		/// </summary>
		private void OnClickAchieveTab()
        {
			// The help button is refreshed after achieveTabType changes, because
			// AchieveHelpButtonSet picks its entry from that field.
			panelType = QuestType.Achievements;
            playTweens = Buttons.Achievements.GetComponents<UIPlayTween>();
			if (UIButton.current == AchieveTab.Result)
			{
				achieveTabType = AchieveType.Result;
			}
            else if (UIButton.current == AchieveTab.HomeTown)
            {
				achieveTabType = AchieveType.HomeTown;
            }
            else if (UIButton.current == AchieveTab.Alubum)
			{
				achieveTabType = AchieveType.Alubum;
            }
            else if (UIButton.current == AchieveTab.Other)
            {
				achieveTabType = AchieveType.Another;
            }
            SeHandler.Instance.Play(SystemSeID.TabSwitch);
            
            ListOpen();
            HelpButtonSet(UnifiedUrl.Id.QuestAchievements);
            StartCoroutine(CoOpen());
        }

		/// <summary>
		/// リストのオープン
		/// </summary>
		private void ListOpen()
        {
            // Input stays off until CoOpen finishes. Every caller in this panel starts CoOpen
            // right after ListOpen.
            Basic.AllowInput = false;
           
            // Old rows are cleared before the list is refilled. A null quest list returns right
            // after clearing and leaves the view empty.
            UIScrollView scrollView = scrollViews[(int)panelType];
            scrollView.GetComponent<UIScrollContent>().ClearAll();
            List<QuestInfo> questInfo = Quest.GetQuestInfoType(panelType);
            List<GameObject> listArray = new List<GameObject>();

            if (questInfo == null){ return; }

            // Rookie and achievement lists are filtered by their current tab. Every other panel
            // type uses the unfiltered builder.
            switch (panelType)
            {
                case QuestType.Rookie:
                    MakeRookieList(scrollView, questInfo, ref listArray);
                    break;
                case QuestType.Achievements:
                    MakeAchieveList(scrollView, questInfo, ref listArray);
                    break;
                default:
                    MakeNormalList(scrollView, questInfo, ref listArray);
                    break;
            }

            //位置の整列
            for (int i = 0; i < listArray.Count; i++)
            {
                GameObject go = listArray[i].gameObject;

                go.transform.localPosition = new Vector3(0f, ListItemHeight * -i);
            }
            scrollView.GetComponent<UIScrollContent>().SortSimple();

            //位置のアニメーション
            UITweener tween = null;
            int j = 0;
            int arrayNum = listArray.Count;
            // Only the first ListMaxNum rows slide in. With 5 rows, LimitNum is 3: rows 0 to 2 get
            // tweens, while rows 3 and 4 lose their TweenPosition and are placed directly at -480
            // and -640. With 2 rows, LimitNum is 2 and both animate.
            int LimitNum = Math.Min(arrayNum , ListMaxNum);
            delayTime = 0.1f;
            foreach (GameObject go in listArray)
            {
                //指定個数より多いときはアニメーションさせない
                if (arrayNum > LimitNum && j >= LimitNum)
                {
                    Destroy(go.GetComponent<TweenPosition>());
                    go.transform.localPosition = new Vector3(0f, ListItemHeight * -j);
                }
                else {
                    tween = SetAnimation(go, ListItemHeight, scrollView.panel.height, j);
                }
                j++;
            }

            // The view is reset now, while rows may still be moving. The finished callback resets
            // it again once the last animated row arrives.
            scrollView.ResetPosition();

            // tween holds the animated row with the highest index, which received the largest
            // added duration. Its onFinished triggers the final scroll reset.
            if (tween != null)
            {
                delayTime += tween.delay;
                EventDelegate.Add(tween.onFinished, () =>
                {
                    OnListAnimeFinished(scrollView);
                });
            }
        }

        /// <summary>
        /// リストのアニメーション終わり
        /// </summary>
        /// <param name="scrollView"></param>
        private void OnListAnimeFinished(UIScrollView scrollView)
        {
            // Recomputes the scroll bounds and scrollbars once the rows have reached their final
            // positions.
            scrollView.ResetPosition();
            scrollView.UpdateScrollbars();
        }

        /// <summary>
        /// アニメーション追加
        /// </summary>
        /// <param name="go">対象になるオブジェクト</param>
        /// <param name="height">リストの高さ</param>
        /// <param name="startHeight">初期の高さ</param>
        /// <param name="Count">リストの要素数</param>
        private UITweener SetAnimation(GameObject go, float height, float startHeight, int Count)
        {
            // An existing TweenPosition on the prefab is reused; otherwise one is added.
            TweenPosition tp = go.GetComponent<TweenPosition>();
            if (tp == null)
            {
                tp = go.AddComponent<TweenPosition>();
            }
            // Example: with a panel height of 800, height 160 and Count 2, the row moves from y =
            // -800 to y = -320. The delay takes the duration before the increase, and the duration
            // then grows by 0.1 s per index: a duration of 0.3 becomes delay 0.3 and duration 0.5.
            tp.from     = new Vector3(0f, (startHeight * -1));
            tp.to       = new Vector3(0f, (height *Count * -1));
            tp.delay    = tp.duration;
            tp.duration += (0.1f * Count);
            // Disabled and reset, so the row sits at its from position until the tween is played.
            tp.enabled  = false;
            tp.ResetToBeginning();
            return tp;
        }

        /// <summary>
        /// ノーマルパターンのリストセット
        /// </summary>
        /// <param name="scrollView"></param>
        /// <param name="questInfos">クエストのデータ</param>
        /// <param name="list">アニメーションをかけるリスト</param>
        private void MakeNormalList(UIScrollView scrollView, List<QuestInfo> questInfos, ref List<GameObject> list)
        {
            // Every quest gets a row. Only Pennant rows are filled, from the pennant spec; other
            // panel types keep the prefab's contents.
            foreach(var info in questInfos)
            {
                GameObject obj = (AddChild(scrollView.gameObject, listPrefabs[(int)panelType]));
                if (panelType == QuestType.Pennant)
                {
                    QuestPennantSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetQuestPennantSpec(info.questId);
                    obj.GetComponent<QuestListValueSet>().PennantListSet(info, spec);
                }
                list.Add(obj);
            }
        }

        /// <summary>
        /// アチーブメントパターンのリストセット
        /// </summary>
        /// <param name="scrollView"></param>
        /// <param name="questInfos">クエストのデータ</param>
        /// <param name="list">アニメーションをかけるリスト</param>
        private void MakeAchieveList(UIScrollView scrollView, List<QuestInfo> questInfos, ref List<GameObject> list)
        {
            foreach (var info in questInfos)
            {
                QuestAchievementsSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetQuestAchievementsSpec(info.questId);
                // Only quests whose spec category equals the current achievement tab's int value
                // get a row. AchieveType values must therefore match the category numbers.
                if (spec.QuestCategory != (int)achieveTabType) { continue; }
                GameObject obj = (AddChild(scrollView.gameObject, listPrefabs[(int)panelType]));
                obj.GetComponent<QuestListValueSet>().AchievementListSet(info, spec);
                list.Add(obj);
            }
        }

        /// <summary>
        /// 新人パターンのリストセット
        /// </summary>
        /// <param name="scrollView"></param>
        /// <param name="questInfos">クエストのデータ</param>
        /// <param name="list">アニメーションをかけるリスト</param>
        private void MakeRookieList(UIScrollView scrollView, List<QuestInfo> questInfos, ref List<GameObject> list)
        {
            foreach (var info in questInfos)
            {
                QuestRookieSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetQuestRookieSpec(info.questId);
                // Same category filter as the achievement list, using the rookie tab. Each rookie
                // row also gets its detail and shortcut callbacks wired to this panel.
                if (spec.QuestCategory != (int)rookieTabType) { continue; }
                GameObject obj = (AddChild(scrollView.gameObject,listPrefabs[(int)panelType]));
                obj.GetComponent<QuestListValueSet>().RookieListSet(info, spec);
                obj.GetComponent<QuestListValueSet>().PanelDetailButtonAct = DetailPanelOpen;
                obj.GetComponent<QuestListValueSet>().ShortcutButtonAct = LinkButtonClick;
                list.Add(obj);
            }
        }

        /// <summary>
        /// 詳細パネルボタンを押された
        /// </summary>
        /// <param name="type">クエストの種類</param>
        /// <param name="title">クエストの名前</param>
        /// <param name="detail">クエストの詳細</param>
        private void DetailPanelOpen(QuestType type,string title,string detail)
        {
            // The detail panel opens through a coroutine, so the click sound plays before the
            // detail cue is posted.
            StartCoroutine(CoClickSePlay(new QuestCue.QuestDetailParam()
            {
                type            = type,
                questTitle      = title,
                questDetail     = detail,
            }));
        }

        /// <summary>
        /// ボタンを押した音を鳴らして画面を開く
        /// </summary>
        /// <param name="Param"></param>
        private IEnumerator CoClickSePlay(QuestCue.QuestDetailParam Param)
        {
            // Input is blocked during the 0.3 s wait, so a second click cannot queue another
            // detail panel in the meantime.
            this.Basic.AllowInput = false;
            SeHandler.Instance.Play(0);
            yield return new WaitForSeconds(0.3f);
            PostCue(
                new QuestCue(Cue.Category.UI, QuestCue.Id.DetailPanelOpen)
                .With(Param)
            );
            this.Basic.AllowInput = true;
        }

        /// <summary>
        /// リンクボタンを押された
        /// </summary>
        /// <param name="type">選択したボタンの種類</param>
        private void LinkButtonClick(FacilityType type)
        {
            // None means the row has no link, so nothing is recorded or posted.
            if (type == FacilityType.None) { return; }
            // The shortcut is recorded on the quest data, and a home-town click cue is posted. The
            // help entry is popped before the facility cue.
            Quest.SetShortCut();
            PostCue(new QuestCue(Cue.Category.UI, QuestCue.Id.HomeTownButtonClick));

			if (topBar != null) { topBar.HelpButton.Pop(); }

            // Each facility type posts a FuncButton cue with the matching id. OwnerInfo instead
            // adds the owner information scene. Types with no branch stop after the common steps
            // above.
            if (type == FacilityType.Scout)
            {
                //スカウト
                PostCue(
                    new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton) .With(MainMenuCue.FuncButtonId.Scout)
                );
            }
            else if (type == FacilityType.Skill)
            {
                //スキル
                PostCue(
                    new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton) .With(MainMenuCue.FuncButtonId.Skill)
                );
            }
            else if (type == FacilityType.Orderchange)
            {
                //オーダー
                PostCue(
                    new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton) .With(MainMenuCue.FuncButtonId.OrderChange)
                );
            }
            else if (type == FacilityType.Excitematch)
            {
                //サクセス
                PostCue(
                    new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton) .With(MainMenuCue.FuncButtonId.ExciteMatch)
                );
            }
            else if (type == FacilityType.Traning)
            {
				//練習
                PostCue(
                    new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton) .With(MainMenuCue.FuncButtonId.Traning)
                );
            }
            else if (type == FacilityType.Studyabroad)
            {
                //E-Training
                PostCue(
                    new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton) .With(MainMenuCue.FuncButtonId.StudyAbroad)
                );
            }
            else if (type == FacilityType.Support)
            {
                //サブ
                PostCue(
                    new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton) .With(MainMenuCue.FuncButtonId.Support)
                );
            }
            else if (type == FacilityType.Original)
            {
                //オリジ
                PostCue(
                    new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton) .With(MainMenuCue.FuncButtonId.Original)
                );
            }
            else if (type == FacilityType.Fanclub)
            {
                //Fan
                PostCue(
                    new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton) .With(MainMenuCue.FuncButtonId.FanClub)
                );
            }
            else if (type == FacilityType.Pennant)
            {
                //ペナント
                PostCue(
          new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Pennant)
        );
            }
            else if (type == FacilityType.Hometown)
            {
                //ホームタウン
                PostCue(
                    new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton) .With(MainMenuCue.FuncButtonId.HomeTown)
                );
            }
            else if (type == FacilityType.OwnerInfo)
            {
                //オーナー情報
                SceneManager.AddScene(ScenePattern.OwnerInformation, new object[] { });
            }
        }

        /// <summary>
        /// メインメニュー画面遷移
        /// </summary>
        public void OnClickHomeButton()
		{
			// Pops this screen's help entry, plays a sound, posts the home-town click cue and
			// changes to the Top scene.
			if (topBar != null) { topBar.HelpButton.Pop(); }

            SeHandler.Instance.Play(1);
            PostCue(new QuestCue(Cue.Category.UI, QuestCue.Id.HomeTownButtonClick));
            SceneManager.ChangeScene(ScenePattern.Top, new object[] { });
		}

        /// <summary>
        /// 決められたパネルのリストビューを表示
        /// </summary>
        /// <param name="window">一番最初に開くウインドウ</param>
        /// <param name="tab">一番最初に開く新人クエストタブ</param>
        private void ToParticularPanelInit(QuestSceneWorker.StartUpWindow window, QuestSceneWorker.StartUpTab tab)
        {
            // The achievements window uses the achievement open button's tweens and filters the
            // list to the HomeTown category.
            if (window == QuestSceneWorker.StartUpWindow.Achievements)
            {
                playTweens = OpenButtonAchivement.GetComponents<UIPlayTween>();
                panelType = savePanelType = QuestType.Achievements;
                achieveTabType = AchieveType.HomeTown;
            }
            else if (window == QuestSceneWorker.StartUpWindow.Rookie && !Quest.isRookieClear)
            {
                panelType = QuestType.Rookie;
                playTweens = OpenButtonRookie.GetComponents<UIPlayTween>();
                rookieTabType = (RookiePanelTab)tab;
            }
            else
            {
                // Fallback: with rookie quests cleared, the Daily panel opens with the daily
                // button's tweens. Otherwise the rookie panel opens with the current rookie tab
                // and the rookie button's tweens.
                openButton = OpenButtonRookie;
                //クリア済みだったらデイリーを開く
                if (Quest.isRookieClear)
                {
                    openButton = OpenButtonDaily;
                    panelType = savePanelType = QuestType.Daily;
                }
                else
                {
                    panelType = QuestType.Rookie;
                }
                playTweens = openButton.GetComponents<UIPlayTween>();
            }
            // Badges are refreshed only while uncleared rookie quests exist.
            if (!Quest.isRookieClear) { QuestNoClearInfomationSet(); }
            //開いたときのタブの表示切替
            ChangeTabsActive(window, tab);
        }

        /// <summary>
        /// 開いたときのタブの表示切替
        /// </summary>
        /// <param name="window">一番最初に開くウインドウ</param>
        /// <param name="tab">一番最初に開く新人クエストタブ</param>
        private void ChangeTabsActive(QuestSceneWorker.StartUpWindow window, QuestSceneWorker.StartUpTab tab)
        {
            // Each toggle is on only when tab equals its value. The rookie toggles are compared
            // with the same four StartUpTab values, in the same order as the achievement toggles.
            // Other windows leave every toggle untouched.
            switch (window)
            {
                case QuestSceneWorker.StartUpWindow.Achievements:
                    AchieveTab.Result.GetComponent<UIToggle>().value    = tab == QuestSceneWorker.StartUpTab.Result;
                    AchieveTab.HomeTown.GetComponent<UIToggle>().value  = tab == QuestSceneWorker.StartUpTab.HomeTown;
                    AchieveTab.Alubum.GetComponent<UIToggle>().value    = tab == QuestSceneWorker.StartUpTab.PlayerAlbum;
                    AchieveTab.Other.GetComponent<UIToggle>().value     = tab == QuestSceneWorker.StartUpTab.Other;
                    break;
                case QuestSceneWorker.StartUpWindow.Rookie:
                    RookieTab.TeamOrganization.GetComponent<UIToggle>().value   = tab == QuestSceneWorker.StartUpTab.Result;
                    RookieTab.Pennant.GetComponent<UIToggle>().value            = tab == QuestSceneWorker.StartUpTab.HomeTown;
                    RookieTab.HomeTown.GetComponent<UIToggle>().value           = tab == QuestSceneWorker.StartUpTab.PlayerAlbum;
                    RookieTab.Open.GetComponent<UIToggle>().value               = tab == QuestSceneWorker.StartUpTab.Other;
                    break;
            }
        }

        /// <summary>
        /// 初回準備コルーチン
        /// </summary>
        /// <param name="se">オープンするからでる音</param>
        private IEnumerator CoOpen(bool se = false)
        {
            // After 0.2 s the open tweens play forward. The coroutine then waits delayTime, the
            // span ListOpen computed for its rows.
            yield return new WaitForSeconds(0.2f);
            foreach (var tween in playTweens)
            {
                tween.Play(true);
            }
            if (se)
            {
                SeHandler.Play(SystemSeID.WindowSlideIn);
            }
            yield return new WaitForSeconds(delayTime);

            // Shows at most one first-time description per open, chosen by the current panel type,
            // and only for the rookie, achievement and pennant panels. The completion callbacks do
            // nothing.
            if (panelType == QuestType.Rookie && FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.TrainingRookie))
            {
                FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.TrainingRookie, () =>
                {

                });
            }
            else if (panelType == QuestType.Achievements && FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.TrainingAchievement))
            {
                FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.TrainingAchievement, () =>
                {

                });
            }
            else if (panelType == QuestType.Pennant && FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.TrainigPennant))
            {
                FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.TrainigPennant, () =>
                {

                });
            }

            // Re-enables the input that ListOpen or CoClickSePlay turned off.
            Basic.AllowInput = true;
        }

        /// <summary>
        /// Payload of the ToParticularPanel cue: the window to open, its starting tab, and quest
        /// data used only when none is stored yet.
        /// </summary>
        public class ChangeMainPanelTypes
        {
            public QuestSceneWorker.StartUpWindow	windowType;
            public QuestSceneWorker.StartUpTab startTab;
            public QuestAchievementsInfo quest;

            public ChangeMainPanelTypes(QuestSceneWorker.StartUpWindow type, QuestSceneWorker.StartUpTab tab, QuestAchievementsInfo quest)
            {
                windowType = type;
                startTab = tab;
                this.quest = quest;
            }
        }
    }
}
