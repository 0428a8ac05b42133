/*
 * Wraps an NGUI UILabel found on the given GameObject or below it, and exposes its text and color.
 * The constructor uses the GameObject itself when its name starts with "Label_"; otherwise it uses
 * the child that FindChildForwardMatch returns for that prefix. If no label is found, Text reads
 * null and SetColor and the Text setter do nothing.
 */
using UnityEngine;
using System;

namespace Zentenix {
	public class AppUILabel : AppUIControl {
		//====================================================================================
		// メンバー定義
		//====================================================================================
		private UILabel m_nguiLabel;
		
		//====================================================================================
		// メソッド定義
		//====================================================================================
		//============================================================
		// コンストラクタ
		//============================================================
		public AppUILabel(AppUIControl parent, GameObject go) : base(parent, go) {
			//----------------------------------------------------------------------
			// objectを取得する
			if(go.name.IndexOf("Label_") == 0) {
				GameObject labelGo = go;
				m_nguiLabel = labelGo.GetComponent<UILabel>();
			}
			else {
				GameObject labelGo = go.FindChildForwardMatch("Label_");
				if(labelGo != null) {
					m_nguiLabel = labelGo.GetComponent<UILabel>();
				}
			}
		}

		//============================================================
		// プロパティ定義
		//============================================================
		public String Text {
			set {
				if(m_nguiLabel != null) {
					m_nguiLabel.text = value;
				}
			}
			get {
				if(m_nguiLabel != null) {
					return m_nguiLabel.text;
				}
				// A missing label reads as null, not as an empty string.
				return null;
			}
		}
		
		//============================================================
		// 色設定処理
		//============================================================
		public void SetColor(Color color) {
			if(m_nguiLabel != null) {
				m_nguiLabel.color = color;
			}
		}
	}
}
