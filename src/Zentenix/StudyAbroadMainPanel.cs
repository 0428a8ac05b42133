/*
 * Drives the main study abroad screen through cues on the StudyAbroad stream. Awake registers the
 * receiver and wires the buttons. The first MainPanelOpen cue stores the StudyAbroadInfo that
 * every later step reads, fills the header labels, builds one place list item and logo icon per
 * place group, and plays the open animation. Later cues refresh the counts, run the start, return
 * or immediate-return event sequences as coroutines, toggle input, or route a place click to
 * either the limit dialog or the select panel. LateUpdate updates the drum wrap every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.StudyAbroad;

namespace Zentenix
{
    /// <summary>
    /// 留学メイン
    /// </summary>
    public class StudyAbroadMainPanel : UIElement, ICueReceiverBase, ICueReceiver<StudyAbroadCue>
    {
        /// <summary>
        /// Serializable so the buttons can be assigned in the Inspector. Order may be left empty
        /// and is then looked up by name in Awake.
        /// </summary>
        [System.Serializable]
        public class ButtonCollection
        {
            /// <summary>メインに戻るボタン</summary>
            public UIButtonCustom Main;
            /// <summary>留学条件ボタン</summary>
            public UIButtonCustom Condition;
            /// <summary>詳細ボタン</summary>
            public UIButtonCustom Detail;
            /// <summary>ショートカットメニューボタン</summary>
            public UIButtonCustom Order;
        }
        /// <summary>ボタン類</summary>
        public ButtonCollection Buttons;

        /// <summary>
        /// Serializable Inspector slots. TicketCountLabel and CompletableObject are overwritten in
        /// Start by a name lookup among the children.
        /// </summary>
        [System.Serializable]
        public class WidgetCollection
        {
            /// <summary>施設レベル</summary>
            public UILabel Level;
            /// <summary>留学実施中</summary>
            public UILabel Count;
            /// <summary>留学可能人数</summary>
            public UILabel CountMax;
            /// <summary>留学残券情報</summary>
            public UILabel TicketCountLabel;
            /// <summary>完了可能時のオブジェクト</summary>
            public GameObject CompletableObject;
            /// <summary>スクロールビュー</summary>
            public UIScrollView ScrollView;
            /// <summary>ラップ</summary>
            public GameObject Wrap;
        }
        /// <summary>ウィジェット類</summary>
        public WidgetCollection Widget;

        /// <summary>留学スポットを減らすアニメの間隔</summary>
        private const float ListAnimationDeley = 0.1f;
        /// <summary>表示可能上限</summary>
        private const int ListMaxNum = 5;
        /// <summary>スクロールしないリストの幅</summary>
        private const int ListItemWidth = 192;
        /// <summary>
        /// Base delay before the first list item slides in. Each later item adds
        /// ListAnimationDeley, so item 3 starts at 0.2 + 0.1 * 3 = 0.5 seconds.
        /// </summary>
        private const float ListStartAnimationDeley = 0.2f;

        /// <summary>
        /// Instantiated once per place group under Widget.Wrap by AbloadPlaceListSet.
        /// </summary>
        public GameObject listPrefab;
        /// <summary>
        /// Instantiated once per place group under LogoIconArea and positioned by the group's first
        /// spec.
        /// </summary>
        public GameObject logoIconPrefab;
        public GameObject LogoIconArea;
        public UIButton OpenButton;
        /// <summary>
        /// Prefab for the event player that each event coroutine instantiates. It is set to null in
        /// OnDestroy.
        /// </summary>
        public GameObject SimpleEventPlayer;
        /// <summary>
        /// Filled by MainPanelOpen from the scene manager. OnDestroy uses it to clear the help
        /// button's scene id.
        /// </summary>
        public TopBarSceneWorker topBarWorker;
        /// <summary>Callback処理テーブル Streamごとに1つ作る</summary>
        private Cue.CallBackTable<StudyAbroadCue> callBackTable;
        /// <summary>留学情報</summary>
        private StudyAbroadInfo StudyAbroad;

        /// <summary>uiPlayTween</summary>
        private UIPlayTween[] playTweens;

        /// <summary>
        /// Holds the most recently created event player. Each event coroutine overwrites it, and in
        /// the return sequences the second player replaces the first.
        /// </summary>
        private SimpleEventPlayer eventPlayer;
        
        /// <summary>
        /// Runs as a coroutine, so the child lookups wait until the application core exists,
        /// checked once per frame.
        /// </summary>
        private IEnumerator Start()
        {
            while (!ApplicationCore.IsExist)
            {
                yield return null;
            }

            // Lookups go by child name, recursively, so renaming "Label_Count" or
            // "Label_Caption_3" in the prefab breaks these bindings.
            GameObject go = UnityExtention.FindChild(gameObject, "Label_Count", true);
            Widget.TicketCountLabel = go.GetComponent<UILabel>();
            Widget.CompletableObject = UnityExtention.FindChild(gameObject, "Label_Caption_3", true);
            // Hidden until AbloadPanelSet shows it for a member count above zero.
            NGUITools.SetActive(Widget.CompletableObject, false);
            WindowManager.ChangeTopBarDepth(20, false);
        }

        /// <summary>
        /// The Detail lambda reads StudyAbroad when the button is clicked, not when it is wired, so
        /// it sees the info stored by the first MainPanelOpen cue.
        /// </summary>
        public override void Awake()
        {
            AddCueReceiver(Cue.Stream.StudyAbroad, this);
            base.Awake();

            // メインへ戻る
            EventDelegate.Add(Buttons.Main.onClick, OnClickGoToMain);
            // 留学条件画面へ遷移
            EventDelegate.Add(Buttons.Condition.onClick, () => PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.ConditionPanelOpen)));
            // 詳細ボタン
            EventDelegate.Add(Buttons.Detail.onClick, () => PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.InstitutionPanelOpen).With(StudyAbroad.facilityInfo)));
            // プレミアム留学への切り替えボタンが無い場合はショートカットオーダーの代替えボタンを探す
            if (Buttons.Order == null)
            {
                // Fallback button found by name. The ShortCutMenu scene is registered only when
                // this button exists.
                GameObject obj = UnityExtention.FindChild(gameObject, "Button_Team_Organization", true);
                if (obj != null)
                {
                    Buttons.Order = obj.GetComponent<UIButtonCustom>();
                    SceneManager.AddScene(ScenePattern.ShortCutMenu);
                }
            }

            // Covers both the Inspector-assigned button and the fallback. With neither present, no
            // shortcut handler is added.
            if (Buttons.Order != null)
            {
                EventDelegate.Add(Buttons.Order.onClick, () =>
                {
                    SeHandler.Instance.Play((int)SoundDefines.SE.ENTER);
                    ShortcutMenuSceneWorker.OpenShortCutMenu();
                });
            }

        }

        void LateUpdate()
        {
            // Calls GetComponent every frame, so Wrap must keep a WrapContentCenterOn component
            // for the panel's whole lifetime.
            Widget.Wrap.GetComponent<WrapContentCenterOn>().DrumUpdate();
        }

        public override void OnDestroy()
        {
            if (topBarWorker != null)
            {
                // Undoes the help scene id that MainPanelOpen set.
                topBarWorker.HelpButton.ClearSceneId();
            }
            RemoveCueReceiver(this);
            listPrefab = null;
            logoIconPrefab = null;
            SimpleEventPlayer = null;
            base.OnDestroy();
        }

        /// <summary>Cueを受ける</summary>
        public void OnReceivedCue(StudyAbroadCue cue)
        {
            // Built lazily on the first cue and reused afterwards. Each cue Id maps to exactly one
            // handler below.
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<StudyAbroadCue>
                {
                    { StudyAbroadCue.Id.MainPanelOpen, OnReceivedCue_MainPanelOpen },
                    { StudyAbroadCue.Id.MainPanelLeave, OnReceivedCue_MainPanelLeave },
                    { StudyAbroadCue.Id.MainPanelReturn, OnReceivedCue_MainPanelReturn },
                    { StudyAbroadCue.Id.StudyAbroadPlaceListClick, OnReceivedCue_PlaceListClick },
                    { StudyAbroadCue.Id.MainPanelResetOpen, OnReceivedCue_MainPanelResetOpen },
                    { StudyAbroadCue.Id.SetTicketInfo, OnReceivedCue_SetTicketInfo },
                    { StudyAbroadCue.Id.ReturnAbroadPlayer, OnReceivedCue_MainPanelResetOpenReturn },
                    { StudyAbroadCue.Id.ImmediateReturnAbroadPlayer, OnReceivedCue_MainPanelResetOpenImmediateReturn },
                };
            }
            callBackTable.Execute(cue);
        }

        /// <summary>
        /// Entry point of the screen. Header labels and the place list are built before the open
        /// animation starts, so the panel appears already filled.
        /// </summary>
        private void OnReceivedCue_MainPanelOpen(StudyAbroadCue cue)
        {
            // Only the first cue's parameter is kept. A repeated MainPanelOpen redraws from the
            // info stored earlier.
            if (StudyAbroad == null)
            {
                StudyAbroad = (StudyAbroadInfo)cue.parameter;
            }


            topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (topBarWorker != null)
            {
                topBarWorker.HelpButton.SetSceneId(Define.UnifiedUrl.Id.YTO3DX040);
            }

            AbloadPanelSet();
            AbloadPlaceListSet();
            StartCoroutine(CoOpen());
        }

        /// <summary>
        /// The start event coroutine runs on its own while input is re-enabled and the counts are
        /// refreshed at once. Without a PlayerInfo parameter, only the refresh happens.
        /// </summary>
        private void OnReceivedCue_MainPanelResetOpen(StudyAbroadCue cue)
        {
            if (cue.parameter is PlayerInfo)
            {
                PlayerInfo info = (PlayerInfo)cue.parameter;
                StartCoroutine(CoAbloadEvent(info));
            }
            Basic.AllowInput = true;
            AbloadPanelSet();
        }

        /// <summary>
        /// Same pattern as the reset-open handler, but it plays the normal return sequence for an
        /// ArrivalPlayerInfo.
        /// </summary>
        private void OnReceivedCue_MainPanelResetOpenReturn(StudyAbroadCue cue)
        {
            if (cue.parameter is ArrivalPlayerInfo)
            {
                ArrivalPlayerInfo info = (ArrivalPlayerInfo)cue.parameter;
                StartCoroutine(CoAbloadReturnEvent(info));
            }
            Basic.AllowInput = true;
            AbloadPanelSet();
        }

        /// <summary>
        /// Same pattern, but it plays the immediate-return sequence.
        /// </summary>
        private void OnReceivedCue_MainPanelResetOpenImmediateReturn(StudyAbroadCue cue)
        {
            if (cue.parameter is ArrivalPlayerInfo)
            {
                ArrivalPlayerInfo info = (ArrivalPlayerInfo)cue.parameter;
                StartCoroutine(CoAbloadImmediateReturnEvent(info));
            }
            Basic.AllowInput = true;
            AbloadPanelSet();
        }

        private void OnReceivedCue_SetTicketInfo(StudyAbroadCue cue)
        {
            // A null or wrong-typed parameter leaves the label text unchanged.
            SimpleItemInfo info = cue.parameter as SimpleItemInfo;

            // Looks the label up again by name instead of using Widget.TicketCountLabel, so it
            // works even if Start has not run yet.
            GameObject go = UnityExtention.FindChild(gameObject, "Label_Count", true);
            UILabel label = go.GetComponent<UILabel>();

            if (info != null)
            {
                // The text is the multiplication text followed by the item count taken from the
                // cue.
                label.text = GetText(TextId.COMM_MULTIPLICATION) + info.itemNum;
            }

        }

        /// <summary>
        /// Start-of-study sequence: spawn an event player, show the secretary lines, wait for the
        /// owner level-up check, then return to the condition panel.
        /// </summary>
        private IEnumerator CoAbloadEvent(PlayerInfo player)
        {
            PlayerSpec spec = player.GetPlayerSpec();

            GameObject go = AddChild(gameObject, SimpleEventPlayer);
            eventPlayer = go.GetComponent<SimpleEventPlayer>();
            // Cleared before the event plays, right next to the owner level-up check that follows.
            ApplicationModel.Instance.preOwnerLevel = 0;

            eventPlayer.SetImageId(20008);
            eventPlayer.SetEventTitle(GetText(TextId.ABROAD_START));

            // The wildcard must be set before the serif set plays, so the player's full name is
            // substituted into the lines.
            SetWildCard(TextWildCard.Name1, spec.FullName);
            SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet(20008);
            SeHandler.Instance.Play((int)SoundDefines.SE.SE_116, "Zoom", ZoomController.SliderValue);

            yield return eventPlayer.Play(serifs);

            // Waiting on this task makes the level-up check finish before the condition panel
            // opens.
            SimpleTask ownerLevelUp = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
            yield return WaitTask(ownerLevelUp);

            PostCueNR(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.ConditionPanelOpen));
        }

        /// <summary>
        /// Return sequence in two stages. First the secretary speaks a line chosen by success type.
        /// Then the study-end panel plays, and the coroutine waits for that panel to close.
        /// </summary>
        private IEnumerator CoAbloadReturnEvent(ArrivalPlayerInfo player)
        {

            // The spec comes from the player's after-study info, so the name shown is from that
            // post-study data.
            PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(player.afterPlayerInfo);
            AbroadPlaceSpec destination = ApplicationModel.Instance.GetAbroadPlaceSpec(player.placeId);
            string serif = string.Empty;

            SetWildCard(TextWildCard.Name1, spec.FullName);
            SetWildCard(TextWildCard.LeagueName, destination.LeagueName);

            // Types 1 to 4 each select their own text. Any other value, such as 0 or 5, falls back
            // to the same small-success text as type 1.
            if (player.successType == 1)
            {
                serif += GetText(TextId.ABROAD_ENDSECRETARY_SERIF_SUCCESS_SMALL_WC);
            }
            else if (player.successType == 2)
            {
                serif += GetText(TextId.ABROAD_ENDSECRETARY_SERIF_SUCCESS_MIDDLE_WC);
            }
            else if (player.successType == 3)
            {
                serif += GetText(TextId.ABROAD_ENDSECRETARY_SERIF_SUCCESS_BIG_WC);
            }
            else if (player.successType == 4)
            {
                serif += GetText(TextId.ABROAD_ENDSECRETARY_SERIF_SUCCESS_EXP_WC);
            }
            else
            {
                serif += GetText(TextId.ABROAD_ENDSECRETARY_SERIF_SUCCESS_SMALL_WC);
            }

            GameObject go = AddChild(gameObject, SimpleEventPlayer);
            eventPlayer = go.GetComponent<SimpleEventPlayer>();
            ApplicationModel.Instance.preOwnerLevel = 0;

            eventPlayer.SetImageId(20007);
            eventPlayer.SetEventTitle(GetText(TextId.EVENT_GAME_STUDY_END_CAPTION));

            // Finishes the secretary stage before the end panel is created.
            yield return eventPlayer.CoPlay(serif, 20007);

            // 帰還イベント開始
            go = AddChild(gameObject, SimpleEventPlayer);
            eventPlayer = go.GetComponent<SimpleEventPlayer>();
            eventPlayer.SetAssetName(EventPlayerSceneWorker.specificPrefabNameList[Zentenix.Event.SpecificType.StudyAbroadEnd]);
            List<ArrivalPlayerInfo> infoList = new List<ArrivalPlayerInfo>();
            infoList.Add(player);
            bool isEventFinish = false;
            // The setup callback registers a close callback on the EventPanelStudyEnd. The flag
            // below is what actually holds the coroutine until that panel is closed.
            yield return eventPlayer.PlayWithoutSecretary(
                (ep) =>
                {
                    EventPanelStudyEnd panel = ep.gameObject.GetComponent<EventPanelStudyEnd>();
                    panel.CloseCallBack(
                        (s) =>
                        {
                            isEventFinish = true;
                        });
                },
                infoList);

            // Polls once per frame until the panel's close callback sets the flag.
            while (!isEventFinish)
            {
                yield return null;
            }

            eventPlayer.Close();
        }

        /// <summary>
        /// Immediate-return sequence: a secretary description chosen by success type replaces the
        /// serif stage, and then the same study-end panel plays.
        /// </summary>
        private IEnumerator CoAbloadImmediateReturnEvent(ArrivalPlayerInfo player)
        {
            bool isBusy = true;

            PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(player.afterPlayerInfo);
            AbroadPlaceSpec destination = ApplicationModel.Instance.GetAbroadPlaceSpec(player.placeId);

            SetWildCard(TextWildCard.Name1, spec.FullName);
            SetWildCard(TextWildCard.LeagueName, destination.LeagueName);

            SeHandler.Instance.Play((int)SoundDefines.SE.SE_116, "Zoom", ZoomController.SliderValue);

            // Type 4 shows the over-grown-up description. Type 3 and every other value show the
            // grown-up description; the default case only adds a log line.
            switch (player.successType)
            {
                case 3:
                    FirstDescriptionHelper.FirstDescriptionStart(Define.CommonDefine.SecretaryDescription.STUDY_ABROAD_GROWN_UP_ERROR, () => { isBusy = false; });
                    break;
                case 4:
                    FirstDescriptionHelper.FirstDescriptionStart(Define.CommonDefine.SecretaryDescription.STUDY_ABROAD_OVER_GROWN_UP_ERROR, () => { isBusy = false; });
                    break;
                default:
                    Debug.Log("successTypeがdefault");
                    FirstDescriptionHelper.FirstDescriptionStart(Define.CommonDefine.SecretaryDescription.STUDY_ABROAD_GROWN_UP_ERROR, () => { isBusy = false; });
                    break;
            }
            while (isBusy)
            {
                yield return null;
            }

            GameObject go = AddChild(gameObject, SimpleEventPlayer);
            eventPlayer = go.GetComponent<SimpleEventPlayer>();
            eventPlayer.SetAssetName(EventPlayerSceneWorker.specificPrefabNameList[Zentenix.Event.SpecificType.StudyAbroadEnd]);
            List<ArrivalPlayerInfo> infoList = new List<ArrivalPlayerInfo>();
            infoList.Add(player);
            // The flag is reused for the second wait. It must be reset here, or the loop below
            // would exit at once because the first stage left it false.
            isBusy = true;

            yield return eventPlayer.PlayWithoutSecretary(
                (ep) =>
                {
                    EventPanelStudyEnd panel = ep.gameObject.GetComponent<EventPanelStudyEnd>();
                    panel.CloseCallBack(
                        (s) =>
                        {
                            isBusy = false;
                        });
                },
                infoList);

            while (isBusy)
            {
                yield return null;
            }

            eventPlayer.Close();
            yield break;
        }

        private void OnReceivedCue_MainPanelLeave(StudyAbroadCue cue)
        {
            Basic.AllowInput = false;
        }

        private void OnReceivedCue_MainPanelReturn(StudyAbroadCue cue)
        {
            Basic.AllowInput = true;
        }

        /// <summary>
        /// Input is disabled before branching. On the limit path, the dialog's result posts
        /// MainPanelReturn, which re-enables input whatever the answer was.
        /// </summary>
        private void OnReceivedCue_PlaceListClick(StudyAbroadCue cue)
        {
            List<AbroadPlaceSpec> spec = (List<AbroadPlaceSpec>)cue.parameter;
            Basic.AllowInput = false;
            // With 2 used and a maximum of 2, 2 >= 2 holds, so the limit dialog opens instead of
            // the select panel.
            if (StudyAbroad.useMenber >= StudyAbroad.useMaxMenber)
            {
                StudyAbroadCue dialogCue = new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.DialogOpen);
                StudyAbroadCue.DialogParam dialogParam = new StudyAbroadCue.DialogParam();
                dialogParam.type = StudyAbroadCue.DialogType.StudyAbroadLimitOver;
                dialogParam.resultAction = delegate(bool b)
                {
                    PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelReturn));
                };
                PostCue(dialogCue.With(dialogParam));
                return;
            }
            // The select panel receives the same spec list that the clicked list item posted.
            PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.SelectPanelOpen).With(spec));
        }

        /// <summary>
        /// Requires StudyAbroad to be set, so it only works after the first MainPanelOpen cue.
        /// </summary>
        private void AbloadPanelSet()
        {
            Widget.Level.text = GetText(TextId.COMM_PARAMETER_LEVEL) + StudyAbroad.facilityLevel;
            Widget.CountMax.text = StudyAbroad.useMaxMenber.ToString();
            Widget.Count.text = StudyAbroad.useMenber.ToString();
            // The completable caption shows whenever at least one member is abroad: 0 hides it, 1
            // shows it.
            NGUITools.SetActive(Widget.CompletableObject, StudyAbroad.useMenber > 0);
        }

        /// <summary>
        /// Rebuilds the place list and the logo icons from StudyAbroadInfo, then lays the items out
        /// 192 units apart. It animates the first five in from the right edge and places any
        /// remaining items directly.
        /// </summary>
        private void AbloadPlaceListSet()
        {
            // Old list items are only deactivated, not destroyed.
            foreach (Transform child in Widget.Wrap.transform)
            {
                child.gameObject.SetActive(false);
                Widget.ScrollView.ResetPosition();
            }

            // The child count is read once. Destroy takes effect at the end of the frame, so
            // GetChild(n) still reaches every original child while n increases.
            for (int i = LogoIconArea.transform.childCount, n = 0; n < i; n++)
            {
                Transform list = LogoIconArea.transform.GetChild(n);
                Destroy(list.gameObject);
            }

            var prefs = new List<GameObject>();
            var placeList = StudyAbroad.PlaceListSet();

            foreach (var childPanel in placeList)
            {
                var listPref = AddChild(Widget.Wrap.gameObject, listPrefab);
                prefs.Add(listPref);
                // Each group's spec list is indexed at its first and last entries, so every group
                // must hold at least one spec.
                List<AbroadPlaceSpec> spec = childPanel.spec;
                StudyAbroadPlaceList baseList = listPref.GetComponent<StudyAbroadPlaceList>();
                baseList.ListItemSet(spec, StudyAbroad.facilityLevel, StudyAbroad.playerType);

                // Parameter icons are derived from the group's last spec, while the labels and the
                // logo come from the first.
                baseList.ParamIconSet(StudyAbroad.GetAbloadPlaceParam(spec[spec.Count - 1]));

                var logoIcon = AddChild(LogoIconArea.gameObject, logoIconPrefab);

                logoIcon.transform.localPosition = new Vector3(spec[0].X, spec[0].Y, 0);
                // select is set true by ListItemSet only when the place is available, which picks
                // the "_on" or "_off" logo sprite.
                if (baseList.select)
                {
                    logoIcon.GetComponent<UISprite>().spriteName = "UIParts_icon_league_" + spec[0].Logo + "_on";
                }
                else
                {
                    logoIcon.GetComponent<UISprite>().spriteName = "UIParts_icon_league_" + spec[0].Logo + "_off";
                }

            }
            #region TweenToAppearanceNotUseScrollList
            // Final resting positions, for example item 2 at 192 * 2 = 384.
            for (int i = 0; i < prefs.Count; i++)
            {
                var pref = prefs[i].gameObject;
                pref.transform.localPosition = new Vector3(ListItemWidth * i, 0, 0);
            }
            Widget.ScrollView.ResetPosition();
            Widget.Wrap.GetComponent<UIWrapContent>().SortBasedOnScrollMovement();

            // With 7 items, 5 are animated and 2 are placed directly. With 3 items, all 3 are
            // animated.
            int addListNum = System.Math.Min(prefs.Count, ListMaxNum); //追加するリストの数
            // Tweens start at the panel's width, so items slide in from the right edge of the
            // view.
            float startXposition = Widget.ScrollView.panel.width;

            for (int i = 0; i < addListNum; i++)
            {
                var pref = prefs[i].gameObject;
                TweenPosition tp = pref.GetComponent<TweenPosition>();
                tp.from = new Vector3(startXposition, 0, 0);
                tp.to = new Vector3(ListItemWidth * i, 0, 0);
                tp.delay = ListStartAnimationDeley + ListAnimationDeley * i;
                // Moving the item to its start point first keeps it off view until its delayed
                // tween begins.
                pref.transform.localPosition = new Vector3(startXposition, 0, 0);
                Widget.Wrap.GetComponent<UIWrapContent>().SortBasedOnScrollMovement();

            }
            // ListMaxNum以上のListは生成時点でポジション調整してアニメを使わない
            for (int i = addListNum; i < prefs.Count; i++)
            {
                var pref = prefs[i];
                // Removing the tween keeps items beyond the fifth at their final position without
                // any animation.
                Destroy(pref.GetComponent<TweenPosition>());
                pref.transform.localPosition = new Vector3(ListItemWidth * i, 0, 0);
            }
            #endregion
        }

        /// <summary>初期化（openアニメーション）</summary>
        private IEnumerator CoOpen(bool reset = false)
        {
            // In the default path, the opening waits 0.3 seconds, plays the curtain sound and
            // opens the panel. It then starts the first-time description only when its check
            // passes.
            if (!reset)
            {
                yield return new WaitForSeconds(0.3f);
                SeHandler.Instance.Play((int)SoundDefines.SE.CURTAIN);
                Open();
                if (FirstDescriptionHelper.FirstDescriptionCheck(Define.CommonDefine.SecretaryDescription.STUDY_ABROAD_MAIN))
                {
                    FirstDescriptionHelper.FirstDescriptionStart(Define.CommonDefine.SecretaryDescription.STUDY_ABROAD_MAIN, () => { });
                }
            }
            else
            {
                // The reset path skips the wait and the first-time description, and replays the
                // panel from the start of the scroll view.
                SeHandler.Instance.Play((int)SoundDefines.SE.CURTAIN);
                Widget.ScrollView.ResetPosition();
                Play();
            }
        }

        /// <summary>
        /// The panel starts closing before PanelEnd is posted, so handlers of that cue run while
        /// the close is under way.
        /// </summary>
        private void OnClickGoToMain()
        {
            Close();
            SeHandler.Instance.Play((int)SoundDefines.SE.CLOSE);
            PostCue(new StudyAbroadCue(Cue.Category.UI,StudyAbroadCue.Id.PanelEnd));
        }
        /// <summary>
        /// Plays the enter sound and opens the web view for its URL id.
        /// </summary>
        public void OnClickPotentialBanner()
        {
            SeHandler.Instance.Play((int)SoundDefines.SE.ENTER);
            WebViewHelper.Open(Define.UnifiedUrl.Id.YTO3DX155, null);
        }
    }
}
