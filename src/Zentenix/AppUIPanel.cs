/*
 * Holds the UIPanel and UIElement of a GameObject and keeps a list of child controls. AddUIControl
 * sets each child's Parent to this panel before storing it, and Finalize only clears the list
 * without finalizing the children.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix {
	public class AppUIPanel : AppUIControl {
		//====================================================================================
		// メンバー定義
		//====================================================================================
		private UIPanel m_uiPanel;
		/// <summary>
		/// Null when the GameObject has no UIElement; it is protected so subclasses can read it.
		/// </summary>
		protected UIElement m_uiElement;

		private List<AppUIControl> m_uiList = new List<AppUIControl>();
		
		//====================================================================================
		// メソッド定義
		//====================================================================================
		//============================================================
		// コンストラクタ
		//============================================================
		public AppUIPanel(AppUIControl parent, GameObject go) : base(parent, go) {
			m_uiPanel = go.GetComponent<UIPanel>();
			if(m_uiPanel != null) {
			}
			m_uiElement = go.GetComponent<UIElement>();
			if(m_uiElement != null) {
			}
		}

		public void Finalize() {
			m_uiList.Clear();
		}

		//============================================================
		// 更新
		//============================================================
		public void Update(float elapsedTime) {
		}

		/// <summary>
		/// Parent is set first so the child points back to this panel. Entries leave the list only
		/// when Finalize clears it as a whole.
		/// </summary>
		public void AddUIControl(AppUIControl uiControl) {
			uiControl.Parent = this;
			m_uiList.Add(uiControl);
		}
		
		//============================================================
		// private
		//============================================================
		private void _OnClickPanel() {
		}
	}
}
