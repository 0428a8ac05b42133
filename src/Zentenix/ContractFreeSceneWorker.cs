/*
 * Runs the free-agent scene: it loads the UI and prefabs, creates the scene manager, requests the
 * player and manager lists, and tears everything down on destroy. The Start coroutine waits for
 * application data and assets, instantiates the scene root inactive, builds
 * ContractFreeSceneManager on it and only then activates it. Three server requests then fill the
 * batter, pitcher and manager lists. Each one calls back into the scene manager once its data is
 * stored. The worker also hands a chosen player or manager to the big card worker when that worker
 * appears, and switches to other scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;


namespace Zentenix 
{
    /// <summary>
    /// フリーエージェント契約シーンワーカー
    /// </summary>
    public class ContractFreeSceneWorker : SceneWorker
    {

		// Preload
		GameObject m_dialoglistItemPrefab = null;
		GameObject m_selectListItemPrefab = null;
		GameObject m_eventPlayerPrefab = null;

		/// <summary>
		/// These prefabs stay null until Start has loaded them; ContractFreeConfirmWindow reads
		/// DialogListItem when it fills its rows.
		/// </summary>
		public GameObject DialogListItem { get { return m_dialoglistItemPrefab; }}
		public GameObject SelectListItem { get { return m_selectListItemPrefab; }}
		public GameObject SimpleEventPlayer { get { return m_eventPlayerPrefab; }}

		// UIControl
		ContractFreeSceneManager m_sceneManager = null;

		/// <summary>
		/// Set at the end of Start, after the list requests are sent but before their responses
		/// arrive, so the lists may still be null while this is true.
		/// </summary>
		public bool IsReady = false;

		// BigCard public Vars
		private PlayerInfo bigCardPlayerInfo = null;
		/// <summary>
		/// At most one of the two big-card targets is non-null: each setter clears the other, and
		/// removing the big card worker clears both.
		/// </summary>
		private ManagerCard bigCardManagerInfo = null;

		// List
		List<PlayerInfo> batterList = null; 
		/// <summary>
		/// Each list is null until its server response arrives; the manager list stays null if its
		/// request fails.
		/// </summary>
		List<PlayerInfo> pitcherList = null; 
		List<ManagerCard> managerList = null;
		/// <summary>
		/// Stays -1 until GetManagerInfo returns OK, then holds the server's managerId.
		/// </summary>
		public int CurrentManagerId = -1;

		public List<PlayerInfo> BatterList
		{
			get { return batterList; }
		}
		public List<PlayerInfo> PitcherList
		{
			get { return pitcherList; }
		}
		public List<ManagerCard> ManagerList
		{
			get { return managerList; }
		}

		//-------------------------------------------------------------
		IEnumerator Start()
		{
			// データ取得待ち
			while(!ApplicationCore.dataReady)
			{
				// Polls once per frame until the application data is ready.
				yield return null;
			}

			// アセット読み込み
			yield return WaitForLoadAsset();

			TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topBar != null) {
				// Pushed here and popped in OnDestroy, so the help button is restored when the
				// scene ends.
				topBar.HelpButton.Push( UnifiedUrl.Id.HELP_INDEX );
				topBar.HelpButton.SetSceneId( UnifiedUrl.Id.CONTRACT_FREE_TOP ); // Special Help 画面遷移
			}

			//--------------------------------------
            AssetLoader loader = AssetLoader.Create();
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.ContractFree, "ui_root_contractfree");
            GameObject scenePrefab = loader.GetAsset<GameObject>();
            // Instantiated inactive so the scene manager can be built on it before anything is
            // shown; the prefab asset is unloaded once the instance exists.
            GameObject sceneRoot = Object.Instantiate(scenePrefab) as GameObject;
            sceneRoot.SetActive(false);
            loader.UnLoad(AssetLoader.Type.ContractFree, "ui_root_contractfree");

			// The three prefabs are loaded in sequence with the same loader, each taken with
			// GetAsset right after its own load completes.
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.ContractFree, "mini_card_list");
			m_dialoglistItemPrefab = loader.GetAsset<GameObject>();

			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.ContractFree, "contractfreelist");
			m_selectListItemPrefab = loader.GetAsset<GameObject>();

			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.ContractFree, "eventplayer");
			m_eventPlayerPrefab = loader.GetAsset<GameObject>();


			loader.UnLoadAll();
            //---------------------------------------------
            WindowManager.ChangeTopBarDepth(1000);
            // The town camera and root are hidden only when the matching preference is set.
            if (PrefsManager.Instance.HomeTownSceneChangeActiveCamera)
            {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false)); // 街は非表示にしておく
            }
            if (PrefsManager.Instance.HomeTownSceneChangeActiveRoot)
            {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false)); // 街は非表示にしておく
            }

            Root = sceneRoot.GetComponent<UIRoot>();
			if( gameObject.transform.parent != null )
			{
            	sceneRoot.transform.parent = gameObject.transform.parent;
			}
			sceneRoot.transform.parent = transform;

            // The manager is constructed while the root is still inactive, and the root is
            // activated afterwards; the constructor already creates the windows and opens the top
            // one.
            m_sceneManager = new ContractFreeSceneManager(Root.gameObject);
            sceneRoot.SetActive(true);

			m_sceneManager.Start();

			batterList = null; 
			// Each list is set to null before its request. The callback stores the list before
			// notifying the scene manager, and skips the notice once OnDestroy has cleared the
			// manager.
			ProtocolCommon.GetMiniFieldPlayersList(0, response => { 
				batterList = MiniCardInfo.ToPlayerInfos(response.fieldPlayers); 
				if (m_sceneManager != null) m_sceneManager.OnBatterList(true);
			});

			pitcherList = null;
			ProtocolCommon.GetMiniPitchersList(0, response => { 
				pitcherList = MiniCardInfo.ToPlayerInfos(response.pitchers); 
				if (m_sceneManager != null) m_sceneManager.OnPitcherList();
			});

			managerList = null;
			CurrentManagerId = -1;
			// Manager cards are requested only after GetManagerInfo answers, whether it succeeded
			// or not. OnManagerList fires after the card response even when it failed and
			// managerList is still null.
			RequestGetManagerInfo(res =>
			{
				RequestGetManagerCardInfo(response =>
				{
					if (m_sceneManager != null) m_sceneManager.OnManagerList();
				});
			});

			IsReady = true;
		}


        /// <summary>
        /// 終了時処理
        /// </summary>
        public override void OnDestroy()
        {
            // Disposal goes through AppUIControl, and the field is cleared so Update and the list
            // callbacks stop reaching the manager.
            if (m_sceneManager != null)
            {
                AppUIControl.ExecuteDispose(m_sceneManager);
                m_sceneManager = null;
            }

            TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
            if (topBar != null) {
                topBar.HelpButton.Pop();
            }
            WindowManager.UndoTopBarDepth();
            
            base.OnDestroy();
        }

		void Update()
		{
			float deltaTime = Time.deltaTime;

			// Frame updates reach the scene manager only after Start has created it and until
			// OnDestroy clears it.
			if (m_sceneManager != null)
			{
				AppUIControl.ExecuteFrameUpdate(m_sceneManager, deltaTime);
			}
		}

		public ContractFreeSceneManager GetSceneManager()
		{
			return m_sceneManager;
		}

		//------------------------------------------------------
		public void GoToMain()
		{
			// Each scene change clears the big card player cache and terminates this scene before
			// switching.
			BigCardSceneWorker.ClearCachePlayers();
			TerminateScene();
			SceneManager.ChangeScene(ScenePattern.Top);
		}

		//------------------------------------------------------
		public void GoToShop()
		{
			BigCardSceneWorker.ClearCachePlayers();
			TerminateScene();
            SceneManager.ChangeScene(ScenePattern.Shop, CommonDefine.Transition.CONTRACT_FREE );
		}

		//------------------------------------------------------
		public void GoToRevival()
		{
			BigCardSceneWorker.ClearCachePlayers();
			TerminateScene();

			SceneManager.ChangeScene(ScenePattern.SupportCenter_New, SupportSceneWorker.DefaultPanel.Revival);
		}

		private void OnCloseFinish(UIElement element, System.Object arg)
		{
			GoToMain();
		}

		//------------------------------------------------------
		// Methods
		//------------------------------------------------------
		public override void OnAddedWorker(SceneWorker addedWorker)
		{
			base.OnAddedWorker(addedWorker);
			
			if (addedWorker is BigCardSceneWorker)
			{
				// The top bar moves to x 5000 while the big card worker is present and returns to
				// 0 when it is removed. The player target is checked first, but the setters keep
				// only one of the two.
				WindowManager.ChangeTopBarPosition(new Vector3(5000f, 0));
				if (bigCardPlayerInfo != null) {
					BigCardSceneWorker bigCardSceneWorker = addedWorker as BigCardSceneWorker;
					bigCardSceneWorker.SetPlayerInfoExtends(bigCardPlayerInfo, Zentenix.Define.BigCard.BigCardDispType.Full);
				}
				else
				if (bigCardManagerInfo != null) {
					BigCardSceneWorker bigCardSceneWorker = addedWorker as BigCardSceneWorker;
					bigCardSceneWorker.SetManagerInfoExtends(bigCardManagerInfo, Zentenix.Define.BigCard.BigCardDispType.Full);
				}
			}
		}

		public override void OnRemovedWorker(SceneWorker removedWorker)
		{
			base.OnRemovedWorker(removedWorker);
			if (removedWorker is BigCardSceneWorker) 
			{
				bigCardPlayerInfo = null;
				bigCardManagerInfo = null;
				WindowManager.ChangeTopBarPosition(new Vector3(0f, 0f));
			}
		}

		/// <summary>
		/// Setting one target clears the other, so OnAddedWorker shows whichever was set last.
		/// </summary>
		public void SetBigCardPlayerInfo( PlayerInfo player ) {
			bigCardPlayerInfo = player;
			this.bigCardManagerInfo = null;
		}
		public void SetBigCardManagerInfo( ManagerCard manager ) {
			bigCardManagerInfo = manager;
			this.bigCardPlayerInfo = null;
		}

		public void PlaySecretary (SimpleEventPlayer player, SecretarySerifSet[] serifs) {
			// Runs the player as a coroutine on this worker, so it stops if this worker's
			// GameObject is destroyed.
			StartCoroutine(CoPlaySecretary(player, serifs));
		}

		IEnumerator CoPlaySecretary (SimpleEventPlayer player, SecretarySerifSet[] serifs) {
			yield return player.Play(serifs);
		}

		private void RequestGetManagerInfo(System.Action<GetManagerInfo.Response> onAction)
		{
			// Asks for the manager of the team id held by ApplicationModel, with gameType 0. On OK
			// the id is stored, otherwise an error dialog is shown; onAction receives the response
			// in both cases.
			GetManagerInfo req = new GetManagerInfo();
			req.request.gameType = 0;
			req.request.teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
			ProtocolManager.Request(req);
			req.onReceiveResponse += delegate (ProtocolServiceBase s) {
				GetManagerInfo.Response res = s.responseObject as GetManagerInfo.Response;
				if (res.status == (int)Zentenix.Define.ErrorCode.StatusCode.OK) {
					CurrentManagerId = res.managerId;
				}
				else
				{
					SystemDialogManager.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)res.status);
				}
				if (onAction != null)
				{
					onAction(res);
				}
			};
		}

		private void RequestGetManagerCardInfo(System.Action<GetManagerCardInfo.Response> onAction)
		{
			GetManagerCardInfo req = new GetManagerCardInfo();
			req.request.gameType = 0;
			ProtocolManager.Request(req);
			req.onReceiveResponse += delegate (ProtocolServiceBase s) {
				GetManagerCardInfo.Response res = s.responseObject as GetManagerCardInfo.Response;
				if (res.status == (int)Zentenix.Define.ErrorCode.StatusCode.OK) {
					// On OK a fresh list replaces the old one, with one ManagerCard per returned
					// card and its spec looked up by planLineId; on error the previous value is
					// left as it is.
					managerList = new List<ManagerCard>();
					foreach (ManagerCardInfo info in res.managerCards)
					{
						ManagerCard manager = new ManagerCard();
						manager.info = info;
						manager.spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(info.planLineId);
						managerList.Add(manager);
					}
				}
				else {
					SystemDialogManager.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)res.status);
				}

				if (onAction != null)
				{
					onAction(res);
				}
			};
		}		
    }
} 
