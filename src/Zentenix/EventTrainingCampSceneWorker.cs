/*
 * Loads and builds the event training camp UI scene, then relays the scene manager's navigation
 * events to the rest of the app. Start registers for home-town UI cues and waits for app data. It
 * then loads the root prefab hidden, keeps the list item and invitation prefabs, and instantiates
 * the player select list, and only after that creates the TrainingCampSceneManager and shows the
 * root. Update drives the manager each frame, and OpenTop opens its top window while posting cues
 * that quiet the home-town scene. OnDestroy disposes the manager and pops the help id that Start
 * pushed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Receives HomeTownUICue and HomeTownCue through the two OnReceivedCue overloads; Start
	/// registers it on the HomeTownUI stream.
	/// </summary>
	public class EventTrainingCampSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<HomeTownUICue>, ICueReceiver<HomeTownCue>
	{
		/// <summary>
		/// Raised from OnBackToMain before the scene terminates, with this worker as sender and the
		/// manager's args passed through unchanged.
		/// </summary>
		public event AppUIEventHandler onBackToMain;

		/// <summary>コーチとの出会いのステータス</summary>
		public enum CoachAppearState
		{
			/// <summary>表示なし</summary>
			None = 0,
			/// <summary>表示する</summary>
			Appear,
			/// <summary>既読</summary>
			Already
		};

		/// <summary>
		/// Set true only as the last step of Start, after every asset is loaded and the manager
		/// exists; before that, GetSceneManager and the prefab getters can return null.
		/// </summary>
		public bool IsReady = false;

		private AppUIButton m_debugStartButton = null;

		/// <summary>シーンのアセットからスクロールするリスト初期化で追加するPrefab</summary>
		UnityEngine.GameObject m_listRewardItemPrefab = null;
		UnityEngine.GameObject m_selectPlayerListItemPrefab = null;
		UnityEngine.GameObject m_InvitationWindowPrefab = null;
		UnityEngine.GameObject m_playerSelectListObject = null;

		/// <summary>
		/// Created near the end of Start and disposed in OnDestroy; most methods check it for null
		/// first, so calls before Start finishes or after destruction do nothing.
		/// </summary>
		private TrainingCampSceneManager m_trainingCampSceneManager;
		/// <summary>
		/// Built on the first received cue of its type and reused for every later cue.
		/// </summary>
		private Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;
		private Cue.CallBackTable<HomeTownCue> callBackTableHT;

		/// <summary>
		/// 開始処理.
		/// </summary>
		private System.Collections.IEnumerator Start()
		{
			// Registered before the data wait so home-town UI cues can arrive while the scene is
			// still loading; OnDestroy removes the receiver.
			MonoBehaviourSingleton<CueManager>.Instance.AddReceiver(this, Cue.Stream.HomeTownUI);

			// Yields one frame at a time until the application data is ready; no asset is loaded
			// before that.
			while (ApplicationCore.dataReady == false)
			{
				yield return null;
			}

			AssetLoader loader = AssetLoader.Create();
			yield return loader.LoadAsync<UnityEngine.GameObject>(AssetLoader.Type.EventTrainingCamp, "ui_root_eventtrainingcamp");
			UnityEngine.GameObject scenePrefab = loader.GetAsset<UnityEngine.GameObject>();

			UnityEngine.GameObject sceneRoot = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(scenePrefab);

			// 生成直後に表示されると作成中の様子が見えてしまうため見えなく
			sceneRoot.SetActive(false);

			// The root is already instantiated at this point, so its prefab can be unloaded before
			// the next assets load.
			loader.UnLoad(AssetLoader.Type.EventTrainingCamp, "ui_root_eventtrainingcamp");

			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventTrainingCamp, "reward_list");
			m_listRewardItemPrefab = loader.GetAsset<UnityEngine.GameObject>();

			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventTrainingCamp, "selectplayerlistitem");
			m_selectPlayerListItemPrefab = loader.GetAsset<UnityEngine.GameObject>();

			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventTrainingCamp, "panel_common_training_camp_invitation");
			m_InvitationWindowPrefab = loader.GetAsset<UnityEngine.GameObject>();

			//選手リストロード前に開放する
			loader.UnLoadAll();
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.PlayerSelectList, "playerlist");
			UnityEngine.GameObject playerSelectListPrefab = loader.GetAsset<UnityEngine.GameObject>();
			// If the player list prefab does not load, m_playerSelectListObject stays null and
			// GetPlayerSelectListObject returns null.
			if (playerSelectListPrefab != null)
			{
				m_playerSelectListObject = GameObject.Instantiate(playerSelectListPrefab) as GameObject;
				playerSelectListPrefab = null;
			}
			loader.UnLoadAll();

			// Root belongs to the SceneWorker base; ChangeAlphaFollow and OpenTop's top window
			// depend on it being set here.
			Root = sceneRoot.GetComponent<UIRoot>();
			sceneRoot.gameObject.name = "Root : EventTrainingCamp";

			if (base.gameObject.transform.parent != null)
			{
				sceneRoot.transform.parent = base.gameObject.transform.parent;
			}
			sceneRoot.transform.parent = this.transform;

			TopBarSceneWorker topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topBarWorker != null)
			{
				// Pushes this scene's help id onto the top bar's help button; OnDestroy pops it,
				// so each push is paired with that pop.
				topBarWorker.HelpButton.Push(Zentenix.Define.UnifiedUrl.Id.BorderlessTraining);
			}

			// The manager is built on the already instantiated root, and its four events are wired
			// to this worker's handlers before the root is shown.
			m_trainingCampSceneManager = new TrainingCampSceneManager(Root.gameObject);
			m_trainingCampSceneManager.onBackToMain += OnBackToMain;
			m_trainingCampSceneManager.onBackToHometown += OnBackToHomeTown;
			m_trainingCampSceneManager.onGotoAnotherScene += OnGotoAnotherScene;
			m_trainingCampSceneManager.onBigCaedOpen += OnBigCaedOpen;

			// レイアウト反映後に表示
			sceneRoot.SetActive(true);

			// 作成完了
			IsReady = true;
		}
		
		/// <summary>
		/// 破棄時処理
		/// </summary>
		public override void OnDestroy()
		{
			if (m_trainingCampSceneManager != null)
			{
				// Disposal goes through AppUIControl, and clearing the field stops Update from
				// driving the manager afterwards.
				AppUIControl.ExecuteDispose(m_trainingCampSceneManager);
				m_trainingCampSceneManager = null;
			}

			if (m_playerSelectListObject != null)
			{
				GameObject.Destroy(m_playerSelectListObject);
				m_playerSelectListObject = null;
			}

			m_listRewardItemPrefab = null;
			m_selectPlayerListItemPrefab = null;
			m_InvitationWindowPrefab = null;

			RemoveCueReceiver(this);

			var topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topBarWorker != null)
			{
				topBarWorker.HelpButton.Pop();
			}

			base.OnDestroy();
		}

		/// <summary>
		/// 毎フレーム呼ばれる更新処理.
		/// </summary>
		private void Update()
		{
			float deltaTime = UnityEngine.Time.deltaTime;
			if (m_trainingCampSceneManager != null)
			{
				// The frame's delta time is passed down so the manager's windows advance in step
				// with the frame.
				AppUIControl.ExecuteFrameUpdate(m_trainingCampSceneManager, deltaTime);
			}
		}
		public TrainingCampSceneManager GetSceneManager( )
		{
			return m_trainingCampSceneManager;
		}

		public GameObject GetPlayerSelectListObject( )
		{
			return m_playerSelectListObject;
		}

		public GameObject GetPlayerListObject()
		{
			return m_selectPlayerListItemPrefab;

		}

		/// <summary>
		/// トップ画面を開く
		/// </summary>
		/// <param name="coachAppear">コーチとの出会いを表示するか</param>
		public void OpenTop(CoachAppearState coachAppear)
		{
			if (m_trainingCampSceneManager == null)
			{
				return;
			}

			// Appear and None both start the same OpenTop coroutine; only Already shows a
			// one-button dialog first and opens the top window when it is dismissed.
			if (coachAppear == CoachAppearState.Appear)
			{
				StartCoroutine(OpenTop());

			}
			else if (coachAppear == CoachAppearState.None)
			{
				//コーチとの出会いは表示しない（デバッグ用にスキップ）
				StartCoroutine(OpenTop());
			}
			//すでにコーチと出会った
			else if (coachAppear == CoachAppearState.Already)
			{
				var headMessage = GetText(TextId.EVENT_TRAINING_ALREADY_HEAD);
				var emMessage = GetText(TextId.EVENT_TRAINING_ALREADY_TEXT);
				var AnyMessage = GetText(TextId.EVENT_TRAINING_ALREADY_TO_EVENT_TOP);

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
					headMessage,
					emMessage,
					AnyMessage,
					(_) =>
					{
						StartCoroutine(OpenTop());
					});
			}
		}

		/// <summary>
		/// Opens the top window with no args, switches BGM, and posts cues to the home-town scene;
		/// HomeTown_UI is added only when its worker is missing.
		/// </summary>
		private IEnumerator OpenTop()
		{
			if (m_trainingCampSceneManager == null )
			{
				yield break;
			}
			TrainingCampTopWindow topWindow = m_trainingCampSceneManager.GetWindow(TrainingCampSceneManager.WindowType.Top) as TrainingCampTopWindow;
			if (topWindow != null)
			{
				topWindow.Open(null);
			}

			// ホームタウンのBGMだとうるさいので鳴りやめる
			MonoBehaviourSingleton<BgmSelector>.Instance.OnSceneSwitched(ScenePattern.TrainingCamp);

			// 残高デカ表示が残っていたら消してもらう
			PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));

			// ボイスを再生するためにホームタウンのUIシーンを入れる
			var htUIScene = SceneManager.FindWorker<HomeTownUISceneWorker>();
			// The scene is added and awaited only when no HomeTownUISceneWorker exists, so
			// repeated calls do not add it a second time.
			if (htUIScene == null)
			{
				yield return SceneManager.AddScene(ScenePattern.HomeTown_UI);	// これだけではHomeTownが読み込まれたことにならない(), HomeTownUISceneWorkerという微妙な名前もよくない
			}
			// Each prefs flag gates its own cue; With(false) turns off the home-town camera or
			// root while the camp screen is on top.
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
			{
				// ホームタウンのボタンが生きているとイベントが被ってしまう。
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera)
					.With(false));
			}
			
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
			{
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot)
				.With(false));
			}


			yield break;
		}
		/// <summary>
		/// コーチとの出会い閉じたあとに呼ばれるコールバック
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnCloseCoachAppear(System.Object sender, System.Object args)
		{
			if (m_trainingCampSceneManager == null)
			{
				return;
			}

			AppUIWindow win = m_trainingCampSceneManager.GetWindow(TrainingCampSceneManager.WindowType.CoachAppear);
			if (win != null)
			{
				// Unsubscribing before opening the top window keeps a later close of the coach
				// window from running this handler again.
				win.onClose -= OnCloseCoachAppear;
			}

			StartCoroutine(OpenTop());
		}

		/// <summary>
		/// DebugStartButtonを押下した時の処理.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnClickDebugStartButton(System.Object sender, System.Object args)
		{
			AppUIButton button = sender as AppUIButton;

			// The sender is cast to AppUIButton and hidden so the debug start cannot be pressed
			// twice.
			button.Visible = false;

			// このボタンはコーチとの出会い無視版なので表示なしで。
			OpenTop(CoachAppearState.None);
		}

		/// <summary>
		/// シーン側で利用するUIリストに生成するアイテムPrefab.
		/// </summary>
		public UnityEngine.GameObject GetRewardListItemPrefab()
		{
			return m_listRewardItemPrefab;
		}

		public UnityEngine.GameObject GetInvitationWindowPrefab()
		{
			return m_InvitationWindowPrefab;
		}

		


		/// <summary>
		/// メインに戻るが押下されたとき
		/// </summary>
		private void OnBackToMain(System.Object sender, System.Object args)
		{
			// Listeners are notified before TerminateScene, so they run while this scene still
			// exists.
			if (this.onBackToMain != null)
			{
				this.onBackToMain(this, args);
			}

			TerminateScene();
		}

		/// <summary>
		/// 別シーンに進む時に使われるActionを実行
		/// </summary>
		private void OnGotoAnotherScene(object sender, object args)
		{
			//TopBarを戻す
			//Titleになっている気がするので戻す
			WindowManager.UndoTopBarDepth();

			//HomeTownUIのシーンワーカー(残高)を残すと、画面遷移することによる描画がされないので一旦消す
			HomeTownUISceneWorker htUIScene = SceneManager.FindWorker<HomeTownUISceneWorker>();
			if (htUIScene != null)
			{
				//ノイズ画面が消えない
				GameObject.Destroy(htUIScene.Root.gameObject);
				
				//HomeTownシーンから描画が.描かれないので追加描画。
				//ただし、ホームに戻ってくるときに、なぜかHTUIがRootが消えていて、再生成するロジックがあるのでworkerを消す
				GameObject.Destroy(htUIScene.gameObject);
			}

			//シーン遷移パラメータ取得
			Zentenix.Define.CommonDefine.QuestLink questlink = (Zentenix.Define.CommonDefine.QuestLink)((int)args);

			//シーン遷移を直接する
			Zentenix.Quest.QuestDefines.GotoQuestLinkScene(questlink);
		}


		/// <summary>
		/// ホームタウンに帰るが押下されたとき。
		/// </summary>
		private void OnBackToHomeTown(System.Object sender, System.Object args)
		{
			// The go-to-home-town cue is posted first so the home-town side can react, then this
			// scene ends.
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.GoToHomeTown));
			TerminateScene();
		}

		/// <summary>
		/// Os大オープンされたとき。
		/// </summary>
		private void OnBigCaedOpen(System.Object card, System.Object place)
		{
			Zentenix.ProtocolService.Param.PlayerInfo info = card as Zentenix.ProtocolService.Param.PlayerInfo;
			// The manager's event passes player info first and the target area second; the place
			// argument must be a GameObject for the explicit cast.
			StartCoroutine(BigCardSet(info, (GameObject)place));
		}

		//大OPEN画面表示メソッド(PlayerList.csからのコピペ)
		private IEnumerator BigCardSet(Zentenix.ProtocolService.Param.PlayerInfo info, GameObject bigCardArea)
		{
			//大カードの生成
			var playerCards = bigCardArea.GetComponentsInChildren<BigCardValues>();
			// Any big card already in the area is destroyed first, so only the newly loaded card
			// remains.
			foreach (var card in playerCards)
			{
				GameObject.Destroy(card.gameObject);
			}
			var playerEx = new PlayerInfoExtends (info);
			var loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, playerEx);
			yield return loader.LoadAsset(); //LoadAsset()はStartCoroutineしなくてもLoad処理ができるようだ

			// カメラを持つオブジェクトを取る (オブジェクト名は初期化時にroot(m_rootName)に設定してある)
			GameObject m_cameraObject = UnityExtention.FindChild(m_trainingCampSceneManager.SceneRoot, "Camera");

			// カードオブジェクト生成
			GameObject bigCard = loader.CreateBigCard(bigCardArea, m_cameraObject.GetComponent<Camera>());
			// The card takes the area's layer so it is drawn with the area it was placed in.
			NGUITools.SetLayer(bigCard, bigCardArea.layer);

			// カード設定
			var bigCardValues = bigCard.GetComponent<BigCardValues >();
			// Assets are handed to the card before SetViewData fills it with the player in Full
			// display mode.
			bigCardValues.SetAssets(loader);
			bigCardValues.SetViewData(playerEx, null, Zentenix.Define.BigCard.BigCardDispType.Full, false);
		}
		#region cue
		/// <summary>
		/// SelectFollowTownUser fades the camp UI out through ChangeAlphaFollow(false);
		/// CloseFriendListPanel restores the top window.
		/// </summary>
		public void OnReceivedCue(HomeTownUICue cue)
		{
			if (callBackTableHTUI == null)
			{
				callBackTableHTUI = new Cue.CallBackTable<HomeTownUICue>()
				{
					{ HomeTownUICue.Id.SelectFollowTownUser,x=>StartCoroutine(ChangeAlphaFollow(false)) },
					{ HomeTownUICue.Id.CloseFriendListPanel,x=>CloseFriendListPanel(x) },
				};
			}
			callBackTableHTUI.Execute(cue);
		}

		private void CloseFriendListPanel(Cue cue)
		{
			TrainingCampSceneManager sceneManager = m_trainingCampSceneManager;
			TrainingCampTopWindow win = (sceneManager != null) ? sceneManager.GetWindow(TrainingCampSceneManager.WindowType.Top) as TrainingCampTopWindow : null;
			if (win != null)
			{
				win.SetupSequence(() =>
					{
					},
					false);

				// The follow list is optional: the ticket icon is updated only when the cue
				// carries a List of FollowInfo.
				if (cue.parameter is List<Zentenix.ProtocolService.Param.FollowInfo>)
				{
					List<Zentenix.ProtocolService.Param.FollowInfo> followTownFriendList = (List<Zentenix.ProtocolService.Param.FollowInfo>)cue.parameter;
					win.SetFollowTownTicketIcon(followTownFriendList);
				}
			}
			// Runs whether or not the top window exists; the depth is undone when
			// FinishRequestGetFollowTownList arrives in the other OnReceivedCue.
			WindowManager.ChangeTopBarDepth(1000);

		}

		public void OnReceivedCue(HomeTownCue cue)
		{
			if (callBackTableHT == null)
			{
				callBackTableHT = new Cue.CallBackTable<HomeTownCue>()
				{
					{ HomeTownCue.Id.FinishRequestGetFollowTownList, x => WindowManager.UndoTopBarDepth() },
				};
			}
			callBackTableHT.Execute(cue);
		}
		/// <summary>
		/// Fades the top window's panel and the scene root in parallel, but only the root fade is
		/// awaited. Its completion callback posts the opposite active state to the home-town camera
		/// and root, so passing false here sends true.
		/// </summary>
		public System.Collections.IEnumerator ChangeAlphaFollow(bool isActiveCampObj)
		{
			TrainingCampSceneManager sceneManager = m_trainingCampSceneManager;

			if (sceneManager != null)
			{
				AppUIWindow topWindow = sceneManager.GetWindow(TrainingCampSceneManager.WindowType.Top);
				if (topWindow != null)
				{
					StartCoroutine(HomeTownFriendListPanel.ChangeAlpha(topWindow.PanelRoot, isActiveCampObj, () =>
					{
					}));
				}
			}
			// Without a root, the panel fade still runs but no home-town cue is posted.
			if (Root == null)
			{
				yield break;
			}
			yield return StartCoroutine(HomeTownFriendListPanel.ChangeAlpha(Root.gameObject, isActiveCampObj, () =>
			{
				if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
				{
					// またホームタウンへ戻ったときにボタンが生きているとイベントが被ってしまう。
					PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera)
						.With(!isActiveCampObj));
				}
				if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
				{
					PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot)
						.With(!isActiveCampObj));
					
				}
			}));

		}
		#endregion

		/// <summary>
		/// Sends the request and then attaches the response handler; the callback receives the
		/// response cast with as, which yields null if the response object is another type.
		/// </summary>
		public static void RequestCheckTrainerExistence(Action<Zentenix.ProtocolService.CheckTrainerExistence.Response> action)
		{
			var protocol = new Zentenix.ProtocolService.CheckTrainerExistence();
			ProtocolManager.Request(protocol);
			protocol.onReceiveResponse += (p) =>
			{
				var res = p.responseObject as Zentenix.ProtocolService.CheckTrainerExistence.Response;
				action(res);
			};
		}

	}
}
