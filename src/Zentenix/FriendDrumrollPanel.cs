using Zentenix;
using UnityEngine;

namespace Zentenix {
	/// <summary>
	/// フレンド用ガチャランダム演出のパネル
	/// </summary>
	public class FriendDrumrollPanel : UIElement
	{
		/// <summary>
		/// Both are cleared in OnDestroy; only the submit button gets a handler.
		/// </summary>
		public UIButton submitButton;  // 決定ボタン
		public UIButton cancelButton;  // キャンセルボタン

		/// <summary>
		/// 初期化処理
		/// </summary>
		void Start()
		{
			// 決定ボタンのイベント登録
			EventDelegate.Add(submitButton.onClick, OnClickSubmit);
		}

		public override void OnDestroy() {
			submitButton = null;
			cancelButton = null;
			base.OnDestroy();
		}

		void Update()
		{
			
		}

		/// <summary>
		/// 決定ボタン押下時 
		/// </summary>
		void OnClickSubmit()
		{
			SeHandler.Play (SystemSeID.Click);
		}
	}
}
