/*
 * Drives the owner information screen, which has five tabs: owner info, record, title, team and
 * album. Awake builds the album potential window, but only when all three of its child objects
 * exist under Root. Start then runs in order: wait for assets, reset the tweens, wait for
 * application data, and set up the owner side panel, waiting until it reports ready. Only after
 * that does it open the window and wire the tab toggles to their handlers. Each handler hides the
 * other panels and opens its own. When the common side panel finishes closing, GoToMain changes
 * scene and terminates this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
	//==============================================================
	/// <summary>
	/// オーナーインフォメーションシーン.
	/// </summary>
	//==============================================================
	public class OwnerInformationSceneWorker : SceneWorker
	{
		/// <summary>
		/// Side panels shown by the tabs. The close-finish event of common is what returns to the
		/// main scene. Record and title are set up lazily, on their first open.
		/// </summary>
		[System.Serializable]
		public class sidePanelCollection
		{
			public OwnerInformationSidePanel common = null;
			public OwnerInformationSidePanel_Owner owner = null;
			public OwnerInformationSidePanel_Record record = null;
			public OwnerInformationSidePanel_Title title = null;
		};
		/// <summary>
		/// Main panels. The team tab enables orderPanel. Only the album tab enables albumPanel, and
		/// every other tab disables it.
		/// </summary>
		[System.Serializable]
		public class panelCollection
		{
			public OwnerInformationOrderPanel orderPanel = null;
			public OwnerInformationAlbumPanel albumPanel = null;
		};
		/// <summary>
		/// Tab toggles. Their onChange handlers are registered only at the end of Start, so
		/// changing a toggle before then runs no handler.
		/// </summary>
		[System.Serializable]
		public class widgetCollection
		{
			public UIToggle toggleOwnerInfo = null;
			public UIToggle toggleRecord = null;
			public UIToggle toggleTitle = null;
			public UIToggle toggleTeam = null;
			public UIToggle toggleAlbum = null;
		};
		//--------------------------------------------------------
		/// <summary>
		/// サイドパネルです.
		/// </summary>
		//--------------------------------------------------------
		public sidePanelCollection side_panels = null;
		//--------------------------------------------------------
		/// <summary>
		/// メインパネル / ポップアップパネルです.
		/// </summary>
		//--------------------------------------------------------
		public panelCollection panels = null;
		public widgetCollection widgets = null;

		/// <summary>
		/// Stays null when any of the three album objects is missing, which is why every use checks
		/// for null first.
		/// </summary>
		private OwnerInformationAlbumPotentialWindow albumPotentialWindow = null;

		//--------------------------------------------------------
		/// <summary>
		/// 起動.
		/// </summary>
		//--------------------------------------------------------
		private void Awake()
		{
			base.Awake();

			// The objects are found by name prefix under Root. If any lookup fails, the album
			// sidebar switching and the default list setup are skipped for the whole scene.
			var albumSidePanel = Root.gameObject.FindChildForwardMatch("Panel_Set_SideBar_Album");
			var albumPanel = Root.gameObject.FindChildForwardMatch("Panel_Set_Album");
			var albumPotentialPanel = Root.gameObject.FindChildForwardMatch("Panel_Set_Potential");
			if (albumSidePanel != null && albumPanel != null && albumPotentialPanel != null)
			{
				albumPotentialWindow = new OwnerInformationAlbumPotentialWindow(albumSidePanel, albumPanel, albumPotentialPanel);
			}
		}

		//--------------------------------------------------------
		/// <summary>
		/// アセット待ち.
		/// </summary>
		//--------------------------------------------------------
		public IEnumerator Start()
		{
			// Components and tweens are touched only after the scene's assets have loaded.
			yield return WaitForLoadAsset();

			// The tweens are rewound here so that OpenWindow can later play them forward from
			// their start state.
			UIPlayTween[] tweens = gameObject.GetComponents<UIPlayTween>();
			foreach (var tween in tweens)
			{
				tween.ResetToBeginning(tween.tweenTarget, tween.tweenGroup);
			}

			// Polls once per frame, so everything below runs only once the application data is
			// ready.
			while (!ApplicationCore.dataReady)
			{
				yield return null;
			}

			// プレビューシーン.
			if (isPreview == true)
			{
				// In preview, the top bar scene is added only if none is running, which avoids a
				// second instance.
				TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBar == null)
				{
					SceneManager.AddScene(ScenePattern.TopBar);
				}
			}
			// 操作を許可.
			Basic.AllowInput = true;

			// After the common side panel finishes closing, OnCloseFinish leads to GoToMain.
			side_panels.common.GetComponent<UIElement>().onCloseFinish += OnCloseFinish;

			// オーナー情報のリストを集める.
			side_panels.owner.Setup();
			// OpenWindow opens the owner panel, so that panel must have finished its setup before
			// the window opens.
			while (side_panels.owner.isReady == false)
			{
				yield return null;
			}
			// WindowManager処理.
			WindowManager.ChangeTopBarDepth(300, false);
			// ウィンドウを開き始める.
			OpenWindow();

			// onChange fires when a toggle turns off as well as on. Each handler therefore checks
			// UIToggle.current and value itself.
			EventDelegate.Add(widgets.toggleOwnerInfo.onChange, OnChangeGameOwnerInfo);
			EventDelegate.Add(widgets.toggleRecord.onChange, OnChangeGameRecord);
			EventDelegate.Add(widgets.toggleTitle.onChange, OnChangeGameTitle);
			EventDelegate.Add(widgets.toggleTeam.onChange, OnChangeGameTeam);
			EventDelegate.Add(widgets.toggleAlbum.onChange, OnChangeGameAlbum);

			// In the CBT build, the record and title tabs are dimmed to alpha 0.3 and their
			// colliders are destroyed. Their handlers stay registered but can no longer be reached
			// by a tap.
			if (SystemSetting.IsCBTVersion == true)
			{
				// CBT専用 : 透過処理.
				var rcolor = widgets.toggleRecord.gameObject.GetComponent<UISprite>();
				if (rcolor != null)
				{
					rcolor.alpha = 0.3f;
				}
				var rcollider = widgets.toggleRecord.gameObject.GetComponent<BoxCollider>();
				if (rcollider != null)
				{
					Object.Destroy(rcollider);
				}

				var tcolor = widgets.toggleTitle.gameObject.GetComponent<UISprite>();
				if (tcolor != null)
				{
					tcolor.alpha = 0.3f;
				}
				var tcollider = widgets.toggleTitle.gameObject.GetComponent<BoxCollider>();
				if (tcollider != null)
				{
					Object.Destroy(tcollider);
				}
			}

			// ヘルプボタンの状態を取得
            TopBarSceneWorker topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (null != topBarWorker)
            {
                // Pushes the help target for this screen. GoToMain and GotoShop each pop it again,
                // keeping the pushes and pops paired.
                topBarWorker.HelpButton.Push(UnifiedUrl.Id.Owner);
            }

			if (albumPotentialWindow != null)
			{
				// Runs last, once the owner panel is open and the toggles are wired.
				albumPotentialWindow.SetupDefaultListItem();
			}
		}

		//--------------------------------------------------------
		/// <summary>
		/// 終了.
		/// </summary>
		//--------------------------------------------------------
		public override void OnDestroy()
		{
			// The window is disposed before its reference is dropped, and the null check makes a
			// repeat call harmless.
			if (albumPotentialWindow != null)
			{
				albumPotentialWindow.Dispose();
				albumPotentialWindow = null;
			}

			// Clears the static player cache held by BigCardSceneWorker.
			BigCardSceneWorker.ClearCachePlayers();

			// References are released before base cleanup runs.
			side_panels = null;
			panels = null;
			widgets = null;

			base.OnDestroy();
		}

		//--------------------------------------------------------
		/// <summary>
		/// レコードを開くコルーチンです.
		/// </summary>
		//--------------------------------------------------------
		IEnumerator CoOpenRecord()
		{
			// 読み込みが終わっているかチェック.
			if (side_panels.record.isReady == false)
			{
				// セットアップ開始.
				side_panels.record.Setup();

				// 待機.
				while (side_panels.record.isReady == false)
				{
					// Waits one frame at a time. Setup runs only on the first open; later opens
					// skip straight to Open.
					yield return null;
				}
			}

			// 開く.
			side_panels.record.Open();
		}
		//--------------------------------------------------------
		/// <summary>
		/// タイトルを開くコルーチンです.
		/// </summary>
		//--------------------------------------------------------
		IEnumerator CoOpenTitle()
		{
			// 読み込みが終わっているかチェック.
			if (side_panels.title.isReady == false)
			{
				// セットアップ開始.
				side_panels.title.Setup();

				// 待機.
				while (side_panels.title.isReady == false)
				{
					// Same lazy pattern as CoOpenRecord: set up once, wait until ready, then open.
					yield return null;
				}
			}

			// 開く.
			side_panels.title.Open();
		}

		//--------------------------------------------------------
		/// <summary>
		/// 窓を開く処理です.
		/// </summary>
		//--------------------------------------------------------
		void OpenWindow()
		{
			UIPlayTween[] tweens = gameObject.GetComponents<UIPlayTween>();
			foreach (var tween in tweens)
			{
				// Plays forward from the state that Start reset.
				tween.Play(true);
			}
			// 初回オープン.
			side_panels.owner.Open();

			// 3Dの背景を戻す.
			if (PrefsManager.Instance.HomeTownSceneChangeActiveCamera == true)
			{
				// Sends a TownDrawCue with false for the camera, and below for the root, but only
				// when the matching preference flag is set.
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
			}
			if (PrefsManager.Instance.HomeTownSceneChangeActiveRoot == true)
			{
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
			}
		}

		//--------------------------------------------------------
		/// <summary>
		/// メインへと移動します.
		/// </summary>
		//--------------------------------------------------------
		void GoToMain()
		{
			// Changes scene first, then restores the top bar depth and help button, posts the
			// Close cue and terminates this scene.
			SceneManager.ChangeScene(ScenePattern.Top);
			WindowManager.UndoTopBarDepth();

			// ヘルプボタンの状態を戻す
			TopBarSceneWorker topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (null != topBarWorker)
			{
				topBarWorker.HelpButton.Pop();
			}

			PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.Close));

			TerminateScene();
		}

		//--------------------------------------------------------
		/// <summary>
		/// ショップへと移動する（他のシーンから開かれていることが前提条件です）.
		/// </summary>
		//--------------------------------------------------------
		public void GotoShop()
		{
			// Restores the top bar depth and the help button before switching to the shop. Unlike
			// GoToMain, it posts no Close cue.
			WindowManager.UndoTopBarDepth();

			// ヘルプボタンの状態を戻す
			TopBarSceneWorker topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (null != topBarWorker)
			{
				topBarWorker.HelpButton.Pop();
			}

			SceneManager.ChangeScene(ScenePattern.Shop);
			TerminateScene();
		}

		//--------------------------------------------------------
		/// <summary>
		/// 閉じ終わったら.
		/// </summary>
		//--------------------------------------------------------
		void OnCloseFinish(UIElement element, object arg)
		{
			// The close animation of the common side panel ends here and returns to the main
			// scene.
			GoToMain();
		}

		//--------------------------------------------------------
		/// <summary>
		/// ゲームオーナー情報へのチェンジイベントです.
		/// </summary>
		//--------------------------------------------------------
		void OnChangeGameOwnerInfo()
		{
			// Acts only when this toggle raised the event and is now on. For example, switching
			// from Record to Owner fires Record's handler with value false, which does nothing.
			if (UIToggle.current == widgets.toggleOwnerInfo && widgets.toggleOwnerInfo.value)
			{
				SeHandler.Instance.Play(0);
				panels.albumPanel.Disable();
				side_panels.owner.Open();
				// Hides the record panel. The owner panel was opened just above.
				side_panels.record.Disable();

				PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.CloseMenu));
				// The album sidebar is shown only while the album tab is active, so every other
				// tab turns it off.
				if (albumPotentialWindow != null) albumPotentialWindow.SetSidebar(false);
			}
		}

		//--------------------------------------------------------
		/// <summary>
		/// オーナー実績へのチェンジイベントです.
		/// </summary>
		//--------------------------------------------------------
		void OnChangeGameRecord()
		{
			if (UIToggle.current == widgets.toggleRecord && widgets.toggleRecord.value)
			{
				SeHandler.Instance.Play(0);
				panels.albumPanel.Disable();
				side_panels.owner.Disable();
				// Opening through the coroutine lets the first visit wait for the record panel's
				// setup.
				StartCoroutine(CoOpenRecord());

				PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.CloseMenu));
				if (albumPotentialWindow != null) albumPotentialWindow.SetSidebar(false);
			}
		}
		//--------------------------------------------------------
		/// <summary>
		/// 称号へのチェンジイベントです.
		/// </summary>
		//--------------------------------------------------------
		void OnChangeGameTitle()
		{
			if (UIToggle.current == widgets.toggleTitle && widgets.toggleTitle.value)
			{
				SeHandler.Instance.Play(0);
				panels.albumPanel.Disable();
				side_panels.owner.Disable();
				side_panels.record.Disable();
				// Disables the owner and record panels before the title panel opens.
				StartCoroutine(CoOpenTitle());

				PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.CloseMenu));
				if (albumPotentialWindow != null) albumPotentialWindow.SetSidebar(false);
			}
		}
		//--------------------------------------------------------
		/// <summary>
		/// チームへのチェンジイベントです.
		/// </summary>
		//--------------------------------------------------------
		void OnChangeGameTeam()
		{
			if (UIToggle.current == widgets.toggleTeam && widgets.toggleTeam.value)
			{
				SeHandler.Instance.Play(0);
				panels.albumPanel.Disable();
				side_panels.owner.Disable();
				side_panels.record.Disable();
				// The order panel takes the team id from the application model and the team logo
				// from the owner panel.
				panels.orderPanel.Enable(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, 0, true, false, side_panels.owner.teamLogo);

				PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.CloseMenu));
				if (albumPotentialWindow != null) albumPotentialWindow.SetSidebar(false);

				// The first-time description starts only when the check returns true for this id.
				if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.OWNERINFO_ORDER))
				{
					FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.OWNERINFO_ORDER);
				}
			}
		}
		//--------------------------------------------------------
		/// <summary>
		/// アルバムへのチェンジイベントです.
		/// </summary>
		//--------------------------------------------------------
		void OnChangeGameAlbum()
		{
			if (UIToggle.current == widgets.toggleAlbum && widgets.toggleAlbum.value)
			{
				SeHandler.Instance.Play(0);
				// The only handler that enables the album panel.
				panels.albumPanel.Enable();
				side_panels.owner.Disable();
				side_panels.record.Disable();

				PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.CloseMenu));
				// The only handler that passes true, showing the album sidebar.
				if (albumPotentialWindow != null) albumPotentialWindow.SetSidebar(true);

				if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.OWNERINFO_ALBUM))
				{
					FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.OWNERINFO_ALBUM);
				}
			}
		}
	}
}
