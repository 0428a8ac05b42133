using UnityEngine;
using Zentenix.Define;
using System;

namespace Zentenix
{
	/// <summary>
	/// 合宿スタンプ表示Window.
	/// </summary>
	public class TrainingCampStampWindow : AppUIWindow
	{
		/// <summary>
		/// 閉じるボタン.
		/// </summary>
		private AppUIButton m_closeButton = null;

		/// <summary>
		/// スタンプ獲得最大枚数.
		/// </summary>
		private readonly int STAMP_MAX = 10;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="parent">親Dialogインスタンス.</param>
		/// <param name="go">ウィンドウオブジェクト.</param>
		public TrainingCampStampWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		/// <summary>
		/// 画面初期化.
		/// </summary>
		public void InitializeUI()
		{
			m_closeButton = GetButton("Panel_Stamp_Confirmation/Button_Close");

			if(m_closeButton != null)
			{
				m_closeButton.onClick += OnClickClose;
			}
		}

		/// <summary>
		/// 開く
		/// </summary>
		public override void Open(System.Object args)
		{
			// args must be a boxed int; null or any other type throws.
			int stamp = (int)args;
			Setup(stamp);
			Open();
		}

		void Setup(int stamp_num)
		{
			// スタンプ用のGameObjetを取得
			GameObject go;

			// The first stamp_num stamp objects are shown and the rest hidden, so 3 shows Stamp_1
			// to Stamp_3. Zero or less hides all, and values above STAMP_MAX show all ten.
			for (int i = 0; i < STAMP_MAX; i++)
			{
				// 順番に取得
				go = UnityExtention.FindChildPath(this.gameObject, "Panel_Stamp_Confirmation/Stamp/Stamp_" + (i + 1));
				// 存在しない場合はスルー
				if (go == null) continue;
				// 活性非活性を切り替える
				if (i < stamp_num)
				{
					go.SetActive(true);
				}
				else
				{
					go.SetActive(false);
				}
			}
		}

		/// <summary>
		/// 閉じるボタンタップ.
		/// </summary>
		/// <param name="sender">イベント送信者.</param>
		/// <param name="args">イベント引数.</param>
		private void OnClickClose(object sender, object args)
		{
			Close();
		}
	}
}
