/*
 * Runs the team colour screen of team organisation. It answers cues from the colour panel and the
 * organisation sidebar, sends the matching server requests, and posts cues back to open, reopen or
 * refresh the panel and its dialogs. All screen state lives in one TeamColorData instance created
 * in Start: CoGetTeamColorInfo and CoGetEffectedPlayerInfo fill it from responses, and the save
 * and ticket flows read it back. Every flow branches on teamOrganizationInfo.CurrentTeam: when it
 * equals 3, the Gvg-prefixed requests keyed by the Gvg event id are used; otherwise the ordinary
 * requests keyed by the team number are used. Several coroutines pass the server result through
 * TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess, and a LateAtNight outcome ends that
 * coroutine early.
 */
using static Zentenix.Cue;
namespace Zentenix
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Zentenix.Define;
	using Zentenix.ProtocolService;
	using Zentenix.ProtocolService.Param;

	/// <summary>
	/// Receives both cue types so one component serves the colour panel and the organisation
	/// sidebar. It must sit on the same GameObject as TeamOrganizationSceneWorker, because Start
	/// reads that component's Team through GetComponent.
	/// </summary>
	public class TeamColorWorker : MonoBehaviourExtends, ICueReceiver<TeamColorCue>, ICueReceiver<TeamOrganizationCue>
	{
		// フレーム延長期間(20日間)
		private const int ExtendDays = 20;

		// 色相環のアイコン削除用
		private const int EraseTypeDictionaly = 2;

		/// <summary>
		/// Dispatch table for colour panel cues, built on the first cue and reused after that.
		/// </summary>
		private Cue.CallBackTable<TeamColorCue> callBackTeamColorTable;

		/// <summary>
		/// Dispatch table for organisation screen cues, built lazily in the same way as
		/// callBackTeamColorTable.
		/// </summary>
		private Cue.CallBackTable<TeamOrganizationCue> callBackTeamOrganizationTable;

		/// <summary>チームカラーデータ</summary>
		private TeamColorData teamColorData;

		/// <summary>編成画面チーム情報</summary>
		private TeamOrganizationInfo teamOrganizationInfo;

		/// <summary>通信リスト</summary>
		private ProtocolServiceList serviceList;

		/// <summary>
		/// Set to true when the colour panel is opened from the sidebar. It goes back to false as
		/// soon as either erase-new-flag request is sent.
		/// </summary>
		public bool IsChecked { get; private set; }

		/// <summary>
		/// Set to true when the DictionaryPanelOpen cue arrives. CoEraseTeamColorNewFlag sends the
		/// second, dictionary erase request only while this is true, then clears it.
		/// </summary>
		public bool IsDicChecked { get; private set; }

		void Start()
		{
			// teamColorData is created before the receivers are registered, so any handler that
			// runs afterwards finds it in place.
			this.teamColorData = new TeamColorData();
			this.AddCueReceiver(Cue.Stream.TeamColor, this);
			this.AddCueReceiver(Cue.Stream.TeamOrganization, this);
			// Every later request reads CurrentTeam and Gvg.EventId from this object at the time
			// it runs.
			this.teamOrganizationInfo = this.GetComponent<TeamOrganizationSceneWorker>().Team;
		}

		void OnDestroy()
		{	
			// Pairs with the two AddCueReceiver calls in Start.
			this.RemoveCueReceiver(this);
		}


		/// <summary>
		/// OnReceivedCue：チームカラー画面からのコールバックテーブル
		/// </summary>
		/// <param name="cue">Cue</param>
		public void OnReceivedCue(TeamColorCue cue)
		{
			// Each entry except DictionaryPanelOpen starts a coroutine on this component, so the
			// handler returns at once and the work continues over later frames. Unity stops those
			// coroutines if this component is destroyed. DictionaryPanelOpen only sets a flag,
			// synchronously.
			if (this.callBackTeamColorTable == null) {
				this.callBackTeamColorTable = new Cue.CallBackTable<TeamColorCue> () {
                    // メインチーム編成に戻る
                	{ TeamColorCue.Id.GotoMainSelectedColor, c => { StartCoroutine(OnReceivedCue_SelectedColorChange(c)); } },
                    // 決定を押す
                    { TeamColorCue.Id.DecideButtonClick, c => { StartCoroutine(OnReceivedCue_DecideChangeColorId(c)); } },
                    // 延長ダイアログを開く
                    { TeamColorCue.Id.OpenTicketConfirm, c => { StartCoroutine(OnReceivedCue_OpenTicketConfirm(c)); } },
                    // SCを使用して延長するかどうかのダイアログを開く
                    { TeamColorCue.Id.OpenUseBallConfirm, c => { StartCoroutine(OnReceivedCue_OpenUseBallConfirm(c)); } },
                    // 色相環画面を開いた
                    { TeamColorCue.Id.DictionaryPanelOpen, c => { IsDicChecked = true; } },
                };
			}

			this.callBackTeamColorTable.Execute(cue);
		}

		/// <summary>
		/// OnReceivedCue：編成画面からのコールバックテーブル
		/// </summary>
		/// <param name="cue">Cue</param>
		public void OnReceivedCue(TeamOrganizationCue cue)
		{
			if (this.callBackTeamOrganizationTable == null) {
				// Only SideBarMenuButton is registered. Its parameter carries the id of the tapped
				// sidebar button.
				this.callBackTeamOrganizationTable = new CallBackTable<TeamOrganizationCue>() {
					// サイドバー_メニューボタンタップ
					{ TeamOrganizationCue.Id.SideBarMenuButton, OnReceivedCue_ColorPanelOpen },
				};
			}

			this.callBackTeamOrganizationTable.Execute(cue);
		}

		/// <summary>
		/// OnReceivedCue_ColorPanelOpen：チームカラーに遷移
		/// </summary>
		/// <param name="cue">Cue</param>
		public void OnReceivedCue_ColorPanelOpen(TeamOrganizationCue cue)
		{
			// The parameter is a boxed int. It is unboxed first and then cast to the enum, so a
			// parameter of any other boxed type would throw InvalidCastException.
			var type = (TeamOrganizationCue.SideBarButtonId)(int)cue.parameter;
			if (type == TeamOrganizationCue.SideBarButtonId.TeamColor) {
				this.IsChecked = true;
				// Clears the main menu's changed flag before the fetch starts.
				MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.IsChangedTeamColor = false;
				// Runs with update left false, so the dictionary data is loaded too and
				// OpenTeamColor is posted once the fetch succeeds.
				this.StartCoroutine(CoGetTeamColorInfo());
			}
		}

		/// <summary>
		/// OnReceivedCue_OpenTicketConfirm：延長ダイアログを開く
		/// </summary>
		/// <param name="cue">チームカラー画面のCue</param>
		private IEnumerator OnReceivedCue_OpenTicketConfirm(TeamColorCue cue)
		{
			// The same TicketDialogParam object is changed at the end of this method and posted
			// again as the confirm dialog's parameter.
			var type = (TeamOrganizationCue.TicketDialogParam)cue.parameter;
			ProtocolServiceBridge bridge;
			if (this.teamOrganizationInfo.CurrentTeam == 3)
			{
				var request = RequestUseGvgTeamColorTicket(type.useBall);
				bridge = new ProtocolServiceBridge(request);
			}
			else
			{
				var request = RequestUseTeamColorTicket(this.teamOrganizationInfo.CurrentTeam, type.useBall);
				bridge = new ProtocolServiceBridge(request);
			}
			// The bridge wraps the request so that its status and result can be read here, after
			// the wait.
			yield return WaitTask(bridge.service);
			// The ticket request handlers do not show a server error for BP_AMOUNT_ERROR, so it is
			// handled here instead. A status error dialog is shown, the dialog panel is closed
			// when the user dismisses it, and the coroutine stops without extending the frame or
			// refreshing anything.
			if (bridge.status == (int)Define.ErrorCode.StatusCode.BP_AMOUNT_ERROR)
			{
				// 所持BP不足エラー
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(Define.ErrorCode.StatusCode.BP_AMOUNT_ERROR, (ok) =>
																												   {
					PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.CloseDialogPanel));
				});
				yield break;
			}
			else
			{
				// フレーム延長用
				this.teamColorData.SetTicketFrameOpen(ExtendDays);
			}
			// 所持SC更新
			var requestPoint = ProtocolCommon.RequestGetPointInfo(false);
			// Refreshes the player's point info after the purchase. The top bar is updated only
			// when this refresh succeeded and the extension was paid with balls (useBall), because
			// a ticket payment leaves the point total unchanged.
			yield return WaitTask (requestPoint);
			if (requestPoint.isSuccess && type.useBall) {
				PostCue (new TopBarCue (Cue.Category.Data, TopBarCue.Id.UpdatePoint).With (requestPoint.response.pointInfo));	
			}

			// 延長ボタンを再描画
			if (this.teamOrganizationInfo.CurrentTeam == 3)
			{
				// For the Gvg case, the setting info and the ticket count come from two separate
				// services, so both are batched into one multi-request.
				var gvgServiceList = new ProtocolServiceList();
				gvgServiceList.Add(CreateServiceGetGvgTeamColoerSettingInfo());
				gvgServiceList.Add(new GetTeamColorTickerNum());
				var gvgMultiApi = ProtocolManager.RequestMulti(gvgServiceList, false);
				yield return WaitTask (gvgMultiApi);
				if (!gvgMultiApi.isSuccess) {
					yield break;
				}
				// If either service failed, the isSuccess check above has already ended the
				// coroutine. The two responses are merged into a new GetTeamColorInfo.Response so
				// that UpdateFrameLimit can take the same shape as in the ordinary branch.
				var gvgTeamColoerSettingInfo = (GetGvgTeamColoerSettingInfo.Response)gvgServiceList.GetServiceResponse<GetGvgTeamColoerSettingInfo>();
				var teamColorTickerNum = (GetTeamColorTickerNum.Response)gvgServiceList.GetServiceResponse<GetTeamColorTickerNum>();
				// Only the ticket frames and the ticket count are taken, keeping the colours chosen.
				this.teamColorData.UpdateFrameLimit (new GetTeamColorInfo.Response() { ticket = gvgTeamColoerSettingInfo.ticket, ticketCnt = teamColorTickerNum.ticketNum });
			}
			else
			{
				// Ordinary teams re-request their full colour info. If the request fails, the
				// coroutine stops before the dialog is reopened.
				var requestInfo = RequestGetTeamColorInfo(this.teamOrganizationInfo.CurrentTeam);
				yield return WaitTask (requestInfo);
				if (!requestInfo.isSuccess) {
					yield break;
				}
				this.teamColorData.UpdateFrameLimit (requestInfo.response);
			}

			// デイリー処理
			var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(bridge.result, bridge.status);
			// The daily check uses the status and result of the ticket request, not those of the
			// refetch.
			yield return this.WaitTask(task);
			var result = (TeamOrganizationSceneWorker.DailyProcess)task.Result;
			// DayChange carries on to reopen the panel. LateAtNight stops here, so neither the
			// reopen cue nor the confirm dialog is posted.
			switch (result)
			{
				case TeamOrganizationSceneWorker.DailyProcess.DayChange:
					// $DayChangeAndHandling$
					// 現在は、戻さないことにしました
					break;
				case TeamOrganizationSceneWorker.DailyProcess.LateAtNight:
					// $DayChangeAndHandling$
					// 夜間メンテにに入ってしまったので、移動せずに終了
					yield break;
			}

			// 編成パネルを再度開く
			PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.ReOpenTeamColor).With(TeamColorCue.ReOpenType.Ticket));

			// 開いてしまったダイアログを閉じて、テイチケまたはSCを使用して延長するかどうかのダイアログを開く
			type.type = TeamOrganizationCue.TicketDialogType.TeamColorConfirm;
			// These values are read after UpdateFrameLimit, so the confirm dialog shows the
			// refreshed rest days, limit time and ticket count. The type is switched to
			// TeamColorConfirm.
			type.day = this.teamColorData.farmeRestDays;
			type.limitTime = this.teamColorData.frameLimit;
			type.ticketNum = this.teamColorData.farmeTicketNum;
			type.isChanged = false;
			PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TicketDialog).With(type));
		}

		/// <summary>
		/// OnReceivedCue_OpenUseBallConfirm：SCを使用して延長するかどうかのダイアログを開く
		/// </summary>
		/// <param name="cue">チームカラー画面のCue</param>
		private IEnumerator OnReceivedCue_OpenUseBallConfirm(TeamColorCue cue)
		{
			// Only limitTime is taken from the incoming parameter. Every other field of the dialog
			// parameter below is rebuilt.
			var type = (TeamOrganizationCue.TicketDialogParam)cue.parameter;

			// The callback sets isFinish. The loop below yields one frame at a time until that
			// happens, and ballCount is read only after that.
			var isFinish = false;
			var ballCount = 0;
			// Asks the server for the ball cost of the ExtendTeam consumption.
			ProtocolCommon.RequestGetUseSCCount(Define.CommonDefine.ConsumptionSce.ExtendTeam, (response) =>
			{
				ballCount = response.useSC;
				isFinish = true;
			});

			while (!isFinish)
			{
				yield return null;
			}

			// The TeamColorUp dialog shows the player's current pointInfo.vm as ticketNum, carries
			// the fetched ballCount, and is marked useBall. Confirming it therefore comes back
			// through OpenTicketConfirm as a ball payment.
			PostCue(
				new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TicketDialog)
				.With(
					new TeamOrganizationCue.TicketDialogParam()
					{
						type = TeamOrganizationCue.TicketDialogType.TeamColorUp,
						day = this.teamColorData.farmeRestDays,
						ticketNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm,
						isChanged = false,
						limitTime = type.limitTime,
						ballCount = ballCount,
						useBall = true
					}
				)
			);
		}

		/// <summary>
		/// OnReceivedCue_SelectedColorChange：変更点があれば表示を更新するだけ
		/// </summary>
		/// <param name="cue">チームカラー画面のCue</param>
		private IEnumerator OnReceivedCue_SelectedColorChange(TeamColorCue cue)
		{
			// フレーム配置情報取得
			yield return this.StartCoroutine(this.CoGetEffectedPlayerInfo());

			// 編成パネルを再度開く
			PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.ReOpenTeamColor).With(TeamColorCue.ReOpenType.Color));
		}

		/// <summary>
		/// OnReceivedCue_DecideChangeColorId：色の変更を送信
		/// </summary>
		/// <param name="cue">チームカラー画面のCue</param>
		private IEnumerator OnReceivedCue_DecideChangeColorId(TeamColorCue cue)
		{
			// 色の変更を送信
			ProtocolServiceBridge bridge;
			// Sends the frame layout built by CreateFrameParams. The Gvg path is keyed by event
			// id; the ordinary path is keyed by the team number.
			if (this.teamOrganizationInfo.CurrentTeam == 3)
			{
				var request = RequestSetGvgTeamColoerSettingInfo(this.teamColorData.CreateFrameParams());
				bridge = new ProtocolServiceBridge(request);
			}
			else
			{
				var request = RequestUpdateSettingTeamColor(this.teamOrganizationInfo.CurrentTeam, this.teamColorData.CreateFrameParams());
				bridge = new ProtocolServiceBridge(request);
			}
			// A server error dialog, if any, is shown by the request's own handler. This coroutine
			// still goes on to the daily check.
			yield return this.WaitTask(bridge.service);

			// デイリー処理
			var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(bridge.result, bridge.status);
			yield return this.WaitTask(task);
			var result = (TeamOrganizationSceneWorker.DailyProcess)task.Result;
			// DayChange falls through to the refetch below, and LateAtNight ends the coroutine
			// before it. On the refetch path, CoGetTeamColorInfo runs with update true and posts
			// ReOpenTeamColor with ReOpenType.Both.
			switch (result)
			{
				case TeamOrganizationSceneWorker.DailyProcess.DayChange:
					// $DayChangeAndHandling$
					// 現在は、戻さないことにしました
					break;
				case TeamOrganizationSceneWorker.DailyProcess.LateAtNight:
					// $DayChangeAndHandling$
					// 夜間メンテにに入ってしまったので、移動せずに終了
					yield break;
			}

			// スケジュールで変化しうるのでもう一度、情報をとってくる
			yield return this.StartCoroutine(this.CoGetTeamColorInfo(true));
		}

		#region StandardRequest

		/// <summary>
		/// With update false (first open), this also loads dictionary data and ends by posting
		/// OpenTeamColor with the data. With update true (after a save), it refreshes only colour,
		/// setting and time info and ends by posting ReOpenTeamColor with Both.
		/// </summary>
		private IEnumerator CoGetTeamColorInfo(bool update = false)
		{
			// 以下の情報は現在のチームの各プレイヤーと関連しているので、プレイヤー一覧をTeamOrganizationInfoから一時の作業用として、保存しておく
			// 後の処理で参照される
			this.teamColorData.SetFirstPlayers(this.teamOrganizationInfo.GetPlayerInfoList());

			// The batch is kept in a field, and each call replaces it. The responses are read back
			// from it after the wait.
			this.serviceList = new ProtocolServiceList();
			if (this.teamOrganizationInfo.CurrentTeam == 3)
			{
				this.serviceList.Add(CreateServiceGetGvgTeamColorInfo());
				this.serviceList.Add(CreateServiceGetGvgTeamColoerSettingInfo());
				this.serviceList.Add(new GetTeamColorTickerNum());
			}
			else
			{
				this.serviceList.Add(CreateServiceGetTeamColorInfo(this.teamOrganizationInfo.CurrentTeam));
			}

			if (!update)
			{
				// The full colour number list is requested only while it is not cached. After the
				// first successful load, it is skipped.
				if (teamColorData.allTeamColors == null)
					this.serviceList.Add(new GetAllTeamColorNo());
				this.serviceList.Add(new GetTeamColorDictionaryInfo());
			}
			// The server time is requested in every case, so RealServerTime is refreshed with each
			// load.
			this.serviceList.Add(new GetGameDateTime());

			// On failure the coroutine stops without posting any cue, so the panel is neither
			// opened nor reopened.
			var multiApi = ProtocolManager.RequestMulti(this.serviceList, false);
			yield return this.WaitTask(multiApi);
			if (!multiApi.isSuccess)
			{
				yield break;
			}

			var gameDateTime = (GetGameDateTime.Response)this.serviceList.GetServiceResponse<GetGameDateTime>();
			// The time is applied only when a GetGameDateTime response is present.
			if (gameDateTime != null)
			{
				RealServerTime.SetRealServerTime(gameDateTime.gameDateTime);
			}

			// The Gvg path combines three responses in SetGvgTeamColorInfo. The ordinary path
			// needs only the single team colour response.
			if (this.teamOrganizationInfo.CurrentTeam == 3)
			{
				var gvgTeamColorInfo = (GetGvgTeamColorInfo.Response)this.serviceList.GetServiceResponse<GetGvgTeamColorInfo>();
				var gvgTeamColoerSettingInfo = (GetGvgTeamColoerSettingInfo.Response)this.serviceList.GetServiceResponse<GetGvgTeamColoerSettingInfo>();
				var teamColorTickerNum = (GetTeamColorTickerNum.Response)this.serviceList.GetServiceResponse<GetTeamColorTickerNum>();
				teamColorData.SetGvgTeamColorInfo(gvgTeamColorInfo, gvgTeamColoerSettingInfo, teamColorTickerNum);
			}
			else
			{
				var teamColorInfo = (GetTeamColorInfo.Response)this.serviceList.GetServiceResponse<GetTeamColorInfo>();
				this.teamColorData.SetTeamColorInfo(teamColorInfo);
			}

			// フレーム配置情報取得
			yield return this.StartCoroutine(this.CoGetEffectedPlayerInfo());

			// The frame placement step just above runs as a nested coroutine. A LateAtNight
			// outcome inside it ends only that inner coroutine, so this method still continues to
			// this point and posts its cue.
			if (!update)
			{
				// 辞書データ取得
				var allTeamColor = (GetAllTeamColorNo.Response)this.serviceList.GetServiceResponse<GetAllTeamColorNo>();
				var dictionaryInfo = (GetTeamColorDictionaryInfo.Response)this.serviceList.GetServiceResponse<GetTeamColorDictionaryInfo>();
				yield return StartCoroutine(this.CoRequestGetTeamColorDictionaryInfo(allTeamColor, dictionaryInfo));

				// フレーム配置成功後にチームカラーパネルを開く
				PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.OpenTeamColor).With(this.teamColorData));
			}
			else
			{
				// フレーム配置成功後にチームカラーパネルを開く
				PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.ReOpenTeamColor).With(TeamColorCue.ReOpenType.Both));
			}
		}

		/// <summary>
		/// Sends the currently selected colour ids, setColorIds, and receives which players the
		/// colours affect. The callback stores the response in the local colorEffect, which is
		/// passed on only after the wait.
		/// </summary>
		private IEnumerator CoGetEffectedPlayerInfo()
		{
			// フレーム配置情報取得
			GetColorEffectedPlayerInfo.Response colorEffect = null;
			ProtocolServiceBridge bridge;
			if (this.teamOrganizationInfo.CurrentTeam == 3)
			{
				var request = RequestGetGvgColorEffectedPlayerInfo(this.teamColorData.setColorIds, (response) =>
				{
					colorEffect = response;
				});
				bridge = new ProtocolServiceBridge(request);
			}
			else
			{
				var request = RequestGetColorEffectedPlayerInfo(this.teamOrganizationInfo.CurrentTeam, this.teamColorData.setColorIds, (response) =>
				{
					colorEffect = response;
				});
				bridge = new ProtocolServiceBridge(request);
			}
			// Both branches fill colorEffect with the same response type, because the Gvg request
			// normalises its response into GetColorEffectedPlayerInfo.Response.
			yield return WaitTask(bridge.service);
			// FrameCreateData候補作成
			// ここは、多数の情報を持ってくるので、シンプルにレスポンスとして重複受けする
			this.teamColorData.SetColorEffectedPlayerInfo(colorEffect, this.teamOrganizationInfo.GetPlayerInfoList());

			// デイリー処理
			var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(bridge.result, bridge.status);
			// The daily check reads the bridge status and result. DayChange continues, and
			// LateAtNight ends only this coroutine.
			yield return this.WaitTask(task);
			var result = (TeamOrganizationSceneWorker.DailyProcess)task.Result;
			switch (result)
			{
				case TeamOrganizationSceneWorker.DailyProcess.DayChange:
					// $DayChangeAndHandling$
					// 現在は、戻さないことにしました
					break;
				case TeamOrganizationSceneWorker.DailyProcess.LateAtNight:
					// $DayChangeAndHandling$
					// 夜間メンテにに入ってしまったので、移動せずに終了
					yield break;
			}
		}

		/// <summary>
		/// Sets RealServerTime from the response inside the request callback. The method waits on
		/// the request itself.
		/// </summary>
		private IEnumerator CoRequestGetGameDateTime()
		{
			var request = ProtocolCommon.RequestGetGameDateTime((response) =>
			{
				RealServerTime.SetRealServerTime(response.gameDateTime);
			});
			yield return this.WaitTask(request);			
		}

		/// <summary>
		/// Both arguments are optional. Whatever is null is fetched here with a separate request,
		/// and the all-colour list is set on teamColorData only while it is not cached yet.
		/// </summary>
		private IEnumerator CoRequestGetTeamColorDictionaryInfo(GetAllTeamColorNo.Response allTeamColorNo = null, GetTeamColorDictionaryInfo.Response dictionaryInfo = null)
		{
			if (teamColorData.allTeamColors == null)
			{
				if (allTeamColorNo == null)
				{
					var req = RequestGetAllTeamColorNo();
					yield return WaitTask(req);
					allTeamColorNo = req.response;
				}
				// Stores the colour number list in teamColorData, so later calls of this method
				// and CoGetTeamColorInfo skip fetching it.
				teamColorData.SetAllTeamColors(allTeamColorNo.colorNoList);
			}

			if (dictionaryInfo == null)
			{
				var request = RequestGetTeamColorDictionaryInfo();
				yield return WaitTask(request);
				dictionaryInfo = request.response;
			}

			// The dictionary panel data is posted before the daily check. A LateAtNight result
			// therefore still leaves the panel filled.
			PostCue(
				new TeamColorCue(Cue.Category.Data, TeamColorCue.Id.DictionaryPanelSet)
				.With(new TeamColorCue.DictionaryInfo() {
					dictionaryList = this.teamColorData.allTeamColors,
					colorsInfo = dictionaryInfo.colors
				})
			);
			// デイリー処理
			var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(dictionaryInfo.result, dictionaryInfo.status);
			// Uses the status and result carried on the dictionary response itself, whether it
			// came from the batch or from the request above.
			yield return this.WaitTask(task);
			var result = (TeamOrganizationSceneWorker.DailyProcess)task.Result;
			switch (result)
			{
				case TeamOrganizationSceneWorker.DailyProcess.DayChange:
					// $DayChangeAndHandling$
					// 現在は、戻さないことにしました
					break;
				case TeamOrganizationSceneWorker.DailyProcess.LateAtNight:
					// $DayChangeAndHandling$
					// 夜間メンテにに入ってしまったので、移動せずに終了
					yield break;
			}
		}

		/// <summary>
		/// EraseTeamColorNewFlag:アイコン削除
		/// </summary>
		public IEnumerator CoEraseTeamColorNewFlag()
		{
			// アイコン削除
			var isFinish = false;
			// Sends the team's erase-new-flag request and yields frame by frame until its callback
			// sets isFinish.
			if (this.teamOrganizationInfo.CurrentTeam == 3)
			{
				RequestEraseGvgTeamColorNewFlag((response) =>
				{
					isFinish = true;
				});
			}
			else
			{
				RequestEraseTeamColorNewFlag(this.teamOrganizationInfo.CurrentTeam, (response) =>
				{
					isFinish = true;
				});
			}

			while (!isFinish)
			{
				yield return null;
			}

			// The dictionary icon is erased only if the dictionary panel was opened since the last
			// erase.
			if (!IsDicChecked)
			{
				yield break;
			}

			// 色相環のアイコン削除
			var isFinish2 = false;
			// EraseTypeDictionaly (2) is passed as the type to the ordinary erase request, even
			// when CurrentTeam is 3.
			RequestEraseTeamColorNewFlag(EraseTypeDictionaly, (response) =>
			{
				isFinish2 = true;
			});

			while (!isFinish2)
			{
				yield return null;
			}

			// Cleared only after the second request completes, so the next call repeats the
			// dictionary erase only if the panel is opened again.
			IsDicChecked = false;
		}

		public bool ChangeTeamColorData()
		{
			// Returns whatever TeamColorDifferenceInfo reports for the current teamColorData.
			return this.teamColorData.TeamColorDifferenceInfo();
		}
		#endregion

		#region Standard Protocol

		/// <summary>
		/// Sends the request, then attaches a handler. The handler checks the status with
		/// IsStatusOkInTeamOrganization, shows a server error dialog when that check fails, and in
		/// every case forwards the response to onAction. The request object is returned so the
		/// caller can wait on it. The other Request* methods below follow the same pattern.
		/// </summary>
		private GetTeamColorInfo RequestGetTeamColorInfo(int type, Action<GetTeamColorInfo.Response> onAction = null)
		{
			var request = new GetTeamColorInfo();
			request.request.type = type;

			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as GetTeamColorInfo.Response;
				// API呼び出し結果チェック
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					// OK
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				onAction.Call(response);
			};

			return request;
		}

		/// <summary>
		/// Only builds the service without sending it, so CoGetTeamColorInfo can put it into its
		/// RequestMulti batch.
		/// </summary>
		private GetTeamColorInfo CreateServiceGetTeamColorInfo(int type)
		{
			var service = new GetTeamColorInfo();
			service.request.type = type;
			return service;
		}

		/// <summary>
		/// Carries the team number and the selected colour numbers. The response is forwarded to
		/// onAction even after a server error.
		/// </summary>
		private GetColorEffectedPlayerInfo RequestGetColorEffectedPlayerInfo(int type, List<int> ids, Action<GetColorEffectedPlayerInfo.Response> onAction)
		{
			var request = new GetColorEffectedPlayerInfo();
			request.request.type = type;
			request.request.teamColorNos = ids;

			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as GetColorEffectedPlayerInfo.Response;
				// API呼び出し結果チェック
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					// OK
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				onAction.Call(response);
			};

			return request;
		}

		/// <summary>
		/// UpdateSettingTeamColor:チームカラー配置設定更新
		/// </summary>
		private UpdateSettingTeamColor RequestUpdateSettingTeamColor(int type, List<TeamColorFrameParam> frameParams, Action<UpdateSettingTeamColor.Response> onAction = null)
		{
			// frameParams is the layout built by TeamColorData.CreateFrameParams in
			// OnReceivedCue_DecideChangeColorId.
			var request = new UpdateSettingTeamColor();
			request.request.type = type;
			request.request.frameParams = frameParams;

			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as UpdateSettingTeamColor.Response;
				// API呼び出し結果チェック
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					// OK
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				onAction.Call(response);
			};

			return request;
		}

		/// <summary>
		/// payType is 1 when paying with balls and 0 otherwise.
		/// </summary>
		private UseTeamColorTicket RequestUseTeamColorTicket(int type, bool useBall = false, Action<UseTeamColorTicket.Response> onAction = null)
		{
			var request = new UseTeamColorTicket();
			request.request.type = type;
			request.request.payType = useBall ? 1 : 0;

			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				// BP_AMOUNT_ERROR is treated as handled here, so no server error dialog appears
				// for it. OnReceivedCue_OpenTicketConfirm shows its own status dialog for that
				// code.
				var response = s.responseObject as UseTeamColorTicket.Response;
				// API呼び出し結果チェック
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status) || response.status == (int)Define.ErrorCode.StatusCode.BP_AMOUNT_ERROR)
				{
					// OK
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				onAction.Call(response);
			};

			return request;
		}

		private GetTeamColorDictionaryInfo RequestGetTeamColorDictionaryInfo(Action<GetTeamColorDictionaryInfo.Response> onAction = null)
		{
			// Takes no parameters. The response's colors list feeds the DictionaryPanelSet cue.
			var request = new GetTeamColorDictionaryInfo();

			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as GetTeamColorDictionaryInfo.Response;
				// API呼び出し結果チェック
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					// OK
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				onAction.Call(response);
			};

			return request;
		}

		private GetAllTeamColorNo RequestGetAllTeamColorNo(Action<GetAllTeamColorNo.Response> onAction = null)
		{
			// Fetches the full colour number list that is cached in teamColorData.allTeamColors.
			var request = new GetAllTeamColorNo();

			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as GetAllTeamColorNo.Response;
				// API呼び出し結果チェック
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					// OK
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				onAction.Call(response);
			};

			return request;
		}
		#endregion		

		#region アイコン

		/// <summary>
		/// EraseTeamColorNewFlag:アイコン削除
		/// </summary>
		public EraseTeamColorNewFlag RequestEraseTeamColorNewFlag(int type, Action<EraseTeamColorNewFlag.Response> onAction = null)
		{
			var request = new EraseTeamColorNewFlag();
			// type is the team number, or EraseTypeDictionaly for the dictionary icon.
			request.request.type = type;

			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as EraseTeamColorNewFlag.Response;
				// API呼び出し結果チェック
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					// OK
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				onAction.Call(response);
			};

			// IsChecked is cleared as soon as the request is sent, not when the response arrives.
			this.IsChecked = false;
			return request;
		}
		#endregion

		#region ギルガチャ用

		/// <summary>
		/// GetGvgTeamColorInfo:チームカラー現状取得
		/// </summary>
		private GetGvgTeamColorInfo CreateServiceGetGvgTeamColorInfo()
		{
			// The Gvg services are keyed by the Gvg event id instead of a team number.
			var service = new GetGvgTeamColorInfo();
			service.request.eventId = this.teamOrganizationInfo.Gvg.EventId;
			return service;
		}

		/// <summary>
		/// GetGvgTeamColoerSettingInfo:チームカラー配置設定情報取得
		/// </summary>
		private GetGvgTeamColoerSettingInfo CreateServiceGetGvgTeamColoerSettingInfo()
		{
			// Also batched by OnReceivedCue_OpenTicketConfirm, where only its ticket field is
			// used.
			var service = new GetGvgTeamColoerSettingInfo();
			service.request.eventId = this.teamOrganizationInfo.Gvg.EventId;
			return service;
		}

		/// <summary>
		/// GetGvgColorEffectedPlayerInfo:チームカラー配置情報取得
		/// </summary>
		private GetGvgColorEffectedPlayerInfo RequestGetGvgColorEffectedPlayerInfo(List<int> ids, Action<GetColorEffectedPlayerInfo.Response> onAction)
		{
			// onAction takes the non-Gvg response type. The handler converts with Normalize before
			// calling it, so CoGetEffectedPlayerInfo can treat both paths the same way.
			var request = new GetGvgColorEffectedPlayerInfo();
			request.request.eventId = this.teamOrganizationInfo.Gvg.EventId;
			request.request.teamColorNos = ids;

			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as GetGvgColorEffectedPlayerInfo.Response;
				// API呼び出し結果チェック
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					// OK
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				onAction.Call(response.Normalize());
			};

			return request;
		}

		/// <summary>
		/// SetGvgTeamColoerSettingInfo:チームカラー配置設定変更
		/// </summary>
		private SetGvgTeamColoerSettingInfo RequestSetGvgTeamColoerSettingInfo(List<TeamColorFrameParam> frames, Action<SetGvgTeamColoerSettingInfo.Response> onAction = null)
		{
			// Sends the frame layout for the Gvg event. It is the Gvg counterpart of
			// RequestUpdateSettingTeamColor.
			var request = new SetGvgTeamColoerSettingInfo();

			request.request.eventId = this.teamOrganizationInfo.Gvg.EventId;
			request.request.frames = frames;

			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as SetGvgTeamColoerSettingInfo.Response;
				// API呼び出し結果チェック
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					// OK
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				onAction.Call(response);
			};

			return request;
		}

		/// <summary>
		/// UseGvgTeamColorTicket:フレーム延長
		/// </summary>
		private UseGvgTeamColorTicket RequestUseGvgTeamColorTicket(bool useBall = false, Action<UseGvgTeamColorTicket.Response> onAction = null)
		{
			// payType follows the same rule as in RequestUseTeamColorTicket: 1 for balls, 0
			// otherwise. BP_AMOUNT_ERROR is again left to the caller.
			var request = new UseGvgTeamColorTicket();
			request.request.eventId = this.teamOrganizationInfo.Gvg.EventId;
			request.request.payType = useBall ? 1 : 0;

			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as UseGvgTeamColorTicket.Response;
				// API呼び出し結果チェック
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status) || response.status == (int)Define.ErrorCode.StatusCode.BP_AMOUNT_ERROR)
				{
					// OK
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				onAction.Call(response);
			};

			return request;
		}

		/// <summary>
		/// EraseGvgTeamColorNewFlag:アイコン削除
		/// </summary>
		public EraseGvgTeamColorNewFlag RequestEraseGvgTeamColorNewFlag(Action<EraseGvgTeamColorNewFlag.Response> onAction = null)
		{ 
			// Keyed only by the Gvg event id, with no type.
			var request = new EraseGvgTeamColorNewFlag();
			request.request.eventId = this.teamOrganizationInfo.Gvg.EventId;

			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as EraseGvgTeamColorNewFlag.Response;
				// API呼び出し結果チェック
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					// OK
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				onAction.Call(response);
			};

			// As in RequestEraseTeamColorNewFlag, IsChecked is cleared at send time.
			this.IsChecked = false;
			return request;
		}

		#endregion
	}
}
