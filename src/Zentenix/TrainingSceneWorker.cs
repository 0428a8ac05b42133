/*
 * Runs the training screen: once assets load it registers for Training cues, builds two
 * special-training windows from child panels and fetches the training room state. UI panels post
 * TrainingCue messages; OnReceivedCue routes each one through a lookup table to a handler, and the
 * handler usually starts a coroutine. Each coroutine wraps one or more server requests, writes the
 * results into the shared Training object and posts a cue back so the panels redraw. A room level
 * of 0 stops the fetch chain early and posts a caution cue. Special trainings and special
 * encouragement also reload point info and animate the top bar counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
    /// <summary>
    /// The cue system delivers TrainingCue messages here through OnReceivedCue. The worker
    /// registers under Cue.Stream.Training in Start and unregisters in OnDestroy.
    /// </summary>
    public class TrainingSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<TrainingCue>
    {
        public static bool FreePlay = false;
        public static int SecretearySerifIdSpecialFielderTraining = 20073;
        public static int SecretearySerifIdSpecialPitcherTraining = 20074;
        public static int SecretearySerifIdSpecialFielderTrainingBonus = 20075;
        public static int SecretearySerifIdSpecialPitcherTrainingBonus = 20076;

		//cue受け付け
		Cue.CallBackTable<TrainingCue> callBackTable;

        //トレーニング情報
        public TrainingInfo Training = new TrainingInfo();

        /// <summary>
        /// Built in Start from the panel named "Panel_Set_Common_Special_Training". Its onClose
        /// event goes to OnCloseSpecialTrainingConfirmWindow.
        /// </summary>
        SpecialTrainingConfirmWindow m_specialTrainingConfirmWindow;
        SpecialTrainingSecretaryWindow m_specialTrainingSecretaryWindow;
        /// <summary>
        /// Holds the last player whose big card was opened, taken from the PlayerBigCardInfo cue
        /// parameter.
        /// </summary>
        ProtocolService.Param.PlayerInfo playerInfo;

        /// <summary>
        /// Holds the callback given to the most recent OpenSpecialTrainingConfirmWindow call.
        /// Opening the window again replaces it, so only the latest caller learns the close status.
        /// </summary>
        System.Action<SpecialTrainingConfirmWindow.CloseStatus> m_specialTrainingConfirmWindowCloseAction;
        /// <summary>
        /// Holds the callback for the secretary window. Like the confirm callback, each Open call
        /// overwrites the earlier one.
        /// </summary>
        System.Action m_specialTrainingSecretaryWindowCloseAction;

        /// <summary>
        /// Unity runs this as a coroutine. Nothing below runs until asset loading has finished, so
        /// the child panel lookups and the first server request happen after that wait.
        /// </summary>
        IEnumerator Start()
        {
            yield return WaitForLoadAsset();

            // In preview mode a top bar scene is added only if no TopBarSceneWorker is found, so a
            // second top bar is never stacked.
            if (isPreview)
            {
                TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
                if (topBar == null)
                {
                    SceneManager.AddScene(ScenePattern.TopBar);
                }
            }

            // The top bar depth change made here is reversed by UndoTopBarDepth in both exit
            // handlers, TrainingPanelEnd and HomeTownButton.
            WindowManager.ChangeTopBarDepth(Define.TopBarDepth.In, false);

            // The braces that follow only scope a local named root, so each window can use the
            // same variable name for its own panel.
            AddCueReceiver(Cue.Stream.Training, this);
            {
                GameObject root = Root.gameObject.FindChildPath("Panel_Set_Common_Special_Training");
                m_specialTrainingConfirmWindow = new SpecialTrainingConfirmWindow(null, root);
            }
            // Subscribed once per window. The handler forwards to whichever callback the matching
            // Open method stored most recently.
            m_specialTrainingConfirmWindow.onClose += OnCloseSpecialTrainingConfirmWindow;
            {
                GameObject root = Root.gameObject.FindChildPath("Panel_Set_Secretary_Event");
                m_specialTrainingSecretaryWindow = new SpecialTrainingSecretaryWindow(null, root);
            }
            m_specialTrainingSecretaryWindow.onClose += OnCloseSpecialTrainingSecretaryWindow;

            // Passing true makes the room info coroutine post OpenTrainingSetting at the end
            // instead of MainPanelUpdate, unless the room level turns out to be 0.
            StartCoroutine(CoRequestGetTeamTrainingRoomInfo(true));

            // Each preference flag, when set, posts a TownDrawCue carrying false. The two flags
            // are checked independently, so either, both or neither cue may be sent.
            if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));

            if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
        }

		//シーン終了時
        public override void OnDestroy()
        {
            // Unregisters before base cleanup so that cues posted later are no longer routed to
            // this worker.
            RemoveCueReceiver(this);
            base.OnDestroy();
        }

        public void OnReceivedCue(TrainingCue cue)
        {
            // The table is built on the first cue received and reused afterwards. Ten Ids map to
            // handlers. Every handler reads cue.parameter with a direct cast, so a parameter of
            // the wrong type throws InvalidCastException.
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<TrainingCue>()
                {
                    { TrainingCue.Id.TrainingPanelEnd, OnReceivedCue_TrainingPanelEnd },
                    { TrainingCue.Id.GetFirstTeamMember, OnReceivedCue_GetFirstTeam },
                    { TrainingCue.Id.FielderTrainingRegist, OnReceivedCue_FielderTrainingRegist },
                    { TrainingCue.Id.PitcherTrainingRegist, OnReceivedCue_PitcherTrainingRegist },
                    { TrainingCue.Id.TrainingStartRequest, OnReceivedCue_TrainingStartRequest },
                    { TrainingCue.Id.TrainingDetail, OnReceivedCue_TrainingDetail },
                    { TrainingCue.Id.HomeTownButton, OnReceivedCue_HomeTownButton },
                    { TrainingCue.Id.PlayerBigCardInfo , OnReceivedCue_OpenBigPlayerCard },
                    { TrainingCue.Id.EncourageTrainingChoiceRequest , OnReceivedCue_ChoiceRequest },
                    { TrainingCue.Id.EncourageTrainingChoiceDecide , OnReceivedCue_ChoiceDecide},

                };
            }
            callBackTable.Execute(cue);
        }

        /// <summary>
        /// Leaves the training screen for the Top scene. The depth undo comes first, matching the
        /// change made in Start, before this scene terminates.
        /// </summary>
        void OnReceivedCue_TrainingPanelEnd(TrainingCue cue)
        {
			WindowManager.UndoTopBarDepth();
			TerminateScene();
			SceneManager.ChangeScene(ScenePattern.Top);
        }
        
        void OnReceivedCue_GetFirstTeam(TrainingCue cue)
        {
            // The parameter carries the game type and training type. CoGetFirstTeamList uses both
            // to load data and to pick which panel to open.
            StartCoroutine(CoGetFirstTeamList((TrainingCue.GetFirstTeamParam)cue.parameter));
        }
        #region 育成関係

        void OnReceivedCue_FielderTrainingRegist(TrainingCue cue)
        {
            // The cue parameter must be the list of fielder results to confirm. It is sent
            // unchanged as the request's results.
            StartCoroutine(CoRequestRegisterFielderTrainingResult((List<ProtocolService.Param.FielderTrainingResult>)cue.parameter));
        }
        void OnReceivedCue_PitcherTrainingRegist(TrainingCue cue)
        {
            // Mirror of the fielder handler, using pitcher results and the pitcher register
            // coroutine.
            StartCoroutine(CoRegisterPitcherTrainingResult((List<ProtocolService.Param.PitcherTrainingResult>)cue.parameter));
        }
        void OnReceivedCue_ChoiceRequest(TrainingCue cue)
        {
            // The parameter supplies the player id and a training type. The type later decides the
            // request type sent to the server and whether point info is reloaded.
            var sendParam = (TrainingCue.EncouragementChoicesParam)cue.parameter;
            StartCoroutine(CoRequestGetEncouragementChoices(sendParam.playerId, sendParam.type));
        }
        void OnReceivedCue_ChoiceDecide(TrainingCue cue)
        {
            var sendParam = (TrainingCue.EncourageDecideParam)cue.parameter;
            // The whole decide parameter is passed on. Only playerId, choiceId and type are read
            // from it.
            StartCoroutine(CoRequestEncouragePlayer(sendParam));
        }

        void OnReceivedCue_TrainingStartRequest(TrainingCue cue)
        {
            // Only FIELDER, PITCHER, SPECIAL_FIELDER and SPECIAL_PITCHER start a request. Any
            // other value, for example an encouragement type, falls through and nothing happens.
            var sendParam = (Training.TrainingType)cue.parameter;
            if (sendParam == Zentenix.Training.TrainingType.FIELDER)
            {
                StartCoroutine(CoRequestStartFielderTraining());
            }
            else if (sendParam == Zentenix.Training.TrainingType.PITCHER)
            {
                StartCoroutine(CoRequestStartPitcherTraining());
            }
            else if (sendParam == Zentenix.Training.TrainingType.SPECIAL_FIELDER)
            {
                StartCoroutine(CoRequestStartSpecialFielderTraining());
            }
            else if (sendParam == Zentenix.Training.TrainingType.SPECIAL_PITCHER)
            {
                StartCoroutine(CoRequestStartSpecialPitcherTraining());
            }
        }
        /// <summary>
        /// 選手成長見込み（差分）の取得
        /// </summary>
        public void OnReceivedCue_TrainingDetail(TrainingCue cue)
        {
            // The coroutine answers from a cache after its first successful request, so repeated
            // detail cues do not hit the server again.
            StartCoroutine(CoPreparationTeamfacility());
        } 

        /// <summary>
        /// 選手カード詳細の表示
        /// </summary>
        void OnReceivedCue_OpenBigPlayerCard(TrainingCue cue)
        {
            // The player is remembered in the playerInfo field. The big card is opened for the
            // current team's id with the Full display type and a positionManageId of 0.
            playerInfo = (ProtocolService.Param.PlayerInfo)cue.parameter;

            Define.BigCard.BigCardDispType dispType = Define.BigCard.BigCardDispType.Full;
            int positionManageId = 0;
			BigCardSceneWorker.AddBigCardScene(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, playerInfo.playerId, true, dispType, positionManageId);
        }

        public override void OnAddedWorker(SceneWorker addedWorker)
        {
            base.OnAddedWorker(addedWorker);
        }

        /// <summary>
        /// When a big card scene is removed, its cached players are cleared so the next card opened
        /// starts fresh.
        /// </summary>
        public override void OnRemovedWorker(SceneWorker removedWorker)
        {
            base.OnRemovedWorker(removedWorker);
            if (removedWorker is BigCardSceneWorker)
                BigCardSceneWorker.ClearCachePlayers();
        }

        IEnumerator CoRequestRegisterFielderTrainingResult(List<ProtocolService.Param.FielderTrainingResult> registList)
        {
            // results starts as a new empty Response, so the result cue always carries an object.
            // The request callback replaces it with the server's response.
            var results = new ProtocolService.RegisterFielderTrainingResult.Response();
            var task = RequestRegisterFielderTrainingResult(registList, (res) =>
            {
                results = res;
            });
            // Order matters here: the result is registered, then room info is refreshed with first
            // = false, then the first player info is reset, and only then are panels told about
            // the result.
            yield return WaitTask(task);

            // With first = false the refresh ends with MainPanelUpdate, or with the caution cue if
            // the level is 0; either way the result event is still posted afterwards.
            yield return StartCoroutine(CoRequestGetTeamTrainingRoomInfo(false));

            Training.ResetFirstPlayerInfo();

            PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.FielderTrainingResultEvent).With(results));
        }

        IEnumerator CoRegisterPitcherTrainingResult(List<ProtocolService.Param.PitcherTrainingResult> registList)
        {
            // Same sequence as the fielder version, but it sends pitcher results and posts
            // PitcherTrainingResultEvent.
            var results = new ProtocolService.RegisterPitcherTrainingResult.Response();
            var task = RequestRegisterPitcherTrainingResult(registList, (res) =>
            {
                results = res;
            });
            yield return WaitTask(task);

            yield return StartCoroutine(CoRequestGetTeamTrainingRoomInfo(false));

            Training.ResetFirstPlayerInfo();

            PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.PitcherTrainingResultEvent).With(results));
        }

        /// <summary>
        /// Example: if the response level is 0, TrainingLvCautionPanelOpen is posted and effect
        /// info is never fetched, even when first is true. If the level is above 0, effect info is
        /// loaded into Training, and then the coroutine posts either OpenTrainingSetting with
        /// Training (when first) or MainPanelUpdate.
        /// </summary>
        IEnumerator CoRequestGetTeamTrainingRoomInfo(bool first)
        {
            var task = RequestGetTeamTrainingRoomInfo((res) =>
            {
                Training.SetTeamTrainingRoomInfo(res);
            });
            yield return WaitTask(task);

            // Reads task.response rather than the callback argument. The wrapper passes
            // service.response to the callback, so both refer to the same response.
            if (task.response.level == 0)
            {
                PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingLvCautionPanelOpen));
                yield break;
            }
            var task2 = RequestGetTeamTrainingEffectInfo((res) =>
            {
                Training.SetTeamTrainingEffectInfo(res);
            });
            yield return WaitTask(task2);

            if (first)
            {
                PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.OpenTrainingSetting).With(Training));
            }
            else
            {
                PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.MainPanelUpdate));
            }
        }

        /// <summary>
        /// Three loads run in sequence before any panel opens: the mini first-team list, manager
        /// info (only if not already held for this game type), and the encouragement history. A
        /// panel is then chosen from the training type.
        /// </summary>
        IEnumerator CoGetFirstTeamList(TrainingCue.GetFirstTeamParam param)
        {
            var isFinish = false;
            // This call takes a callback instead of returning a task, so completion is tracked
            // with the isFinish flag and polled once per frame.
            ProtocolCommon.GetMiniFirstTeamList((int)param.gameType, false, (response) =>
            {
                Training.SetFirstTeamList(response, (int)param.gameType);
                isFinish = true;
            }, showErrorDialog: true);
            while (!isFinish) yield return null;

            var managerGet = false;
            // Game type 0 checks ManagerPe and every other value checks ManagerEx. Manager info
            // stored by an earlier visit therefore skips the request below.
            if (param.gameType == 0)
            {
                if (Training.ManagerPe != null)
                {
                    managerGet = true;
                }
            }
            else
            {
                if (Training.ManagerEx != null)
                {
                    managerGet = true;
                }
            }

            if (!managerGet)
            {
                // The same flag is reset and reused for the second wait.
                isFinish = false;
                RequestGetManagerInfo((int)param.gameType, (response) =>
                {
                    Training.SetManagerInfo(response, param.gameType);
                    isFinish = true;
                });
                while (!isFinish) yield return null;
            }

            var task = RequestGetEncouragementPlayerHisotry((res) =>
            {
                Training.SetEncourageHisotry(res.histories);
                Training.SetSpecialEncourageHisotry(res.specialHistories);
                // HistoryPanelSet is posted from inside the callback, so the history panel is
                // filled before any panel-open cue below is posted.
                PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.HistoryPanelSet).With(Training));

            });
            yield return WaitTask(task);

            // The regular and special variants share one panel per role. The panel gets an object
            // array of gameType then trainingType, so it can tell which variant to show.
            if (param.trainingType == Zentenix.Training.TrainingType.FIELDER ||
                param.trainingType == Zentenix.Training.TrainingType.SPECIAL_FIELDER)
            {
                var sendParam = new object[] { param.gameType, param.trainingType };
                PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.FielderTrainingPanelOpen).With(sendParam));
            }
            else if (param.trainingType == Zentenix.Training.TrainingType.PITCHER ||
                     param.trainingType == Zentenix.Training.TrainingType.SPECIAL_PITCHER)
            {
                var sendParam = new object[] { param.gameType, param.trainingType };
                PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.PitcherTrainingPanelOpen).With(sendParam));
            }
            else if (param.trainingType == Zentenix.Training.TrainingType.ENCOURAGE ||
                     param.trainingType == Zentenix.Training.TrainingType.SPECIAL_ENCOURAGE)
            {
                var sendParam = new TrainingEncouragementPanel.SendParam(param.gameType, param.trainingType);
                PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.EncourageTrainingPanelReOpen).With(sendParam));
            }
        }

        IEnumerator CoRequestStartFielderTraining()
        {
            // The start cue is posted inside the response callback. The coroutine only waits for
            // the task, so nothing else follows.
            var task = RequestStartFielderTraining((res) =>
            {
                PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.FielderTrainingStart));
            });
            yield return WaitTask(task);
        }
        IEnumerator CoRequestStartPitcherTraining()
        {
            var task = RequestStartPitcherTraining((res) =>
            {
                PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.PitcherTrainingStart));
            });
            yield return WaitTask(task);
        }
        IEnumerator CoRequestStartSpecialFielderTraining()
        {
            // res1 stays null if the callback never runs, and that value is what the final result
            // cue would carry.
            ProtocolService.StartSpecialFielderTraining.Response res1 = null;
            var task = RequestStartSpecialFielderTraining((res) =>
            {
                res1 = res;
            });
            yield return WaitTask(task);

            // ポイント情報更新
            var isWaitForPointUpd = true;
            // Point info is reloaded in the background after the special start. The new values go
            // into ApplicationModel.pointInfo, replacing the old ones.
            ProtocolCommon.RequestGetPointInfo(isBackground: true, action: (res) =>
            {
                // The old point info is captured before it is overwritten. Example: if ap was 120
                // and the server now reports 100, the top bar animates from 120 to 100; vm is
                // handled the same way.
                var prevPointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;
                MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = res.pointInfo;
                var topBar = SceneManager.FindWorker<TopBarSceneWorker>();
                if (topBar != null)
                {
                    topBar.ChangeYPAnimation(prevPointInfo.ap, res.pointInfo.ap);
                    topBar.ChangeYCAnimation(prevPointInfo.vm, res.pointInfo.vm);
                }
                isWaitForPointUpd = false;
            });

            // Polled each frame until the point callback clears the flag. Only then does the room
            // info refresh start.
            while (isWaitForPointUpd)
            {
                yield return null;
            }

            // The room refresh runs before the result cue, so MainPanelUpdate (or the caution cue)
            // reaches panels before FielderSpecialTrainingResult.
            yield return StartCoroutine(CoRequestGetTeamTrainingRoomInfo(false));

            PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.FielderSpecialTrainingResult).With(res1));
        }
        IEnumerator CoRequestStartSpecialPitcherTraining()
        {
            // Pitcher counterpart of the special fielder flow: same point reload and room refresh,
            // ending with PitcherSpecialTrainingResult.
            ProtocolService.StartSpecialPitcherTraining.Response res1 = null;
            var task = RequestStartSpecialPitcherTraining((res) =>
            {
                res1 = res;
            });
            yield return WaitTask(task);

            // ポイント情報更新
            var isWaitForPointUpd = true;
            ProtocolCommon.RequestGetPointInfo(isBackground: true, action: (res) =>
            {
                var prevPointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;
                MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = res.pointInfo;
                var topBar = SceneManager.FindWorker<TopBarSceneWorker>();
                if (topBar != null)
                {
                    topBar.ChangeYPAnimation(prevPointInfo.ap, res.pointInfo.ap);
                    topBar.ChangeYCAnimation(prevPointInfo.vm, res.pointInfo.vm);
                }
                isWaitForPointUpd = false;
            });

            while (isWaitForPointUpd)
            {
                yield return null;
            }

            yield return StartCoroutine(CoRequestGetTeamTrainingRoomInfo(false));

            PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.PitcherSpecialTrainingResult).With(res1));
        }

        /// <summary>
        /// The first call requests the data, stores it in Training.PreparationInfo and posts
        /// TrainingDetailOpen. Later calls post the stored object right away and make no request.
        /// </summary>
        IEnumerator CoPreparationTeamfacility()
        {
            var isFinish = false;
            if (Training.PreparationInfo != null)
            {
                PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.TrainingDetailOpen).With(Training.PreparationInfo));
                yield break;
            }

            // The value 5 is sent as the request type as is. The TrainingDetailOpen cue is posted
            // from inside the callback, after the cache is filled.
            RequestGetPreparationTeamfacility(5, (response) =>
            {
                isFinish = true;
                Training.PreparationInfo = response;
                PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.TrainingDetailOpen).With(response));
            });

            while (!isFinish) yield return null;
        }
        /// <summary>
        /// 応援ポイント守必要情報取得
        /// </summary>
        IEnumerator CoRequestGetEncouragementChoices(long id, Training.TrainingType type)
        {
            // The EncourageTrainingPanelStart cue carries the server's choiceIds and is posted as
            // soon as the response arrives, before any point reload.
            var task = RequestGetEncouragementChoices(id, type, (res) =>
            {
                PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.EncourageTrainingPanelStart).With(res.choiceIds));
            });
            yield return WaitTask(task);

            // ポイント情報更新
            var isWaitForPointUpd = type == Zentenix.Training.TrainingType.SPECIAL_ENCOURAGE;
            if (isWaitForPointUpd)
            {
                ProtocolCommon.RequestGetPointInfo(isBackground: true, action: (res) =>
                {
                    var prevPointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;
                    MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = res.pointInfo;
                    var topBar = SceneManager.FindWorker<TopBarSceneWorker>();
                    if (topBar != null)
                    {
                        topBar.ChangeYPAnimation(prevPointInfo.ap, res.pointInfo.ap);
                        topBar.ChangeYCAnimation(prevPointInfo.vm, res.pointInfo.vm);
                    }
                    isWaitForPointUpd = false;
                });
            }
            while (isWaitForPointUpd)
            {
                yield return null;
            }
        }
        /// <summary>
        /// 選手の応援リクエスト
        /// </summary>
        IEnumerator CoRequestEncouragePlayer(TrainingCue.EncourageDecideParam param)
        {
            // A single choice is wrapped in a list because the request wrapper takes a list,
            // although it reads only the first element.
            var choiceIds = new List<int> { param.choiceId };
            // reaction stays 0 unless the callback sets it from the response.
            var reaction = 0;

            var task = RequestEncouragePlayer(param.playerId, choiceIds, param.type, (res) =>
            {
                reaction = res.reaction;
            });
            yield return WaitTask(task);

            // The room refresh and the first player reset both happen before the result cue, so
            // panels see updated room data when they show the reaction.
            yield return StartCoroutine(CoRequestGetTeamTrainingRoomInfo(false));
            Training.ResetFirstPlayerInfo();
            PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.EncourageTrainingPanelResult).With(reaction));
        }
        #endregion

        /// <summary>
        /// Stops town movement at once, then asks the main menu to open the home town function. The
        /// depth is undone and this scene terminates, but unlike TrainingPanelEnd this handler does
        /// not change scene itself.
        /// </summary>
        public void OnReceivedCue_HomeTownButton(TrainingCue cue)
        {
            PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.StopMovingImmidiate));

            PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.HomeTown));
            WindowManager.UndoTopBarDepth();
            TerminateScene();
        }

        /// <summary>
        /// 選手育成見込み取得API
        /// </summary>
        public void RequestGetPreparationTeamfacility(int type, System.Action<ProtocolService.GetPreparationTeamfacility.Response> onAction)
        {
            // Unlike the wrappers below, this sends through ProtocolManager.Request and checks the
            // status in its own handler. Only a status equal to CommonStatus.Ok reaches onAction;
            // any other status shows a server error dialog and onAction is not called.
            ProtocolService.GetPreparationTeamfacility request = new ProtocolService.GetPreparationTeamfacility();
            request.request.type = type;
            ProtocolManager.Request(request);
            request.onReceiveResponse += (request2) =>
            {
                ProtocolService.GetPreparationTeamfacility.Response response = request2.responseObject as ProtocolService.GetPreparationTeamfacility.Response;
                if (response.status == (int)ProtocolCommon.CommonStatus.Ok)
                {
                    if (onAction != null)
                    {
                        onAction(response);
                    }
                }
                else
                {
                    // エラー
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
                }
            };
        }
        /// <summary>
        /// 育成開始API
        /// </summary>
        private ProtocolService.StartFielderTraining RequestStartFielderTraining(System.Action<ProtocolService.StartFielderTraining.Response> onAction = null)
        {
            // Shared wrapper pattern: create the service, send it with RequestUsual, and in the
            // completion read service.response and pass it to onAction if one was given. The
            // service is returned so callers can WaitTask on it. The wrappers that follow repeat
            // this pattern with different services.
            var service = new ProtocolService.StartFielderTraining();
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = service.response;
                onAction?.Invoke(response);
            });
            return service;
        }
        /// <summary>
        /// 育成開始API
        /// </summary>
        private ProtocolService.StartPitcherTraining RequestStartPitcherTraining(System.Action<ProtocolService.StartPitcherTraining.Response> onAction = null)
        {
            var service = new ProtocolService.StartPitcherTraining();
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = service.response;
                onAction?.Invoke(response);
            });
            return service;
        }
        /// <summary>
        /// 特別育成開始API (野手)
        /// </summary>
        private ProtocolService.StartSpecialFielderTraining RequestStartSpecialFielderTraining(System.Action<ProtocolService.StartSpecialFielderTraining.Response> onAction = null)
        {
            var service = new ProtocolService.StartSpecialFielderTraining();
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = service.response;
                onAction?.Invoke(response);
            });
            return service;
        }
        /// <summary>
        /// 特別育成開始API (投手)
        /// </summary>
        private ProtocolService.StartSpecialPitcherTraining RequestStartSpecialPitcherTraining(System.Action<ProtocolService.StartSpecialPitcherTraining.Response> onAction = null)
        {
            var service = new ProtocolService.StartSpecialPitcherTraining();
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = service.response;
                onAction?.Invoke(response);
            });
            return service;
        }
        /// <summary>
        /// トレーニングルーム情報取得
        /// </summary>
        private ProtocolService.GetTeamTrainingRoomInfo RequestGetTeamTrainingRoomInfo(System.Action<ProtocolService.GetTeamTrainingRoomInfo.Response> onAction = null)
        {
            var service = new ProtocolService.GetTeamTrainingRoomInfo();
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = service.response;
                onAction?.Invoke(response);
            });
            return service;
        }
        /// <summary>
        /// 野手育成結果確定API
        /// </summary>
        private ProtocolService.RegisterFielderTrainingResult RequestRegisterFielderTrainingResult(List<ProtocolService.Param.FielderTrainingResult> result, System.Action<ProtocolService.RegisterFielderTrainingResult.Response> onAction = null)
        {
            var service = new ProtocolService.RegisterFielderTrainingResult();
            // The results list is set on the request before it is sent.
            service.request.results = result;
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = service.response;
                onAction?.Invoke(response);
            });
            return service;
        }
        /// <summary>
        /// 投手育成結果確定API
        /// </summary>
        private ProtocolService.RegisterPitcherTrainingResult RequestRegisterPitcherTrainingResult(List<ProtocolService.Param.PitcherTrainingResult> result, System.Action<ProtocolService.RegisterPitcherTrainingResult.Response> onAction = null)
        {
            var service = new ProtocolService.RegisterPitcherTrainingResult();
            // Same as the fielder register, with the pitcher result list.
            service.request.results = result;
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = service.response;
                onAction?.Invoke(response);
            });
            return service;
        }
        /// <summary>
        /// 応援履歴の取得
        /// </summary>
        private ProtocolService.GetEncouragementPlayerHisotry RequestGetEncouragementPlayerHisotry(System.Action<ProtocolService.GetEncouragementPlayerHisotry.Response> onAction = null)
        {
            var service = new ProtocolService.GetEncouragementPlayerHisotry();
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = service.response;
                onAction?.Invoke(response);
            });
            return service;
        }
        /// <summary>
        /// 応援に必要な情報の取得
        /// </summary>
        private ProtocolService.GetEncouragementChoices RequestGetEncouragementChoices(long playerId, Training.TrainingType trainingType, System.Action<ProtocolService.GetEncouragementChoices.Response> onAction = null)
        {
            var service = new ProtocolService.GetEncouragementChoices();
            service.request.playerId = playerId;
            // The type is mapped to an int: SPECIAL_ENCOURAGE sends 1 and any other training type
            // sends 0. Example: ENCOURAGE sends 0.
            var tempType = 0;
            if (trainingType == Zentenix.Training.TrainingType.SPECIAL_ENCOURAGE)
                tempType = 1;
            service.request.type = tempType;
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = service.response;
                onAction?.Invoke(response);
            });
            return service;
        }

        /// <summary>
        /// 応援決定
        /// </summary>
        private ProtocolService.EncouragePlayer RequestEncouragePlayer(long playerId, List<int> choiceIds, Training.TrainingType trainingType, System.Action<ProtocolService.EncouragePlayer.Response> onAction = null)
        {
            var service = new ProtocolService.EncouragePlayer();
            service.request.playerId = playerId;
            // Only choiceIds[0] is sent. An empty list would throw ArgumentOutOfRangeException
            // here; CoRequestEncouragePlayer always passes exactly one id.
            service.request.choiceId = choiceIds[0];
            // Uses the same type mapping as the choices request: 1 for SPECIAL_ENCOURAGE,
            // otherwise 0.
            var tempType = 0;
            if (trainingType == Zentenix.Training.TrainingType.SPECIAL_ENCOURAGE)
                tempType = 1;
            service.request.type = tempType;
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = service.response;
                onAction?.Invoke(response);
            });
            return service;
        }

        /// <summary>
        /// 育成成果の取得
        /// </summary>
        private ProtocolService.GetTeamTrainingEffectInfo RequestGetTeamTrainingEffectInfo(System.Action<ProtocolService.GetTeamTrainingEffectInfo.Response> onAction = null)
        {
            var service = new ProtocolService.GetTeamTrainingEffectInfo();
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var response = service.response;
                onAction?.Invoke(response);
            });
            return service;
        }

        public ProtocolService.GetManagerInfo RequestGetManagerInfo(int gameType, System.Action<ProtocolService.GetManagerInfo.Response> onAction)
        {
            // The team id comes from ApplicationModel. The status is checked with
            // IsStatusOkInTeamOrganization rather than a plain Ok comparison; on failure a server
            // error dialog is shown and onAction is skipped.
            var request = new ProtocolService.GetManagerInfo();
            request.request.gameType = gameType;
            request.request.teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
            ProtocolManager.Request(request);
            request.onReceiveResponse += (request2) =>
            {
                ProtocolService.GetManagerInfo.Response response = request2.responseObject as ProtocolService.GetManagerInfo.Response;
                if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
                {
                    onAction?.Invoke(response);
                }
                else
                {
                    // エラー
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
                }
            };
            // The request is returned even though CoGetFirstTeamList waits on its own flag instead
            // of on this object.
            return request;
        }

        public void OpenSpecialTrainingConfirmWindow(ProtocolService.Param.SpecialTrainingRoomInfo roomInfo, System.Action<SpecialTrainingConfirmWindow.CloseStatus> onCloseAction)
        {
            // The callback is stored before the window opens, so the close handler always finds
            // the callback for this opening.
            m_specialTrainingConfirmWindowCloseAction = onCloseAction;
            m_specialTrainingConfirmWindow.Open(roomInfo);
        }
        public void OnCloseSpecialTrainingConfirmWindow(object sender, object args)
        {
            // The window passes its close status as args, and it is cast back to CloseStatus. A
            // non-CloseStatus value would throw InvalidCastException.
            var closeStatus = (SpecialTrainingConfirmWindow.CloseStatus)args;
            m_specialTrainingConfirmWindowCloseAction?.Call(closeStatus);
        }

        public void OpenSpecialTrainingSecretaryWindow(System.Action onCloseAction)
        {
            m_specialTrainingSecretaryWindowCloseAction = onCloseAction;
            // The secretary window is opened with a null argument. Its close reports no status, so
            // the stored callback takes no parameters.
            m_specialTrainingSecretaryWindow.Open(null);
        }
        public void OnCloseSpecialTrainingSecretaryWindow(object sender, object args)
        {
            m_specialTrainingSecretaryWindowCloseAction?.Call();
        }
    }
}
