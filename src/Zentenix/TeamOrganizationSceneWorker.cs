/*
 * Runs the team-organization screen as a scene worker. Awake reads the scene parameters to pick
 * the battle type (team, excite, tournament or Gvg) and its extra data. The Start coroutine waits
 * for app data and assets, fetches first-team data with a request chosen by battle type, checks
 * for a daily interruption, merges training or guild data into Team, and posts FirstUpdate. After
 * that it works as a cue receiver: a lazily built callback table sends UI cues to handlers that
 * open player lists, validate and save the order, run cost-up and Gvg rental flows, and close the
 * screen. Team is the shared state that every handler reads, changes and passes out in cues. Most
 * server round trips go through InterruptIfElapseDailyProcess, whose DailyProcess result tells the
 * caller to stop, continue after a refresh, or carry on as normal.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using System.Linq;

using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using UnifiedUrl=Zentenix.Define.UnifiedUrl;
using UnifiedId=Zentenix.Define.UnifiedUrl.Id;

/// <summary>
/// オーガナイゼーションのシーンワーカー
/// </summary>
namespace Zentenix
{
	public class TeamOrganizationSceneWorker : SceneWorker
		, ICueReceiver<TeamOrganizationCue>
	{
		public static bool IS_DEBUG = true;

		/// <summary>
		/// Set in Awake only for the Team battle type, from a bool second scene parameter. Read at
		/// the end of Start to open the side bar's operation menu once setup has finished.
		/// </summary>
		[System.NonSerialized]
		private bool IsStartOpenOPerationMenu = false;

		/// <summary>
		/// Inspector flag. It decides whether Start and the tournament path ask for the reduced
		/// first-team list (GetMiniFirstTeamList) or the full one (GetFirstTeamList), and so which
		/// response UpdateFirstTeam later reads.
		/// </summary>
		[NameLabel("削減版選手情報使用？")]
		public bool IsGetMiniPlayerInfo;

		/// <summary>
		/// Built on the first received cue and reused after that. It maps each
		/// TeamOrganizationCue.Id to its handler.
		/// </summary>
		private Cue.CallBackTable<TeamOrganizationCue> callBackTable;

		/// <summary>
		/// Holds the last multi-request batch. Start fills it for Gvg and later reads the
		/// guild-info and tips responses back out of it. CoUpdatePlayerOrder replaces it with the
		/// save batch.
		/// </summary>
		private ProtocolServiceList serviceList;

		/// <summary>
		/// A one-shot pass set when the user confirms the GvgUnassignedRental dialog.
		/// CoDecidePlayerOrder copies it to a local and clears it at once, so the unassigned-rental
		/// check is skipped for that single attempt only.
		/// </summary>
		private bool allowUnassignedRental;

		/// <summary>
		/// Exists only if Start found the help button under the root's top-bar path. Otherwise it
		/// stays null, and every HelpButton user checks for that. Finalized and cleared in
		/// OnDestroy.
		/// </summary>
		private AppUIHelpButton m_helpButton;

		/// <summary>
		/// Raised synchronously by TerminateTeamOrganization before the closing coroutine starts.
		/// The sender is this worker and the argument is null.
		/// </summary>
		public event AppUIEventHandler onTerminateStart;

		/// <summary>
		/// Raised as the last step of CoTerminateTeamOrganization, after the scene has been
		/// terminated or changed. It is raised for every battle type, including ones the switch
		/// does not handle.
		/// </summary>
		public event AppUIEventHandler onTerminateEnd;

		/// <summary>
		/// Scene parameter marker. When the first scene parameter is a GvgParam, Awake treats the
		/// screen as Gvg and takes the event id from it, instead of reading an int battle type.
		/// </summary>
		public class GvgParam {
			public int eventId;
		}

		/// <summary>
		/// チーム編成情報
		/// </summary>
		public TeamOrganizationInfo Team = new TeamOrganizationInfo();


		/// <summary>
		/// Awake
		/// </summary>
		public override void Awake(){
			// Base Awake runs first, so the worker's base state exists before the parameters are
			// applied to Team.
			base.Awake();

			// Reset on every Awake so a stale value never opens the operation menu.
			IsStartOpenOPerationMenu = false;

			// チーム・イベント・競合情報の反映
			object[] param = SceneManager.GetParameter(ScenePattern.TeamOrganization);
			// Parameter layout: element 0 is a GvgParam or a boxed int battle type. What follows
			// depends on the type. Excite takes an int condition id and an optional int
			// ExciteMatchMode. Tournament takes a boxed long team id and a TournamentInfo. Team
			// takes an optional bool that opens the operation menu. With null or empty parameters,
			// Team keeps its default CurrentTeam.
			if(!param.IsNullOrEmpty()){
				// The Gvg path also sets the special-effect event type to Gvg, so later list
				// requests that send Team.SpecialEffect.Type carry it.
				if(param[0] is GvgParam){
					GvgParam gvgParam = (GvgParam) param[0];
					Team.CurrentTeam = (int)Define.CommonDefine.GameBattleType.Gvg;
					Team.Gvg.EventId = gvgParam.eventId;
					Team.SetSpecialEffectGameEventType (CommonDefine.GameEventType.Gvg);
				}else{
					// Any non-GvgParam element 0 is unboxed as int. A value at or above
					// GameBattleType.Max is ignored, and CurrentTeam keeps its default.
					int battleType = (int)param [0];
					if (battleType < (int)Define.CommonDefine.GameBattleType.Max) {
						this.Team.CurrentTeam = battleType;
					}
				}
				// Excite needs at least a condition id. Example: {Excite, -1} gives mode None and
				// a negative id, so the type is ExciteMatch. {Excite, 5} gives
				// ExciteMatchSpConditionMatch. {Excite, 5, 2} gives OrderMatch, whatever the id.
				if (param.Length >= 2 && this.Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Excite) {
					Team.Excite.ConditionId = (int)param [1];
					Team.SetSpecialEffectGameEventType (CommonDefine.GameEventType.ExciteMatch);
					// A missing third element counts as None, which sends the choice to the
					// condition-id rule in the default branch.
					ExciteMatchMode mode = param.Length >= 3 ? (ExciteMatchMode)((int)param [2]) : ExciteMatchMode.None;
					switch (mode) {
					case ExciteMatchMode.NPBMatch:
						Team.Excite.Type = TeamOrganizationInfo.ExciteMatchType.NPBMatch;
						break;
					case ExciteMatchMode.OrderMatch:
						Team.Excite.Type = TeamOrganizationInfo.ExciteMatchType.OrderMatch;
						break;
					case ExciteMatchMode.GekitoJapan:
						Team.Excite.Type = TeamOrganizationInfo.ExciteMatchType.GekitoJapan;
						break;
					default:
						Team.Excite.Type = Team.Excite.ConditionId < 0 ?
							TeamOrganizationInfo.ExciteMatchType.ExciteMatch : TeamOrganizationInfo.ExciteMatchType.ExciteMatchSpConditionMatch;
						break;
					}
				}
				// Tournament needs three elements. param[1] must be a boxed long and param[2] a
				// TournamentInfo, or these casts throw.
				if (this.Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Tournament) {
					Team.Tournament.teamId = (long)param [1];
					Team.Tournament.tournamentInfo = (TournamentInfo)param [2];
				}
				// The `is bool` test lets Team scenes opened with only a battle type keep the menu
				// closed.
				if (param.Length >= 2 && param [1] is bool && this.Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Team) {
					IsStartOpenOPerationMenu = (bool)param [1];
				}
			}
		}

		/// <summary>
		/// Start
		/// </summary>
		private System.Collections.IEnumerator Start(){
			// Polls once per frame until the application's data is ready, because everything below
			// reads app-wide models.
			while (!ApplicationCore.dataReady) {
				yield return 0;
			}

			// Registers for TeamOrganization cues so UI cues reach OnReceivedCue. OnDestroy
			// removes the registration.
			AddCueReceiver(Cue.Stream.TeamOrganization, this);

			// アセット読み込みを待つ
			yield return WaitForLoadAsset();

			// Posted after assets load and before any server data. It tells cue listeners the
			// battle type held in Team ahead of FirstUpdate.
			PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.DetecteddBattleType).With(Team));

			// If this path is missing from the hierarchy, no help button is created, and the
			// SetSceneId/Push/Pop handlers do nothing.
			GameObject boardTexts = UnityExtention.FindChildPath(Root.gameObject, "Team_Organization/Panel_Top_Bar/Top_Bar/Panel_Help/Button_Help");
			if(boardTexts != null){
				m_helpButton = new AppUIHelpButton(boardTexts);
			}

			// The current excite match is stored for every battle type, not only Excite.
			Team.Excite.Info = ExciteMatchSceneWorker.GetCurrentExciteMatch ();

			if(Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Excite){
				// Excite only. The transition-screen request is awaited, but its result is not
				// inspected.
				ProtocolServiceBridge serviceBridgeTransitionScreen = new ProtocolServiceBridge(
					ProtocolCommon.RequestTransitionScreen (6, null)
				);
				yield return WaitTask(serviceBridgeTransitionScreen.service);
			}
			
			// isWait is used only by the tournament path. Exactly one of service, miniService and
			// gvgService is filled, and that one is read later for UpdateFirstTeam.
			// firstTeamBridge gives the daily check the same result/status view for all of them.
			bool isWait = false;
			Zentenix.ProtocolService.GetFirstTeamList service = null;
			Zentenix.ProtocolService.GetMiniFirstTeamList miniService = null;
			Zentenix.ProtocolService.GetGvgOrderInfo gvgService = null;
			TipsDialog.TipsProperty tipsProperty = null;
			ProtocolServiceBridge firstTeamBridge;
			// Gvg sends three requests as one multi request: order info, the tips display setting
			// and own-guild info. If the batch fails, Start ends.
			if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Gvg) {
				serviceList = new ProtocolServiceList();

				// 全選手情報の受信
				gvgService = ProtocolCommon.CreateServiceGetGvgOrderInfo(Team.Gvg.EventId);
				serviceList.Add(gvgService);

				// Tips情報
				tipsProperty = new TipsDialog.TipsProperty(){
					Title = GetText(TextId.EVENT_GVG_RENTAL_PLAYER_MANUAL_TITLE),
					EventType = CommonDefine.GameEventType.Gvg,
					EventId = Team.Gvg.EventId,
					TipsGroupId = TipsDialog.GroupTipsId.AllStarsPlayOrder
				};
				serviceList.Add(TipsDialog.CreateServiceGetTipDisplaySetting(tipsProperty));

				// Bridges the order-info service so the daily check reads its result and status.
				firstTeamBridge = new ProtocolServiceBridge (gvgService);
				serviceList.Add(CreateServiceGetGvgOwnGuildInfo ());

				ExecMultiApi multiApi = ProtocolManager.RequestMulti(serviceList, false);
				yield return WaitTask(multiApi);  
				if (!multiApi.isSuccess) {
					yield break;
				}
			} else {
				// Tournament requests carry the tournament team id and tournament id. Their
				// completion callbacks clear isWait.
				if(Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Tournament){
					isWait = true;
					if(IsGetMiniPlayerInfo){
						miniService = ProtocolCommon.GetMiniFirstTeamList(
								Team.CurrentTeam, false, Team.Tournament.teamId, Team.Tournament.tournamentInfo.tournamentId, 
								0,
								(response) => {
									isWait = false;
								});
						firstTeamBridge = new ProtocolServiceBridge (miniService);
					}else{
						service= ProtocolCommon.GetFirstTeamList(Team.CurrentTeam, false, Team.Tournament.teamId, Team.Tournament.tournamentInfo.tournamentId, 
							(response) => {
								isWait = false;
							});
						firstTeamBridge = new ProtocolServiceBridge(service);
					}
				} else {
					// Team and Excite ask for the player's own first team (second argument true).
					// The mini variant also sends the special-effect type.
					if (IsGetMiniPlayerInfo) {
						miniService = ProtocolCommon.GetMiniFirstTeamList (
							Team.CurrentTeam, true,
							(int)Team.SpecialEffect.Type);
						firstTeamBridge = new ProtocolServiceBridge (miniService);
					} else {
						service = ProtocolCommon.GetFirstTeamList (Team.CurrentTeam, true);
						firstTeamBridge = new ProtocolServiceBridge (service);
					}
				}
				yield return WaitTask(firstTeamBridge.service);

				// If the callback has not cleared isWait by the time the task finishes, the loop
				// waits one frame and then ends Start. Setup goes on only when isWait is already
				// false.
				if(Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Tournament){
					while(isWait){
						yield return null;
						yield break;
					}
				}
			}

			// LateAtNight ends Start; the shown dialog's handler closes the screen. DayChange
			// continues with data the check has already refreshed. None continues unchanged.
			SimpleTask task = InterruptIfElapseDailyProcess(firstTeamBridge.result, firstTeamBridge.status);
			yield return WaitTask(task);
			DailyProcess result = (DailyProcess)(int)task.Result;
			if(result == DailyProcess.DayChange){
			}else if(result == DailyProcess.LateAtNight){
				// デイリーでキャンセルされたら抜ける
				yield break;
			}

			// トレーニング効果合計値の取得
			Zentenix.ProtocolService.GetTeamTrainingEffectInfo serviceTraining = null;
			// Training-effect totals are fetched only for Team and Excite, and a failure ends
			// Start. For other types serviceTraining stays null, which later skips
			// UpdateTrainingAdjust.
			if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Team ||
				Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Excite)
			{
				serviceTraining = RequestGetTeamTrainingEffectInfo();
				yield return WaitTask(serviceTraining);
				if (!serviceTraining.isSuccess) {
					yield break;
				}
			}

			if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Gvg) {
				bool isFinish = false;
				// The order-info response is processed through a callback, and the coroutine polls
				// isFinish every frame until that callback has run.
				ProtocolCommon.ResponseProcessGetGvgOrderInfo (
					gvgService,
					(Zentenix.ProtocolService.GetGvgOrderInfo.Response response) => {
						isFinish = true;
					});
				while(!isFinish){
					yield return null;
				}
				// Any not-OK status stops setup. Status 4101 closes the screen at once. Any other
				// status shows an error dialog, and the screen closes when that dialog is
				// dismissed.
				if (!ProtocolCommon.IsStatusOkInTeamOrganization (gvgService.response.status)) {
					if(gvgService.response.status == 4101){
						// 本大会前。画面遷移して終了
						TerminateTeamOrganization();
					}else{
						SystemDialogManager.Instance.ShowStatusErrorDialog ((Define.ErrorCode.StatusCode)gvgService.response.status, (s) => {
							// ステータスエラーで画面遷移して終了
							TerminateTeamOrganization();
						});
					}
					yield break;
				}
				// UpdateFirstTeam is overloaded per response type. The branch matches the request
				// chosen earlier.
				Team.UpdateFirstTeam (gvgService.response);
			} else if(IsGetMiniPlayerInfo){
				Team.UpdateFirstTeam (miniService.response);
			} else {
				Team.UpdateFirstTeam (service.response);
			}

			if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Gvg) {
				Zentenix.ProtocolService.GetGvgOwnGuildInfo.Response ownGuildInfo =
					(Zentenix.ProtocolService.GetGvgOwnGuildInfo.Response)serviceList.GetServiceResponse<GetGvgOwnGuildInfo> ();

				// UpdateRentalTeamName fills in rental team names from the guild info and returns
				// the ids it could not resolve. Those ids are fetched by GetTeamNameInfo and
				// added. The guild info is also kept for the team-logo lookups.
				List<long> unknownTeamIds = Team.UpdateRentalTeamName (ownGuildInfo);
				gvgOwnGuildInfoResponse = ownGuildInfo;

				if (!unknownTeamIds.IsNullOrEmpty()) {
					Zentenix.ProtocolService.GetTeamNameInfo serviceTeamNameInfo = RequestGetTeamNameInfo (unknownTeamIds);
					yield return WaitTask (serviceTeamNameInfo);
					if (!serviceTeamNameInfo.isSuccess) {
						yield break;
					}
					Team.AddRentalTeamName (serviceTeamNameInfo.response.teamNameList);
				}

				GetTipDisplaySetting.Response tipsDisplaySetting =
					(GetTipDisplaySetting.Response)serviceList.GetServiceResponse<GetTipDisplaySetting> ();
				// The tips dialog opens only when the setting response exists and its
				// displaySetting is 0.
				if (tipsDisplaySetting != null && tipsDisplaySetting.displaySetting == 0) {
					SystemDialogManager.Instance.ShowTips (tipsProperty);
				}
			}
			// Training adjustments are applied after the first-team data has been merged into
			// Team.
			if (serviceTraining != null) {
				Team.UpdateTrainingAdjust (serviceTraining.response);
			}

			// TopBarの非表示化
			TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker> ();
			if (topBar != null) {
				topBar.TopBarArea.SetActive (false);
			}

			// ホームタウンCameraの非表示化
			if(Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Team){
				if (PrefsManager.Instance.HomeTownSceneChangeActiveCamera) {
					PostCue (new TownDrawCue (Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
				}

				// ホームタウンRootの非表示化
				if (PrefsManager.Instance.HomeTownSceneChangeActiveRoot) {
					PostCue (new TownDrawCue (Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
				}

				SceneManager.TerminateWorker<TopSceneWorker>();
			}
			// FirstUpdate is posted only after every merge into Team above, so listeners get the
			// complete data.
			PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.FirstUpdate).With(Team));

			if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Tournament) {
				// Tournament entry uses the tournament's entry help id in place of the screen's
				// own.
				HelpButton.SetSceneId (TournamentSceneWorker.GetHelpButoonSceneId (TournamentSceneWorker.TournamentHelpType.Entry));
			}

			// The side bar may not exist; the request is then dropped quietly.
			if(IsStartOpenOPerationMenu){
				TeamOrganizationSideBar sideBar = UIElement.FindElement<TeamOrganizationSideBar>();
				if (sideBar != null) {
					sideBar.OperationMenuOpen ();
				}
			}
		}

		void Update() {

		}
		
		/// <summary>
		/// OnDestroy
		/// </summary>
		public override void OnDestroy(){
			// Finalizes the help button before base teardown and clears the reference so
			// HelpButton returns null from then on.
			if(m_helpButton != null){
	 			m_helpButton.Finalize();
	 			m_helpButton = null;
	 		}
			
			// Clears the players cached by BigCardSceneWorker when this screen goes away.
			BigCardSceneWorker.ClearCachePlayers ();

			// Unregisters from cue routing before base.OnDestroy, so no cue is dispatched to a
			// destroyed worker.
			RemoveCueReceiver(this);

			base.OnDestroy();
		}
		
		/// <summary>
		/// シーンローディング完了時に呼ばれるコールバックメソッド
		/// </summary>
		/// <param name="pattern"></param>
		private void OnSceneLoaded(ScenePattern pattern)
		{
			if (pattern != ScenePattern.TeamOrganization){
				return;
			}
		}
		
		/// <summary>
		/// ワーカー加算時のハンドラ
		/// </summary>
		/// <param name="addedWorker"></param>
		public override void OnAddedWorker (SceneWorker addedWorker)
		{
			base.OnAddedWorker(addedWorker);
			// While either owner-information worker is present, the root's BoxCollider is turned
			// off. The matching removal handler turns it back on. The root must carry a
			// BoxCollider.
			if(addedWorker is OwnerInformationTeamOtherSceneWorker ||
				addedWorker is OwnerInfoSceneWorker){
				Root.GetComponent<BoxCollider>().enabled = false;
			}
		}
		
		/// <summary>
		/// ワーカー除去時のハンドラ
		/// </summary>
		/// <param name="removedWorker"></param>
		public override void OnRemovedWorker (SceneWorker removedWorker)
		{
			base.OnRemovedWorker(removedWorker);
			if(removedWorker is OwnerInformationTeamOtherSceneWorker ||
				removedWorker is OwnerInfoSceneWorker){
				Root.GetComponent<BoxCollider>().enabled = true;
			}
		}

		/// <summary>
		/// キューレシーバーのメッセージを処理するハンドラ群
		/// </summary>
		/// <param name="cue"></param>
		#region implemenated as ICueReceiver
		public void OnReceivedCue(TeamOrganizationCue cue)
		{
			// The table is built on first use. Execute then dispatches the cue by its Id to the
			// matching handler.
			if (callBackTable == null) {
				callBackTable = new Cue.CallBackTable<TeamOrganizationCue> () {
					{ TeamOrganizationCue.Id.MiniCardDoubleClick, OnReceivedCue_MiniCardDoubleClick},
					{ TeamOrganizationCue.Id.MiniCardClickChangePlayer, OnReceivedCue_MiniCardClickChangePlayer},
					{ TeamOrganizationCue.Id.DecidePlayerOrder, OnReceivedCue_DecidePlayerOrder},
					{ TeamOrganizationCue.Id.SideBarMenuButton, OnReceivedCue_SideBarMenuButton},
					{ TeamOrganizationCue.Id.CautionDialogButton, OnReceivedCue_CautionDialogButton},
					{ TeamOrganizationCue.Id.CostUpStart, OnReceivedCue_CostUpStart},
					{ TeamOrganizationCue.Id.CostUpUseBallConfirm, OnReceivedCue_CostUpUseBall},
					// MySetから
					{ TeamOrganizationCue.Id.DecideMyset, OnReceivedCue_DecideMyset},
					{ TeamOrganizationCue.Id.TempDecideRandomOrganization, OnReceivedCue_DecideRandomOrganization},
					{ TeamOrganizationCue.Id.SetSceneId, OnReceivedCue_SetSceneId},
					{ TeamOrganizationCue.Id.PushSceneId, OnReceivedCue_PushSceneId},
					{ TeamOrganizationCue.Id.PopSceneId, OnReceivedCue_PopSceneId},
					// ビッグカード
					{ TeamOrganizationCue.Id.TransitionPlayerScene, OnReceivedCue_TransitionPlayerScene},
					{ TeamOrganizationCue.Id.GvgRentalComfirmButton, OnReceivedCue_GvgRentalComfirm},
					{ TeamOrganizationCue.Id.GvgRentalRegister, OnReceivedCue_GvgRentalRegister},
					{ TeamOrganizationCue.Id.FinishGvgRentalRegister, OnReceivedCue_FinishGvgRentalRegister},
				};
			}
			callBackTable.Execute (cue);
		}
		#endregion
		
		/// <summary>
		/// オーダー編集、チーム編集で提案された選手を反映する
		/// </summary>
		/// <param name="cue"></param>
		private void OnReceivedCue_DecideRandomOrganization(TeamOrganizationCue cue)
		{
			// The parameter must be a TeamOrganizationInfo. The team and both candidate lists are
			// copied in. Batting linkage and the duplicate list are recomputed before the two
			// update cues, so listeners read the new values.
			TeamOrganizationInfo info = (TeamOrganizationInfo) cue.parameter;

			Team.UpdateFirstTeam (info);
			Team.UpdatePitcherList (info.PitcherList);
			Team.UpdateFielderList (info.FielderList);

			Team.CalculateBattingLinkage ();
			Team.UpdateDuplicateList ();
			PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.TempPlayOrderUpdate));
			PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.StatusUpdate));
		}

		/// <summary>
		/// マイセットの受信を反映する
		/// </summary>
		/// <param name="cue"></param>
		private void OnReceivedCue_DecideMyset(TeamOrganizationCue cue)
		{
			// A my-set replaces only the team. The cached fielder and pitcher lists are kept,
			// unlike the random-organization handler.
			MySetWorker.OrganizationData info = (MySetWorker.OrganizationData) cue.parameter;

			Team.UpdateFirstTeam(info.team);

			Team.CalculateBattingLinkage ();
			Team.UpdateDuplicateList ();
			PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.TempPlayOrderUpdate));
			PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.StatusUpdate));
		}

		/// <summary>
		/// ミニカードダブルクリック時に受信できる
		/// </summary>
		/// <param name="cue"></param>
		private void OnReceivedCue_MiniCardDoubleClick (TeamOrganizationCue cue)
		{
			// Double clicks are ignored during the tutorial. A PlayerInfo opens the player big
			// card. Any other parameter is cast to ManagerCard, which throws if it is something
			// else.
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)return;

			if(cue.parameter is PlayerInfo){
				PlayerInfo info = (PlayerInfo) cue.parameter;
				OpenBigCard (info);
			}else{
				ManagerCard info = (ManagerCard) cue.parameter;
				OpenBigManagerCard (info);
			}
		}

		/// <summary>
		/// チームリーダー変更
		/// </summary>
		/// <param name="playerInfo"></param>
		public void ChangeLeader(PlayerInfo playerInfo)
		{
			// A null player is ignored. Each of the five order panels is looked up on its own and
			// gets the new leader only if it is currently present.
			if(playerInfo == null)return;
			{
				PlayerOrderMainPanel panel = UIElement.FindElement<PlayerOrderMainPanel> ();
				if (panel != null) {
					panel.ChangeLeader (playerInfo);
				}
			}
			{
				PlayerOrderChangePlayerPanel panel = UIElement.FindElement<PlayerOrderChangePlayerPanel> ();
				if (panel != null) {
					panel.ChangeLeader (playerInfo);
				}
			}
			{
				PlayerOrderPitcherRotationPanel panel = UIElement.FindElement<PlayerOrderPitcherRotationPanel> ();
				if (panel != null) {
					panel.ChangeLeader (playerInfo);
				}
			}
			{
				PlayerOrderBattingOrderPanel panel = UIElement.FindElement<PlayerOrderBattingOrderPanel> ();
				if (panel != null) {
					panel.ChangeLeader (playerInfo);
				}
			}
			{
				PlayerOrderGvgRentalRegisterPanel panel = UIElement.FindElement<PlayerOrderGvgRentalRegisterPanel> ();
				if (panel != null) {
					panel.ChangeLeader (playerInfo);
				}
			}
		}

		/// <summary>
		/// 「入れ替えるメンバをここから選んでください」パネルを開く
		/// </summary>
		/// <param name="cue"></param>
		private void OnReceivedCue_MiniCardClickChangePlayer (TeamOrganizationCue cue)
		{
			// The parameter is either a bare int slot index or an object[] {int index, bool
			// isTournament}. The bare form means a non-tournament screen.
			int index;
			bool isTournament;
			var parameter = cue.parameter;
			if (parameter is object[]) {
				object[] objArrayParam = (object[])parameter;
				index = (int)objArrayParam[0];
				isTournament = (bool)objArrayParam[1];
			} else {
				index = (int)cue.parameter;
				isTournament = false;
			}

			// Slot routing: index 3 opens the fielder list, 14 the pitcher list, and 25 the
			// fielder list again. This matches the save mapping, where slots 0–13 are fielders and
			// bench and 14 onwards are pitchers.
			if (index < 14 || index == 25) {
				StartCoroutine (CoOpenMiniFielderList (index, isTournament));
			} else {
				StartCoroutine (CoOpenMiniPitcherList (index, isTournament));
			}
		}
		
		/// <summary>
		/// 「チーム編成を終了する」の受信
		/// </summary>
		/// <param name="cue"></param>
		private void OnReceivedCue_DecidePlayerOrder(TeamOrganizationCue cue)
		{
			StartCoroutine(CoDecidePlayerOrder ());
		}

		/// <summary>
		/// チーム編成を終了するコルーチン
		/// </summary>
		/// <returns></returns>
		private System.Collections.IEnumerator CoDecidePlayerOrder()
		{
			// Checks run in a fixed order. The first failure posts its CautionDialog and stops.
			// UpdatePlayerOrder runs only when every check passes, unless a dialog's OK handler
			// saves directly.
			if(Team.CheckEmpty()){
				PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.EmptyPosition));
				yield break;
			}

			// The pass is consumed here, so it covers this attempt only, even if a later check
			// stops it.
			bool _allowUnassignedRental = false;
			if(Team.CurrentTeam == (int)CommonDefine.GameBattleType.Gvg){
				if (allowUnassignedRental) {
					allowUnassignedRental = false;
					_allowUnassignedRental = true;
				}
				// Gvg re-fetches the guild's rentable members on every attempt, so rentability is
				// judged on current server data. A failed fetch stops the attempt silently.
				Zentenix.ProtocolService.GetGvgRentableMemberPlayers serviceGetGvgRentable = RequestGetGvgRentableMemberPlayers ();
				yield return WaitTask (serviceGetGvgRentable);
				if (!serviceGetGvgRentable.isSuccess) {
					yield break;
				}
				Team.Gvg.guildRentalPlayers = serviceGetGvgRentable.response.members;

				List<PlayerInfo> notRentablePlayers = Team.GetNotRentablePlayers ();
				if (!notRentablePlayers.IsNullOrEmpty ()) {
					// If some rented players are no longer rentable and substitutes were swapped
					// in, the order view is refreshed and a dialog is shown. That dialog's button
					// reposts DecidePlayerOrder, so the whole check chain runs again.
					bool changed = Team.ChangeAlternateRentalPlayer (notRentablePlayers);
					if (changed) {
						PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.TempPlayOrderUpdate));
						PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.GvgChangeAlternateRental));
						yield break;
					}
				}
			}

			// コストチェック
			if (Team.CurrentTeam == (int)CommonDefine.GameBattleType.Team ||
				Team.CurrentTeam == (int)CommonDefine.GameBattleType.Gvg) {
				if (Team.IsCostOver ()) {
					PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.CostOver));
					yield break;
				}
			}
			// 選手の二重登録チェック
			if (Team.IsDuplicateEntryPlayer ()) {
				PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.PlayerDuplicateEntry));
				yield break;
			}
			// The overused-pitcher warning applies only to the Team battle type.
			if(Team.CurrentTeam == (int)CommonDefine.GameBattleType.Team && Team.IsHardUsePitcher()){
				PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.PitcherSlump));
				yield break;
			}
			if (WhetherToCheckRemovedPitcherTodayStartingAlready () && Team.IsRemovedPitcherTodayStartingAlready ()) {
				PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.PitcherSlump2));
				yield break;
			}
			// Which contract-out dialog is shown depends only on whether the type is Team.
			if(Team.IsContractOut()){
				if(Team.CurrentTeam == (int)CommonDefine.GameBattleType.Team){
					PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.ContractOutPennant));
				}else{
					PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.ContractOutExciteMatch));
				}
				yield break;
			}
			if(Team.CurrentTeam == (int)CommonDefine.GameBattleType.Gvg){
				// The unassigned-rental check is skipped only when the user has just confirmed the
				// GvgUnassignedRental dialog.
				if(!_allowUnassignedRental){
					List<PlayerInfo> notRentableBackupPlayers = Team.GetNotRentableBackupPlayers();
					if(!notRentableBackupPlayers.IsNullOrEmpty()){
						PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.GvgUnassignedRental));
						yield break;
					}
				}
				if (Team.IsRentalDuplicateEntryPlayer ()) {
					PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.RentalDuplicateEntry));
					yield break;
				}
				if (Team.IsRentalPlayerCountOver ()) {
					PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.RentalCountOver));
					yield break;
				}
			}

			// Every check has passed, so the order is saved.
			UpdatePlayerOrder();
		}

		/// <summary>
		/// サイドバーのボタンがタッチされたハンドラ
		/// </summary>
		/// <param name="cue"></param>
		private void OnReceivedCue_SideBarMenuButton(TeamOrganizationCue cue)
		{
			// Only the MainMenu button is handled here; other button ids do nothing.
			TeamOrganizationCue.SideBarButtonId buttonId = (TeamOrganizationCue.SideBarButtonId) cue.parameter;

			ManagerWorker managerWorker = GetComponent<ManagerWorker>();
			TeamColorWorker teamColorWorker = GetComponent<TeamColorWorker>();

			switch(buttonId){
				case TeamOrganizationCue.SideBarButtonId.MainMenu:
					// Priority order: unsaved changes ask for confirmation first. Then an open
					// manager panel is closed. Then a pending team-colour change shows its dialog.
					// Only if none of these apply does the screen close.
					if(Team.isChanged){
						PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.PlayOrderLost));
					}else{
						if(managerWorker.ManagerOpen){
							PostCue (new ManagerCue(Cue.Category.Data, ManagerCue.Id.TeamOrganizationClose).With(true));
						}else if(teamColorWorker.ChangeTeamColorData ()){
							PostCue (new TeamOrganizationCue (Cue.Category.UI, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.TeamColorLostMain));
						}else{
							TerminateTeamOrganization();
						}
					}
					break;
			}

		}
		
		/// <summary>
		/// 注意ダイアログから抜けた
		/// </summary>
		private void OnReceivedCue_CautionDialogButton(TeamOrganizationCue cue)
		{
			// The parameter carries the dialog type and whether OK was chosen. Types not listed
			// below are ignored.
			TeamOrganizationCue.CautionDialogButtonParam param = (TeamOrganizationCue.CautionDialogButtonParam) cue.parameter;
			switch(param.type){
				case TeamOrganizationCue.CautionDialogType.PlayOrderLost:
					{
						// OK tells an open big card to proceed, but the screen closes only for the
						// training-camp scene. With no big card open, the screen closes directly.
						// Cancel only tells an open big card not to proceed.
						if (param.isOK) {
							// メインメニューの編集を完了せずにタッチされた時
							// ビックカードにいるならビックカードに戻る状態に
							if(SceneManager.FindWorker<BigCardSceneWorker>()!=null){
								// 移籍の場合を考慮して抜けないように。
								PostCueNR (new BigCardCue (Cue.Category.UI, BigCardCue.Id.DecideTransitionMenu).With(true));
								if(BigCardSceneWorker.GetCurrentScenePattern() == ScenePattern.TrainingCamp){
									// キャリアカップ時限定の修正
									// 本則が守られないため、本則を崩してキャリアカップのみ行う。
									TerminateTeamOrganization ();
								}
							} else {
								// ビックカードが開かれてなければ、そのまま終了処理に
								TerminateTeamOrganization ();
							}
						} else {
							// ビックカードが開かれていたらビックカードへ通知
							if(SceneManager.FindWorker<BigCardSceneWorker>()!=null){
								PostCueNR (new BigCardCue (Cue.Category.UI, BigCardCue.Id.DecideTransitionMenu).With(false));
							}
						}
					}
					break;
				// OK here saves at once, so any checks that come after this one in
				// CoDecidePlayerOrder are skipped for this save.
				case TeamOrganizationCue.CautionDialogType.PitcherSlump:
				case TeamOrganizationCue.CautionDialogType.ContractOutPennant:
				case TeamOrganizationCue.CautionDialogType.ContractOutExciteMatch:
				case TeamOrganizationCue.CautionDialogType.PitcherSlump2:
					{
						if (param.isOK) {
							UpdatePlayerOrder();
						}
					}
					break;
				// The session-switch dialogs close the screen whichever button was pressed.
				case TeamOrganizationCue.CautionDialogType.SwitchingProcess:
				case TeamOrganizationCue.CautionDialogType.SwitchingProcessNow:
					// セッションをリトライしそこですでに終わっていれば処理を抜けるだけ
					TerminateTeamOrganization ();
					break;
				// OK sets the one-shot pass and reruns the decide chain from the start.
				case TeamOrganizationCue.CautionDialogType.GvgUnassignedRental:
					if (param.isOK) {
						allowUnassignedRental = true;
						PostCue (new TeamOrganizationCue (Cue.Category.UI, TeamOrganizationCue.Id.DecidePlayerOrder));
					}
					break;
				// After substitutes have replaced unrentable players, the decide chain is rerun
				// with the changed team.
				case TeamOrganizationCue.CautionDialogType.GvgChangeAlternateRental:
					PostCue (new TeamOrganizationCue (Cue.Category.UI, TeamOrganizationCue.Id.DecidePlayerOrder));
					break;
			}

		}

		private void OnReceivedCue_CostUpStart(TeamOrganizationCue cue)
		{
			TeamOrganizationCue.TicketDialogParam param = (TeamOrganizationCue.TicketDialogParam)cue.parameter;
			// The parameter supplies the ticket id and whether to pay with balls.
			StartCoroutine (CoCostUpStart (param));
		}

		private System.Collections.IEnumerator CoCostUpStart(TeamOrganizationCue.TicketDialogParam param)
		{
			int ticketID = param.ticketID;

			Zentenix.ProtocolService.TeamCostUp request = RequestTeamCostUp(ticketID, param.useBall);
			yield return WaitTask(request);
			// Status 111 gets its dialog here. RequestTeamCostUp's own handler ignores 111, so
			// only one dialog appears, and dismissing it closes the ticket panel.
			if (request.response.status == 111) {
				// チケット0枚
				SystemDialogManager.Instance.ShowStatusErrorDialog ((Define.ErrorCode.StatusCode)request.response.status, (ok) => {
					PostCue (new TeamOrganizationCue (Cue.Category.UI, TeamOrganizationCue.Id.CloseDialogPanel));
				});
				yield break;
			}

			// Checked only after the 111 case, so a missing ticket never reaches the daily
			// dialogs.
			SimpleTask task = InterruptIfElapseDailyProcess(request.response.result, request.response.status);
			yield return WaitTask(task);
			DailyProcess result = (DailyProcess)(int)task.Result;
			if (result == DailyProcess.DayChange) {
			}else if(result == DailyProcess.LateAtNight){
				// デイリーでキャンセルされたら抜ける
				yield break;
			}

			// Order points from the response are merged before the confirm dialog is built from
			// the same data.
			Team.UpdateOrderPoint(request.response.orderPointInfo);

			// ダイアログ起動
			//	↑でエラーが返ってきていた場合は、現在のステータスで起動する
			//		->そのためにこの処理をここまで遅らせている
			int ticketNum = 0;
			// Paying with balls subtracts ballCount from the local vm balance and shows that
			// count. Example: with vm 300 and ballCount 50, vm becomes 250 and the dialog shows
			// 50.
			if(param.useBall)
			{
				MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm -= param.ballCount;
				ticketNum = param.ballCount;
			}
			else
			{
				// Shows the remaining count of the ticket that was used. First throws if the
				// response lists no entry with this ticket id.
				ticketNum = request.response.orderPointInfo.costPlusTickets.Where(t => t.itemId == ticketID).Select(t => t.itemNum).First<int>();
			}
			PostCue (new TeamOrganizationCue (Cue.Category.UI, TeamOrganizationCue.Id.TicketDialog)
				.With(new TeamOrganizationCue.TicketDialogParam(){
				type = TeamOrganizationCue.TicketDialogType.CostUpConfirm,
				day = request.response.orderPointInfo.costPlusRestDays,
				ticketNum = ticketNum,
				isChanged = false,
				limitTime = request.response.orderPointInfo.costPlusLimit,
				ticketID = ticketID}));
		}

		private void OnReceivedCue_CostUpUseBall(TeamOrganizationCue cue)
		{
			TeamOrganizationCue.TicketDialogParam param = (TeamOrganizationCue.TicketDialogParam)cue.parameter;
			StartCoroutine (CoCostUpUseBall (param));
		}

		private System.Collections.IEnumerator CoCostUpUseBall(TeamOrganizationCue.TicketDialogParam param)
		{
			bool isFinish = false;
			int ballCount = 0;
			// Asks the server for the ball price of a cost-plus ticket, then polls each frame
			// until the callback stores it.
			ProtocolCommon.RequestGetUseSCCount (CommonDefine.ConsumptionSce.CostPlusTickets, (response) => {
				ballCount = response.useSC;
				isFinish = true;
			});
			while(!isFinish){
				yield return null;
			}

			// Shows the ball-payment dialog with the current vm balance and price. Its param sets
			// useBall, so if it later comes back through CostUpStart the request is sent with
			// payType 1.
			PostCue (new TeamOrganizationCue (Cue.Category.UI, TeamOrganizationCue.Id.TicketDialog)
				.With(new TeamOrganizationCue.TicketDialogParam(){
				type = TeamOrganizationCue.TicketDialogType.CostUp,
				day = param.day,
				ticketNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm,
				isChanged = false,
				limitTime = param.limitTime,
				ballCount = ballCount,
				ticketID = param.ticketID,
				useBall = true
				}));
		}

		/// <summary>
		/// セットされているadditionalパラメータの画面IDをヘルプボタンに通知
		/// システムから飛ぶ構造により関数化
		/// </summary>
		private void OnReceivedCue_SetSceneId(TeamOrganizationCue cue)
		{
			UnifiedId baseId = (UnifiedId) cue.parameter;
			// Converts before setting, so Excite screens show the excite-match version of order
			// help ids.
			baseId = ConvertSceneId (baseId);
			if (HelpButton != null) {
				HelpButton.SetSceneId (baseId);
			}
		}
		
		/// <summary>
		/// セットされているadditionalパラメータの画面IDをヘルプボタンにプッシュ
		/// </summary>
		private void OnReceivedCue_PushSceneId(TeamOrganizationCue cue)
		{
			UnifiedId baseId = (UnifiedId) cue.parameter;
			// Push uses the same conversion as SetSceneId, so a later Pop undoes a converted id.
			baseId = ConvertSceneId (baseId);
			if (HelpButton != null) {
				HelpButton.Push(baseId);
			}
		}

		/// <summary>
		/// シーンIDの読み替えを行う
		/// </summary>
		private UnifiedId ConvertSceneId(UnifiedId id) {
			// Only Excite remaps, and only these ten ORGANIZATION_CHANGE_ORDER ids. For example,
			// ..._PITCHER becomes EXCITEMATCH_CHANGE_ORDER_PITCHER. Every other id, and every
			// other battle type, returns the id unchanged.
			if (Team.CurrentTeam == (int)CommonDefine.GameBattleType.Excite) {
				switch (id) {
				case UnifiedUrl.Id.ORGANIZATION_CHANGE_ORDER_YMK:
					return UnifiedUrl.Id.EXCITEMATCH_CHANGE_ORDER_YMK;
				case UnifiedUrl.Id.ORGANIZATION_CHANGE_ORDER_PITCHER:
					return UnifiedUrl.Id.EXCITEMATCH_CHANGE_ORDER_PITCHER;
				case UnifiedUrl.Id.ORGANIZATION_CHANGE_ORDER_CATCHER:
					return UnifiedUrl.Id.EXCITEMATCH_CHANGE_ORDER_CATCHER;
				case UnifiedUrl.Id.ORGANIZATION_CHANGE_ORDER_SECOND:
					return UnifiedUrl.Id.EXCITEMATCH_CHANGE_ORDER_SECOND;
				case UnifiedUrl.Id.ORGANIZATION_CHANGE_ORDER_THIRD:
					return UnifiedUrl.Id.EXCITEMATCH_CHANGE_ORDER_THIRD;
				case UnifiedUrl.Id.ORGANIZATION_CHANGE_ORDER_SHORTSTOP:
					return UnifiedUrl.Id.EXCITEMATCH_CHANGE_ORDER_SHORTSTOP;
				case UnifiedUrl.Id.ORGANIZATION_CHANGE_ORDER_LEFTFIELD:
					return UnifiedUrl.Id.EXCITEMATCH_CHANGE_ORDER_LEFTFIELD;
				case UnifiedUrl.Id.ORGANIZATION_CHANGE_ORDER_CENTERFIELD:
					return UnifiedUrl.Id.EXCITEMATCH_CHANGE_ORDER_CENTERFIELD;
				case UnifiedUrl.Id.ORGANIZATION_CHANGE_ORDER_RIGHTFIELD:
					return UnifiedUrl.Id.EXCITEMATCH_CHANGE_ORDER_RIGHTFIELD;
				case UnifiedUrl.Id.ORGANIZATION_CHANGE_ORDER_NUMBER:
					return UnifiedUrl.Id.EXCITEMATCH_CHANGE_ORDER_NUMBER;
				}
			}
			return id;
		}

		/// <summary>
		/// パブリッシュしているadditionalパラメータの画面IDをヘルプボタンに反転
		/// </summary>
		private void OnReceivedCue_PopSceneId(TeamOrganizationCue cue)
		{
			if (HelpButton != null) {
				HelpButton.Pop();
			}
		}

		/// <summary>
		/// 選手の情報へのシーン遷移をする
		/// </summary>
		private void OnReceivedCue_TransitionPlayerScene(TeamOrganizationCue cue)
		{
			ManagerWorker managerWorker = GetComponent<ManagerWorker>();
			TeamColorWorker teamColorWorker = GetComponent<TeamColorWorker>();

			// Unsaved changes first ask for confirmation. That dialog's OK path repeats the
			// big-card steps below.
			if (Team.isChanged) {
				PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.PlayOrderLost));
			} else {
				PostCueNR (new BigCardCue (Cue.Category.UI, BigCardCue.Id.DecideTransitionMenu).With(true));
				// Only the training-camp scene closes this screen after the big-card transition is
				// allowed.
				if(BigCardSceneWorker.GetCurrentScenePattern() == ScenePattern.TrainingCamp){
					// キャリアカップ時限定の修正
					// 本則が守られないため、本則を崩してキャリアカップのみ行う。
					TerminateTeamOrganization ();
				}
			}
		}

		/// <summary>
		/// Gvg/レンタル確定中へ遷移
		/// </summary>
		/// <param name="cue"></param>
		private void OnReceivedCue_GvgRentalComfirm(TeamOrganizationCue cue)
		{
			StartCoroutine (CoGotoGvgRentalComfirm ());
		}
		
		/// <summary>
		/// Gvg/レンタル確定中へ遷移する
		/// </summary>
		/// <returns></returns>
		private System.Collections.IEnumerator CoGotoGvgRentalComfirm()
		{
			// Refreshes the guild's rentable members before the rental confirmation view opens, so
			// it shows current data. A failed fetch opens nothing.
			Zentenix.ProtocolService.GetGvgRentableMemberPlayers service = RequestGetGvgRentableMemberPlayers ();
			yield return WaitTask (service);
			if (!service.isSuccess) {
				yield break;
			}
			Team.Gvg.guildRentalPlayers = service.response.members;
			PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.OpenGvgRentalComfirm).With(Team));
		}
		
		/// <summary>
		/// Gvg/貸出選手登録へ遷移
		/// </summary>
		/// <param name="cue"></param>
		private void OnReceivedCue_GvgRentalRegister(TeamOrganizationCue cue)
		{
			StartCoroutine (CoGotoGvgRentalRegister ());
		}
		
		/// <summary>
		/// Gvg/貸出選手登録へ遷移する
		/// </summary>
		/// <returns></returns>
		private System.Collections.IEnumerator CoGotoGvgRentalRegister()
		{
			Zentenix.ProtocolService.GetGvgRentablePlayer service = RequestGetGvgRentablePlayer ();
			yield return WaitTask (service);
			if (!service.isSuccess) {
				yield break;
			}
			// An empty list gets one blank entry, so element [0] is always there and the register
			// view has a placeholder fielder and pitcher.
			if (service.response.fielders.Count == 0) {
				service.response.fielders.Add (new MiniPlayerInfo());
			}
			if (service.response.pitchers.Count == 0) {
				service.response.pitchers.Add (new MiniPlayerInfo());
			}
			// These become the current choices that CoFinishGvgRentalRegister sends when the user
			// confirms.
			Team.Gvg.myRentalFielder = MiniCardInfo.ToPlayerInfo (service.response.fielders[0]);
			Team.Gvg.myRentalPitcher = MiniCardInfo.ToPlayerInfo (service.response.pitchers[0]);
			PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.OpenGvgRentalRegister).With(Team));
		}

		/// <summary>
		/// 貸出選手の決定結果受信したら貸出する
		/// </summary>
		/// <param name="cue"></param>
		/// <returns></returns>
		private void OnReceivedCue_FinishGvgRentalRegister(TeamOrganizationCue cue)
		{
			// Keeps the cue's task open until the coroutine ends. The coroutine calls FinishTask
			// on the failure path and on the normal path.
			cue.StartTask(this);
			StartCoroutine(CoFinishGvgRentalRegister (cue));
		}
		
		/// <summary>
		/// 貸出選手の決定結果受信したら貸出するコルーチン
		/// </summary>
		/// <param name="cue"></param>
		/// <returns></returns>
		private System.Collections.IEnumerator CoFinishGvgRentalRegister(TeamOrganizationCue cue)
		{
			// The parameter is a bool. True sends the chosen fielder and pitcher ids to the
			// server. False only finishes the cue.
			bool isDetect = (bool) cue.parameter;
			if (isDetect) {
				Zentenix.ProtocolService.SetGvgRentablePlayer serviceSet = RequestSetGvgRentablePlayer (
					Team.Gvg.myRentalFielder.playerId,
					Team.Gvg.myRentalPitcher.playerId);
				yield return WaitTask (serviceSet);
				if (!serviceSet.isSuccess) {
					cue.FinishTask(this);
					yield break;
				}
			}
			cue.FinishTask(this);
		}
		
		// 選手の情報表示
		public void OpenBigCard(PlayerInfo info)
		{
			// The card opens in full view and requests player detail. It gets the special-effect
			// boost for boosted players and switches to the other-team view for players from other
			// teams.
			BigCardParam param = new BigCardParam(info, Define.BigCard.BigCardDispType.Full, isRequestPlayerDetail:true);
			if (Team.IsSpecialEffectPlayer (info)) {
				param.SpEffectBoost = true;
			}
			if(info.IsOtherTeam())param.DispType = Define.BigCard.BigCardDispType.Other;
			BigCardSceneWorker.AddBigCardScene (info.teamId, param);
		}
		public void OpenBigManagerCard(ManagerCard info)
		{
			// Manager cards open the BigCard scene with the card itself as the only parameter.
			SceneManager.AddScene(ScenePattern.BigCard, new object[]{info});
		}

		private void UpdatePlayerOrder()
		{
			StartCoroutine(CoUpdatePlayerOrder());
		}

		/// <summary>
		/// Gives the save flow one view over both save services. The Gvg constructor sets only
		/// isChangedColor, so unmatch stays 0 for Gvg.
		/// </summary>
		public class UpdateOrderBridge : ProtocolServiceBridge {
			public int isChangedColor;
			public int unmatch;
			public UpdateOrderBridge(Zentenix.ProtocolService.UpdateOrder service) :
				base(service){
				isChangedColor = service.response.isChangedColor;
				unmatch = service.response.unmatch;
			}
			public UpdateOrderBridge(Zentenix.ProtocolService.UpdateGvgOrder service) :
				base(service){
				isChangedColor = service.response.isChangedColor;
			}
		}
		
		private System.Collections.IEnumerator CoUpdatePlayerOrder()
		{
			// In the tutorial nothing is sent. The change marker is cleared and the same
			// completion cues are posted as after a real save, with the clear-condition flag
			// false.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				Team.ResetChangeMarker();
				PostCue (new TeamOrganizationCue (Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.PlayerOrder));
				PostCue (new TeamOrganizationCue (Cue.Category.UI, TeamOrganizationCue.Id.FinishDecidePlayerOrder).With(false));
				yield break;
			}
			// The save goes as one multi request. Team also adds a mini first-team list request
			// for the player's team, which is used to refresh Team after a successful save.
			serviceList = new ProtocolServiceList();
			if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Gvg) {
				serviceList.Add(CreateServiceGvgUpdateOrder ());
			} else {
				serviceList.Add(CreateServiceUpdateOrder ());
			}

			if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Team)
			{
				serviceList.Add (ProtocolCommon.CreateServiceGetMiniFirstTeamList (Team.CurrentTeam, false,
					MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, 0,
					(int)Team.SpecialEffect.Type));
			}

			ExecMultiApi multiApi = ProtocolManager.RequestMulti(serviceList, false);
			yield return WaitTask(multiApi);  
			if (!multiApi.isSuccess) {
				yield break;
			}

			UpdateOrderBridge updateOrder;
			if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Gvg) {
				updateOrder = new UpdateOrderBridge(serviceList.GetService<UpdateGvgOrder>());
			} else {
				updateOrder = new UpdateOrderBridge(serviceList.GetService<UpdateOrder>());
			}

			// With no save service in the batch, the coroutine ends without any dialog.
			if (updateOrder.service == null) {
				yield break;
			}

			// Present only for the Team battle type. Its response is processed, with a
			// frame-by-frame poll on the callback, before the daily check runs.
			GetMiniFirstTeamList miniFirstTeamListService = serviceList.GetService<GetMiniFirstTeamList>();
			if(miniFirstTeamListService != null){
				bool isFinish = false;
				ProtocolCommon.ResponseProcessGetMiniFirstTeamList (
					miniFirstTeamListService, (Zentenix.ProtocolService.GetMiniFirstTeamList.Response response) => {
						isFinish = true;
				});
				while(!isFinish){
					yield return null;
				}
			}

			// デイリー就寝タイム０時またぎチェック処理
			SimpleTask task = InterruptIfElapseDailyProcess(updateOrder.result, updateOrder.status);
			yield return WaitTask(task);
			DailyProcess result = (DailyProcess)(int)task.Result;
			if(result == DailyProcess.DayChange){
				// 高速化のために何もしない。
			}else if(result == DailyProcess.LateAtNight){
				// デイリーでキャンセルされたら抜ける
				yield break;
			}

			// Success needs an OK status that is not 303. Example: status 303 makes the daily
			// check return DayChange, so this branch is skipped. Because the result is not None,
			// no server-error dialog follows either.
			if (ProtocolCommon.IsStatusOkInTeamOrganization (updateOrder.status) &&
				updateOrder.status != 303) {
				// After saving, Team takes the fresh server list. Both candidate lists are cleared
				// so the next list panel fetches new ones.
				Team.ResetChangeMarker();
				if(miniFirstTeamListService != null){
					Team.UpdateFirstTeam (miniFirstTeamListService.response);
					PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.TempPlayOrderUpdate));
					Team.FielderList = null;
					Team.PitcherList = null;
				}
				// The clear-condition flag is false only for an order match whose response reports
				// an unmatch.
				bool isClearCondition = true;
				if (Team.Excite.Type == TeamOrganizationInfo.ExciteMatchType.OrderMatch
					&& updateOrder.unmatch == (int)CommonDefine.FlagType.On) {
					isClearCondition = false;
				}
				PostCue (new TeamOrganizationCue (Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.PlayerOrder));
				PostCue (new TeamOrganizationCue (Cue.Category.UI, TeamOrganizationCue.Id.FinishDecidePlayerOrder).With(isClearCondition));
				// The server reports whether the team colour changed. The dialog opens with false,
				// as the existing comment says, and never during the tutorial.
				if(updateOrder.isChangedColor==(int)Define.CommonDefine.FlagType.On &&
					!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial){
					// チーム編成保存の返信により開く場合はサーバー側で変わってるので、falseで自動使用しない
					PostCue (new TeamOrganizationCue (Cue.Category.UI, TeamOrganizationCue.Id.TeamColorDialog).With (false));
				}
			} else {
				// A server-error dialog appears only when the daily check found nothing. This
				// avoids showing one on top of a daily dialog.
				if(result == DailyProcess.None){
					SystemDialogManager.Instance.ShowServerError (updateOrder.status);
				}
			}
		}

		/// <summary>
		/// チーム編成を閉じる
		/// </summary>
		private void TerminateTeamOrganization()
		{
			if(onTerminateStart != null){
				onTerminateStart(this, null);
			}
			// The start event fires before any closing work, so listeners run before the exit
			// request is sent.
			StartCoroutine (CoTerminateTeamOrganization ());
		}

		/// <summary>
		/// チーム編成を閉じるコルーチン
		/// </summary>
		/// <returns></returns>
		private System.Collections.IEnumerator CoTerminateTeamOrganization()
		{
			TeamColorWorker teamColor = GetComponent<TeamColorWorker>();
			// The team-colour new flag is erased first and awaited in full when the colour worker
			// reports it as checked.
			if (teamColor.IsChecked) {
				yield return StartCoroutine (teamColor.CoEraseTeamColorNewFlag ());
			}

			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				// 試合開始演出に入ると、AIが自動で組んでしまうので、
				// チュートリアルで完了に飛んだ場合はオーダーを送信しておく
				bool isWaitUpdateOrder = true;
				// Polls until the tutorial order's response callback has run, so the order is
				// stored before leaving.
				RequestUpdateOrder (
					(Zentenix.ProtocolService.UpdateOrder.Response res) => {
						isWaitUpdateOrder = false;
					});
				while(isWaitUpdateOrder){
					yield return null;
				}
			}

			// The exit request is awaited, but its result is not checked; closing continues either
			// way.
			ProtocolServiceBridge serviceBridgeEventExit = new ProtocolServiceBridge(
				RequestExitFunction ()
			);
			yield return WaitTask(serviceBridgeEventExit.service);

			//  戻るシーンの判定
			switch ((CommonDefine.GameBattleType)Team.CurrentTeam) {
				case CommonDefine.GameBattleType.Team:
				{
					// まずTopBarの表示化
					TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker> ();
					if (topBar != null) {
						topBar.TopBarArea.SetActive (true);
					}
					TerminateScene();
					// キャリアカップチームオーガナイゼーション表示時は
					// ホームタウンには戻りません
					if(SceneManager.FindWorker<EventTrainingCampSceneWorker>() == null){
						SceneManager.ChangeScene(ScenePattern.Top, ScenePattern.TeamOrganization);
					}
				}
					break;
				case CommonDefine.GameBattleType.Excite:
					TerminateScene();
					break;
				case CommonDefine.GameBattleType.Tournament:
					{
						// まずTopBarの表示化
						TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker> ();
						if (topBar != null) {
							topBar.TopBarArea.SetActive (true);
						}
						TerminateScene();
					}
					break;
				case CommonDefine.GameBattleType.Gvg:
					{
						// まずTopBarの表示化
						TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker> ();
						if (topBar != null) {
							topBar.TopBarArea.SetActive (true);
						}
						TerminateScene();
					}
					break;
			}
			if(onTerminateEnd != null){
				onTerminateEnd(this, null);
			}
		}

		/// <summary>
		/// 本日先発済み投手の除外チェックを行う条件確認
		/// </summary>
		private bool WhetherToCheckRemovedPitcherTodayStartingAlready()
		{
			// True only for the Team battle type, a league rank type of at least 4, and outside
			// the comeback season.
			return Team.CurrentTeam.EqualsCheck (CommonDefine.GameBattleType.Team) && 
				MonoBehaviourSingleton <ApplicationModel>.Instance.teamInfo.leagueRankType >= 4
				&& !MonoBehaviourSingleton<ApplicationModel>.Instance.IsComebackSeason ();
		}

		// プロトコルリクエスト

		/// <summary>
		/// オーダー編成更新フロー
		/// </summary>
		/// <param name="onAction"></param>
		/// <returns></returns>
		private Zentenix.ProtocolService.UpdateOrder RequestUpdateOrder(System.Action<Zentenix.ProtocolService.UpdateOrder.Response> onAction = null)
		{
			// Builds the save request from Team, sends it, and registers a handler that passes the
			// typed response to onAction.
			Zentenix.ProtocolService.UpdateOrder service = CreateServiceUpdateOrder();

			ProtocolManager.Request(service);  
			service.onReceiveResponse += (s) =>  {
				Zentenix.ProtocolService.UpdateOrder.Response res = (s as Zentenix.ProtocolService.UpdateOrder).responseObject as Zentenix.ProtocolService.UpdateOrder.Response;

				onAction.Call(res);
			};
			
			return service;
		}
		private Zentenix.ProtocolService.UpdateOrder CreateServiceUpdateOrder()
		{
			Team.DebugLogPlayers();
			Zentenix.ProtocolService.UpdateOrder service = new Zentenix.ProtocolService.UpdateOrder();

			// 編成の送受信データは、今のポインターの順序とは異なり、
			// DEFINEの値通りなの注意

			service.request.gameType = Team.CurrentTeam;
			service.request.fieldPlayers = new List<FieldOrder> ();
			service.request.benchPlayers = new List<long> ();
			service.request.pitchers = new List<PitcherOrder> ();
			service.request.middleRelievers = new List<long> ();
			// totalPower is read from index 14 of Team.TotalPower.
			service.request.totalPower = Team.TotalPower[14];

			// Slots go to request fields by index. Slots 0–8 are field players with order i+1.
			// Slots 9–13 are bench. Slots 14 up to NightPinitcher are pitchers with rotation i-13,
			// so 14 gives 1 and 15 gives 2. Then come middle relievers up to MiddleRelief3, then
			// setupper and prevention. Slots above Prevention and below TotalNum are not sent.
			for (int i = 0; i < (int)Define.Player.PlayerPosition.TotalNum; ++i) {
				TeamOrganizationInfo.IdSet member = Team.Player[i];
				if (i < 9) {
					service.request.fieldPlayers.Add (new FieldOrder () {
						order = i +1,
						playerId = member.playerId,
						position = member.PositionId,
					});
				} else if (i <= 13) {
					service.request.benchPlayers.Add (member.playerId);
				} else if (i <= (int)Define.Player.PlayerPosition.NightPinitcher) {
					service.request.pitchers.Add (new PitcherOrder () {
						rotation =  i +1 - 14,
						playerId = member.playerId
					});
				} else if (i <= (int)Define.Player.PlayerPosition.MiddleRelief3) {
					service.request.middleRelievers.Add (member.playerId);
				} else if (i == (int)Define.Player.PlayerPosition.Setupper) {
					service.request.setupper = member.playerId;
				} else if (i == (int)Define.Player.PlayerPosition.Prevention) {
					service.request.prevention = member.playerId;
				}
			}

			return service;
		}

		/// <summary>
		/// オーダー編成更新フロー
		/// </summary>
		/// <returns></returns>
		private Zentenix.ProtocolService.UpdateGvgOrder CreateServiceGvgUpdateOrder()
		{
			Team.DebugLogPlayers();
			List<GvgOrderSetting> orders = new List<GvgOrderSetting> ();
			// 編成の送受信データは、今のポジションの順序とは異なり、DEFINEの値通りなの注意
			for (int i = (int)Define.Player.PlayerPosition.First;
				i <= (int)Define.Player.PlayerPosition.Prevention; ++i) {
				// One entry is added per position from First through Prevention. A missing setting
				// gets an empty entry, so list index i minus First always matches position i.
				GvgOrderSetting member = Team.GetPlayerGvgOrderSetting((Define.CommonDefine.DefensePosition)i);
				if (member == null) {
					member = new GvgOrderSetting ();
				}
				orders.Add (member);
			}
			Zentenix.ProtocolService.UpdateGvgOrder service = new Zentenix.ProtocolService.UpdateGvgOrder ();
			service.request.eventId = Team.Gvg.EventId;
			service.request.orders = orders;
			return service;
		}

		/// <summary>
		/// コスト増ダイアログから「使う」を受信する
		/// </summary>
		/// <param name="itemId"></param>
		/// <returns></returns>
		private Zentenix.ProtocolService.TeamCostUp RequestTeamCostUp(int itemId, bool useBall, System.Action<Zentenix.ProtocolService.TeamCostUp.Response> onAction = null)
		{
			Zentenix.ProtocolService.TeamCostUp service = new Zentenix.ProtocolService.TeamCostUp ();
			service.request.itemId = itemId;
			// payType is 1 for balls and 0 for tickets. onAction runs only for status 0. Status
			// 111 is left to the caller, and any other status shows a server error.
			service.request.payType = useBall ? 1 : 0;

			ProtocolManager.Request(service);  
			service.onReceiveResponse += (s) =>  {
				Zentenix.ProtocolService.TeamCostUp.Response res = (s as Zentenix.ProtocolService.TeamCostUp).responseObject as Zentenix.ProtocolService.TeamCostUp.Response;
				switch(res.status){
				case 0:
					onAction.Call(res);
					break;
				case 111:
					// チケットなし -> ちょっとした工夫で、ここでは何もしないで逃げて問題なし
					// いずれにしても外部でチケットのチェックを行うように
					break;
				default:
					SystemDialogManager.Instance.ShowServerError (res.status);
					break;
				}
			};
			return service;
		}
		
		/// <summary>
		/// チームカラーチケットを使用する
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private Zentenix.ProtocolService.UseTeamColorTicket RequestUseTeamColorTicket(int type, bool useBall, System.Action<Zentenix.ProtocolService.UseTeamColorTicket.Response> onAction)
		{
			Zentenix.ProtocolService.UseTeamColorTicket service = new Zentenix.ProtocolService.UseTeamColorTicket ();
			service.request.type = type;
			service.request.payType = useBall ? 1 : 0;

			ProtocolManager.Request(service);  
			// Unlike the cost-up request, onAction runs for every status. For statuses that are
			// not OK and not 111, it runs after the server-error dialog has been shown.
			service.onReceiveResponse += (s) =>  {
				Zentenix.ProtocolService.UseTeamColorTicket.Response res = (s as Zentenix.ProtocolService.UseTeamColorTicket).responseObject as Zentenix.ProtocolService.UseTeamColorTicket.Response;
				if(ProtocolCommon.IsStatusOkInTeamOrganization(res.status)){
				}else{
					if(res.status == 111){
						// チケットなし -> ちょっとした工夫で、ここでは何もしないで逃げて問題なし
						// いずれにしても外部でチケットのチェックを行うように
					}else{
						SystemDialogManager.Instance.ShowServerError (res.status);
					}
				}
				onAction.Call(res);
			};
			return service;
		}

		/// <summary>
		/// チーム編成終了
		/// </summary>
		/// <returns></returns>
		private Zentenix.ProtocolService.ExitFunction RequestExitFunction(System.Action<Zentenix.ProtocolService.ExitFunction.Response> onAction = null)
		{
			Zentenix.ProtocolService.ExitFunction service = new Zentenix.ProtocolService.ExitFunction ();
			// Sent through the usual request path. onAction receives the typed response when the
			// request completes.
			ProtocolManager.RequestUsual (service, (s) => {
				onAction.Call (service.response);
			});
			return service;
		}

		/// <summary>
		/// エキサイトマッチの公示状態のフラグ取得
		/// </summary>
		/// <returns></returns>
		private Zentenix.ProtocolService.GetEventInfo RequestGetEventInfo(System.Action<Zentenix.ProtocolService.GetEventInfo.Response> onAction = null)
		{
			Zentenix.ProtocolService.GetEventInfo service = new Zentenix.ProtocolService.GetEventInfo ();
			// Used by the daily check after midnight to decide which cost-up dialog to show.
			ProtocolManager.RequestUsual (service, (s) => {
				onAction.Call (service.response);
			});
			return service;
		}

		/// <summary>
		/// トレーニング効果合計値の取得
		/// </summary>
		/// <returns></returns>
		private Zentenix.ProtocolService.GetTeamTrainingEffectInfo RequestGetTeamTrainingEffectInfo(System.Action<Zentenix.ProtocolService.GetTeamTrainingEffectInfo.Response> onAction = null)
		{
			Zentenix.ProtocolService.GetTeamTrainingEffectInfo service = new Zentenix.ProtocolService.GetTeamTrainingEffectInfo ();
			ProtocolManager.RequestUsual (service, (s) => {
				onAction.Call (service.response);
			});
			return service;
		}

		private Zentenix.ProtocolService.GetSpEffects RequestGetSpEffects(System.Action<Zentenix.ProtocolService.GetSpEffects.Response> onAction = null)
		{
			Zentenix.ProtocolService.GetSpEffects service = new Zentenix.ProtocolService.GetSpEffects ();
			// The request type is fixed at 1.
			service.request.type = 1;
			ProtocolManager.RequestUsual (service, (s) => {
				onAction.Call (service.response);
			});
			return service;
		}

		/// <summary>
		/// Not sent here. It is added to Start's Gvg batch, and the event id is taken from Team at
		/// creation time.
		/// </summary>
		private ProtocolService.GetGvgOwnGuildInfo CreateServiceGetGvgOwnGuildInfo(){
			return new ProtocolService.GetGvgOwnGuildInfo () {
				request = {
					eventId = Team.Gvg.EventId
				}
			};
		}
		/// <summary>
		/// Collects original and override ids from every member's fielders and pitchers. With no
		/// ids, onAction runs at once. Otherwise isHold is set until GetOriginalPlayerInfo returns,
		/// and onAction then gets the original response.
		/// </summary>
		private ProtocolService.GetGvgRentableMemberPlayers RequestGetGvgRentableMemberPlayers(System.Action<ProtocolService.GetGvgRentableMemberPlayers.Response> onAction = null)
		{
			ProtocolService.GetGvgRentableMemberPlayers service = new ProtocolService.GetGvgRentableMemberPlayers ();
			service.request.eventId = Team.Gvg.EventId;
			ProtocolManager.RequestUsual (service, (s) => {
				ProtocolService.GetGvgRentableMemberPlayers.Response response = service.response;
				List<long> originalPlayerIds = new List<long> ();
				List<long> overridePlayerIds = new List<long> ();
				foreach (RentablePlayerInfo member in response.members) {
					ProtocolCommon.CollectOriginalPlayerId (member.fielders, originalPlayerIds, overridePlayerIds);
					ProtocolCommon.CollectOriginalPlayerId (member.pitchers, originalPlayerIds, overridePlayerIds);
				}
				// リストが空と言うことは全体レンタルが一人もいない
				if (originalPlayerIds.IsNullOrEmpty ()) {
					onAction.Call(response);
				}
				else {
					service.isHold = true;
					ProtocolCommon.GetOriginalPlayerInfo (originalPlayerIds, overridePlayerIds, (Zentenix.ProtocolService.GetOriginalPlayerInfo.Response response2) => {
						service.isHold = false;
						onAction.Call(response);
					});
				}
			});
			return service;
		}
		/// <summary>
		/// Same two-step pattern for the player's own rentable players: the service is held until
		/// the original-player lookup returns, if any ids were collected.
		/// </summary>
		private ProtocolService.GetGvgRentablePlayer RequestGetGvgRentablePlayer(System.Action<ProtocolService.GetGvgRentablePlayer.Response> onAction = null)
		{
			ProtocolService.GetGvgRentablePlayer service = new ProtocolService.GetGvgRentablePlayer ();
			service.request.eventId = Team.Gvg.EventId;
			ProtocolManager.RequestUsual (service, (s) => {
				ProtocolService.GetGvgRentablePlayer.Response response = service.response;
				List<long> originalPlayerIds = new List<long> ();
				List<long> overridePlayerIds = new List<long> ();
				ProtocolCommon.CollectOriginalPlayerId (response.fielders, originalPlayerIds, overridePlayerIds);
				ProtocolCommon.CollectOriginalPlayerId (response.pitchers, originalPlayerIds, overridePlayerIds);
				// リストが空と言うことは全体レンタルが一人もいない
				if (originalPlayerIds.IsNullOrEmpty ()) {
					onAction.Call(response);
				}
				else {
					service.isHold = true;
					ProtocolCommon.GetOriginalPlayerInfo (originalPlayerIds, overridePlayerIds, (Zentenix.ProtocolService.GetOriginalPlayerInfo.Response response2) => {
						service.isHold = false;
						onAction.Call(response);
					});
				}
			});
			return service;
		}

		/// <summary>
		/// 自分の貸し出す人を登録
		/// </summary>
		/// <param name="fielderPlayerId">クラブ・イベント内で登録した野手の選手ID</param>
		/// <param name="pitcherPlayerId">クラブ・イベント内で登録した投手の選手ID</param>
		/// <returns></returns>
		private ProtocolService.SetGvgRentablePlayer RequestSetGvgRentablePlayer(long fielderPlayerId, long pitcherPlayerId, System.Action<ProtocolService.SetGvgRentablePlayer.Response> onAction = null)
		{
			// Sends the event id with the two chosen player ids. onAction gets the typed response.
			ProtocolService.SetGvgRentablePlayer service = new ProtocolService.SetGvgRentablePlayer ();
			service.request.eventId = Team.Gvg.EventId;
			service.request.fielderPlayerId = fielderPlayerId;
			service.request.pitcherPlayerId = pitcherPlayerId;
			ProtocolManager.RequestUsual (service, (s) => {
				onAction.Call (service.response);
			});
			return service;
		}

		/// <summary>
		/// チームID配列を渡し、チーム情報を取得
		/// </summary>
		/// <param name="teamIds">チームIDの配列</param>
		/// <returns></returns>
		private Zentenix.ProtocolService.GetTeamNameInfo RequestGetTeamNameInfo(List<long> teamIds, System.Action<Zentenix.ProtocolService.GetTeamNameInfo.Response> onAction = null)
		{
			Zentenix.ProtocolService.GetTeamNameInfo service = new Zentenix.ProtocolService.GetTeamNameInfo ();
			// The id list is passed in as given. Start calls this only with a non-empty list of
			// team ids it could not name.
			service.request.teamIdList = teamIds;
			ProtocolManager.RequestUsual (service, (s) => {
				onAction.Call (service.response);
			});
			return service;
		}

		/// <summary>
		/// 内野手の一覧ミニカードを開かせる
		/// </summary>
		private System.Collections.IEnumerator CoOpenMiniFielderList(int index, bool isTournament = false)
		{
			// A cached list is reused. Only a null or empty list is fetched, from the Gvg source
			// or the normal one, and includeSlump is 1 only for Team.
			if (Team.FielderList == null || Team.FielderList.Count == 0) {
				ProtocolServiceBridge bridge;
				if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Gvg) {
					Zentenix.ProtocolService.GetGvgFielders service = ProtocolCommon.GetGvgFielders (Team.Gvg.EventId);
					yield return WaitTask(service);
					Team.UpdateFielderList (service.response);
					bridge = new ProtocolServiceBridge (service);
				} else {
					int includeSlump = 0;
					if(Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Team){
						includeSlump =  1;
					}
					Zentenix.ProtocolService.GetMiniFieldPlayersList service = ProtocolCommon.GetMiniFieldPlayersList (
						(int)Team.SpecialEffect.Type,
						includeSlump);
					yield return WaitTask (service);
					Team.UpdateFielderList (service.response);
					bridge = new ProtocolServiceBridge (service);
				}
				SimpleTask task = InterruptIfElapseDailyProcess(bridge.result, bridge.status);
				yield return WaitTask(task);
				DailyProcess result = (DailyProcess)(int)task.Result;
				// On DayChange the daily check has nulled Team.FielderList, so the list is applied
				// again from this same response before the panel opens.
				if(result == DailyProcess.DayChange){
					if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Gvg) {
						Team.UpdateFielderList (((Zentenix.ProtocolService.GetGvgFielders)bridge.service).response);
					} else {
						Team.UpdateFielderList (((Zentenix.ProtocolService.GetMiniFieldPlayersList)bridge.service).response);
					}
				}else if(result == DailyProcess.LateAtNight){
					// デイリーでキャンセルされたら抜ける
					yield break;
				}
			}
			// The tournament form posts the {index, true} array, the same shape
			// OnReceivedCue_MiniCardClickChangePlayer accepts.
			if (isTournament) {
				object[] buff = { index, isTournament };
				PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.OpenChangePlayer).With (buff));
			} else {
				PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.OpenChangePlayer).With (index));
			}
		}

		private System.Collections.IEnumerator CoOpenMiniPitcherList(int index, bool isTournament = false)
		{
			// Same as the fielder path: a cached pitcher list is reused, and after a DayChange the
			// list the check cleared is restored from the same response.
			if (Team.PitcherList == null || Team.PitcherList.Count == 0) {
				ProtocolServiceBridge bridge;
				if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Gvg) {
					Zentenix.ProtocolService.GetGvgPitchers service = ProtocolCommon.GetGvgPitchers (Team.Gvg.EventId);
					yield return WaitTask(service);
					Team.UpdatePitcherList (service.response);
					bridge = new ProtocolServiceBridge (service);
				} else {
					int includeSlump = Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Team ? 1 : 0;
					Zentenix.ProtocolService.GetMiniPitchersList service = ProtocolCommon.GetMiniPitchersList (
						(int)Team.SpecialEffect.Type,
						includeSlump);
					yield return WaitTask (service);
					Team.UpdatePitcherList (service.response);
					bridge = new ProtocolServiceBridge (service);
				}
				SimpleTask task = InterruptIfElapseDailyProcess(bridge.result, bridge.status);
				yield return WaitTask(task);
				DailyProcess result = (DailyProcess)(int)task.Result;
				if(result == DailyProcess.DayChange){
					if (Team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Gvg) {
						Team.UpdatePitcherList (((Zentenix.ProtocolService.GetGvgPitchers)bridge.service).response);
					} else {
						Team.UpdatePitcherList (((Zentenix.ProtocolService.GetMiniPitchersList)bridge.service).response);
					}
				}else if(result == DailyProcess.LateAtNight){
					// デイリーでキャンセルされたら抜ける
					yield break;
				}
			}
			if (isTournament) {
				object[] buff = { index, isTournament };
				PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.OpenChangePlayer).With (buff));
			} else {
				PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.OpenChangePlayer).With (index));
			}
		}

		/// <summary>
		/// チーム情報の初期化
		/// </summary>
		/// <returns></returns>
		private System.Collections.IEnumerator OnInitMiniFirst()
		{
			// A cut-down form of Start's non-Gvg path for the player's own team. It fetches the
			// mini first team, runs the daily check, updates Team, hides the top bar and hometown,
			// and posts FirstUpdate.
			Zentenix.ProtocolService.GetMiniFirstTeamList service = ProtocolCommon.GetMiniFirstTeamList (Team.CurrentTeam, 
				true, 
				(int)Team.SpecialEffect.Type);
			yield return WaitTask(service);

			SimpleTask task = InterruptIfElapseDailyProcess(service.response.result, service.response.status);
			yield return WaitTask(task);
			DailyProcess result = (DailyProcess)(int)task.Result;
			if(result == DailyProcess.DayChange){
			}else if(result == DailyProcess.LateAtNight){
				// デイリーでキャンセルされたら抜ける
				yield break;
			}

			Team.UpdateFirstTeam (service.response);

			// TopBarの非表示化
			TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker> ();
			if (topBar != null) {
				topBar.TopBarArea.SetActive (false);
			}

			// ホームタウンCameraの非表示化
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera) {
				PostCue (new TownDrawCue (Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
			}

			// ホームタウンRootの非表示化
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot) {
				PostCue (new TownDrawCue (Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
			}

			SceneManager.TerminateWorker<TopSceneWorker>();
			PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.FirstUpdate).With(Team));
		}

		/// <summary>
		/// デイリー就寝タイム０時またぎチェック処理
		/// </summary>
		/// <param name="resultCode"></param>
		/// <param name="statusCode"></param>
		/// <returns></returns>
		public static SimpleTask InterruptIfElapseDailyProcess(int resultCode, int statusCode)
		{
			// Static entry point. It runs the check on the live worker's coroutine and returns a
			// task the caller waits on. A TeamOrganizationSceneWorker must exist.
			SimpleTask task = new SimpleTask();
			TeamOrganizationSceneWorker worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
			worker.StartCoroutine(worker.CoInterruptIfElapseDailyProcess(task, resultCode, statusCode));
			return task; 
		}

		private System.Collections.IEnumerator CoInterruptIfElapseDailyProcess(SimpleTask task, int resultCode, int statusCode)
		{
			SimpleTask cueTask = null;
			DailyProcess dailyProcess = DailyProcess.None;
			// Cases: result 7 with status 301 gives SwitchingProcessNow and LateAtNight. Result 7
			// with 302 gives SwitchingProcess and LateAtNight. Result 0 with 301 checks the event
			// and gives DayChange. Any other result with 303 gives DayChange. Everything else
			// gives None. Example: result 7 with status 303 falls through to the 303 branch, so
			// DayChange.
			if (resultCode == 7 && statusCode == 301) {
				// デイリー就寝タイムのステータス終了でセッションタイムアウト
				cueTask = PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.SwitchingProcessNow));
				dailyProcess = DailyProcess.LateAtNight;
			}
			else if (resultCode == 7 && statusCode == 302) {
				// デイリー就寝タイムのステータス終了でセッションタイムアウト
				cueTask = PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.SwitchingProcess));
				dailyProcess = DailyProcess.LateAtNight;
			}
			else if(resultCode == 0 && statusCode == 301){
				// デイリー０時またぎ
				Zentenix.ProtocolService.GetEventInfo serviceEventInfo = RequestGetEventInfo ();
				yield return WaitTask (serviceEventInfo);
				// If the event lookup fails, the task finishes with None and no dialog is shown.
				if (!serviceEventInfo.isSuccess) {
					task.Result = dailyProcess;
					task.IsDone = true;
					yield break;
				}
				var eventGroupInfo = serviceEventInfo.response.eventGroupInfo;
				var eventInfo = serviceEventInfo.response.eventInfo;
				// Both dialogs give DayChange. Only the dialog type depends on whether a
				// league-decision event is active.
				if (EventPlayerSceneWorker.CheckDecideLeagueEvent (eventGroupInfo, eventInfo)) {
					cueTask = PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.CostUpLeagueDecision));
					dailyProcess = DailyProcess.DayChange;
				} else {
					cueTask = PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.CostUpTeamOrganization));
					dailyProcess = DailyProcess.DayChange;
				}
			}
			else if (statusCode == 303) {
				// ０時またぎ以外でセッションタイムアウト
				cueTask = PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.CostUpTeamOrganization));
				dailyProcess = DailyProcess.DayChange;
			}
			// The dialog's task is awaited first. For LateAtNight that dialog's button handler
			// closes the screen. For DayChange the data refresh below runs after the dialog is
			// dismissed.
			if(cueTask != null){
				yield return WaitTask(cueTask);

				if (dailyProcess == DailyProcess.DayChange) {
					// チーム情報のアップデート
					Zentenix.ProtocolService.GetMiniFirstTeamList service = ProtocolCommon.GetMiniFirstTeamList (Team.CurrentTeam, 
						false, 
						(int)Team.SpecialEffect.Type);
					yield return WaitTask(service);

					if (service.isSuccess) {
						// Order points and the status cue are refreshed only if the mini list
						// request succeeded. A failure is skipped, and the refresh continues.
						Team.UpdateOrderPoint (service.response.orderPointInfo);
						PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.StatusUpdate));
					}

					Zentenix.ProtocolService.GetTeamTrainingEffectInfo serviceTraining = RequestGetTeamTrainingEffectInfo ();
					yield return WaitTask(serviceTraining);

					if (serviceTraining.isSuccess) {
						Team.UpdateTrainingAdjust (serviceTraining.response);
					}

					// Player details are refetched only for ids currently in the team. With an
					// empty id list this step is skipped.
					List<long> ids = Team.GetPlayerIdList ();
					if (!ids.IsNullOrEmpty ()) {
						Zentenix.ProtocolService.GetPlayersList serviceGetPlayers = ProtocolCommon.GetPlayersList (ids);
						yield return WaitTask (serviceGetPlayers);

						if (serviceGetPlayers.isSuccess) {
							Team.UpdatePlayerInfo (serviceGetPlayers.response.players);
							// チーム編成情報を更新して、リソースを更新することを伝える
							PostCue (new TeamOrganizationCue (Cue.Category.Data, TeamOrganizationCue.Id.TempPlayOrderUpdate));
						}
					}
					// ミニカードの更新機能で再度取得するのでここはnullで開始することにする
					Team.FielderList = null;
					Team.PitcherList = null;
				}

			}
			// The task is completed on every path. When no
			// condition matched, Result stays None and the caller carries on as normal.
			task.Result = dailyProcess;
			task.IsDone = true;
		}

		/// <summary>
		/// Set once in Start for Gvg. The dictionary below is built from its guildMembers on the
		/// first logo lookup and reused after that. A duplicate teamId in guildMembers would make
		/// Add throw.
		/// </summary>
		private ProtocolService.GetGvgOwnGuildInfo.Response gvgOwnGuildInfoResponse;
		private Dictionary<long, Zentenix.ProtocolService.Param.GvgGuildMemberInfo> gvgGuildMemberInfo;
		private int GetGuildMemberTeamLogoInternal(long teamId)
		{
			if (gvgOwnGuildInfoResponse == null) {
				return 0;
			}
			if (gvgGuildMemberInfo == null) {
				gvgGuildMemberInfo = new Dictionary<long, Zentenix.ProtocolService.Param.GvgGuildMemberInfo> ();
				foreach (Zentenix.ProtocolService.Param.GvgGuildMemberInfo info in gvgOwnGuildInfoResponse.guildMembers) {
					gvgGuildMemberInfo.Add (info.teamId, info);
				}
			}
			// Returns 0 when there is no guild info or the team id is not a guild member.
			return gvgGuildMemberInfo.ContainsKey (teamId) ? gvgGuildMemberInfo [teamId].teamLogo : 0;
		}
		public static int GetGuildMemberTeamLogo(long teamId)
		{
			// Returns 0 when no organization worker is live, so callers outside this screen get 0
			// rather than an exception.
			TeamOrganizationSceneWorker worker = SceneManager.FindWorker<TeamOrganizationSceneWorker> ();
			if (worker != null) {
				return worker.GetGuildMemberTeamLogoInternal (teamId);
			}
			return 0;
		}

		/// <summary>
		/// デイリー就寝タイム０時またぎチェックの結果ステージ
		/// </summary>
		public enum DailyProcess
		{
			/// <summary>
			/// Stored in SimpleTask.Result and read back by callers through an int cast. None means
			/// carry on, DayChange means data was refreshed after a dialog, and LateAtNight means
			/// stop.
			/// </summary>
			None = 0,
			DayChange = 1,
			LateAtNight = 2,
		}

		/// <summary>
		/// 編成するチーム (Team.CurrentTeam): One is the first team, the one the pennant is played with.
		/// </summary>
		public static class TeamNumber
		{
			/// <summary>
			/// The pennant battle type's value as an int, matching the type of Team.CurrentTeam.
			/// </summary>
			public const int One = (int)CommonDefine.GameBattleType.Pennant;
		}

		public enum ExciteMatchMode
		{
			/// <summary>
			/// The int third Excite scene parameter, cast in Awake. None, or any value not listed,
			/// falls back on the condition-id rule.
			/// </summary>
			None = 0,
			NPBMatch = 1,
			OrderMatch = 2,
			GekitoJapan = 3,
		}

		public AppUIHelpButton HelpButton
		{
			get {
				// Null when the help button path was not found in Start or after OnDestroy has
				// run.
				return m_helpButton;
			}
		}

	}
}
