/*
 * Window over the first drumroll panel. On construction it looks up the Decide, Cancel and reset
 * buttons by path and subscribes a handler to each one it finds. None of the three handlers
 * changes any state.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// フリーエージェント契約選択ウィンドウ
	/// </summary>
	public class ContractFreeDrumrollSortWindow : AppUIWindow
	{
		private AppUIButton m_okButton = null;
		private AppUIButton m_cancelButton = null;
		private AppUIButton m_resetButton = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="parent">親</param>
		/// <param name="go">GameObject</param>
		public ContractFreeDrumrollSortWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI(go);
		}

		public enum EventType : int
		{
			GotoMain = 0,
		}

		//ボタン
		private static readonly string UI_BUTTON_NAME_BUTTON_OK = "Panel_Drumroll_Window_1/Button_Decide";
		private static readonly string UI_BUTTON_NAME_BUTTON_CANCEL = "Panel_Drumroll_Window_1/Button_Cancel";
		private static readonly string UI_BUTTON_NAME_BUTTON_RESET = "Panel_Drumroll_Window_1/Button_Cancel";
		
		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// UI初期化
		/// </summary>
		/// <param name="rootObject">rootオブジェクト</param>
		private void InitializeUI(GameObject rootObject)
		{
			if ((m_okButton = GetButton(UI_BUTTON_NAME_BUTTON_OK)) != null) {
				m_okButton.onClick += OnClickOkButton;
			}
			if ((m_cancelButton = GetButton(UI_BUTTON_NAME_BUTTON_CANCEL)) != null) {
				m_cancelButton.onClick += OnClickCancelButton;
			}
			// Lookups that return null are skipped, so a missing button only leaves its field
			// null.
			if ((m_resetButton = GetButton(UI_BUTTON_NAME_BUTTON_RESET)) != null) {
				m_resetButton.onClick += OnClickResetButton;
			}
		}

        /// <summary>
        /// 確認ウィンドウにて[OK]ボタン押下時の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">引数</param>
        private void OnClickOkButton(System.Object sender, System.Object args)
        {

        }

		/// <summary>
		/// 確認ウィンドウにて[キャンセル]ボタン押下時の処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="args">引数</param>
		private void OnClickCancelButton(System.Object sender, System.Object args)
        {

        }

		/// <summary>
		/// リセットボタン
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="args">引数</param>
		private void OnClickResetButton(System.Object sender, System.Object args)
        {

		}


	}
}
