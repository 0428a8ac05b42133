/*
 * Drives the original-player screen: it loads two recovery dialogs, fetches several server
 * datasets one after another into a shared OriginalPlayerInfomation, then hands that object to the
 * side, top, training, candidate and record panels. Each RequestX method sends one protocol
 * request and writes its data into originalInfo on status 0, or shows an error dialog for most
 * failures, and always calls its callback. The matching Reflesh coroutines wait on that callback
 * and then redraw the affected panels. The development-info response also rebuilds three countdown
 * timers per training player, which Update mirrors into timeSpanList every frame. A BigCard worker
 * added to the scene is filled from player data stored beforehand through
 * SetBigCardOriginalPlayerInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Original;
using Zentenix.Define.BigCard;
using Zentenix.Define.Support;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
    /// <summary>
    /// Scene worker that owns the original-player screen's panels, its shared player data and its
    /// countdown timers, and reacts when a BigCard worker is added or removed.
    /// </summary>
    public class OriginalSceneWorker : SceneWorker
    {
        public GameObject SidePanel;
        public GameObject OpenWindowObject;
        public GameObject TopPanel;
        public GameObject TrainingPlayerListPanel;
        public GameObject CandidatesPanel;
        public GameObject RecordPanel;
        public OriginalCautionPanel CautionPanel;
        public GameObject TrainigCardSetPanel;
        public GameObject TrainingPanel;
        public GameObject ProDebutPanel;

        /// <summary>
        /// Created at runtime in Start from loaded prefabs and hidden with alpha 0, so any value
        /// assigned in the inspector is replaced.
        /// </summary>
        public GameObject StaminaRecoverDialog;
        public GameObject TrainigRecoverDialog;

        /// <summary>
        /// Shared aggregate filled piecemeal by the request callbacks; the panels receive this same
        /// object, so a later refresh changes what they read.
        /// </summary>
        private OriginalPlayerInfomation originalInfo = new OriginalPlayerInfomation();
        /// <summary>
        /// Set by a successful preparation response; if that response fails, Start substitutes a
        /// default spec with a training count of 0, so SetDefinesParameter can always read spec.
        /// </summary>
        private SupportCenterInfo supportCenterInfo;
        /// <summary>
        /// Held only between SetBigCardOriginalPlayerInfo and the BigCard worker's removal;
        /// OnAddedWorker ignores a BigCard worker while this is null.
        /// </summary>
        private OriginalPlayerInfo bigCardPlayerInfo;
        private DebutedOriginalPlayerInfo bigCardPlayerInfoDebuted;

        /// <summary>
        /// Each value is an index into timerList and timeSpanList, which hold three timers per
        /// training player in the order chance, full recovery, one recovery. Player 0 therefore
        /// uses indices 0 to 2 and player 1 uses 3 to 5, so the slot-2 names need at least two
        /// training players.
        /// </summary>
        public enum TimerType
        {
            ChanceTime_1,
            StaminaFullRecovery_1,
            StaminaOneRecovery_1,
            ChanceTime_2,
            StaminaFullRecovery_2,
            StaminaOneRecovery_2,

            // Names the panels use for the same timers (slot 1 = index 0, slot 2 = index 1).
            MASTER_TPLAYER_CHANCE = ChanceTime_1,
            SCOUT_TPLAYER_CHANCE = ChanceTime_2,
            FreeGacha = ChanceTime_1,
            TrainingGacha = ChanceTime_2,
            AppSecond_ChanceTimeTimer = ChanceTime_1,
            AppSecond_CounterStopTimer = ChanceTime_2,
            RecoverStamina_1 = StaminaFullRecovery_1,
            RecoverStamina_2 = StaminaFullRecovery_2,
            MASTER_TPLAYER_STAMINA = StaminaFullRecovery_1,
            SCOUT_TPLAYER_STAMINA = StaminaFullRecovery_2,
            Training = StaminaOneRecovery_1,
            RestTraining = StaminaOneRecovery_2,
        }
        /// <summary>
        /// Rebuilt on every successful development-info response, and null until the first one
        /// arrives; the timers are components on this GameObject.
        /// </summary>
        private List<CountDownTimer> timerList;
        /// <summary>
        /// Parallel to timerList, index for index; Update refreshes it every frame, so readers get
        /// the remaining time as of the latest frame.
        /// </summary>
        private List<TimeSpan> timeSpanList;

        /// <summary>
        /// Reads the cached span rather than the timer, so the value is the one taken in the latest
        /// Update or SetCountDownTimerSpan.
        /// </summary>
        public TimeSpan GetCountDownTimeSpan(TimerType type)
        {
            return timeSpanList[(int)type];
        }

        /// <summary>
        /// Restarts one timer with a new remaining time in seconds, for example 90 becomes a
        /// 00:01:30 end time through TimeSpanToStr.
        /// </summary>
        public void SetCountDownTimerSpan(TimerType type, double time)
        {
            timerList[(int)type].SetEndTime(TimeUtility.TimeSpanToStr(TimeSpan.FromSeconds(time)), false, true, true);
            // Refreshes the cache immediately so a caller reading the span in the same frame sees
            // the new value instead of waiting for Update.
            timeSpanList[(int)type] = timerList[(int)type].GetTimeSpan();
        }

        private bool isAutoUpdate = true;
        private bool isDebutBigCard;
        private BigCardDispType displayType;

        /// <summary>
        /// Coroutine entry point that runs the whole screen setup in a fixed order. Assets and
        /// dialogs come first, then six server requests one after another, then the panels open.
        /// SetDefinesParameter needs supportCenterInfo, and the panels need originalInfo, so both
        /// must be filled before those steps run.
        /// </summary>
        private IEnumerator Start()
        {
            // Puts the opening tweens back to their start so the window can slide in from its
            // initial pose once loading finishes.
            UIPlayTween[] tweens = OpenWindowObject.GetComponents<UIPlayTween>();
            foreach (UIPlayTween tween in tweens)
            {
                tween.ResetToBeginning(tween.tweenTarget, tween.tweenGroup);
            }

            // Global application data must be ready before anything below reads master data
            // through ApplicationModel.
            while (!ApplicationCore.dataReady)
            {
                yield return null;
            }
            yield return WaitForLoadAsset();

            // One loader serves both dialogs; each GetAsset call returns the asset from the most
            // recent LoadAsync.
            AssetLoader loader = AssetLoader.Create();
            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.OriginalPlayer, "Panel_Common_Original_Player_Stamina");
            GameObject staminaObject = loader.GetAsset<GameObject>();
            StaminaRecoverDialog = NGUITools.AddChild(Root.gameObject, staminaObject);
            NGUITools.SetLayer(StaminaRecoverDialog, gameObject.layer);
            // The dialog is parented under Root on this worker's layer but starts fully
            // transparent, so it stays invisible until a panel shows it.
            StaminaRecoverDialog.GetComponent<UIPanel>().alpha = 0f;

            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.OriginalPlayer, "Panel_Common_Original_Player_Training");
            GameObject trainingObject = loader.GetAsset<GameObject>();
            TrainigRecoverDialog = NGUITools.AddChild(Root.gameObject, trainingObject);
            NGUITools.SetLayer(TrainigRecoverDialog, gameObject.layer);
            TrainigRecoverDialog.GetComponent<UIPanel>().alpha = 0f;

            loader.UnLoadAll();

            // Each request below follows the same pattern: a flag is set in the callback and the
            // coroutine yields until it is set. The requests run strictly in sequence, and a
            // failed one still sets the flag, so setup carries on.
            int state = 0;
            bool isLoaded = false;
            RequestGetPreparationTeamfacility(delegate(GetPreparationTeamfacility.Response response) {
                state = response.status;
                isLoaded = true;
            });
            while (!isLoaded)
            {
                yield return null;
            }

            // A failed preparation request shows no dialog; a default spec with zero extra
            // training count is put in its place so later reads do not hit null.
            if(state != 0)
            {
                supportCenterInfo = new SupportCenterInfo();
                supportCenterInfo.spec = new SupportCenterLevelSpec();
                supportCenterInfo.spec.OriginalPlayerTrainingCount = 0;
            }

            isLoaded = false;
            RequestGetHomeTownInfo(delegate(GetHomeTownInfo.Response response) {
                isLoaded = true;
            });
            while (!isLoaded)
            {
                yield return null;
            }

            isLoaded = false;
            RequestGetOriginalPlayerDevelopmentInfo(delegate (GetOriginalPlayerDevelopmentInfo.Response response) {
                isLoaded = true;
            });
            while (!isLoaded)
            {
                yield return null;
            }

            isLoaded = false;
            RequestGetOriginalPlayerCadets(delegate(GetOriginalPlayerCadets.Response response) {
                isLoaded = true;
            });
            while (!isLoaded)
            {
                yield return null;
            }

            isLoaded = false;
            RequestGetActiveOriginalPlayers(delegate(GetActiveOriginalPlayers.Response response) {
                isLoaded = true;
            });
            while (!isLoaded)
            {
                yield return null;
            }

            isLoaded = false;
            RequestGetRetireOriginalPlayers(delegate(GetRetireOriginalPlayers.Response response) {
                isLoaded = true;
            });
            while (!isLoaded)
            {
                yield return null;
            }

            // Pushes a help page entry that OnDestroy pops, so the two must stay paired.
            TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (worker != null)
            {
                worker.HelpButton.Push(UnifiedUrl.Id.PopUp_None);
                worker.HelpButton.SetSceneId(UnifiedUrl.Id.SCREEN_ORIGINAL_PLAYER);
            }

            // Raises the top bar above this screen; GoToHomeTown and GoToMain undo this before
            // leaving.
            WindowManager.ChangeTopBarDepth(1000, false);
            // Must follow the preparation response, because the training maximum adds the support
            // center's training count.
            SetDefinesParameter();

            // Closing the side panel leads to OnCloseFinish, which returns to the top scene.
            SidePanel.GetComponent<OriginalSidePanel>().onCloseFinish += new UIHandler(OnCloseFinish);
            SidePanel.GetComponent<OriginalSidePanel>().SetParameter(originalInfo);
            SidePanel.GetComponent<OriginalSidePanel>().Open();

            TopPanel.GetComponent<OriginalTopPanel>().SetParameter(originalInfo);
            TrainingPlayerListPanel.GetComponent<OriginalTrainingListPanel>().SetParameter(originalInfo);
            CandidatesPanel.GetComponent<OriginalPlayerListPanel>().SetParameter(originalInfo.candidatePlayers);
            CandidatesPanel.GetComponent<OriginalPlayerListPanel>().AnimateList();
            RecordPanel.GetComponent<OriginalDebutPlayerListPanel>().SetParameter(originalInfo);
            RecordPanel.GetComponent<OriginalDebutPlayerListPanel>().AnimateList();

            // The first training player that matches decides the prompt. An unfinished training
            // beats a pending debut only for that same player, so a player earlier in the list
            // with cost above 0 shows the debut prompt even if a later player is training.
            foreach (OriginalPlayerDevelopmentInfo trainingPlayer in originalInfo.trainingPlayers)
            {
                if (trainingPlayer.isTraining > 0)
                {
                    CautionPanel.gameObject.SetActive(true);
                    CautionPanel.SetPanelType(OriginalCautionPanel.PanelType.TrainingContinue);
                    CautionPanel.Open();
                    break;
                }
                else if (trainingPlayer.playerInfo.cost > 0)
                {
                    CautionPanel.gameObject.SetActive(true);
                    CautionPanel.SetPanelType(OriginalCautionPanel.PanelType.DebutContinue);
                    CautionPanel.Open();
                    break;
                }
            }
            // The window slides in only after the data and any caution panel are set up, and the
            // tutorial check waits for the slide to finish.
            SeHandler.Play(SystemSeID.WindowSlideIn);
            yield return StartCoroutine(CoActionTween(OpenWindowObject));

            // First Description
            if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.OriginalPlayerTop))
            {
                CommonDefine.SecretaryDescription description = CommonDefine.SecretaryDescription.OriginalPlayerTop;
                // The completion callback is empty; starting the description is all that happens
                // here.
                FirstDescriptionHelper.FirstDescriptionStart(description, delegate()
                {
                });
            }

            // Both preference flags send a cue with false to the town scene when set.
            if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
            {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
            }
            if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
            {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
            }
        }

        /// <summary>
        /// Copies each timer's remaining time into the cache at the same index; nothing happens
        /// until the first development-info response has created the timers.
        /// </summary>
        private void Update()
        {
            int index = 0;
            if (timerList != null)
            {
                foreach (CountDownTimer countDown in timerList)
                {
                    timeSpanList[index] = countDown.GetTimeSpan();
                    index++;
                }
            }
        }

        /// <summary>
        /// Fetches the support center level and progress. On status 0 it builds supportCenterInfo
        /// from the level's spec, and on failure it leaves it untouched with no error dialog, which
        /// Start handles by creating a default.
        /// </summary>
        private void RequestGetPreparationTeamfacility(Action<GetPreparationTeamfacility.Response> onAction)
        {
            GetPreparationTeamfacility request = new GetPreparationTeamfacility();
            // 事前サポートのParam.
            request.request.type = 2;
            ProtocolManager.Request(request);
            // The handler is attached after Request is sent; all the request methods in this class
            // use this order.
            request.onReceiveResponse += delegate (ProtocolServiceBase s)
            {
                GetPreparationTeamfacility.Response response = s.responseObject as GetPreparationTeamfacility.Response;
                if (response.status == 0)
                {
                    supportCenterInfo = new SupportCenterInfo();
                    supportCenterInfo.spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSupportCenterLevelSpec(response.level);
                    supportCenterInfo.progress = response.conditions;
                }
                else
                {
                }

                // Runs on success and failure alike, so a caller waiting on it never stalls.
                if (onAction != null)
                {
                    onAction(response);
                }
            };
        }

        /// <summary>
        /// Leaves through the main menu's home-town button cue rather than a direct scene change;
        /// the top bar depth is restored first.
        /// </summary>
        public void GoToHomeTown()
        {
            WindowManager.UndoTopBarDepth();

            PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton)
                .With(MainMenuCue.FuncButtonId.HomeTown));
            TerminateScene();
        }

        /// <summary>
        /// Restores the top bar depth raised in Start, ends this scene, then switches to the top
        /// scene.
        /// </summary>
        public void GoToMain()
        {
            WindowManager.UndoTopBarDepth();

            TerminateScene();
            SceneManager.ChangeScene(ScenePattern.Top);
        }

        private void OnCloseFinish(UIElement element, object arg)
        {
            GoToMain();
        }

        /// <summary>
        /// Pops the help entry pushed in Start before the base teardown runs.
        /// </summary>
        public override void OnDestroy()
        {
            TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (worker != null)
            {
                worker.HelpButton.Pop();
            }

            base.OnDestroy();
        }

        /// <summary>
        /// Fills a newly added BigCard worker from the data stored by SetBigCardOriginalPlayerInfo,
        /// so that call must happen before the worker is added.
        /// </summary>
        public override void OnAddedWorker(SceneWorker addedWorker)
        {
            base.OnAddedWorker(addedWorker);

            // Other worker types, or a BigCard worker added with no stored player, get only the
            // base handling.
            if (addedWorker is BigCardSceneWorker && bigCardPlayerInfo != null)
            {
                BigCardSceneWorker detail = addedWorker as BigCardSceneWorker;
                OriginalPlayerInfoEx player = new OriginalPlayerInfoEx(bigCardPlayerInfo, bigCardPlayerInfoDebuted);
                // For a debuted card the player is also stored in ApplicationModel. If the debuted
                // record exists, full player data is fetched by its playerId and the first result
                // is used, falling back to the wrapped original info when the list is empty.
                if (isDebutBigCard == true)
                {
                    MonoBehaviourSingleton<ApplicationModel>.Instance.SetOriginalPlayerInfo(bigCardPlayerInfo);
                    if (bigCardPlayerInfoDebuted != null)
                    {
                        ProtocolCommon.GetPlayersList(new List<long>() { bigCardPlayerInfoDebuted.playerId }, 
                        delegate (GetPlayersList.Response response)
                        {
                            if(response.players.Count > 0)
                            {
                                detail.SetPlayerInfoExtends(response.players[0], displayType, null);
                            }
                            else
                            {
                                detail.SetPlayerInfoExtends(player.playerInfo, displayType, null);
                            }
                        });
                    }
                    else
                    {
                        detail.SetPlayerInfoExtends(player.playerInfo, displayType, null);
                    }
                }
                else
                {
                    // A card that has not debuted is filled by the BigCard worker's own coroutine,
                    // run on this worker.
                    StartCoroutine(detail.SetOriginalPlayerInfoExtends(player, displayType));
                }
            }
        }

        /// <summary>
        /// Clears the stored player once the BigCard worker goes away, so a later BigCard worker is
        /// ignored until new info is set; the debut flag and display type keep their values until
        /// the next set call.
        /// </summary>
        public override void OnRemovedWorker(SceneWorker removedWorker)
        {
            base.OnRemovedWorker(removedWorker);

            if(removedWorker is BigCardSceneWorker)
            {
                bigCardPlayerInfo = null;
                bigCardPlayerInfoDebuted = null;
            }
        }

        /// <summary>
        /// Stores every value the next BigCard worker needs; all four fields are overwritten on
        /// each call, so omitted arguments reset to their defaults.
        /// </summary>
        public void SetBigCardOriginalPlayerInfo(OriginalPlayerInfo player, bool isDebut = false, BigCardDispType display = BigCardDispType.Full,
            DebutedOriginalPlayerInfo debutedPlayer = null)
        {
            bigCardPlayerInfo = player;
            bigCardPlayerInfoDebuted = debutedPlayer;
            isDebutBigCard = isDebut;
            displayType = display;
        }

        /// <summary>
        /// Returns the real support center data or the zero-count default created in Start; it is
        /// null only before the preparation response has arrived.
        /// </summary>
        public SupportCenterInfo GetSupportCenterInfomation()
        {
            return supportCenterInfo;
        }

        /// <summary>
        /// Fetches the home town values into a new OriginalHomeTownInfo on originalInfo; on failure
        /// the previous value is kept and an error dialog is shown.
        /// </summary>
        private void RequestGetHomeTownInfo(Action<GetHomeTownInfo.Response> onAction)
        {
            GetHomeTownInfo request = new GetHomeTownInfo();
            ProtocolManager.Request(request);
            request.onReceiveResponse += delegate (ProtocolServiceBase s)
            {
                GetHomeTownInfo.Response response = s.responseObject as GetHomeTownInfo.Response;
                if (response.status == 0)
                {
                    originalInfo.homeTownInfo = new OriginalHomeTownInfo();
                    originalInfo.homeTownInfo.population = response.population;
                    originalInfo.homeTownInfo.life = response.life;
                    originalInfo.homeTownInfo.traffic = response.traffic;
                    originalInfo.homeTownInfo.economy = response.economy;
                    originalInfo.homeTownInfo.amusement = response.amusement;
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, null, false);
                }

                if (onAction != null)
                {
                    onAction(response);
                }
            };
        }

        /// <summary>
        /// Central refresh of the training state. On success it copies the counts and update flags,
        /// rebuilds every countdown timer, and reschedules the stamina notifications. Start, the
        /// chance-time slot mapping and every one-recovery timer's finish callback all depend on
        /// it.
        /// </summary>
        private void RequestGetOriginalPlayerDevelopmentInfo(Action<GetOriginalPlayerDevelopmentInfo.Response> onAction)
        {
            GetOriginalPlayerDevelopmentInfo request = new GetOriginalPlayerDevelopmentInfo();
            ProtocolManager.Request(request);
            request.onReceiveResponse += delegate (ProtocolServiceBase s)
            {
                GetOriginalPlayerDevelopmentInfo.Response response = s.responseObject as GetOriginalPlayerDevelopmentInfo.Response;
                if (response.status == 0)
                {
                    originalInfo.trainingPlayers = response.developments;
                    originalInfo.recruitmentType = response.recruitmentTargetPosition;
                    originalInfo.staminaTicketNum = response.recoverStaminaTicketNum;
                    originalInfo.trainingTicketNum = response.recoverTrainingCountTicketNum;
                    originalInfo.debutPlayerNum = response.originalPlayerNum;
                    // The server sends these update markers as numbers; any value above 0 counts
                    // as true.
                    originalInfo.bTrainingUpdate = response.isUpdateDevelopmentInfo > 0;
                    originalInfo.bCandidateUpdate = response.isUpdateCadetInfo > 0;
                    originalInfo.bRecoardUpdate = response.isUpdateRetireInfo > 0;

                    // The old timer components are destroyed before new ones are added, so timers
                    // do not pile up on the GameObject across refreshes.
                    if (timerList.IsNullOrEmpty() == false)
                    {
                        foreach (CountDownTimer timer in timerList)
                        {
                            UnityEngine.Object.Destroy(timer);
                        }
                    }

                    // Three timers are added for each training player in a fixed order, which
                    // gives the index layout that TimerType relies on.
                    timerList = new List<CountDownTimer>();
                    timeSpanList = new List<TimeSpan>();
                    foreach (OriginalPlayerDevelopmentInfo info in originalInfo.trainingPlayers)
                    {
                        var chanceTime = gameObject.AddComponent<CountDownTimer>();
                        chanceTime.SetEndTime(TimeUtility.TimeSpanToStr(TimeSpan.FromSeconds(info.chanceTimeRemaining)), false, true, true);
                        timerList.Add(chanceTime);
                        timeSpanList.Add(new TimeSpan());

                        var fullRecovery = gameObject.AddComponent<CountDownTimer>();
                        // The full-recovery timer takes the server's time string directly, while
                        // the other two are built from seconds.
                        fullRecovery.SetEndTime(info.recoverStaminaTime, false, true, true);
                        timerList.Add(fullRecovery);
                        timeSpanList.Add(new TimeSpan());

                        // Misc parameter 5 from master data gives the length of one recovery step
                        // in seconds.
                        int recoverTime = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(5).Value;
                        TimeSpan span = TimeUtility.StrToTimeSpan(info.recoverStaminaTime);
                        double min = span.TotalSeconds;
                        // Remainder of the full recovery time after whole steps, meaning the time
                        // left to the next single step. For example, 1500 seconds with a 600
                        // second step gives (int)(2.5) = 2, 2 × 600 = 1200, so 300 seconds remain.
                        double remainingTime = min - ((int)(min / recoverTime) * recoverTime);

                        var oneRecovery = gameObject.AddComponent<CountDownTimer>();
                        oneRecovery.SetEndTime(TimeUtility.TimeSpanToStr(TimeSpan.FromSeconds(remainingTime)), false, true, true);
                        // When one step finishes, the whole development info is fetched again, and
                        // that rebuilds every timer including this one.
                        oneRecovery.SetFinishCallback(delegate ()
                        {
                            if (isAutoUpdate)
                            {
                                StartCoroutine(RefleshOriginalPlayerDevelopmentInfo());
                            }
                        });
                        timerList.Add(oneRecovery);
                        timeSpanList.Add(new TimeSpan());
                    }

                    // Both stamina notification keys are cleared first, so a slot with no player
                    // keeps no old notification.
                    List<LocalNotificationHelper.NotifyKey> notifyKeys = new List<LocalNotificationHelper.NotifyKey>()
                    {
                        LocalNotificationHelper.NotifyKey.Stamina1,
                        LocalNotificationHelper.NotifyKey.Stamina2
                    };
                    foreach (LocalNotificationHelper.NotifyKey key in notifyKeys)
                    {
                        MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Reset(key);
                    }

                    // At most two players are scheduled, one per key. With a single training
                    // player takeCount is min(2, 1) = 1, so only Stamina1 is set again.
                    int takeCount = Mathf.Min(notifyKeys.Count, originalInfo.trainingPlayers.Count);
                    for (int index = 0; index < takeCount; index++)
                    {
                        OriginalPlayerDevelopmentInfo trainingOriginal = originalInfo.trainingPlayers[index];
                        // Entries with no player id above 0 are skipped, so their key stays
                        // cleared.
                        if (trainingOriginal != null && trainingOriginal.playerInfo.originalPlayerId > 0)
                        {
                            var wildcards = new Dictionary<TextWildCard, string>()
                                {
                                    { TextWildCard.NameSei, trainingOriginal.playerInfo.familyName },
                                };
                            string text = GetText(TextId.OPTION_NOTICE_PHYSICAL_RECOVERY, wildcards);
                            // The notification is set to fire at the full stamina recovery time,
                            // with the player's family name filled into the text.
                            MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set(notifyKeys[index], trainingOriginal.recoverStaminaTime, text);
                        }
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, null, false);
                }

                if (onAction != null)
                {
                    onAction(response);
                }
            };
        }

        /// <summary>
        /// Updates only the chance-time timers from the server without rebuilding the others. Each
        /// entry goes to slot 2 when its development is at list index 1 or later, and to slot 1
        /// otherwise.
        /// </summary>
        public void RequestGetOriginalPlayerTrainingChanceTime(Action<GetOriginalPlayerTrainingChanceTime.Response> onAction = null)
        {
            GetOriginalPlayerTrainingChanceTime request = new GetOriginalPlayerTrainingChanceTime();
            ProtocolManager.Request(request);
            request.onReceiveResponse += delegate (ProtocolServiceBase s)
            {
                GetOriginalPlayerTrainingChanceTime.Response response = s.responseObject as GetOriginalPlayerTrainingChanceTime.Response;
                if (response.status == 0)
                {
                    foreach (OriginalPlayerChanceTimeInfo info in response.chanceTimes)
                    {
                        // GetTrainingPlayerIndex returns 0 for an unknown id, so such an entry
                        // lands in slot 1.
                        TimerType type = GetTrainingPlayerIndex(info.developmentId) > 0 ? TimerType.ChanceTime_2 : TimerType.ChanceTime_1;
                        SetCountDownTimerSpan(type, info.chanceTimeRemaining);
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, null, false);
                }

                if (onAction != null)
                {
                    onAction(response);
                }
            };
        }

        /// <summary>
        /// Coroutine wrapper that waits for the development-info request and then redraws the top
        /// and training panels. It reports 0 whether or not the request succeeded.
        /// </summary>
        public IEnumerator RefleshOriginalPlayerDevelopmentInfo(Action<int> onAction = null)
        {
            bool isDevelopLoaded = false;
            RequestGetOriginalPlayerDevelopmentInfo(delegate (GetOriginalPlayerDevelopmentInfo.Response response) {
                isDevelopLoaded = true;
            });
            while (!isDevelopLoaded)
            {
                yield return null;
            }

            // Redrawn after the wait, because originalInfo is only updated inside the response
            // callback.
            TopPanel.GetComponent<OriginalTopPanel>().SetParameter(originalInfo);
            TrainingPlayerListPanel.GetComponent<OriginalTrainingListPanel>().SetParameter(originalInfo);
            
            if (onAction != null)
            {
                onAction(0);
            }
        }

        /// <summary>
        /// Replaces the candidate list on originalInfo on success; on failure the previous list
        /// stays and an error dialog is shown.
        /// </summary>
        private void RequestGetOriginalPlayerCadets(Action<GetOriginalPlayerCadets.Response> onAction)
        {
            GetOriginalPlayerCadets request = new GetOriginalPlayerCadets();
            ProtocolManager.Request(request);
            request.onReceiveResponse += delegate (ProtocolServiceBase s)
            {
                GetOriginalPlayerCadets.Response response = s.responseObject as GetOriginalPlayerCadets.Response;
                if (response.status == 0)
                {
                    originalInfo.candidatePlayers = response.cadets;
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, null, false);
                }

                if (onAction != null)
                {
                    onAction(response);
                }
            };
        }

        /// <summary>
        /// Reloads the candidates, then updates the top panel's candidate count text and reruns the
        /// list animation; the callback always receives 0.
        /// </summary>
        public IEnumerator RefleshGetOriginalPlayerCadets(Action<int> onAction)
        {
            bool isCadetsLoaded = false;
            RequestGetOriginalPlayerCadets(delegate (GetOriginalPlayerCadets.Response response) {
                isCadetsLoaded = true;
            });
            while (!isCadetsLoaded)
            {
                yield return null;
            }

            // The wildcard must be set before GetText so the count is filled into the text.
            SetWildCard(TextWildCard.NUM, originalInfo.candidatePlayers.Count.ToString());
            TopPanel.GetComponent<OriginalTopPanel>().CandidateNum.text = GetText(TextId.ORIGINAL_NOW_LISTUP_NUM_WC);
            CandidatesPanel.GetComponent<OriginalPlayerListPanel>().SetParameter(originalInfo.candidatePlayers);
            CandidatesPanel.GetComponent<OriginalPlayerListPanel>().AnimateList();
            if (onAction != null)
            {
                onAction(0);
            }
        }

        /// <summary>
        /// Rebuilds activeRecorders as a new list holding each player from the response; on failure
        /// the previous list is kept.
        /// </summary>
        private void RequestGetActiveOriginalPlayers(Action<GetActiveOriginalPlayers.Response> onAction)
        {
            GetActiveOriginalPlayers request = new GetActiveOriginalPlayers();
            ProtocolManager.Request(request);
            request.onReceiveResponse += delegate (ProtocolServiceBase s)
            {
                GetActiveOriginalPlayers.Response response = s.responseObject as GetActiveOriginalPlayers.Response;
                if (response.status == 0)
                {
                    originalInfo.activeRecorders = new List<DebutedOriginalPlayerInfo>();
                    foreach (DebutedOriginalPlayerInfo info in response.players)
                    {
                        originalInfo.activeRecorders.Add(info);
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, null, false);
                }

                if (onAction != null)
                {
                    onAction(response);
                }
            };
        }

        /// <summary>
        /// Rebuilds freeRecorders from the response the same way; on failure the previous list is
        /// kept and an error dialog is shown.
        /// </summary>
        private void RequestGetRetireOriginalPlayers(Action<GetRetireOriginalPlayers.Response> onAction)
        {
            GetRetireOriginalPlayers request = new GetRetireOriginalPlayers();
            ProtocolManager.Request(request);
            request.onReceiveResponse += delegate (ProtocolServiceBase s)
            {
                GetRetireOriginalPlayers.Response response = s.responseObject as GetRetireOriginalPlayers.Response;
                if (response.status == 0)
                {
                    originalInfo.freeRecorders = new List<DebutedOriginalPlayerInfo>();
                    foreach (DebutedOriginalPlayerInfo info in response.players)
                    {
                        originalInfo.freeRecorders.Add(info);
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, null, false);
                }

                if (onAction != null)
                {
                    onAction(response);
                }
            };
        }

        /// <summary>
        /// Reloads the active players, writes their count into the top panel text, and redraws the
        /// record panel; the callback always receives 0.
        /// </summary>
        public IEnumerator RefleshGetActiveOriginalPlayers(Action<int> onAction)
        {
            bool isRetireLoaded = false;
            RequestGetActiveOriginalPlayers(delegate (GetActiveOriginalPlayers.Response response) {
                isRetireLoaded = true;
            });
            while (!isRetireLoaded)
            {
                yield return null;
            }

            SetWildCard(TextWildCard.ORIGINAL_PLAYER_NUM, originalInfo.activeRecorders.Count.ToString());
            TopPanel.GetComponent<OriginalTopPanel>().ActiveRecordNum.text = GetText(TextId.ORIGINAL_ACTIVE_PLAYER_NUM_WC);
            RecordPanel.GetComponent<OriginalDebutPlayerListPanel>().SetParameter(originalInfo);
            RecordPanel.GetComponent<OriginalDebutPlayerListPanel>().AnimateList();
            if (onAction != null)
            {
                onAction(0);
            }
        }

        /// <summary>
        /// Same flow as the active refresh, but for freeRecorders and the retire count text.
        /// </summary>
        public IEnumerator RefleshGetRetireOriginalPlayers(Action<int> onAction)
        {
            bool isRetireLoaded = false;
            RequestGetRetireOriginalPlayers(delegate (GetRetireOriginalPlayers.Response response) {
                isRetireLoaded = true;
            });
            while (!isRetireLoaded)
            {
                yield return null;
            }

            SetWildCard(TextWildCard.RETIRE_PLAYER_NUM, originalInfo.freeRecorders.Count.ToString());
            TopPanel.GetComponent<OriginalTopPanel>().FreeRecordNum.text = GetText(TextId.ORIGINAL_RETIRE_PLAYER_NUM_WC);
            RecordPanel.GetComponent<OriginalDebutPlayerListPanel>().SetParameter(originalInfo);
            RecordPanel.GetComponent<OriginalDebutPlayerListPanel>().AnimateList();
            if (onAction != null)
            {
                onAction(0);
            }
        }

        /// <summary>
        /// Resumes the first player whose isTraining is above 0 and switches the help page to
        /// training; if no player is training, only the help page changes.
        /// </summary>
        public void TrainingContinueExec()
        {
            foreach (OriginalPlayerDevelopmentInfo info in originalInfo.trainingPlayers)
            {
                if (info.isTraining > 0)
                {
                    TrainigCardSetPanel.GetComponent<OriginalTrainingSetSelectPanel>().SetPlayerInfomation(info);
                    // The panel's setup is a coroutine and runs on this worker, so it stops if
                    // this worker is destroyed.
                    StartCoroutine(TrainingPanel.GetComponent<OriginalTrainingPanel>().SetParameter(info, 0));
                    break;
                }
            }

            // Helpボタン取得、セット
            TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (worker != null)
            {
                worker.HelpButton.SetSceneId(UnifiedUrl.Id.SCREEN_ORIGINAL_PLAYER_TRAINING);
            }
        }

        /// <summary>
        /// Opens the debut panel for the first player whose cost is above 0, matching the debut
        /// prompt chosen in Start, and switches the help page to debut.
        /// </summary>
        public void DebutContinueExec()
        {
            foreach (OriginalPlayerDevelopmentInfo info in originalInfo.trainingPlayers)
            {
                if (info.playerInfo.cost > 0)
                {
                    ProDebutPanel.SetActive(true);
                    ProDebutPanel.GetComponent<OriginalDebutPanel>().SetParameter(info);
                    break;
                }
            }

            // Helpボタン取得、セット
            TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (worker != null)
            {
                worker.HelpButton.SetSceneId(UnifiedUrl.Id.SCREEN_ORIGINAL_PLAYER_DEBUT);
            }
        }

        /// <summary>
        /// Aborts every training player one at a time. For each, it waits for the abort response
        /// and then a full development-info refresh before returning the side panel to its top
        /// view.
        /// </summary>
        public IEnumerator TrainingAborted()
        {
            foreach (OriginalPlayerDevelopmentInfo player in originalInfo.trainingPlayers)
            {
                if (player.isTraining > 0)
                {
                    bool isLoaded = false;
                    RequestAbortOriginalPlayerTraining(player.playerInfo.originalPlayerId, delegate (AbortOriginalPlayerTraining.Response response) {
                        isLoaded = true;
                    });
                    while (!isLoaded)
                    {
                        yield return null;
                    }
                    // The flag is reused, so it must be reset before waiting on the refresh.
                    isLoaded = false;
                    StartCoroutine(RefleshOriginalPlayerDevelopmentInfo(delegate (int state) {
                        isLoaded = true;
                    }));
                    while (!isLoaded)
                    {
                        yield return null;
                    }

                    // パネル戻す
                    SidePanel.GetComponent<OriginalSidePanel>().SetActivePanel(OriginalSidePanel.PanelType.Top);
                }
            }
        }

        /// <summary>
        /// Sends the abort for one player id. A success response changes nothing locally, so
        /// callers must refresh afterwards to see the new state.
        /// </summary>
        private void RequestAbortOriginalPlayerTraining(long playerId, Action<AbortOriginalPlayerTraining.Response> onAction)
        {
            AbortOriginalPlayerTraining request = new AbortOriginalPlayerTraining();
            request.request.originalPlayerId = playerId;
            ProtocolManager.Request(request);
            request.onReceiveResponse += delegate (ProtocolServiceBase s)
            {
                AbortOriginalPlayerTraining.Response response = s.responseObject as AbortOriginalPlayerTraining.Response;
                if (response.status == 0)
                {
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, null, false);
                }

                if (onAction != null)
                {
                    onAction(response);
                }
            };
        }

        /// <summary>
        /// Returns the developmentId of the first entry with status 0, or -1 when every entry has
        /// another status or the list is empty.
        /// </summary>
        public long GetFreeDevelopmentId()
        {
            foreach (OriginalPlayerDevelopmentInfo info in originalInfo.trainingPlayers)
            {
                if (info.status == 0)
                {
                    return info.developmentId;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the position of the development in trainingPlayers, which is the slot number
        /// used for the timers.
        /// </summary>
        public int GetTrainingPlayerIndex(long developmentId)
        {
            int index = 0;
            foreach (OriginalPlayerDevelopmentInfo info in originalInfo.trainingPlayers)
            {
                if (developmentId == info.developmentId)
                {
                    return index;
                }
                index++;
            }
            // Not finding the id also returns 0, which looks the same as a match on the first
            // entry.
            return 0;
        }

        /// <summary>
        /// Needs activeRecorders, which is only assigned on a successful active-players response,
        /// before it can be called.
        /// </summary>
        public int GetActiveOriginalPlayerNum()
        {
            return originalInfo.activeRecorders.Count;
        }

        /// <summary>
        /// Copies master-data misc parameters into the static OriginalDefines, so every reader of
        /// those values sees the numbers from this load.
        /// </summary>
        private void SetDefinesParameter()
        {
            // オリジナル選手MISC取得テーブル(マスタデータ)より、各パラメータを設定する
            OriginalPlayerMiscParameterSpec param = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(1);
            // The training maximum is the master value plus the support center bonus; for example
            // a base of 5 and a count of 2 give 7, and the default spec from Start adds 0.
            OriginalDefines.TrainingDefaultMax = param.Value + supportCenterInfo.spec.OriginalPlayerTrainingCount;
            param = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(2);
            OriginalDefines.TrainingRecoverNum = param.Value;
            param = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(16);
            OriginalDefines.ScoutGlassUseMax = param.Value;

            param = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(4);
            OriginalDefines.StaminaDefaultMax = param.Value;
            param = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(6);
            OriginalDefines.StaminaRecoverNum = param.Value;

            param = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(18);
            OriginalDefines.AbilityPointUnit = param.Value;
            param = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(17);
            OriginalDefines.ActivePlayerHaveMax = param.Value;
        }
    }
}
