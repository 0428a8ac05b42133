/*
 * Window with Decide and Cancel buttons looked up under "Panel_Drumroll_Window_2", and both of
 * them only close the window. A button whose path is not found stays null and gets no handler.
 */
using UnityEngine;

namespace Zentenix {
	public class AppUIPlayerListSortSettingWindow : AppUIWindow {
		//================================================================================
		// メンバー定義
		//================================================================================
		private AppUIButton m_decideButton;
		private AppUIButton m_cancelButton;

		//============================================================
		// コンストラクタ
		//============================================================
		public AppUIPlayerListSortSettingWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, false, true) {
			initializeUI();
		}

		private void initializeUI() {
			m_decideButton = GetButton("Panel_Drumroll_Window_2/Button_Decide");
			if(m_decideButton != null) {
				m_decideButton.onClick += OnClick_DecideButton;
			}
			m_cancelButton = GetButton("Panel_Drumroll_Window_2/Button_Cancel");
			if(m_cancelButton != null) {
				m_cancelButton.onClick += OnClick_CancelButton;
			}
		}

		/// <summary>
		/// Decide and cancel behave alike: neither reads nor applies a sort setting before closing.
		/// </summary>
		private void OnClick_DecideButton(object sender, object args) {
			Close();
		}

		private void OnClick_CancelButton(object sender, object args) {
			Close();
		}
	}
}
