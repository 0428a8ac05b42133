/*
 * Shows the result popup after a lost game and lets the player spend an owned count to continue.
 * Open takes player info, the owned count, the count needed and the continue number, and Setup
 * shows the continue panel when the owned count covers the need or the buy panel otherwise.
 * Continue moves to a confirm panel, whose OK closes with the player info and whose cancel goes
 * back through Setup. Buy opens the shop and re-runs Setup with the refreshed count, and both end
 * buttons close with no result. The three panels are kept in objectList so ChangeWindow can show
 * exactly one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class DreamScoutGameResultWindow : AppUIWindow
	{
		/// <summary>
		/// 結果ごとのキャプション要素
		/// </summary>
		private class ResultCaptionObject
		{
			/// <summary>
			/// キャプション全体をまとめたオブジェクト
			/// </summary>
			public GameObject capObject;

			/// <summary>
			/// タイトル
			/// </summary>
			public AppUILabel titleLabel;

			/// <summary>
			/// キャプション文章
			/// </summary>
			public AppUILabel captionLabel;

			/// <summary>
			/// 残りダイヤ数
			/// </summary>
			public AppUILabel countLabel;

			/// <summary>
			/// 確定イベント
			/// </summary>
			public AppUIButton decideButton;

			/// <summary>
			/// キャンセルイベント
			/// </summary>
			public AppUIButton cancelButton;
		}

		//勝敗ごとのキャプション
		private ResultCaptionObject m_continueCaption;
		private ResultCaptionObject m_confirmCaption;
		private ResultCaptionObject m_buyCaption;

		//勝敗ごとのキャプションオブジェクトのリスト
		List<GameObject> objectList;

		//持ってるダイヤ
		private int currentBallNum = 0;
		
		//消費ダイヤ
		private int needBallNum = 0;

		//コンティニュー回数
		private int continueNum = 0;

		//通信で必要な変数
		private ProtocolService.Param.MiniPlayerInfo playerInfo;

		public DreamScoutGameResultWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			// Holds the three panel roots found below; ChangeWindow toggles only these.
			objectList = new List<GameObject>();

			m_continueCaption = new ResultCaptionObject();
			m_confirmCaption = new ResultCaptionObject();
			m_buyCaption = new ResultCaptionObject();


			m_continueCaption.capObject = GetGameObjectFromPath("Panel_Game_Result/Lose_1");
			// Unity's GameObject bool test keeps a missing or destroyed panel out of the list.
			if(m_continueCaption.capObject) {
				objectList.Add(m_continueCaption.capObject);
				
			}
			m_continueCaption.titleLabel = GetLabel("Panel_Game_Result/Lose_1/Label_Title");
			m_continueCaption.captionLabel = GetLabel("Panel_Game_Result/Lose_1/Label_Caption");
			// The localizer component is disabled so the caption and count text set in code is not
			// replaced by localized text.
			if (m_continueCaption.captionLabel != null
			   && m_continueCaption.captionLabel.gameObject.GetComponent<UILocalizeCustom>() != null)
			{
				m_continueCaption.captionLabel.gameObject.GetComponent<UILocalizeCustom>().enabled = false;
			}

			
			m_continueCaption.countLabel = GetLabel("Panel_Game_Result/Lose_1/Label_Count");
			if (m_continueCaption.countLabel != null
			   && m_continueCaption.countLabel.gameObject.GetComponent<UILocalizeCustom>() != null)
			{
				m_continueCaption.countLabel.gameObject.GetComponent<UILocalizeCustom>().enabled = false;
			}
			
			m_continueCaption.decideButton = GetButton("Panel_Game_Result/Lose_1/Button_Continue");
			if (m_continueCaption.decideButton != null)
			{
				m_continueCaption.decideButton.onClick += new AppUIEventHandler(OnClickContinueDecide);
			}

			m_continueCaption.cancelButton = GetButton("Panel_Game_Result/Lose_1/Button_End");
			if (m_continueCaption.cancelButton != null)
			{
				m_continueCaption.cancelButton.onClick += new AppUIEventHandler(OnClickClose);
			}


			
			m_confirmCaption.capObject = GetGameObjectFromPath("Panel_Game_Result/Lose_3");
			if(m_confirmCaption.capObject) {
				objectList.Add(m_confirmCaption.capObject);
			}
			m_confirmCaption.titleLabel = GetLabel("Panel_Game_Result/Lose_3/Label_Title");
			m_confirmCaption.captionLabel = GetLabel("Panel_Game_Result/Lose_3/Label_Caption");
			if (m_confirmCaption.captionLabel != null
			   && m_confirmCaption.captionLabel.gameObject.GetComponent<UILocalizeCustom>() != null)
			{
				m_confirmCaption.captionLabel.gameObject.GetComponent<UILocalizeCustom>().enabled = false;
			}
			
			m_confirmCaption.countLabel = GetLabel("Panel_Game_Result/Lose_3/Label_Count");
			if (m_confirmCaption.countLabel != null
			&& m_confirmCaption.countLabel.gameObject.GetComponent<UILocalizeCustom>() != null)
			{
				m_confirmCaption.countLabel.gameObject.GetComponent<UILocalizeCustom>().enabled = false;
			}

			m_confirmCaption.decideButton = GetButton("Panel_Game_Result/Lose_3/Button_OK");
			if (m_confirmCaption.decideButton != null)
			{
				m_confirmCaption.decideButton.onClick += new AppUIEventHandler(OnClickConfirmDecide);
			}
			m_confirmCaption.cancelButton = GetButton("Panel_Game_Result/Lose_3/Button_Cancel");
			if (m_confirmCaption.cancelButton != null)
			{
				m_confirmCaption.cancelButton.onClick += new AppUIEventHandler(OnClickConfirmCancel);
			}
			

			m_buyCaption.capObject = GetGameObjectFromPath("Panel_Game_Result/Lose_2");
			if(m_buyCaption.capObject) {
				objectList.Add(m_buyCaption.capObject);
			}
			m_buyCaption.titleLabel = GetLabel("Panel_Game_Result/Lose_2/Label_Title");
			m_buyCaption.captionLabel = GetLabel("Panel_Game_Result/Lose_2/Label_Caption");
			if (m_buyCaption.captionLabel != null
			   && m_buyCaption.captionLabel.gameObject.GetComponent<UILocalizeCustom>() != null)
			{
				m_buyCaption.captionLabel.gameObject.GetComponent<UILocalizeCustom>().enabled = false;
			}
			
			m_buyCaption.countLabel = GetLabel("Panel_Game_Result/Lose_2/Label_Count");
			if (m_buyCaption.countLabel != null
			&& m_buyCaption.countLabel.gameObject.GetComponent<UILocalizeCustom>() != null)
			{
				m_buyCaption.countLabel.gameObject.GetComponent<UILocalizeCustom>().enabled = false;
			}

			m_buyCaption.decideButton = GetButton("Panel_Game_Result/Lose_2/Button_Continue");
			if (m_buyCaption.decideButton != null)
			{
				m_buyCaption.decideButton.onClick += new AppUIEventHandler(OnClickBuyDecide);
			}
			m_buyCaption.cancelButton = GetButton("Panel_Game_Result/Lose_2/Button_End");
			if (m_buyCaption.cancelButton != null)
			{
				m_buyCaption.cancelButton.onClick += new AppUIEventHandler(OnClickBuyCancel);
			}
		}

		/// <summary>
		/// This override does not call the base Open itself; the window is shown in ChangeWindow,
		/// so args that are not an object array leave it hidden.
		/// </summary>
		public override void Open(object args)
		{ 
			//勝敗オブジェクトを表示する前に消しておく
			GameObject nowObject = GetGameObjectFromPath("Panel_Game_Result/Win");
			if(nowObject != null) {
				nowObject.SetActive(false);
			}
			nowObject = GetGameObjectFromPath("Panel_Game_Result/Lose");
			if(nowObject != null) {
				nowObject.SetActive(false);
			}
			
			WindowType = AppUIWindow.Type.PopUp;

			// Expects player info, then boxed ints for the owned count, the needed count and the
			// continue number.
			if(args is object[]) {
				object[] data = (object[])args;
				playerInfo = (ProtocolService.Param.MiniPlayerInfo) data[0];
				currentBallNum = (int) data[1];
				needBallNum = (int)data[2];
				continueNum = (int)data[3];

				Setup();
			}
		}

		/// <summary>
		/// ダイヤ処理を返すように変更したため、所持ダイヤ数で処理を分ける
		/// (メッセージが枝分かれするだけ)
		/// </summary>
		private void Setup()
		{
			ResultCaptionObject screen = m_continueCaption; 
			string text = TextId.EVENT_DREAMSCOUT_COUNTINUE_TEXT;
			TextWildCard wild = TextWildCard.EventDreamscoutContinueNum;

			// Example: owning 3 with 5 needed shows the buy panel; owning 5 with 5 needed shows
			// the continue panel.
			if(currentBallNum >= needBallNum) {
				screen = m_continueCaption; 
			} else {
				screen = m_buyCaption;
			}

			// Both panels get the same caption text built from the needed count and the continue
			// number; only the panel differs.
			screen.captionLabel.Text = GetText(text,new Dictionary<TextWildCard, string>()
				{
					{wild,needBallNum.ToString()},
					{TextWildCard.EventDreamscoutLoopCount,continueNum.ToString()}
				});

			screen.countLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_H_AND_L_ITEM_DIALOG_TSUKUBALL_COUNT,new Dictionary<TextWildCard, string>()
				{
					{TextWildCard.EventDreamscoutNumerator,currentBallNum.ToString()}
				});
			// Also reached from the confirm cancel and from a successful shop purchase, so the
			// panel is recomputed each time.
			ChangeWindow(screen);
		}

		private void OnClickClose(object sender, object args)
		{
			// Resets the PopUp type set in Open before closing.
			WindowType = AppUIWindow.Type.None;
			Close();
		}

		private void OnClickConfirmCancel(object sender, object args)
		{
			Setup();
		}

		private void OnClickBuyCancel(object sender, object args)
		{
			WindowType = AppUIWindow.Type.None;
			Close();
		}

		private void ChangeWindow(ResultCaptionObject result)
		{
			foreach(GameObject obj in objectList) {
				// Each listed panel is active only when it is the requested one.
				NGUITools.SetActive(obj,obj == result.capObject);
			}
			// The parameterless Open shows the window with the PopUp type set in Open.
			Open();
		}

		private void OnClickContinueDecide(object sender, object args)
		{
			//コンテニュー可能なのでコンティニューキャプションを使用する
			m_confirmCaption.captionLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_COUNTINUE_CONFIRM,new Dictionary<TextWildCard, string>()
				{
					{TextWildCard.EventDreamscoutContinueNum,needBallNum.ToString()},
					{TextWildCard.EventDreamscoutLoopCount,continueNum.ToString()}
				});
			
			m_confirmCaption.countLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_H_AND_L_ITEM_DIALOG_TSUKUBALL_COUNT,new Dictionary<TextWildCard, string>()
				{
					{TextWildCard.EventDreamscoutNumerator,currentBallNum.ToString()}
				});
			ChangeWindow(m_confirmCaption);
		}

		/// <summary>
		/// ショップに飛ばす処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void OnClickBuyDecide(object sender, object args)
		{
			MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(delegate(bool resultOk)
			{
				if(resultOk){
					// The owned count is re-read from the application model after a purchase; for
					// example owning 2 with 5 needed and buying up to 10 makes Setup switch to the
					// continue panel.
					currentBallNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
					Setup();
				}
			});

		}

		private void OnClickConfirmDecide(object sender, object args)
		{
			WindowType = AppUIWindow.Type.None;
			// The player info is handed to the close listeners as the continue result; the other
			// close paths pass nothing.
			Close(playerInfo);
		}

	}
}
