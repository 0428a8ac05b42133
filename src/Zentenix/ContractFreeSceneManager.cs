/*
 * Builds the free-agent scene's windows from child objects of the scene root and lets other code
 * find them by root path name. Only the top and confirmation windows are created and registered,
 * and the top window opens right away. ContractFreeSceneWorker constructs this class and calls
 * Start. It later forwards each finished list request through OnBatterList, OnPitcherList and
 * OnManagerList to the top window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// フリーエージェント契約シーン管理
	/// </summary>
	public class ContractFreeSceneManager : AppUIScene
	{
		public static readonly string WINDOW_ROOT_NAME_TOP = "Panel_Set_ContractFree";
		public static readonly string WINDOW_ROOT_NAME_CONFIRM = "Panel_Set_Confirmation_Window";
		public static readonly string WINDOW_ROOT_NAME_DRUMROLL_SORT = "Panel_Set_Drumroll_Window_1";
		public static readonly string WINDOW_ROOT_NAME_DRUMROLL_FILTER = "Panel_Set_Drumroll_Window_2";
		private ContractFreeTopWindow m_topWindow = null;

		private AppUIButton m_button_openTop = null;
		private AppUIButton m_button_openConfirm = null;
		private AppUIButton m_button_openDrumrollSort = null;
		private AppUIButton m_button_openDrumrollFilter = null;

		/// <summary>
		/// Keyed by the WINDOW_ROOT_NAME_* path. Only windows whose root object was found are
		/// added, so callers must null-check GetWindow.
		/// </summary>
		private Dictionary<string, AppUIWindow> m_nameToWindowTbl = new Dictionary<string, AppUIWindow>();

		public ContractFreeSceneManager(GameObject go) : base(go)
		{
			InitializeUI();
		}

		/// <summary>
		/// UI初期化
		/// </summary>
		public void InitializeUI()
		{
			// 各ウィンドウ生成
			GameObject windowRootObj = gameObject.FindChildPath(WINDOW_ROOT_NAME_TOP);
			if (windowRootObj != null) {
				// The top window is also kept in its own field so the list callbacks below can
				// reach it without a lookup.
				m_topWindow = new ContractFreeTopWindow(this, windowRootObj);

				m_nameToWindowTbl[WINDOW_ROOT_NAME_TOP] = m_topWindow;
			}

			// 各ウィンドウ生成
			windowRootObj = gameObject.FindChildPath(WINDOW_ROOT_NAME_CONFIRM);
			if (windowRootObj != null) {
				m_nameToWindowTbl[WINDOW_ROOT_NAME_CONFIRM] = new ContractFreeConfirmWindow(this, windowRootObj);
			}

			AppUIWindow window = GetWindow(WINDOW_ROOT_NAME_TOP);
			if (window != null) {
				window.Open();
			}
		}

		//------------------------------------------------------
		private void OnClickOpenTopWindow(System.Object sender, System.Object args)
		{
			AppUIWindow window = null;
			if ((window = GetWindow(WINDOW_ROOT_NAME_TOP)) != null) {
				window.Open();
			}
		}
		
		//------------------------------------------------------
		private void OnClickOpenConfirmButton(System.Object sender, System.Object args)
		{
			AppUIWindow window = null;
			if ((window = GetWindow(WINDOW_ROOT_NAME_CONFIRM)) != null) {
				window.Open();
			}
		}

		/// <summary>
		/// 毎フレーム更新
		/// </summary>
		/// <param name="elapsedTime">経過時間</param>
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		/// <summary>
		/// ウィンドウ取得
		/// </summary>
		/// <param name="name">名前</param>
		/// <returns>ウィンドウのインスタンス</returns>
		public AppUIWindow GetWindow(string name)
		{
			// Unknown names, including windows whose root was not found, give null.
			if (m_nameToWindowTbl.ContainsKey(name))
			{
				return m_nameToWindowTbl[name];
			}
			
			return null;
		}

		/// <summary>
		/// The worker calls this right after construction, so the top window, already opened by
		/// InitializeUI, is opened a second time.
		/// </summary>
		public void Start() {
			if (m_topWindow != null) {
				m_topWindow.Open();
			}
		}

		/// <summary>
		/// These three methods forward to the top window and do nothing if it was not built; the
		/// worker calls them from its server callbacks after storing the matching list.
		/// </summary>
		public void OnBatterList(bool isListIn) {
			if (m_topWindow != null) {
				m_topWindow.OnReceiveFieldPlayers(isListIn);
			}
		}

		public void OnPitcherList() {
			if (m_topWindow != null) {
				m_topWindow.OnReceivePitchPlayers();
			}
		}

		public void OnManagerList() {
			if (m_topWindow != null) {
				m_topWindow.OnReceiveManagers();
			}
		}
	}

}
