/*
 * Builds the beginners' league UI scene from loaded assets, creates its four windows and reports
 * the event window's result to the server. Once assets load, OnAssetInitialized calls
 * InitializeUI, which creates the windows and raises onInitialized. Callers then use Start to show
 * the top window, or StartAfterTutorial to fetch progress and play the event messages. An OK or
 * Cancel close from the event window sends an UpdateBeginnersLeagueProgress request with Entry or
 * NoEntry. Each response either reopens the top window or ends the scene through Finalize, and
 * error dialogs also end in Finalize with QuestLink.None.
 */
using System;
using UnityEngine;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// Owns the top, event, select and guide windows for the beginners' league and tells the server
	/// whether the player joined.
	/// </summary>
	public class BeginnersLeagueSceneManager : AppUIScene {

		/// <summary>
		/// CreateSceneManager passes these prefab names to the base constructor, the root first and
		/// the two list items as extra prefabs.
		/// </summary>
		public const string	m_uiRootBeginnersLeaguePrefabName	= "ui_root_beginnersleague";
		public const string	m_listRankingPrefabName				= "list_ranking";
		public const string	m_listPennantPrefabName				= "list";

		/// <summary>
		/// The int value is sent as the request type; this class sends only NoEntry (0) and Entry
		/// (1).
		/// </summary>
		public enum UpdateProgressType
		{
			NoEntry	= 0,
			Entry,
			CheckPoint,
			Play
		};

		/// <summary>
		/// GetWindow maps each value to one window field; the event window uses Select to reach the
		/// select window.
		/// </summary>
		public enum WindowType
		{
			Top = 0,
			Event,
			Select,
			Guide,
		}

		private BeginnersLeagueTopWindow	m_topWindow;
		private BeginnersLeagueEventWindow	m_eventWindow;
		private BeginnersLeagueSelectWindow	m_selectWindow;
		private BeginnersLeagueGuideWindow	m_guideWindow;

		public event AppUIEventHandler	onInitialized;
		public event AppUIEventHandler	onClosed;
		public event AppUIEventHandler	onFinishClosed;
		public event AppUIEventHandler	onEntry;

		public BeginnersLeagueSceneManager(GameObject go)
			: base(go)
		{
		}
		/// <summary>
		/// Only this constructor subscribes to asset loading; the single-argument one never reaches
		/// InitializeUI through it.
		/// </summary>
		public BeginnersLeagueSceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList)
			: base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
		{
			onAssetInitialized += OnAssetInitialized;
		}

		public static BeginnersLeagueSceneManager CreateSceneManager(GameObject parentObject)
		{
			var itemPrefabNames = new string[]{ m_listRankingPrefabName, m_listPennantPrefabName };
			return new BeginnersLeagueSceneManager(parentObject, AssetLoader.Type.BeginnersLeague, m_uiRootBeginnersLeaguePrefabName, itemPrefabNames);
		}

		private void OnAssetInitialized(object sender, object args)
		{
			// A null root skips InitializeUI, so every window field stays null and onInitialized
			// is not raised.
			GameObject	root = (GameObject)args;
			if (root != null)
			{
				InitializeUI();
			}
		}

		public override void Dispose()
		{
			// Undoes the top bar depth change made by Start or by a successful Entry response,
			// then destroys the scene root before base disposal.
			WindowManager.UndoTopBarDepth();
			UnityEngine.Object.Destroy(SceneRoot);
			base.Dispose();
		}
		
		public void InitializeUI()
		{
			GameObject	go;

			// カメラは切っておかないと競合して壊れる
			if ((go = UnityExtention.FindChildPath(SceneRoot, "Camera")) != null)
			{
				go.SetActive(false);
			}

			// Each window is created only when its panel set is found; otherwise the field stays
			// null and GetWindow returns null for it.
			if ((go = GetPanelSetObject("Panel_Set_BeginnersLeague")) != null)
			{
				m_topWindow	= new BeginnersLeagueTopWindow(this, go);
				m_topWindow.onClose += OnCloseTop;
			}

			if ((go = GetPanelSetObject("Panel_Set_Secretary_Event")) != null)
			{
				m_eventWindow = new BeginnersLeagueEventWindow(this, go);
			}

			if ((go = GetPanelSetObject("Panel_Set_Select")) != null)
			{
				m_selectWindow = new BeginnersLeagueSelectWindow(this, go);
			}
		
			if ((go = GetPanelSetObject("Panel_Set_Guide")) != null)
			{
				m_guideWindow = new BeginnersLeagueGuideWindow(this, go);
			}

			// Raised without a null check, so a listener must be attached before the assets finish
			// loading.
			onInitialized(this, null);
		}

		public void Start()
		{
			// Requires that InitializeUI has already created the top window.
			WindowManager.ChangeTopBarDepth(20, false);
			m_topWindow.Open(null);
		}

		/// <summary>
		/// Fetches league progress first; on success the event window plays from the Goal message
		/// with no sound.
		/// </summary>
		public void StartAfterTutorial()
		{
			GetBeginnersLeagueProgress protocol = new GetBeginnersLeagueProgress();
			protocol.onReceiveResponse += OnReceiveBeginnersLeagueProgress;
			ProtocolManager.Request(protocol);
		}

		private void OnReceiveBeginnersLeagueProgress(ProtocolServiceBase res)
		{
			GetBeginnersLeagueProgress.Response getBeginnersLeagueProgressResponse = res.responseObject as GetBeginnersLeagueProgress.Response;
			if (getBeginnersLeagueProgressResponse.status == (int)ErrorCode.StatusCode.Success)
			{
				if (m_eventWindow != null)
				{
					m_eventWindow.onClose += OnCloseEvent;
					// Order matches the event window's Open: event type, starting message type,
					// progress response, and -1 so no sound plays.
					object[] param = new object[] { Zentenix.Define.CommonDefine.BeginnersLeagueEventType.BeginnersLeague, BeginnersLeagueEvent.MessageType.Goal, getBeginnersLeagueProgressResponse, -1 };
					m_eventWindow.Open(param);
				}
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)getBeginnersLeagueProgressResponse.status, (s) => {
						Finalize(Zentenix.Define.CommonDefine.QuestLink.None);
				});
			}
		}

		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		private void OnCloseTop(object sender, object args)
		{
			// The top window's close args are forwarded unchanged to Finalize and then to
			// onClosed.
			Finalize(args);
		}

		/// <summary>
		/// None comes from a message with no image and is not final, so the handler stays attached
		/// until a real close status arrives.
		/// </summary>
		private void OnCloseEvent(object sender, object args)
		{
			BeginnersLeagueEventWindow.CloseStatus status = (BeginnersLeagueEventWindow.CloseStatus)(int)args;

			if (status == BeginnersLeagueEventWindow.CloseStatus.None)
			{
				return;
			}

			if (m_eventWindow != null)
			{
				m_eventWindow.onClose -= OnCloseEvent;
			}

			// サーバ通知
			if (status == BeginnersLeagueEventWindow.CloseStatus.OK)
			{
				var protocol = new UpdateBeginnersLeagueProgress();
				protocol.request.type	= (int)UpdateProgressType.Entry;
				protocol.onReceiveResponse += OnReceiveUpdateBeginnersLeagueProgress_Entry;
				ProtocolManager.Request(protocol);
			}

			// End matches neither branch, so the handler is removed with no request sent and the
			// scene stays open.
			if (status == BeginnersLeagueEventWindow.CloseStatus.Cancel)
			{
				var protocol = new UpdateBeginnersLeagueProgress();
				protocol.request.type	= (int)UpdateProgressType.NoEntry;
				protocol.onReceiveResponse += OnReceiveUpdateBeginnersLeagueProgress_NoEntry;
				ProtocolManager.Request(protocol);
			}
		}

		/// <summary>
		/// On success the league top window opens and onEntry fires; any error shows a dialog and
		/// then leaves the scene.
		/// </summary>
		private void OnReceiveUpdateBeginnersLeagueProgress_Entry(ProtocolServiceBase res)
		{
			UpdateBeginnersLeagueProgress.Response	updateBeginnersLeagueProgress = res.responseObject as UpdateBeginnersLeagueProgress.Response;
			if (updateBeginnersLeagueProgress.status == (int)ErrorCode.StatusCode.Success)
			{
				// Repeats Start's depth change and opening, so a joined player lands on the league
				// top window.
				WindowManager.ChangeTopBarDepth(20, false);
				m_topWindow.Open(null);

				if (onEntry != null)
				{
					onEntry(this, null);
				}
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)updateBeginnersLeagueProgress.status, (s) => {
					Finalize(Zentenix.Define.CommonDefine.QuestLink.None);
				});

			}
		}

		private void OnReceiveUpdateBeginnersLeagueProgress_NoEntry(ProtocolServiceBase res)
		{
			UpdateBeginnersLeagueProgress.Response updateBeginnersLeagueProgress = res.responseObject as UpdateBeginnersLeagueProgress.Response;
			if (updateBeginnersLeagueProgress.status == (int)ErrorCode.StatusCode.Success)
			{
				// A successful decline ends the scene with no quest link.
				Finalize(Zentenix.Define.CommonDefine.QuestLink.None);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)updateBeginnersLeagueProgress.status, (s) => {
					Finalize(Zentenix.Define.CommonDefine.QuestLink.None);
				});
			}
		}

		private void Finalize(object args)
		{
			// 外部呼出を非同期に行うと処理が重なる場合がある
			AppUISystem _appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if(_appUISystem != null)
			{
				// The scene is removed before onClosed is raised, so listeners see it already
				// gone.
				_appUISystem.RemoveUIScene(this);
			}
			
			if(onClosed != null)
			{
				onClosed(this, args);
			}
		}

		public AppUIWindow GetWindow(WindowType type)
		{
			AppUIWindow	window	= null;
			// Any other value falls through and returns null, as does a window whose panel was
			// missing; callers cast the result to the concrete window type.
			switch (type)
			{
			case WindowType.Top:
				window	= m_topWindow;
				break;
			case WindowType.Event:
				window	= m_eventWindow;
				break;
			case WindowType.Select:
				window	= m_selectWindow;
				break;
			case WindowType.Guide:
				window	= m_guideWindow;
				break;
			}

			return window;
		}
	}
}
