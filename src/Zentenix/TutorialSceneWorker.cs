/*
 * Runs the tutorial as a coroutine that walks an ordered list of scenario entries from the
 * application model, starting at the entry that matches the saved checkpoint. For each entry it
 * reports the passed point to the server, may start a staged sequence chosen by the entry's image
 * number, queues dialogue lines on a secretary panel created on first use, and may highlight a
 * guide target that other components register through NotifyGuideReady. Sequences that need player
 * choices poll fields that the cue handlers fill in (fan team, names, logo), so those cues must
 * arrive while the sequence is waiting. A full-screen input guard forwards clicks to the secretary
 * panel and is lowered whenever a sequence or guide needs direct input. When the list is exhausted
 * it reports point 0, clears the checkpoint and terminates the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Result;
using SpecificOperation = Zentenix.Define.ErrorCode.SpecificOperation;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;


namespace Zentenix
{
    // チュートリアルシーン
    public class TutorialSceneWorker : SceneWorker, ICueReceiver<TutorialCue>
    {
        /// <summary>
        /// Depth given to the main panel in Start; the secretary panel is placed at 1000 + 1, and
        /// during no-click guides its catcher panel is raised to this depth plus one.
        /// </summary>
        const int MainPanelDepth = 1000;
        const int GetPresentPoint = 6; // ガチャスカウト紹介 受け取り演出
        /// <summary>
        /// Scenario list index that FindResumePoint returns outright when the saved checkpoint
        /// equals GetPresentPoint, replacing whatever index its scan found.
        /// </summary>
        const int GetPresentPointJumpIndex = 26;
        /// <summary>
        /// Point ids bounding the two ranges skipped in SkipMode: reaching an entry with a start
        /// point resumes the loop at the first later entry whose point id is the matching end
        /// point, and only the first range also runs SkipGachaProtocolRequest.
        /// </summary>
        const int SkipSequenceStartPoint1 = 3;
        const int SkipSequenceEndPoint1 = 8;
        const int SkipSequenceStartPoint2 = 9;
        /// <summary>
        /// The second end point also serves as the sequence table key for the scout introduction
        /// sequence.
        /// </summary>
        const int SkipSequenceEndPoint2 = 11;

        #region define

        /// <summary>
        /// Prefabs instantiated under the main panel by the sequences; CoSequencePlayGame destroys
        /// the first five and sets them to null, so their sequences can only run before that point.
        /// </summary>
        [Serializable]
        public class EventPanels
        {
            public GameObject NewTeam;
            public GameObject YPGet;
            public GameObject FunTeamSelect;
            public GameObject FirstTeamMember;
            public GameObject InputName;
            public GameObject RewardPlayer;
            public GameObject GameCycle;
            public GameObject GachaScoutIntroduction;
        }
        /// <summary>
        /// Inspector-assigned UI: the main panel that hosts every spawned panel, and the input
        /// guard widget whose clicks Start forwards to the secretary panel.
        /// </summary>
        [Serializable]
        public class WidgetsGroup
        {
            public UIPanel MainPanel;
            public UIWidget InputGuard;
        }
        #endregion

        /// <summary>
        /// Child name looked up under Root in Start to fill Events.GachaScoutIntroduction.
        /// </summary>
        readonly string GACHA_SCOUT_INTRODUCTION_OBJ_NAME = "EV_GAME_TUTORIAL_SCOUT";

        public EventPanels Events;
        public WidgetsGroup Widgets;
        public TutorialGuideRect GuideRect;
        /// <summary>
        /// Built on the first received cue in OnReceivedCue and reused for every later cue.
        /// </summary>
        Cue.CallBackTable<TutorialCue> callBackTable;
        /// <summary>
        /// Maps a scenario entry's Image value to the coroutine that stages it; images without a
        /// key run no sequence.
        /// </summary>
        Dictionary<int, Func<IEnumerator>> sequenceTable;
        List<TutorialScenarioSpec> scenario;
        /// <summary>
        /// Entry being processed, read by NotifyGuideReady for the guide adjustment values when a
        /// target registers after its guide step has started.
        /// </summary>
        TutorialScenarioSpec currentScenario;
        UILayeredWindow layeredWindow;
        SecretaryPanel secretaryPanel;
        EventPanel eventPanel;
        /// <summary>
        /// Panel closed at the end of an earlier step, kept so CoSequenceFirstTeamFielder can wait
        /// for its close to finish.
        /// </summary>
        EventPanel prevEventPanel;
        /// <summary>
        /// Only set by the debug skip cue; the main loop checks it at each entry.
        /// </summary>
        bool SkipMode; // スキップを利用する場合はtrueにする

        /// <summary>
        /// Fan team id; CoSequenceFunTeam sets it to -1 and polls until the DecideFunTeam cue
        /// replaces it.
        /// </summary>
        int selectedTeam;
        string ownerName;
        string teamName;
        /// <summary>
        /// -1 means no profile has been submitted; CoSequenceInputName resets it to -1 and polls
        /// until the DecideProfile cue stores a logo id.
        /// </summary>
        int teamLogoId = -1;

        int realYp; // 「r_pts」 ※実際に支給されるYPの値

        /// <summary>
        /// Static so card ids can be stored through SetPlayerCardId; Start replaces it with an
        /// empty dictionary once data is ready, discarding any ids stored before that.
        /// </summary>
        static Dictionary<CommonDefine.PlayerKind, int> tutorialPlayerCardIds;

        /// <summary>
        /// Clickable target per guide id, added by NotifyGuideReady and removed after the guide
        /// step is processed or when NotifyGuideNotReady is called.
        /// </summary>
        Dictionary<TutorialScenario.GuideSequence, GameObject> guideObjects = new Dictionary<TutorialScenario.GuideSequence, GameObject>();
        TutorialScenario.GuideSequence currentGuide;
        /// <summary>
        /// True while the current guide is shown with a non-null target, which stops
        /// NotifyGuideReady from showing it a second time.
        /// </summary>
        bool isShowCurrentGuide;
        /// <summary>
        /// True while a guide of a blocking type stays on screen without waiting for a click; it is
        /// hidden at the first later entry with a different guide id.
        /// </summary>
        bool isShowCurrentGuideNoClick;

        /// <summary>
        /// Set by NotifyScoutPlayer and returned by GetFirstScoutPlayer.
        /// </summary>
        PlayerSpec firstScoutPlayer;

        ProtocolService.Param.PlayerInfo rewardPlayer;

        /// <summary>
        /// Marks both this worker and the Root object with DontDestroyOnLoad so they are not
        /// destroyed when a new scene loads, such as the result scene added by CoSequencePlayGame.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);
            DontDestroyOnLoad(Root.gameObject);
        }

        /// <summary>
        /// Setup has to finish before CoTutorialProcess starts: it polls for application data,
        /// registers for tutorial cues, waits for assets, builds the sequence table and hooks the
        /// input guard, then waits for assets again before looking up the scout introduction
        /// object.
        /// </summary>
        IEnumerator Start()
        {
            while (!ApplicationCore.dataReady)
            {
                yield return null;
            }

            tutorialPlayerCardIds = new Dictionary<CommonDefine.PlayerKind, int>();

            // Registered before the loop starts so cues posted during later sequences reach
            // OnReceivedCue.
            this.AddCueReceiver(Cue.Stream.Tutorial, this);

            yield return WaitForLoadAsset();

            // Layering stays enabled except while a guide is shown; the main loop toggles it
            // around each guide step.
            layeredWindow = Widgets.MainPanel.GetComponent<UILayeredWindow>();
            layeredWindow.EnableLayered();
            Widgets.MainPanel.depth = MainPanelDepth;

            // シナリオ情報を取得
            scenario = ApplicationModel.Instance.GetTutorialScenario();

            // シーケンス一覧
            sequenceTable = new Dictionary<int, Func<IEnumerator>>()
            {
                { 1, CoSequenceIntroduction },
                { 2, CoSequenceGetYp },
                { 3, CoSequenceFunTeam },
                { 4, CoSequenceFirstTeamFielder },
                { 5, CoSequenceFirstTeamPitcher },
                { 7, CoSequenceInputName },
                { 8, CoSequencePlayGame },
                { 10, CoSequenceGameCycle },
                { SkipSequenceEndPoint2, CoSequenceGachaScoutIntroduction }
            };

            // Starts from the team stored in the model, so CoSequenceInputName still has a team if
            // the run resumes past the fan team sequence.
            selectedTeam = ApplicationModel.Instance.teamInfo.fanTeamId;

            var trigger = Widgets.InputGuard.gameObject.AddComponent<UIEventTrigger>();
            // Clicks on the guard advance the secretary panel only while its catcher object is
            // active in the hierarchy; otherwise the click does nothing here.
            EventDelegate.Add(trigger.onClick, () =>
            {
                if (secretaryPanel.Catcher.gameObject.activeInHierarchy == true)
                {
                    secretaryPanel.OnClick();
                }
            });

            yield return WaitForLoadAsset();
            // Assigned after the second asset wait; the object found by name under Root becomes
            // the prefab for CoSequenceGachaScoutIntroduction.
            Events.GachaScoutIntroduction = Root.gameObject.FindChild(GACHA_SCOUT_INTRODUCTION_OBJ_NAME, true);

            StartCoroutine(CoTutorialProcess());
        }

        void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Unregisters from the cue stream so cues posted after destruction are not dispatched
            // to this worker.
            RemoveCueReceiver(this);
        }

        /// <summary>
        /// Dispatches each tutorial cue by id through the lazily built table; the three handlers
        /// only write fields that the waiting coroutines or the main loop read.
        /// </summary>
        public void OnReceivedCue(TutorialCue cue)
        {
            callBackTable = callBackTable ?? new Cue.CallBackTable<TutorialCue>()
            {
                { TutorialCue.Id.DecideFunTeam, OnReceivedCue_DecideFunTeam },
                { TutorialCue.Id.DecideProfile, OnReceivedCue_DecideProfile },
                { TutorialCue.Id.DebugSkipStart, OnReceivedCue_DebugSkipStart }
            };
            callBackTable.Execute(cue);
        }

        void OnReceivedCue_DecideFunTeam(TutorialCue cue)
        {
            // The parameter is unboxed as int and passed through TeamNo, so any integer is stored;
            // any value other than -1 ends the wait in CoSequenceFunTeam.
            var team = (Define.Player.TeamNo)(int)cue.parameter;
            selectedTeam = (int)team;
        }

        void OnReceivedCue_DecideProfile(TutorialCue cue)
        {
            // Stores the submitted profile; a logo id other than -1 ends the polling wait in
            // CoSequenceInputName, which then sends these three values to the server.
            var param = (TutorialCue.DecideProfileParam)cue.parameter;
            ownerName = param.OwnerName;
            teamName = param.TeamName;
            teamLogoId = param.TeamLogoId;
        }

        void OnReceivedCue_DebugSkipStart(TutorialCue cue)
        {
            // Takes effect from the next entry the main loop reaches.
            SkipMode = true;
        }

        /// <summary>
        /// The order within each entry matters: the point is reported before anything is shown, the
        /// secretary lines are queued before the sequence starts so a delayed open overlaps it, and
        /// panels close only after the lines have finished playing.
        /// </summary>
        IEnumerator CoTutorialProcess()
        {
            PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.StartTutorial));
            // The guard starts active so clicks before the first sequence go to the secretary
            // panel.
            NGUITools.SetActive(Widgets.InputGuard.gameObject, true);

            // ジャンプ再開ポイント探索
            int startIndex = 0;
            // Example: with a saved checkpoint of 2, the loop restarts at the last entry whose
            // point id is at most 2 and reports that point again.
            startIndex = FindResumePoint();

            // 処理開始
            int currentImage = 0;
            for (int i = startIndex; i < scenario.Count; i++)
            {
                var spec = scenario[i];
                currentScenario = spec;
                // For the last entry a newly constructed spec is used as the next entry, so the
                // close checks below read its default field values.
                var nextSpec = (i + 1 < scenario.Count) ? scenario[i + 1] : new TutorialScenarioSpec();

                // スキップ処理
                if (SkipMode)
                {
                    // 1回目のガチャをスキップする場合
                    if (spec.PointId == SkipSequenceStartPoint1)
                    {
                        // 次のポイントジャンプ先を探索する
                        int j = i;
                        // Scans forward for the entry just before the one with the end point and
                        // sets i to it, so the loop's increment lands on the end-point entry; if
                        // none exists, i is unchanged and only this entry is skipped. Example:
                        // start point at index 10 and end point at index 20 leave i at 19, and the
                        // next pass processes index 20.
                        while (j < scenario.Count - 1)
                        {
                            if (scenario[j + 1].PointId == SkipSequenceEndPoint1)
                            {
                                i = j;
                                break;
                            }
                            j++;
                        }

                        // ガチャプロトコルリクエスト実行
                        yield return StartCoroutine(SkipGachaProtocolRequest());

                        // Continuing here skips the point report for the start entry, and the
                        // entries in between are never processed or reported.
                        continue;
                    }
                    // 2回目のガチャをスキップする場合
                    else if (spec.PointId == SkipSequenceStartPoint2)
                    {
                        // Same forward scan for the second range, without any server request.
                        int j = i;
                        while (j < scenario.Count - 1)
                        {
                            if (scenario[j + 1].PointId == SkipSequenceEndPoint2)
                            {
                                i = j;
                                break;
                            }
                            j++;
                        }

                        continue;
                    }
                    else
                    {
                        // Registers a null target for the BLANK guide on every other entry
                        // processed in skip mode, which shows that guide if it is the current one
                        // and not yet marked as shown.
                        NotifyGuideReady(TutorialScenario.GuideSequence.BLANK, null);
                    }
                }

                // The waiver market guide entry is skipped entirely, point report included, when
                // UIBaseballHelper.IsPermitted returns false.
                if (spec.GuideSequence == (int)TutorialScenario.GuideSequence.WAIVER_MARKET_START && false == UIBaseballHelper.IsPermitted())
                {
                    continue;
                }

                // Entries with a point id of zero or less report nothing and leave the checkpoint
                // unchanged.
                if (spec.PointId > 0)
                {
                    var passed = RequestPassedTutorialPoint(spec.PointId);
                    yield return WaitTask(passed);
                    if (!passed.isSuccess)
                    {
                        // ※リロードまで操作させない為、そのままループ脱出
                        yield break;
                    }
                    // Stored locally only after the server accepted the point, so the local
                    // checkpoint follows the server.
                    ApplicationModel.Instance.tutorialInfo.checkPoint = spec.PointId;
                }

                // シーケンス切り替え/実行
                Func<IEnumerator> sequence = null;
                // A sequence starts only when the image changes to a value in the table; later
                // entries with the same image reuse the open panel. Because currentImage is reset
                // to 0 when the event panel closes, a later entry with that image starts its
                // sequence again.
                if (spec.Image > 0 && spec.Image != currentImage && sequenceTable.TryGetValue(spec.Image, out sequence))
                {
                    currentImage = spec.Image;
                    // Image 2 is the YP sequence; its wildcards are set here, before this entry's
                    // secretary lines are queued below.
                    if (currentImage.Equals(2))
                    {
                        var r_pts = "" + ApplicationModel.Instance.tutorialRealYp;
                        SetWildCard(TextWildCard.r_pts, r_pts);
                        var r_cards = "" + ApplicationModel.Instance.tutorialRealYc;
                        SetWildCard(TextWildCard.r_cards, r_cards);
                    }
                }

                // 秘書パネルをオープン
                if (spec.SecretarySerifId > 0)
                {
                    // 秘書パネルの生成
                    if (secretaryPanel == null)
                    {
                        // Created on the first entry with lines and reused for the rest of the
                        // tutorial; the field is assigned through the callback passed to CoCreate.
                        yield return StartCoroutine(SecretaryPanel.CoCreate(Widgets.MainPanel.gameObject, (createdSecretaryPanel) => secretaryPanel = createdSecretaryPanel));
                        secretaryPanel.Panel.depth = 1000 + 1;
                    }

                    var serifs = TextSecretaryTable.GetSerifSet(spec.SecretarySerifId);
                    // プレイ中か別セリフの終わりを待ってから次のセリフに行く
                    if (secretaryPanel.State.Equals(SecretaryPanel.PanelState.Closing))
                    {
                        // Waiting for a closing panel first lets the Deactive check below see the
                        // finished state and reopen it.
                        yield return StartCoroutine(CoWaitForSecretaryPanelClose());
                    }

                    if (secretaryPanel.State.Equals(SecretaryPanel.PanelState.Deactive))
                    {
                        // When a sequence starts on this entry the panel opens after a 1.5 second
                        // delay, otherwise at once; a panel that is already open only receives the
                        // new lines.
                        if (sequence != null)
                        {
                            secretaryPanel.OpenDelay(1.5f);
                        }
                        else
                        {
                            secretaryPanel.Open();
                        }
                    }
                    secretaryPanel.AddEventSerif(serifs);
                }

                // シーケンスの実行
                if (sequence != null)
                {
                    // The guard is lowered while the sequence runs so its panel can take input;
                    // the yield waits for the whole sequence coroutine, including its server
                    // requests and polling.
                    NGUITools.SetActive(Widgets.InputGuard.gameObject, false);
                    yield return StartCoroutine(sequence());
                }

                // ガイド表示時は、秘書パネルのコントローラーのデプスを一時的に上げる
                var secretaryCatcherDepth = secretaryPanel != null && secretaryPanel.State != SecretaryPanel.PanelState.Deactive ? secretaryPanel.CatcherPanel.depth : 0;
                // The catcher depth is read before it is raised so it can be put back when the
                // no-click guide is hidden; raising it puts the catcher above the main panel while
                // that guide is up.
                if (isShowCurrentGuideNoClick && secretaryPanel != null && secretaryPanel.State != SecretaryPanel.PanelState.Deactive)
                {
                    secretaryPanel.CatcherPanel.depth = Widgets.MainPanel.depth + 1;
                }

                // シーケンスの終了待ち
                yield return StartCoroutine(CoWaitForSecretaryPanel());

                // The guard is raised again only if this entry lowered it.
                if (sequence != null)
                {
                    NGUITools.SetActive(Widgets.InputGuard.gameObject, true);
                }

                // 秘書パネルをクローズ
                if (nextSpec.SecretarySerifId == 0 || spec.GuideSequence > 0)
                {
                    // Closes when the next entry has no lines or this entry shows a guide; a panel
                    // that is already Deactive is left alone.
                    if (secretaryPanel != null && secretaryPanel.State != SecretaryPanel.PanelState.Deactive)
                    {
                        secretaryPanel.Close(false);
                    }
                }

                // イベントパネルを閉じる
                if (CheckEventPanelClose(spec, nextSpec) )
                {
                    // The closed panel is kept in prevEventPanel before the reference is dropped,
                    // and currentImage is cleared so the next entry's image counts as a change.
                    if (eventPanel != null)
                    {
                        eventPanel.Close();
                        prevEventPanel = eventPanel;
                        eventPanel = null;
                        currentImage = 0;
                    }
                }

                // A no-click guide stays up across entries until one arrives with a different
                // guide id; then it is hidden and layering, guard and catcher depth are restored.
                if(isShowCurrentGuideNoClick && (int)currentGuide != spec.GuideSequence)
                {
                    isShowCurrentGuideNoClick = false;
                    GuideRect.HideGuide(currentGuide);
                    layeredWindow.EnableLayered();
                    NGUITools.SetActive(Widgets.InputGuard.gameObject, true);
                    // 秘書パネルのコントローラーのデプスをガイド表示時の値に戻す
                    if (secretaryPanel != null)
                    {
                        secretaryPanel.CatcherPanel.depth = secretaryCatcherDepth;
                    }
                }

                // ガイドを表示
                if (spec.GuideSequence > 0)
                {
                    // Layering is disabled for the guide and re-enabled after the click only if
                    // the next entry has no guide, so consecutive guides keep it off.
                    layeredWindow.DisableLayered();

                    currentGuide = (TutorialScenario.GuideSequence)spec.GuideSequence;
                    var isWaitClick = true;
                    GameObject go;
                    // If no target has registered yet, isWaitClick stays true and WaitClick waits;
                    // NotifyGuideReady then shows the guide when the target registers.
                    if (guideObjects.TryGetValue(currentGuide, out go))
                    {
                        //準備完了前にクリックできないよう、入力ガードを入れておく
                            NGUITools.SetActive(Widgets.InputGuard.gameObject, false);
                        var adjust = new TutorialGuideRect.AdjustValue()
                        {
                            FrameTop = spec.GuideAdjustTop,
                            FrameRight = spec.GuideAdjustRight,
                            FrameBottom = spec.GuideAdjustBottom,
                            FrameLeft = spec.GuideAdjustLeft,
                            FingerX = spec.GuideAdjustFingerX,
                            FingerY = spec.GuideAdjustFingerY,
                        };
                        // A registered null target is still passed to ShowGuide; only a non-null
                        // target marks the guide as shown.
                        GuideRect.ShowGuide(currentGuide, go, spec.GuideType, adjust);
                        if (go != null)
                        {
                            isShowCurrentGuide = true;

                            // 操作不可モードの場合、クリック待ちをせずに進める
                            if(spec.GuideType >= (int)TutorialScenario.UILayer.BLOCK_BUTTON_PERSON_HISTORY && spec.GuideType <= (int)TutorialScenario.UILayer.BLOCK_BUTTON_DOJO)
                            {
                                isShowCurrentGuideNoClick = true;
                            }
                        }
                        else
                        {
                            // With a null target, only types from BLOCK_PARTS_EVENT_UPPER to
                            // BLOCK_PARTS_EVENT_ALL wait for a click; other types continue at
                            // once.
                            if (spec.GuideType >= (int)TutorialScenario.UILayer.BLOCK_PARTS_EVENT_UPPER && spec.GuideType <= (int)TutorialScenario.UILayer.BLOCK_PARTS_EVENT_ALL)
                            {
                                isWaitClick = true;
                            }
                            else
                            {
                                isWaitClick = false;
                            }
                        }
                    }

                    // In no-click mode the guard, the shown flag and layering stay as they are
                    // until the guide is hidden at a later entry.
                    if (!isShowCurrentGuideNoClick)
                    {
                        if (isWaitClick)
                        {
                            yield return GuideRect.WaitClick(currentGuide);
                        }
                        NGUITools.SetActive(Widgets.InputGuard.gameObject, true);
                        isShowCurrentGuide = false;

                        if (nextSpec.GuideSequence <= 0)
                        {
                            layeredWindow.EnableLayered();
                        }
                    }

                    // 表示完了済みなので削除
                    guideObjects.Remove(currentGuide);
                }
            }

            // チュートリアル完了
            yield return WaitTask(RequestPassedTutorialPoint(0));
            // The final report uses id 0, and the local checkpoint is reset to 0 once that request
            // completes.
            ApplicationModel.Instance.tutorialInfo.checkPoint = 0;

            // Tracking events for the tutorial's end are sent after the final point report.
            AppAdUtility.SendLtv(AppAdUtility.Ltv.EndTutorial);
            AppAdUtility.SendEvent(AppAdUtility.Event.EndTutorial);

            // Layering and the guard are both turned off before the scene is terminated.
            layeredWindow.DisableLayered();

            NGUITools.SetActive(Widgets.InputGuard.gameObject, false);

            TerminateScene();
        }

        /// <summary>
        /// ジャンプ再開ポイント探索
        /// </summary>
        /// <returns></returns>
        int FindResumePoint()
        {
            // Returns 0 when no positive checkpoint is saved. Otherwise it scans entries in order,
            // keeping the last index whose positive point id is at most the checkpoint and
            // stopping at the first larger one; ids of zero or less are passed over. Example:
            // point ids 1, 0, 3, 5 with checkpoint 4 give index 2.
            int ResumeStartIndex = 0; // 再開するシナリオの開始地点を格納するインデックス
            int CheckIndex = ApplicationModel.Instance.tutorialInfo.checkPoint; // チェックポイントを取得
            if (0 < CheckIndex)
            {
                for (int i = 0; i < scenario.Count; i++)
                {
                    var spec = scenario[i];
                    if (0 < spec.PointId)
                    {
                        if (spec.PointId <= CheckIndex)
                        {
                            ResumeStartIndex = i;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            // This checkpoint replaces the scan result with a fixed list index.
            if (CheckIndex == GetPresentPoint)
            {
                ResumeStartIndex = GetPresentPointJumpIndex;
            }

            return ResumeStartIndex;
        }

        /// <summary>
        /// イベントパネルを閉じる必要性のチェック処理
        /// </summary>
        /// <param name="spec">現在シナリオ情報</param>
        /// <param name="nextSpec">次のシナリオ情報</param>
        /// <returns></returns>
        bool CheckEventPanelClose(TutorialScenarioSpec spec, TutorialScenarioSpec nextSpec)
        {
            // Keeps the panel open between images 4 and 5, since the pitcher sequence only posts a
            // cue to the panel the fielder sequence opened, and while consecutive entries share an
            // image. Example: images 4 then 5, or 3 then 3, return false; 3 then 4 returns true.
            if (spec.Image == 4 && nextSpec.Image == 5)
            {
                return false;
            }

            if (spec.Image == nextSpec.Image)
            {
                return false;
            }

            return true;
        }

        #region Sequences

        IEnumerator CoSequenceIntroduction()
        {
            // 獲得ジェムYTOを反映させる
            PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateAll));

            // Each panel sequence instantiates its prefab under the main panel and keeps the
            // EventPanel as eventPanel, which the main loop closes later.
            var go = NGUITools.AddChild(Widgets.MainPanel.gameObject, Events.NewTeam);
            eventPanel = go.GetComponent<EventPanel>();
            eventPanel.Open();
            yield break;
        }

        IEnumerator CoSequenceGetYp()
        {
            // r_ptsには、実際に支給されるYP情報が入る
            var pointInfo = (PointInfo)DeepCopyUtils.DeepCopy(ApplicationModel.Instance.pointInfo);
            // Works on a deep copy so the model's point info stays unchanged while the top bar
            // shows the amounts actually granted.
            pointInfo.ap = ApplicationModel.Instance.tutorialRealYp;
            pointInfo.vm = ApplicationModel.Instance.tutorialRealYc;
            PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(pointInfo));

            var go = NGUITools.AddChild(Widgets.MainPanel.gameObject, Events.YPGet);
            eventPanel = go.GetComponent<EventPanel>();
            eventPanel.Open();
            yield break;
        }

        IEnumerator CoSequenceFunTeam()
        {
            // リクエスト
            var request = RequestTutorialGachaPlayers();
            yield return WaitTask(request);

            // 演出セットアップ
            var go = NGUITools.AddChild(Widgets.MainPanel.gameObject, Events.FunTeamSelect);
            eventPanel = go.GetComponent<EventPanel>();
            eventPanel.Open();
            eventPanel.Action(request.response);

            // Next is enabled for the first lines; when they finish, the callback hands the
            // secretary panel to the event panel, clears itself so it runs once, and disables next
            // until the team is registered.
            secretaryPanel.DisableNext(false);
            secretaryPanel.SetSerifFinishCallBack(() => 
                {
                    eventPanel.Action(secretaryPanel);
                    secretaryPanel.SetSerifFinishCallBack(null);
                    secretaryPanel.DisableNext(true);
                });

            // 応援球団確定を待つ
            selectedTeam = -1;
            // Resetting to -1 discards the team read in Start; only a DecideFunTeam cue ends this
            // wait.
            while (selectedTeam == -1)
                yield return null;

            // 応援球団決定
            var service = RequestRegisterFanBallClub(selectedTeam);
            yield return WaitTask(service);
            // On failure the sequence returns before re-enabling next or stepping the secretary
            // panel.
            if (!service.isSuccess)
            {
                yield break;
            }

            secretaryPanel.DisableNext(false);

            // Advances the secretary panel once the server has accepted the team.
            secretaryPanel.StepNext();
        }

        IEnumerator CoSequenceFirstTeamFielder()
        {
            // Waits for the panel closed at the previous image change to finish closing before a
            // new one opens.
            yield return StartCoroutine(CoWaitForPrevEventPanelClose());
            // 最新の情報を聴取
            var updateService = RequestUpdateUserStatus();
            // UpdateUserStatus stores the returned team info in the model before the cost update
            // cue is posted.
            yield return WaitTask(updateService);
            if (!updateService.isSuccess)
            {
                yield break;
            }
            // グループ使用料 更新
            PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdateCost));

            // 初期スタメンを（サーバから）拝聴
            var service = ProtocolCommon.GetFirstTeamList((int)CommonDefine.GameBattleType.Pennant, false);
            yield return WaitTask(service);
            if (!service.isSuccess)
            {
                yield break;
            }

            // 演出セットアップ
            var go = NGUITools.AddChild(Widgets.MainPanel.gameObject, Events.FirstTeamMember);
            eventPanel = go.GetComponent<EventPanel>();
            eventPanel.Open();
            // The first team list response configures the panel; CoSequenceFirstTeamPitcher later
            // only posts a cue and relies on this panel staying open.
            eventPanel.Action(service.response);
        }

        IEnumerator CoSequenceFirstTeamPitcher()
        {
            // Viewer側でスタメンを変更
            PostCue(new TutorialCue(Cue.Category.Data, TutorialCue.Id.SwitchFirstTeamPitcher));
            yield break;
        }

        IEnumerator CoSequenceInputName()
        {
            var go = NGUITools.AddChild(Widgets.MainPanel.gameObject, Events.InputName);
            eventPanel = go.GetComponent<EventPanel>();
            eventPanel.Open();
            // The panel receives the selected fan team id.
            eventPanel.Action(selectedTeam);

            secretaryPanel.DisableNext(true);

            // Repeats until the server accepts the profile or returns an error that does not send
            // the player back to name entry.
            while (true)
            {
                // リセット
                ownerName = teamName = string.Empty;
                teamLogoId = -1;

                // 入力完了を待つ
                while (teamLogoId == -1)
                    yield return null;

                // 名前・チーム名決定リクエスト
                var service = RequestRegisterBasicInfo(ownerName, teamName, teamLogoId);
                yield return WaitTask(service);
                // isSuccess is false only for errors other than ReturnToNameEntry, because
                // RequestRegisterBasicInfo leaves it unchanged for those; the sequence then ends.
                if (!service.isSuccess)
                {
                    yield break;
                }
                else
                {
                    // リトライ可能なエラーの場合は名前入力をやり直してもらう
                    SpecificOperation specificOperation = MonoBehaviourSingleton<ApplicationCore>.Instance.ErrorCodeManager.GetSpecificOperaion((StatusCode)service.response.status);
                    // For ReturnToNameEntry the error message is posted for display, and the loop
                    // resets the fields and waits for new input.
                    if (specificOperation == SpecificOperation.ReturnToNameEntry)
                    {
                        var message = MonoBehaviourSingleton<ApplicationCore>.Instance.ErrorCodeManager.GetErrorMessage((StatusCode)service.response.status);
                        PostCue(new TutorialCue(Cue.Category.Data, TutorialCue.Id.ErrorProfile).With(message));   // Errorダイアログを表示
                    }
                    else // Retryが不可能なエラー及び成功の場合
                    {
                        break;
                    }
                }
            }

            secretaryPanel.DisableNext(false);

            secretaryPanel.StepNext();

            // オーナー名を上書き保存
            ApplicationModel.Instance.userInfo.ownerName = ownerName;
            // The submitted values are written to both user and team info in the model after the
            // panel steps on.
            ApplicationModel.Instance.userInfo.teamName = teamName;
            ApplicationModel.Instance.teamInfo.teamName = teamName;
            ApplicationModel.Instance.userInfo.teamIcon = teamLogoId;
            ApplicationModel.Instance.teamInfo.teamIcon = teamLogoId;

            // チーム名決定の特典を反映させる
            PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateAll));
        }

        IEnumerator CoSequencePlayGame()
        {
            // Destroys the five prefab objects used by the earlier sequences and clears both panel
            // references before the result scene is added, so the main loop's close step finds no
            // event panel.
            Destroy(Events.NewTeam);
            Events.NewTeam = null;
            Destroy(Events.YPGet);
            Events.YPGet = null;
            Destroy(Events.FunTeamSelect);
            Events.FunTeamSelect = null;
            Destroy(Events.FirstTeamMember);
            Events.FirstTeamMember = null;
            Destroy(Events.InputName);
            Events.InputName = null;

            prevEventPanel = null;
            eventPanel = null;

            // Adds the result scene for today's results, then yields one frame and returns without
            // waiting for that scene.
            SceneManager.AddScene(ScenePattern.Result, ResultListDataType.Today);

            yield return null;
        }

        IEnumerator CoSequenceGameCycle()
        {
            var go = NGUITools.AddChild(Widgets.MainPanel.gameObject, Events.GameCycle);
            eventPanel = go.GetComponent<EventPanel>();
            eventPanel.Open();
            yield break;
        }

        IEnumerator CoSequenceGachaScoutIntroduction()
        {
            // Uses the object found by name in Start.
            var go = NGUITools.AddChild(Widgets.MainPanel.gameObject, Events.GachaScoutIntroduction);
            eventPanel = go.GetComponent<EventPanel>();
            eventPanel.Open();
            yield break;
        }
        #endregion

        #region Coroutines

        // セリフ再生の終了を待つ
        IEnumerator CoWaitForSecretaryPanel()
        {
            // Unity's object truth test treats a missing or destroyed panel as false and ends the
            // wait; otherwise it waits while lines are opening or playing.
            while (secretaryPanel && (secretaryPanel.State == SecretaryPanel.PanelState.Playing || secretaryPanel.State == SecretaryPanel.PanelState.Opening))
            {
                yield return null;
            }
        }

        // 秘書パネルの終了を待つ
        IEnumerator CoWaitForSecretaryPanelClose()
        {
            // Same pattern, waiting only while the panel is in its Closing state.
            while (secretaryPanel && secretaryPanel.State == SecretaryPanel.PanelState.Closing)
            {
                yield return null;
            }
        }

        // イベントパネルの終了を待つ
        IEnumerator CoWaitForPrevEventPanelClose()
        {
            // Ends at once when no panel has been closed yet.
            while (prevEventPanel != null && prevEventPanel.State == EventPanel.PanelState.Closing)
            {
                yield return null;
            }
        }

        #endregion

        #region Guide

        /// <summary>
        /// Records the target for the id; if the main loop is already on this guide and has not
        /// shown it, shows it with the current entry's adjustments and lowers the guard so the
        /// target can be clicked.
        /// </summary>
        public void NotifyGuideReady(TutorialScenario.GuideSequence id, GameObject clickableObject)
        {
            guideObjects[id] = clickableObject;
            if (id == currentGuide && !isShowCurrentGuide)
            {
                var adjust = new TutorialGuideRect.AdjustValue()
                {
                    FrameTop = currentScenario.GuideAdjustTop,
                    FrameRight = currentScenario.GuideAdjustRight,
                    FrameBottom = currentScenario.GuideAdjustBottom,
                    FrameLeft = currentScenario.GuideAdjustLeft,
                    FingerX = currentScenario.GuideAdjustFingerX,
                    FingerY = currentScenario.GuideAdjustFingerY,
                };
                GuideRect.ShowGuide(id, clickableObject, currentScenario.GuideType, adjust);
                NGUITools.SetActive(Widgets.InputGuard.gameObject, false);
            }
        }

        public void NotifyGuideNotReady(TutorialScenario.GuideSequence id)
        {
            // After removal, a later guide step for this id waits for the target to register
            // again.
            guideObjects.Remove(id);
        }

        public void NotifyScoutPlayer(PlayerSpec spec)
        {
            firstScoutPlayer = spec;
        }

        public PlayerSpec GetFirstScoutPlayer()
        {
            return firstScoutPlayer;
        }

        public void SetInputGuard(bool isActive)
        {
            NGUITools.SetActive(Widgets.InputGuard.gameObject, isActive);
        }
        #endregion

        #region Util

        /// <summary>
        /// Creates the dictionary if it is still null; the last id stored for a kind replaces any
        /// earlier one.
        /// </summary>
        public static void SetPlayerCardId(CommonDefine.PlayerKind kind, int cardId)
        {
            if (tutorialPlayerCardIds == null)
            {
                tutorialPlayerCardIds = new Dictionary<CommonDefine.PlayerKind, int>();
            }
            tutorialPlayerCardIds[kind] = cardId;
        }

        /// <summary>
        /// Returns an empty string when no id is stored for the kind, the spec lookup returns null
        /// or IsSupply is false.
        /// </summary>
        public static string GetPlayerName(CommonDefine.PlayerKind kind)
        {
            if (tutorialPlayerCardIds == null || !tutorialPlayerCardIds.ContainsKey(kind))
            {
                return string.Empty;
            }
            var spec = ApplicationModel.Instance.GetPlayerSpec(tutorialPlayerCardIds[kind]);
            if (spec == null || !spec.IsSupply())
            {
                return string.Empty;
            }
            return spec.FullName;
        }
        #endregion

        #region Protocol

        /// <summary>
        /// Each protocol helper creates a service, fills its request, sends it and returns the
        /// service at once so callers can wait on it with WaitTask; the optional onAction receives
        /// the response through Call.
        /// </summary>
        PassedTutorialPoint RequestPassedTutorialPoint(int id, Action<PassedTutorialPoint.Response> onAction = null)
        {
            var service = new PassedTutorialPoint();
            service.request.id = id;
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = s.response;
                onAction.Call(response);
            });
            return service;
        }


        RegisterFanBallClub RequestRegisterFanBallClub(Int32 fanBallClub,
            Action<RegisterFanBallClub.Response> onAction = null)
        {
            var service = new RegisterFanBallClub();
            service.request.fanBallClub = fanBallClub;
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = s.response;
                onAction.Call(response);
            });
            return service;
        }

        GetTutorialGachaPlayers RequestTutorialGachaPlayers(Action<GetTutorialGachaPlayers.Response> onAction = null)
        {
            var service = new GetTutorialGachaPlayers();
            ProtocolManager.RequestUsual(service, s =>
            {
                var response = s.response;
                onAction.Call(response);
            });
            return service;
        }
        /// <summary>
        /// Sends with Request and a response handler rather than RequestUsual. For non-OK statuses
        /// that map to ReturnToNameEntry, isSuccess is left unchanged and no dialog appears, so
        /// CoSequenceInputName can show the message and ask again; other errors mark failure and
        /// show the server error dialog.
        /// </summary>
        RegisterBasicInfo RequestRegisterBasicInfo(String ownerName, String teamName, int teamLogo,
            Action<RegisterBasicInfo.Response> onAction = null)
        {
            var service = new RegisterBasicInfo();
            service.request.ownerName = ownerName;
            service.request.teamName = teamName;
            service.request.teamLogo = teamLogo;
            ProtocolManager.Request(service);
            service.onReceiveResponse += s =>
            {
                if (service.statusCode == ProtocolStatusCode.OK)
                {
                    onAction.Call(service.response);
                }
                else
                {
                    SpecificOperation specificOperation = MonoBehaviourSingleton<ApplicationCore>.Instance.ErrorCodeManager.GetSpecificOperaion((StatusCode)service.response.status);
                    if (specificOperation != SpecificOperation.ReturnToNameEntry)
                    {
                        service.isSuccess = false;
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((int)service.statusCode);
                    }
                }
            };
            return service;
        }
        UpdateUserStatus RequestUpdateUserStatus(
            Action<UpdateUserStatus.Response> onAction = null)
        {
            var service = new UpdateUserStatus();
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = s.response;
                // Replaces the model's team info with the server copy before onAction runs.
                ApplicationModel.Instance.teamInfo = response.teamInfo;
                onAction.Call(response);
            });
            return service;
        }
        #endregion

        #region skip

        /// <summary>
        /// Runs in skip mode for the first gacha range: plays the tutorial gacha, reads the present
        /// box, then receives every listed present, in that order.
        /// </summary>
        IEnumerator SkipGachaProtocolRequest()
        {
            //-------------------------------------
            // ガチャプロトコルリクエスト
            //-------------------------------------
            var gachaService = new PlayTutorialGacha();
            gachaService.onReceiveResponse += (s) =>
                                                    {
                                                        var response = s.responseObject as PlayTutorialGacha.Response;
                                                    };
            yield return ProtocolManager.Request(gachaService);

            // Each step ends the coroutine on a non-zero status; the main loop has already moved
            // its index and continues either way.
            if (gachaService.response.status != 0)
            {
                yield break;
            }


            //-------------------------------------
            // プレゼントボックスリクエスト
            //-------------------------------------
            var presentService = new GetPresentBoxInfo();
            presentService.request.presentBoxType = 2;
            presentService.request.startViewOrder = 1;
            presentService.request.viewCount = 2;
            presentService.request.firstView = 1;
            presentService.onReceiveResponse += s =>
                                                    {
                                                        var response = s.responseObject as GetPresentBoxInfo.Response;
                                                    };
            yield return ProtocolManager.Request(presentService);

            if (presentService.response.status != 0)
            {
                yield break;
            }

            // Ids are collected in the order the present box lists them and sent in one receive
            // request; an empty list still sends the request.
            List<long> presentIds = new List<long>();
            foreach (var present in presentService.response.presentBox)
            {
                presentIds.Add(present.presentId);
            }

            //-------------------------------------
            // プレゼントボックス受け取りリクエスト
            //-------------------------------------
            var recievePresentService = new RecievePresentBox();
            recievePresentService.request.presentIds = presentIds;
            recievePresentService.onReceiveResponse += s =>
                                                        {
                                                            var response = s.responseObject as GetPresentBoxInfo.Response;
                                                            
                                                        };
            yield return ProtocolManager.Request(recievePresentService);

            if (recievePresentService.response.status != 0)
            {
                yield break;
            }
        }

        #endregion
    }
}
