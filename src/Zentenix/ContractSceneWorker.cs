/*
 * Runs the contract-extension screen. After assets load, Start fetches the remaining contract slot
 * counts, then the fielder, pitcher and manager lists one after another, and only then opens
 * MainPanel. The lists are cached in fields: each Get method either returns the cache or returns
 * null and starts a server request whose callback fills the cache, and the CoOpen coroutines poll
 * until that happens. Refresh clears the caches, reruns the same fetch sequence and then refreshes
 * the panel. Panel events arrive through OnEventMainPanel, which leaves for the Top or Shop scene
 * or opens a big card; a selected manager card is held until a BigCard worker is added.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using Zentenix.Define.BigCard;

namespace Zentenix {
	/// <summary>
	/// 契約延長画面シーン
	/// </summary>
	public class ContractSceneWorker : SceneWorker {
		/// <summary>
		/// 契約枠の枚数
		/// </summary>
		[System.Serializable]
		public class TicketCountGroup
		{
			/// <summary>
			/// These slot counts are copied from the contract ticket response by
			/// CoGetContractTicket and stay 0 until that response arrives.
			/// </summary>
			public int Fielder = 0;
			public int Pitcher = 0;
			public int Common = 0;
		}

		/// <summary>
		/// Awake subscribes to this panel's EventHandler, so the panel must be assigned before
		/// Awake runs or the subscription throws.
		/// </summary>
		public ExtendContractMainPanel MainPanel;

		// 初期チームの監督ID
		public int				firstManagerId	{ get; private set; }
		public TicketCountGroup TicketCount		= new TicketCountGroup();

		//画面遷移後も監督カードを開く時キャッシュしておきたいので
		private PlayerInfo		bigCardPlayerInfo	= null;
		/// <summary>
		/// Set when a manager card is double-clicked and passed to the next BigCard worker that is
		/// added. Both cached cards are cleared when a BigCard worker is removed.
		/// </summary>
		private ManagerCard		bigCardManagerInfo	= null;

		/// <summary>
		/// A null list means it has not been fetched yet. That is what makes a Get method start a
		/// request and keeps a CoOpen loop waiting.
		/// </summary>
		private List<PlayerInfo> fielderList		= null;
		private List<PlayerInfo> pitcherList		= null;
		private List<ManagerCard> managerList		= null;

		/// <summary>
		/// 契約延長画面の拡張イベント
		/// </summary>
		public override void Awake() {
			base.Awake();

			//もともとあった契約延長シーンにイベント通知処理を拡張で記述するための追加
			MainPanel.EventHandler += OnEventMainPanel;
		}

		/// <summary>
		/// 開始処理
		/// </summary>
		private IEnumerator Start() {
			//ロード待ち
			yield return WaitForLoadAsset();

			// In preview, a top bar scene is added only when no TopBarSceneWorker exists yet.
			if ( isPreview  )
			{
				TopBarSceneWorker	topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if( topBar == null )
				{
					//Previewから開始された場合は新規作成
					SceneManager.AddScene( ScenePattern.TopBar );
				}
			}

			//シーンIDの設定
			TopBarSceneWorker.SetSceneId( UnifiedUrl.Id.CONTRACT_EXT_LIFE );
			//背景の表示物が上にある為TOPバーを下に
			WindowManager.ChangeTopBarDepth( 20, false );
			// A negative id makes CoOpenManagerList request the team's manager info first. Once
			// the field holds the server's id, later refreshes skip that request.
			firstManagerId = -1;

			// サーバーからのデータをすべて受け取る
			//コルーチンの実行は順番に行う

			//契約が残りいくつあるか取得
			yield return StartCoroutine( CoGetContractTicket() );

			//野手一覧
			yield return StartCoroutine( CoOpenFielderList() );
			//投手一覧
			yield return StartCoroutine( CoOpenPitcherList() );
			//監督一覧
			yield return StartCoroutine( CoOpenManagerList() );

			//契約シーン開始、ドラム回転などの処理を行う
			MainPanel.PanelOpen();

			//TOWNのルート以下のActiveをオフにするMSG送信
			//TOWNへ表示変更命令を渡す
			if( MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera )
			{
				// Each town cue is posted only when its PrefsManager flag is set, and With(false)
				// gives the cue the value false.
				PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera )
					.With( false ) );
			}


			if( MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot )
			{
				PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot )
					.With( false ) );
			}
			//トップ消去
			SceneManager.TerminateWorker<TopSceneWorker>();
		}


		/// <summary>
		/// ワーカー追加
		/// </summary>
		public override void OnAddedWorker( SceneWorker addedWorker ) {
			base.OnAddedWorker( addedWorker );
			// Only a BigCard worker added while a manager card is pending receives that card. A
			// player big card opened by double-click finds no pending manager and is left as it
			// is.
			if( addedWorker is BigCardSceneWorker && bigCardManagerInfo != null )
			{
				BigCardSceneWorker bigCardScene = addedWorker as BigCardSceneWorker;
				bigCardScene.SetManagerInfoExtends( bigCardManagerInfo, BigCardDispType.Full );
			}
		}

		/// <summary>
		/// ワーカー削除
		/// </summary>
		public override void OnRemovedWorker( SceneWorker removedWorker ) {
			base.OnRemovedWorker( removedWorker );
			//カードの問題回避に個別に消す
			BigCardSceneWorker.ClearCachePlayers();

			// Closing a big card drops both cached cards, so the next BigCard worker does not
			// reuse an old manager. The player cache on BigCardSceneWorker is cleared for every
			// removed worker, whatever its type.
			if( removedWorker is BigCardSceneWorker )
			{
				bigCardPlayerInfo	= null;
				bigCardManagerInfo	= null;
			}
			else if( removedWorker is ShopSceneWorker )
			{
				//メインのBGMが流れなくなる為、戻った時にメインのBGMを流す
				MonoBehaviourSingleton<BgmSelector>.Instance.OnSceneSwitched( ScenePattern.Contract_New );
			}
		}

		public void OnEventMainPanel( object sender, ExtendContractEventArgs e )
		{
			switch( e.type )
			{
				// Both exits restore the top bar depth that Start changed before ending this
				// scene. GoToMain switches to Top, while GoToShop adds the Shop scene.
				case ExtendContractEventType.GoToMain:
					WindowManager.UndoTopBarDepth();
					TerminateScene();
					SceneManager.ChangeScene(ScenePattern.Top);
					break;
				case ExtendContractEventType.GoToShop:
					WindowManager.UndoTopBarDepth();
					TerminateScene();
					SceneManager.AddScene(ScenePattern.Shop);
					break;
				case ExtendContractEventType.DoubleClickMiniCard:
				{
					//MiniCardInfoではない
					PlayerInfo info = (PlayerInfo)e.data;
					// The big card is requested by the player's id under the user's own team id.
					long ownTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
					//BigCardの表示処理
					BigCardSceneWorker.AddBigCardScene( ownTeamId, info.playerId, true, BigCardDispType.Full, 0 );
					break;
				}
				case ExtendContractEventType.DoubleClickManagerCard:
					//監督カードの新規表示のみ先で行っておく
					SceneManager.AddScene( ScenePattern.BigCard );
					// For this event the payload is a ManagerCard. It is stored here for
					// OnAddedWorker to hand to the BigCard worker.
					bigCardManagerInfo = (ManagerCard)e.data;
					break;
			}
		}

		// ----------------------------------------------------------------------

		/// <summary>
		/// 野手リスト取得
		/// </summary>
		public List<PlayerInfo>  GetFielderList( Action<List<PlayerInfo>> onAction ) {
			// The first call starts the request and returns null, and the list later arrives
			// through onAction. Once the list is cached it is returned directly and onAction is
			// not called.
			if( fielderList == null )
			{
				ProtocolCommon.GetMiniFieldPlayersList(0, response =>
				{
					fielderList = MiniCardInfo.ToPlayerInfos( response.fieldPlayers );
					onAction.Call( fielderList );
				} );
				return null;
			}
			return fielderList;
		}

		// ----------------------------------------------------------------------

		/// <summary>
		/// 投手リスト取得
		/// </summary>
		public List<PlayerInfo> GetPitcherList( Action<List<PlayerInfo>> onAction ) {
			// Uses the same caching as GetFielderList, keyed on pitcherList.
			if( pitcherList == null )
			{
				ProtocolCommon.GetMiniPitchersList(0, response =>
				{
					pitcherList = MiniCardInfo.ToPlayerInfos( response.pitchers );
					onAction.Call( pitcherList );
				} );
				return null;
			}
			return pitcherList;
		}

		// ----------------------------------------------------------------------

		/// <summary>
		/// 監督一覧取得
		/// </summary>
		public List<ManagerCard> GetManagerList( Action<List<ManagerCard>> onAction ) {
			// Unlike the player lists, onAction is null-checked here, and RequestGetManagerList
			// calls back only on an OK status.
			if( managerList == null )
			{
				RequestGetManagerList(response =>
				{
					managerList = response;
					if (onAction != null) {
						onAction(managerList);
					}
				});
				return null;
			}
			return managerList;
		}

		public void		Refresh() {
			StartCoroutine( CoRefresh() );
		}

		/// <summary>
		/// Clearing the three caches forces fresh requests. firstManagerId is kept, so the manager
		/// info request is not repeated.
		/// </summary>
		private IEnumerator		CoRefresh() {
			pitcherList	= null;
			fielderList	= null;
			managerList	= null;
			yield return StartCoroutine( CoGetContractTicket() );
			yield return StartCoroutine( CoOpenFielderList() );
			yield return StartCoroutine( CoOpenPitcherList() );
			yield return StartCoroutine( CoOpenManagerList() );
			MainPanel.Refresh();
		}

		/// <summary>
		/// 野手一覧を取得する間待つ
		/// </summary>
		private IEnumerator		CoOpenFielderList() {
			bool	isFinish	= false;
			GetFielderList( (list) => { isFinish = true; } );
			// The loop ends either when the callback fires or at once when the list was already
			// cached, since a cached call never invokes the callback.
			while( fielderList == null && !isFinish ) {
				yield return null;
			}
		}

		/// <summary>
		/// 投手一覧を取得する間待つ
		/// </summary>
		private IEnumerator		CoOpenPitcherList() {
			bool	isFinish	= false;
			GetPitcherList( (list) => { isFinish = true; } );
			while( pitcherList == null && !isFinish ) {
				yield return null;
			}
		}

		/// <summary>
		/// 監督一覧を取得する間待つ
		/// </summary>
		private IEnumerator		CoOpenManagerList() {
			bool	isFinish	= false;
			// Only the first run fetches the team's manager id. The loop below waits until the OK
			// response sets the flag.
			if ( this.firstManagerId < 0 )
			{
				RequestGetManagerInfo((response) => {
					this.firstManagerId = response.managerId;
					isFinish = true;
				});

				while( !isFinish ) {
					yield return null;
				}
			}
			// The flag is reset so it can track the manager list request.
			isFinish = false;

			//カードリスト作成待ち
			GetManagerList(( list ) => { isFinish = true; });
			while( managerList == null && !isFinish )
			{
				yield return null;
			}
		}

		/// <summary>
		/// 契約枠数を取得する間待つ
		/// </summary>
		private IEnumerator		CoGetContractTicket() {
			bool	isFinish	= false;
			RequestGetContractTicket( ( res ) =>
			{
				// The callback receives both OK and error responses, so these copies run and the
				// wait ends either way.
				TicketCount.Fielder	= res.fielder;
				TicketCount.Pitcher	= res.pitcher;
				TicketCount.Common	= res.common;
				isFinish			= true;
			} );
			while( isFinish == false )
			{
				yield return null;
			}
		}

		// ----------------------------------------------------------------------

		public void OnCloseAnimationFinish() {
			// Same exit as the GoToMain event: restore the top bar depth, end this scene, then
			// switch to Top.
			WindowManager.UndoTopBarDepth();
			TerminateScene();
			SceneManager.ChangeScene(ScenePattern.Top);
		}

		// ----------------------------------------------------------------------
		// プロトコル

		/// <summary>
		/// 契約枠取得
		/// </summary>
		void RequestGetContractTicket( Action<Zentenix.ProtocolService.GetContractTicket.Response> onAction ) {
			GetContractTicket setTeamOrder = new GetContractTicket();
			ProtocolManager.Request( setTeamOrder, -1f );
			setTeamOrder.onReceiveResponse += ( ProtocolServiceBase service ) =>
			{
				GetContractTicket.Response response = service.responseObject as GetContractTicket.Response;
				// The OK branch does nothing. On any other status a server error dialog is shown,
				// and onAction still receives the response.
				if (response.status == (int)ProtocolStatusCode.OK)
				{
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				if( onAction != null )
				{
					onAction( response );
				}
			};
		}

		/// <summary>
		/// 延長契約
		/// </summary>
		public void RequestExtensionContract( List<long> playerIdList, List<long> managerIdList, Action<ExtensionContract.Response> onAction ) {
			ExtensionContract api = new ExtensionContract();
			// Player ids and manager ids go in one request. As with the ticket request, onAction
			// gets the response whatever its status.
			api.request.playerId = playerIdList;
			api.request.managerId = managerIdList;
			ProtocolManager.Request( api, -1f );
			api.onReceiveResponse += ( ProtocolServiceBase service ) =>
			{
				ExtensionContract.Response response = service.responseObject as ExtensionContract.Response;
				if (response.status == (int)ProtocolStatusCode.OK)
				{
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				if( onAction != null )
				{
					onAction( response );
				}
			};
		}

		/// <summary>
		/// 監督一覧取得
		/// </summary>
		void RequestGetManagerList( Action<List<ManagerCard>> onAction) {
			GetManagerCardInfo getManagerCardInfo = new GetManagerCardInfo();
			getManagerCardInfo.request.gameType = 0;
			ProtocolManager.Request( getManagerCardInfo, -1f );
			getManagerCardInfo.onReceiveResponse += ( ProtocolServiceBase service ) =>
			{
				GetManagerCardInfo.Response response = service.responseObject as GetManagerCardInfo.Response;
				if (response.status == (int)ProtocolStatusCode.OK)
				{
					if (onAction != null)
					{
						List<ManagerCard> listManager = new List<ManagerCard>();
						// Each server card is wrapped together with the manager spec looked up by
						// its planLineId.
						foreach (ManagerCardInfo info in response.managerCards)
						{
							ManagerCard mem = new ManagerCard();
							mem.info = info;
							//監督性格取得
							mem.spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(info.planLineId);
							listManager.Add(mem);
						}
						// Cards with the higher hasFlag come first. LINQ ordering is stable, so
						// server order is kept within each group; for example, flags 0,1,0,1 come
						// out as the two 1 cards, then the two 0 cards.
						List<ManagerCard> listManager2 = listManager.OrderByDescending( mem => mem.info.hasFlag ).ToList();
						onAction(listManager2);
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};
		}

		/// <summary>
		/// サーバーから監督情報を取得する
		/// </summary>
		public void RequestGetManagerInfo( Action<GetManagerInfo.Response> onAction ) {
			GetManagerInfo api = new GetManagerInfo();
			api.request.gameType	= 0;
			// Asks for manager info of the user's own team. onAction runs only on an OK status,
			// and otherwise only the error dialog appears.
			api.request.teamId		= MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
			ProtocolManager.Request( api, -1f );
			api.onReceiveResponse += ( ProtocolServiceBase service ) =>
			{
				GetManagerInfo.Response response = service.responseObject as GetManagerInfo.Response;
				if (response.status == (int)ProtocolStatusCode.OK)
				{
					if( onAction != null )
					{
						onAction( response );
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};
		}
	}
}
