/*
 * Runs the scout screen. Start waits for assets and makes sure a top bar exists. It then registers
 * for Scout cues and stores the server time. Next it launches an opening chain of requests (notice
 * banners, facility level, bonus status, scout info, ticket info) that fills the shared ScoutModel
 * and ends by posting MainPanelOpen with it. After that, incoming ScoutCues are dispatched through
 * a lazily built table to handlers that open big-card scenes, start rarity-up or high-cost
 * requests, or leave the scene. The Request* methods each create a protocol service and send it;
 * on response they either forward the result or show a server error dialog.
 */
using UnityEngine;
using System.Collections;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.BigCard;
using Zentenix.Define;
using Zentenix.Quest;
using Zentenix.Scout;
using System.Collections.Generic;
using System;
namespace Zentenix
{
    /// <summary>
    /// Acts both as a cue receiver, registered in Start and removed in OnDestroy, and as a scene
    /// worker notified when other workers are added or removed.
    /// </summary>
    public class ScoutSceneWorker : SceneWorker, ICueReceiver<ScoutCue>
    {
        // スカウトモデル
        private ScoutModel Scout = new ScoutModel();
        /// <summary>
        /// Stays null until the first cue arrives, then is built once and reused for every later
        /// cue.
        /// </summary>
        private Cue.CallBackTable<ScoutCue> callBackTable;
        /// <summary>
        /// Assigned only at the end of Start, so it is null while the opening requests are still
        /// being sent.
        /// </summary>
        private ScoutMainPanel mainPanel;
        /// <summary>
        /// Filled in Start from SceneManager and may stay null; OnDestroy and ChangeVisibleTopBar
        /// check for that before using it.
        /// </summary>
        public TopBarSceneWorker topBarScene;

		/// <summary>
		/// Bonus countdown: RequestGetScoutInfo arms it with an end time and finish callback, or
		/// clears it, with no null check, so it must be assigned before scout info is requested.
		/// </summary>
		public CountDownTimer timer;
		public CountDownTimer specialtimer;
		/// <summary>
		/// Player last shown in a big card. OpenBigCard(HitPlayerInfo) sets it, the manager-card
		/// overload clears it, and OnAddedWorker reads it to decide whether to push diff data into
		/// a newly added big card.
		/// </summary>
		private Zentenix.ProtocolService.Param.HitPlayerInfo playerInfo;

        public override void Awake()
        {
            base.Awake();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        private IEnumerator Start()
        {
            // プレファブのロード完了を待つ
            yield return WaitForLoadAsset();

            // TopBarScene 追加
            if (this.isPreview)
            {
                // Only in preview mode does this worker create the top bar, and only if none
                // exists yet, so at most one TopBarSceneWorker is added from here.
                TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
                if (topBar == null)
                {
                    SceneManager.AddScene(ScenePattern.TopBar);
                }
            }
            // Outside preview mode no top bar is created; if none is found the field stays null
            // and the help-button push and top-bar toggling are skipped.
            this.topBarScene = SceneManager.FindWorker<TopBarSceneWorker>();
            // TopBarの前面を保つ
            WindowManager.ChangeTopBarDepth(20);

            //Cue受け取りを有効にする
            this.AddCueReceiver(Cue.Stream.Scout, this);

            //サーバーからの時間と端末の時間のズレを計算する
            yield return StartCoroutine(this.CoRequestGetGameDateTime());
            // Not awaited: the rest of Start runs at once while CoScoutFirstOpen waits on its
            // requests, so the two proceed interleaved. Only the server-time request above is
            // finished before it starts.
            StartCoroutine(this.CoScoutFirstOpen());

            //引数のチェック
            object[] param = SceneManager.GetParameter(ScenePattern.Scout_New);
            // A null or empty parameter array resets the transition to None. A non-empty array
            // whose first item is not a Transition leaves the model's transition unchanged.
            if (param != null && param.Length > 0)
            {
                if (param[0] is CommonDefine.Transition)
                {
                    Scout.SetTransition((CommonDefine.Transition)param[0]);
                }
            }
            else
            {
                Scout.SetTransition(CommonDefine.Transition.None);
            }

            #region 本当はタウン画面が閉じたときにやりたかったけど、致し方なくこちらでTrueに元に戻す
            // The two prefs flags are checked independently; each set flag posts its own
            // TownDrawCue carrying false, and an unset flag posts nothing.
            if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
            {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
            }

            if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
            {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
            }
            #endregion

            // ヘルプ開閉設定
            if (this.topBarScene != null)
            {
                // Pushes the scout help id; OnDestroy pops it under the same null check, so each
                // push made here has a matching pop.
                this.topBarScene.HelpButton.Push(UnifiedUrl.Id.Scout);
            }

            // FindChild's result is used directly, so a missing Normal_Scout_New child throws
            // here, and a child without ScoutMainPanel leaves mainPanel null.
            this.mainPanel = Root.gameObject.FindChild("Normal_Scout_New",true).GetComponent<ScoutMainPanel>();
        }
        /// <summary>
        /// タイム取得し、時間のずれを計算する
        /// </summary>
        private IEnumerator CoRequestGetGameDateTime()
        {
            // Start waits for this coroutine before launching CoScoutFirstOpen, so the server time
            // is stored in the model before any scout data is requested.
            var request = ProtocolCommon.RequestGetGameDateTime((res) =>
            {
                this.Scout.SetRealServerTime(res);
            });
            yield return WaitTask(request);
        }


        /// <summary>
        /// 破棄通知
        /// </summary>
        public override void OnDestroy()
        {
            // Undoes what Start set up: pops the help entry, unregisters cues, clears the big-card
            // player cache and terminates any open EventDreamScoutSceneWorker before calling the
            // base last.
            if (this.topBarScene != null)
            {
                this.topBarScene.HelpButton.Pop();
            }

            //Cue受け取りを無効にする
            RemoveCueReceiver(this);

            BigCardSceneWorker.ClearCachePlayers();

            // A dream-scout event scene, if present, is terminated together with this scene rather
            // than left running on its own.
            var eventScene = SceneManager.FindWorker<EventDreamScoutSceneWorker>();
            if (eventScene != null)
                eventScene.TerminateScene();

            base.OnDestroy();
        }

        #region Cue用メソッド
        /// <summary>
        /// 受信ハンドラ
        /// </summary>
        public void OnReceivedCue(ScoutCue cue)
        {
            // The handlers capture this worker, so building the table once on the first cue is
            // enough. Entries that use lambdas adapt a cue to a coroutine start or a parameter
            // cast.
            if (this.callBackTable == null)
            {
                // GotoQuestLinkScene unboxes its parameter to QuestLink, and HighCostScoutStart
                // unboxes its parameter to bool. A cue that carries no parameter or one of another
                // type throws during the cast instead of reaching the handler.
                this.callBackTable = new Cue.CallBackTable<ScoutCue>()
                {
                    { ScoutCue.Id.PlayerBigCardInfo,     OnReceivedCue_OpenBigPlayerCard },
                    { ScoutCue.Id.ManagerBigCardInfo,     OnReceivedCue_OpenBigManagerCard },
                    { ScoutCue.Id.HomeTownButton,        OnReceivedCue_HomeTownButton },
                    { ScoutCue.Id.ScoutPanelEnd,         OnReceivedCue_ScoutPanelEnd },
                    { ScoutCue.Id.GotoQuestLinkScene, (c) => OnReceivedCue_GotoQuestLinkScene(c, (CommonDefine.QuestLink)c.parameter) },
					{ ScoutCue.Id.GotoShopScene, OnReceivedCue_GoToShop },

                    { ScoutCue.Id.RarityUpBonusStart, (c) => StartCoroutine(CoGetRarityUpScoutInfo()) },
                    { ScoutCue.Id.HighCostScoutStart, (c) =>  StartCoroutine(CoPlayHighCostScout((bool)c.parameter)) },
                    { ScoutCue.Id.ScoutCautionPanelOpen, (c) =>
                        {
                            // Shows a one-button shortage dialog; Basic.AllowInput is set back to
                            // true only when the dialog's button callback runs.
                            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
                                GetText(TextId.COMM_YP_SHORTAGE_ERROR_CAP),
                                GetText(TextId.COMM_MES_YP_SHORTAGE_ERROR),
                                GetText(TextId.COMM_CLOSE),
                                (b) =>
                                {
                                    Basic.AllowInput = true;
                                });
                        }
                    },
                };
            }
            this.callBackTable.Execute(cue);
        }

        /// <summary>
        /// ビッグカードマネージャー情報通知
        /// </summary>
        private void OnReceivedCue_OpenBigManagerCard(ScoutCue cue)
        {
            // The cast requires a ManagerCardInfoParam; the call then goes to the overload that
            // clears playerInfo, so no player diff data is pushed into the manager card.
            ScoutCue.ManagerCardInfoParam param = (ScoutCue.ManagerCardInfoParam)cue.parameter;
			OpenBigCard(param);
        }

		/// <summary>
		/// ビッグカードプレイヤー情報通知
		/// </summary>
		private void OnReceivedCue_OpenBigPlayerCard(ScoutCue cue)
		{
			// プレイヤーID取得
			playerInfo = (HitPlayerInfo)cue.parameter;
            // playerInfo is assigned here and again at the start of OpenBigCard, both times to the
            // same object.
            OpenBigCard(playerInfo);
		}

        /// <summary>
        /// Two paths: when player.playerId is 0 the BigCard scene is added directly with the
        /// evolved player data, full display, 0 and null. Otherwise the card is opened by the own
        /// team id and evolutionPlayer.playerId. Either way playerInfo stays set, so OnAddedWorker
        /// later pushes it into the new card.
        /// </summary>
        public void OpenBigCard(HitPlayerInfo info)
        {
            playerInfo = info;
            if (playerInfo.player.playerId == 0) //ゾンビモードの時
            {
                SceneManager.AddScene(ScenePattern.BigCard, playerInfo.evolutionPlayer, BigCardDispType.Full, 0, null);
            }
            else
            {
                BigCardSceneWorker.AddBigCardScene(
                    MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId,
                    info.evolutionPlayer.playerId,
                    true,
                    BigCardDispType.Full);
            }
        }

        /// <summary>
        /// Opens the card by team and player id only and leaves playerInfo as it is; OnAddedWorker
        /// uses whatever value the field holds when the card is added.
        /// </summary>
        public void OpenBigCard(PlayerInfo info)
        {
            BigCardSceneWorker.AddBigCardScene(
                MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId,
                info.playerId,
                true,
                BigCardDispType.Full);
        }
        public void OpenBigCard(ScoutCue.ManagerCardInfoParam info)
        {
            // Clearing the field makes OnAddedWorker skip CoBigCardParameterSet for the manager
            // card that is about to be added.
            playerInfo = null;
            SceneManager.AddScene(ScenePattern.BigCard, info.managerCard, info.dispType);
        }

        public override void OnAddedWorker(SceneWorker addedWorker)
        {
            base.OnAddedWorker(addedWorker);
            // Runs for every added worker; only a BigCardSceneWorker added while playerInfo is
            // non-null gets its diff parameters set.
            if (addedWorker is BigCardSceneWorker && playerInfo != null)
            {
                BigCardSceneWorker bigCard = addedWorker as BigCardSceneWorker;
                StartCoroutine(CoBigCardParameterSet(bigCard));
            }
        }
        IEnumerator CoBigCardParameterSet(BigCardSceneWorker bigCard)
        {
            // Polls once per frame until the big card reports its player info loaded, so
            // SetDiffParameter does not run before the card has its data. If the card never loads,
            // this keeps waiting until the worker is destroyed.
            while (!bigCard.playerInfoLoadCard) 
            { 
                yield return null; 
            }
            // Reads the field when loading finishes, not when the card was added, so a later
            // OpenBigCard call in between changes which player is applied.
            bigCard.SetDiffParameter(playerInfo); 
        }

        //ビッグカードが閉じた時
        public override void OnRemovedWorker(SceneWorker removedWorker)
        {
            base.OnRemovedWorker(removedWorker);
            // Removing any big card, whether a player or a manager card, posts
            // PlayerBigCardInfoReturn so the scout UI can react to the close.
            if (removedWorker is BigCardSceneWorker)
            {
                PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.PlayerBigCardInfoReturn));
            }
        }

        /// <summary>
        /// スカウト終了通知
        /// </summary>
        private void OnReceivedCue_ScoutPanelEnd(ScoutCue cue)
        {
            // The three leave handlers (this one, quest link, shop) share an order: undo the
            // top-bar depth raised in Start, terminate this scene, then move to the target scene.
            WindowManager.UndoTopBarDepth();
            this.TerminateScene();
            SceneManager.ChangeScene(ScenePattern.Top);
        }

        private void OnReceivedCue_GotoQuestLinkScene(ScoutCue cue, CommonDefine.QuestLink questLink)
        {
            WindowManager.UndoTopBarDepth();
            this.TerminateScene();
            // The destination comes from the QuestLink that the callback table cast out of the
            // cue's parameter.
            QuestDefines.GotoQuestLinkScene(questLink);
        }

		private void OnReceivedCue_GoToShop(ScoutCue cue)
		{
			WindowManager.UndoTopBarDepth();
			this.TerminateScene();
			SceneManager.ChangeScene(ScenePattern.Shop);
		}

        private void OnReceivedCue_HomeTownButton(ScoutCue cue)
        {
            // TOWNドラマー停止
            this.PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.StopMovingImmidiate));
            // Unlike the other leave handlers, this one changes no scene itself. It stops town
            // movement at once and asks the main menu to run its HomeTown function button.
            PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.HomeTown));
            WindowManager.UndoTopBarDepth();
            this.TerminateScene();
        }

        #endregion

        // タウンスカウトシーンオープン
        private IEnumerator CoScoutFirstOpen()
        {
            // お知らせ配信情報の取得
            var serviceNotice = RequestGetMainNoticeInfo((res) =>
            {
                // 広告情報
                Scout.SetBannerInfos(res.bannerInfoList);
            });
            // Each step waits for the one before, so the five requests go out one at a time in
            // this order. The banner callback is skipped if the worker was destroyed meanwhile,
            // and MainPanelOpen is posted only after all steps have returned.
            yield return WaitTask(serviceNotice);

			// 条件付きで更新
			yield return StartCoroutine(CoPreparationTeamfacility());

            // スカウトボーナスの情報を取得する
            yield return StartCoroutine(CoGetSpearLeaveBonusInfo());
            //スカウトの基本情報を取得する
            yield return StartCoroutine(CoRequestGetScoutInfo());
            //スカウトの券の情報を取得する
            yield return StartCoroutine(CoRequestGetScoutTicketInfo());

            // スカウト情報　スカウト券情報
            PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.MainPanelOpen).With(Scout));
        }


        /// <summary>
        /// タウン施設準備処理
        /// </summary>
        private IEnumerator CoPreparationTeamfacility()
        {
            bool isFinish = false;
            // The argument 3 is passed as is. On success the model stores the reply and
            // DetailPanelSet is posted with it; on error a default response is stored and no
            // DetailPanelSet cue is posted.
            ProtocolCommon.RequestGetPreparationTeamfacility(3, (res) =>
            {
                Scout.SetScoutFacilityInfo(res);
                isFinish = true;
                PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.DetailPanelSet).With(res));
            }, (error) =>
            {
                //施設情報取得失敗、レベル1とする
                GetPreparationTeamfacility.Response info = new GetPreparationTeamfacility.Response();
                info.level = 1;
                Scout.SetScoutFacilityInfo(info);
                isFinish = true;
            });
            // The loop ends only after one of the two callbacks above has run.
            while (!isFinish)
            {
                yield return null;
            }
        }
        #region スカウト準備時の通信関係

        /// <summary>
        /// スカウトシーンで使用
        /// 通信処理(スカウト情報取得)
        /// </summary>
        /// <returns></returns>
        public IEnumerator CoRequestGetScoutInfo(bool first = false)
        {
            // スカウト情報
            var task = RequestGetScoutInfo((res) =>
            {
                // The model receives the response before a missing dreamScoutSummary is replaced
                // with an empty one; the ApplicationModel then gets a non-null summary and its
                // endTime in either case.
                Scout.SetScoutInfo(res);
                if (res.dreamScoutSummary == null)
                {
                    res.dreamScoutSummary = new DreamScoutSummary();
                }
                MonoBehaviourSingleton<ApplicationModel>.Instance.dreamScoutSummary = res.dreamScoutSummary;
                MonoBehaviourSingleton<ApplicationModel>.Instance.dreamScoutEndTime = res.dreamScoutSummary.endTime;
            });
            yield return WaitTask(task);
        }

        /// <summary>
        /// コーチレベルに応じたスカウトの開始確認
        /// </summary>
        public IEnumerator CoRequestStartCountDownScout()
        {
            // The reply is not used; the coroutine only waits for the request to finish, and
            // errors are shown by RequestStartCountDownScout.
            var task = RequestStartCountDownScout((res) =>
            {
            });
            yield return WaitTask(task);
        }


        /// <summary>
        /// スカウトシーンで使用
        /// 通信処理(スカウト権情報取得)
        /// </summary>
        /// <returns></returns>
        public IEnumerator CoRequestGetScoutTicketInfo(bool first = false)
        {
            // The big-card player cache is cleared before the ticket request, so cards opened
            // later are reloaded.
            BigCardSceneWorker.ClearCachePlayers();
            // くじ券
            var task = RequestGetScoutTicketInfo((res) =>
            {
                // Only the ticket list of the response is kept in the model.
                Scout.SetTicketInfo(res.tickets);
            });
            yield return WaitTask(task);
        }

        /// <summary>
        /// 魂の覚醒通信処理
        /// </summary>
        private IEnumerator CoGetRarityUpScoutInfo()
        {
            // No callback is passed; after the wait the result is read from service.response, and
            // the RarityUpBonusCardSet cue is posted only when isSuccess holds.
            BigCardSceneWorker.ClearCachePlayers();
            // プレイヤー情報
            var service = RequestGetRarityUpScoutInfo();
            yield return WaitTask(service);
            if (!service.isSuccess)
            {
                yield break;
            }
            // 結果
            PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.RarityUpBonusCardSet).With(new ScoutCue.RarityUpCardParam() { info = service.response.targetPlayer }));
        }

        /// <summary>
        /// ハイコスト通信処理
        /// </summary>
        private IEnumerator CoPlayHighCostScout(bool ycFlg)
        {
            BigCardSceneWorker.ClearCachePlayers();
            // ハイコストチャレンジ
            int abendType = Scout.highCostAbendType ? 1 : 0;
            // The model flag is copied into abendType and reset before the request, so it affects
            // exactly one request. For example, with the flag true, type 1 is sent and the flag
            // becomes false; the next call sends 0.
            Scout.SetHighCostAbendType(false);
            var service = RequestPlayHighCostScout(abendType);
            yield return WaitTask(service);
            // Statuses 1510 and 111 are passed through by RequestPlayHighCostScout without a
            // server error dialog, which is what lets the branches below tell them apart.
            if (!service.isSuccess)
            {
                yield break;
            }
            // 結果
            if ((int)service.statusCode == 1510)  // チャレンジャー不成立
            {
                PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.HighCostScoutRetry));
            }
            else if ((int)service.statusCode == 111 && ycFlg)  // YC不足
            {
                // Only when ycFlg is set does status 111 get this dialog. Its callback stores the
                // response's pointInfo and stops the HighCostChallengePanel animation, and no card
                // set is posted.
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)((int)service.statusCode),
                (sys) =>
                {
                    MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = service.response.pointInfo;
                    UIElement.FindElement<HighCostChallengePanel>().ScoutAnimPanelControl(false);
                });
            }
            else
            {
                // Every other status, including 111 without ycFlg, reaches here. The high-cost
                // panel is closed only when ycFlg is set, and the card set carries both the
                // response and the abendType that was sent.
                if (ycFlg)
                    PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.HighCostPanelClose));
                PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.HighCostScoutCardSet).With(new ScoutCue.HighCostCardParam() { info = service.response, abendType = abendType }));
            }
        }
        #endregion

        /// <summary>
        /// ビッグカード用テクスチャ読み込み
        /// </summary>
        public IEnumerator CoLoadBigCardTexture(PlayerInfoExtends playerInfoExtends, GameObject cardAnimationObj, Camera camera, BigCardLoader.Mode cardMode, Action<BigCardValues> onAction = null)
        {
            // The assets are loaded before CreateBigCard builds the card under cardAnimationObj
            // with the given camera. The BigCardValues component then gets the loader and
            // full-display view data before it is passed to onAction.
            BigCardLoader loader = BigCardLoader.Create(cardMode, playerInfoExtends);

            yield return loader.LoadAsset();
            var cardParent = loader.CreateBigCard(cardAnimationObj,camera);
            BigCardValues cardValues = cardParent.GetComponent<BigCardValues>();
            cardValues.SetAssets(loader);
            cardValues.SetViewData(playerInfoExtends, null, BigCardDispType.Full, false);

            if (onAction != null)
                onAction(cardValues);
        }

        /// <summary>
        /// トップバーの表示切替
        /// </summary>
        public void ChangeVisibleTopBar(bool active)
        {
            // Does nothing when Start found no top bar.
            if (this.topBarScene == null)
            {
                return;
            }
            this.topBarScene.TopBarArea.SetActive(active);
        }

        /// <summary>
        /// ボーナス所持通告の取得
        /// </summary>
        private IEnumerator CoGetSpearLeaveBonusInfo()
        {
            //ボーナス所持しているID取得
            int bonusId = 0;
            bool isBonusStatusId = false;
            // bonusId stays 0 unless this success callback runs. The second handler added below
            // sets the flag for any response, so the wait also ends on errors.
            var bonusService = RequestGetBonusStatusId((response) =>
            {
                bonusId = response.bonusId;
                isBonusStatusId = true;
            });
            bonusService.onReceiveResponse += (service1) =>
            {
                isBonusStatusId = true;
            };
            // The flag is set on both success and error, so this loop always ends and the open
            // sequence in CoScoutFirstOpen reaches MainPanelOpen.
            while (!isBonusStatusId)
            {
                yield return null;
            }
            // On an error status (its server error is shown) nothing more is requested.
            if (bonusService.statusCode != (ProtocolStatusCode)Zentenix.Define.ErrorCode.StatusCode.Success)
            {
                yield break;
            }
            // Only a reported bonusId of 0 leads on to the leave-bonus request; any other id ends
            // the coroutine here, and the leave-bonus info in the model is left unchanged.
            if (bonusId != 0)
            {
                yield break;
            }
            bool isSpearLeaveBonusInfo = false;
            // Clears the big-card player cache before the leave-bonus request is sent.
            BigCardSceneWorker.ClearCachePlayers();
            // The model is updated only through this success callback; on error the handler added
            // below still ends the wait, and the model keeps its previous leave-bonus info.
            var leaveService = RequestGetSpearLeaveBonusInfo((response1) =>
            {
                isSpearLeaveBonusInfo = true;
                Scout.SetLeaveBonusInfo(response1);
            });
            leaveService.onReceiveResponse += (service1) =>
            {
                isSpearLeaveBonusInfo = true;
            };
            // As with the loop above, the flag is set on both success and error, so this loop
            // always ends.
            while (!isSpearLeaveBonusInfo)
            {
                yield return null;
            }
        }


        /// <summary>
        /// ボーナスが終了した時
        /// </summary>
        /// <returns>The bonus time end.</returns>
        /// <param name="bonusId">Bonus identifier.</param>
        private IEnumerator CoBonusTimeEnd(ScoutBonusId bonusId)
        {
            //再取得
            yield return StartCoroutine(CoRequestGetScoutInfo());
            // Runs when the bonus timer finishes: scout info is fetched again first, which re-arms
            // or clears the timer. Then each direct child named Roulette is destroyed; enumerating
            // a Transform only visits its immediate children.
            foreach (Transform t in this.gameObject.transform)
            {
                if (t.name == "Roulette")
                {
                    Destroy(t.gameObject);
                }
            }
            // Posted after the refetch, with the id of the bonus that just ended rather than the
            // newly fetched one.
            PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.BonusTimeEnd).With(bonusId));
        }


        #region ダイレクト通信
        /// <summary>
        /// 通信処理(お知らせ配信情報の取得)
        /// </summary>
        private GetMainNoticeInfo RequestGetMainNoticeInfo(Action<GetMainNoticeInfo.Response> onAction = null)
        {
            var service = new GetMainNoticeInfo();
            // Unlike the other request methods, this one uses RequestUsual with a completion
            // callback. The IsDestroied check skips the callback once this worker is gone.
            ProtocolManager.RequestUsual<GetMainNoticeInfo>(service, (req) =>
            {
                if (this.IsDestroied())
                    return;
                var info = service.response;
                onAction.Call(info);
            });
            return service;
        }

        /// <summary>
        /// 通信処理(スカウト情報取得)
        /// </summary>
        public GetScoutInfo RequestGetScoutInfo(Action<GetScoutInfo.Response> onAction = null)
        {
            GetScoutInfo service = new GetScoutInfo();
            // Request method pattern used below: create the service, send it with
            // ProtocolManager.Request(service, -1f), then subscribe to onReceiveResponse and
            // return the service so callers can wait on it.
            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (service1) =>
            {
                GetScoutInfo.Response response = service1.responseObject as GetScoutInfo.Response;
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success ||
                    response.status == 1511)//全編機能を実装していないsウカンでも進めるように
                {
                    // The timer runs only when bonusTime is not "00:00" and bonusId is 2 or more.
                    // For example, bonusTime "00:12" with bonusId 3 arms the timer, whose finish
                    // callback starts CoBonusTimeEnd with id 3. bonusId 1, or bonusTime "00:00",
                    // clears it instead.
                    if (response.bonusTime != "00:00" && response.bonusId >= 2) // ボーナスタイムになった時
                    {
									timer.SetEndTime(response.bonusTime,true,false,true);
									timer.SetFinishCallback(() => 
									{
										StartCoroutine(CoBonusTimeEnd((ScoutBonusId)response.bonusId)); //ボーナスが終やった時に再取得させる。

									});
                    }
                    else
                    {
							timer.Clear();
                    }
                    #region 取得したもの

                    // Reached only for the accepted statuses; on any other status the error dialog
                    // is shown and the caller's callback is not run.
                    onAction.Call(response);
                    #endregion
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
            };

            return service;
        }
        /// <summary>
        /// スカウト情報取得
        /// </summary>
        /// <param name="scoutId"></param>
        /// <param name="onAction"></param>
        public PlayScout RequestGetPlayInfo(int scoutId, int count, Action<PlayScout.Response> onAction = null)
        {
            // Clears the big-card player cache before a scout is played.
            BigCardSceneWorker.ClearCachePlayers();
            PlayScout service = new PlayScout();
            service.request.count = count;
            service.request.scoutId = scoutId;
            // discountType is 1 when the model's current bonus is ScoutDiscount and 0 otherwise.
            service.request.discountType = Scout.bonusId == ScoutBonusId.ScoutDiscount ? 1 : 0;
            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (service1) =>
            {
                PlayScout.Response response = service1.responseObject as PlayScout.Response;
                // Success and 1509 show no dialog, and any other status shows a server error. In
                // every case onAction receives the response, so callers must check its status
                // themselves.
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success
                    || response.status == 1509)
                {
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
                onAction.Call(response);

            };

            return service;
        }

        /// <summary>
        /// 券持っているか
        /// </summary>
        /// <param name="onAction"></param>
        /// <returns></returns>
        public GetScoutTicketInfo RequestGetScoutTicketInfo(Action<GetScoutTicketInfo.Response> onAction)
        {
            GetScoutTicketInfo service = new GetScoutTicketInfo();
            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (service1) =>
            {
                GetScoutTicketInfo.Response response = service1.responseObject as GetScoutTicketInfo.Response;
                // Only Success reaches onAction, which may be null here and is checked before the
                // call.
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {
                    if (onAction != null)
                        onAction(response);
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
            };

            return service;
        }

        /// <summary>
        /// スカウト券情報取得
        /// </summary>
        /// <param name="ticketId"></param>
        /// <param name="onAction"></param>
        public PlayTicketScout RequestPlayTicketScout(int ticketId, int count, int position, Action<PlayTicketScout.Response> onAction)
        {
            // Clears the big-card player cache, then sends ticket id, count and position. On
            // success the caller gets the response; otherwise only the server error is shown.
            BigCardSceneWorker.ClearCachePlayers();
            PlayTicketScout service = new PlayTicketScout();
            service.request.ticketId = ticketId;
            service.request.count = count;
            service.request.position = position;
            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (service1) =>
            {
                PlayTicketScout.Response response = service1.responseObject as PlayTicketScout.Response;
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {

                    #region スカウト情報

                    if (onAction != null)
                        onAction(response);
                    #endregion
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
            };

            return service;
        }

        /// <summary>
        /// 抽選演出結果
        /// </summary>
        public PlayScoutRoulette RequestPlayScoutRoulette(Action onAction = null)
        {
            PlayScoutRoulette service = new PlayScoutRoulette();
            ProtocolManager.Request(service, -1f);

            // The callback takes no arguments, so callers learn only that the roulette request
            // succeeded; the response data is not forwarded.
            service.onReceiveResponse += (s) =>
            {
                PlayScoutRoulette.Response response = s.responseObject as PlayScoutRoulette.Response;
                if(response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {
                    if(onAction != null)
                    {
                        onAction();
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
            };
            return service;
        }

        /// <summary>
        /// スカウトを始める
        /// </summary>
        /// <param name="onAction"></param>
        /// <returns></returns>
        public StartCountDownScout RequestStartCountDownScout(Action<StartCountDownScout.Response> onAction)
        {
            StartCountDownScout service = new StartCountDownScout();
            ProtocolManager.Request(service, -1f);

            // Only a Success status reaches onAction; any other status shows the server error
            // dialog and the callback is skipped.
            service.onReceiveResponse += (service1) =>
            {
                StartCountDownScout.Response response = service1.responseObject as StartCountDownScout.Response;
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {
                    if (onAction != null)
                        onAction(response);
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
            };

            return service;
        }
        /// <summary>
        /// ハイコストチャレンジ
        /// </summary>
        public PlayHighCostScout RequestPlayHighCostScout(int abendType, Action<PlayHighCostScout.Response> onAction = null)
        {
            BigCardSceneWorker.ClearCachePlayers();
            var service = new PlayHighCostScout();
            // The type sent is the abendType computed in CoPlayHighCostScout, 1 or 0.
            service.request.type = abendType;
            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (s) =>
            {
                var response = s.responseObject as PlayHighCostScout.Response;
                // 1510 and 111 are treated like Success here: no dialog is shown and onAction gets
                // the response.
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success
                    || response.status == 1510
                    || response.status == 111)
                {
                    if (onAction != null)
                    {
                        onAction(response);
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
            };

            return service;
        }

        /// <summary>
        /// ユーザー情報・チーム情報をサーバーから取得する
        /// </summary>
        /// <param name="onAction"></param>
        public void RequestUpdateUserStatus(Action<UpdateUserStatus.Response> onAction = null)
        {
            // Returns nothing, so callers cannot wait on this request directly.
            var service = new UpdateUserStatus();
            ProtocolManager.Request(service, -1);

            service.onReceiveResponse += (s) =>
            {
                var response = s.responseObject as UpdateUserStatus.Response;

                // On success userInfo and teamInfo in the ApplicationModel are replaced;
                // OpenBigCard reads teamInfo.teamId from there. onAction then runs whatever the
                // status was.
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {

                    // ユーザー情報
                    MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo = response.userInfo;

                    // チーム情報
                    MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo = response.teamInfo;
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
                if (onAction != null)
                {
                    onAction(response);
                }
            };

        }

        /// <summary>
        /// スカウト結果送信
        /// </summary>
        /// <param name="onAction"></param>
        public void RequestDecisionHighCostScout(Action<DecisionHighCostScout.Response> onAction)
        {
            // Returns nothing; onAction runs only on Success.
            DecisionHighCostScout service = new DecisionHighCostScout();
            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (service1) =>
            {
                DecisionHighCostScout.Response response = service1.responseObject as DecisionHighCostScout.Response;
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {
                    if (onAction != null)
                        onAction(response);
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
            };
        }

        /// <summary>
        /// スカウト情報取得
        /// </summary>
        /// <param name="onAction"></param>
        public GetRarityUpScoutInfo RequestGetRarityUpScoutInfo(Action<GetRarityUpScoutInfo.Response> onAction = null)
        {
            GetRarityUpScoutInfo service = new GetRarityUpScoutInfo();
            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (service1) =>
            {
                GetRarityUpScoutInfo.Response response = service1.responseObject as GetRarityUpScoutInfo.Response;
                // onAction runs only on Success. CoGetRarityUpScoutInfo passes none and reads
                // service.response instead.
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {
                    onAction.Call(response);
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
            };

            return service;
        }

        /// <summary>
        /// 魂の覚醒実行
        /// </summary>
        /// <param name="onAction"></param>
        public PlayRarityUpScout RequestPlayRarityUpScout(int type, Action<PlayRarityUpScout.Response> onAction)
        {
            // Clears the big-card player cache before the rarity-up request is sent.
            BigCardSceneWorker.ClearCachePlayers();
            PlayRarityUpScout service = new PlayRarityUpScout();
            service.request.type = type;
            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (service1) =>
            {
                PlayRarityUpScout.Response response = service1.responseObject as PlayRarityUpScout.Response;
                // Success calls onAction if given. Status 111 shows a status error dialog instead
                // of a server error: its callback stores the response's pointInfo, and onAction is
                // not called. Other statuses show the server error.
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {
                    if (onAction != null)
                    {
                        List<HitPlayerInfo> hit = new List<HitPlayerInfo>();
                        hit.Add(response.evolutionPlayer);

                        onAction(response);
                    }
                }
                else if (response.status == 111)
                {
                    // YC不足
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                        (Zentenix.Define.ErrorCode.StatusCode)response.status,
                        (sys) =>
                        {
                            MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = response.pointInfo;
                        });
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }

            };

            return service;
        }

        /// <summary>
        /// 離席関係の情報取得
        /// </summary>
        public GetSpearLeaveBonusInfo RequestGetSpearLeaveBonusInfo(Action<GetSpearLeaveBonusInfo.Response> onAction)
        {
            // Used by CoGetSpearLeaveBonusInfo, which adds its own response handler so its wait
            // also ends on errors.
            GetSpearLeaveBonusInfo service = new GetSpearLeaveBonusInfo();
            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (service1) =>
            {
                GetSpearLeaveBonusInfo.Response response = service1.responseObject as GetSpearLeaveBonusInfo.Response;
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {
                    if (onAction != null)
                        onAction(response);
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
            };

            return service;
        }

        /// <summary>
        /// 現在表示しているボーナスのステータスを取得する
        /// </summary>
        public GetBonusStatusId RequestGetBonusStatusId(Action<GetBonusStatusId.Response> onAction)
        {
            // onAction, which supplies the bonus id, runs only on Success; other statuses show the
            // server error dialog.
            GetBonusStatusId service = new GetBonusStatusId();
            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (service1) =>
            {
                GetBonusStatusId.Response response = service1.responseObject as GetBonusStatusId.Response;
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {
                    if (onAction != null)
                        onAction(response);
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
            };

            return service;
        }

        /// <summary>
        /// On Success the model stores the newcomer scout info; on error a dialog is shown. In both
        /// cases onAction runs afterwards, so a caller's continuation is not left waiting.
        /// </summary>
        public GetNewComerScoutInfo RequestGetNewComerScoutInfo(Action onAction = null)
        {
            GetNewComerScoutInfo service = new GetNewComerScoutInfo();
            ProtocolManager.Request(service, -1f);
            service.onReceiveResponse += (service1) =>
            {
                GetNewComerScoutInfo.Response response = service1.responseObject as GetNewComerScoutInfo.Response;
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {
                    Scout.SetNewComerScoutInfo(response);                    
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
                PrimitiveExtension.Call(onAction);
            };

            return service;
        }
        /// <summary>
        /// 111 is accepted with Success, and its response is stored in the model; onAction runs
        /// after either outcome.
        /// </summary>
        public GetLimiterScoutInfo RequestGetLimiterScoutInfo(Action onAction = null)
        {
            GetLimiterScoutInfo service = new GetLimiterScoutInfo();
            ProtocolManager.Request(service, -1f);
            service.onReceiveResponse += (service1) =>
            {
                GetLimiterScoutInfo.Response response = service1.responseObject as GetLimiterScoutInfo.Response;
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success || response.status == 111)
                {
                    Scout.SetGetLimiterScoutInfo(response);
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
                onAction.Call();
            };

            return service;
        }


        /// <summary>
        /// On Success the model is updated; an error with status 1507 is passed over without a
        /// dialog. onAction runs after either outcome.
        /// </summary>
        public GetHighAndLowScoutInfo RequestGetHighAndLowScoutInfo(Action onAction = null)
        {
            GetHighAndLowScoutInfo service = new GetHighAndLowScoutInfo();
            ProtocolManager.Request(service, -1f);
            service.onReceiveResponse += (service1) =>
            {
                GetHighAndLowScoutInfo.Response response = service1.responseObject as GetHighAndLowScoutInfo.Response;
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
                {
                    Scout.SetGetHighAndLowScoutInfo(response);
                }
                else
                {
                    if((int)service.statusCode != 1507) //ラインナップが登録されていなくてもスルーで良い
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((ProtocolStatusCode)response.status);
                }
                onAction.Call();
            };

            return service;
        }






        #endregion


    }

}
