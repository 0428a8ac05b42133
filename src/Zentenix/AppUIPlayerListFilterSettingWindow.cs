/*
 * Window with Decide, Cancel and Reset buttons looked up under "Panel_Drumroll_Window_1", and each
 * of them only closes the window. A button whose path is not found stays null and gets no handler.
 */
using UnityEngine;

namespace Zentenix {
	public class AppUIPlayerListFilterSettingWindow : AppUIWindow {
		//================================================================================
		// メンバー定義
		//================================================================================
		private AppUIButton m_decideButton;
		private AppUIButton m_cancelButton;
		private AppUIButton m_resetButton;

		//============================================================
		// コンストラクタ
		//============================================================
		public AppUIPlayerListFilterSettingWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, false, true) {
			initializeUI();
		}

		private void initializeUI() {
			m_decideButton = GetButton("Panel_Drumroll_Window_1/Button_Decide");
			if(m_decideButton != null) {
				m_decideButton.onClick += OnClick_DecideButton;
			}
			m_cancelButton = GetButton("Panel_Drumroll_Window_1/Button_Cancel");
			if(m_cancelButton != null) {
				m_cancelButton.onClick += OnClick_CancelButton;
			}
			m_resetButton = GetButton("Panel_Drumroll_Window_1/Button_Reset");
			if(m_resetButton != null) {
				m_resetButton.onClick += OnClick_ResetButton;
			}
		}

		/// <summary>
		/// Decide, cancel and reset all end the same way, and no filter values are read or changed
		/// here.
		/// </summary>
		private void OnClick_DecideButton(object sender, object args) {
			Close();
		}

		private void OnClick_CancelButton(object sender, object args) {
			Close();
		}

		private void OnClick_ResetButton(object sender, object args) {
			Close();
		}
	}
}
