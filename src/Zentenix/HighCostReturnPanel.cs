/*
 * Confirms or postpones the start of a high-cost challenge. It opens on a HighCostReturnPanelOpen
 * cue, disabling the button that sent it, or on a HighCostScoutRetry cue, and hides the main
 * panel's banner while open. It closes on pending, on a successful start, or on a HighCost bonus
 * timeout, and restores the banner only when the ScoutModel has bannerInfo. The model comes from
 * the first MainPanelOpen cue and must arrive before the open cues, which read it.
 */
using UnityEngine;

namespace Zentenix
{
	public class HighCostReturnPanel : UIElement, ICueReceiver<ScoutCue>
	{
		Cue.CallBackTable<ScoutCue> callBackTable;

		//選択中かチャレンジ中かを判定
		UIButton Button;
		ScoutModel Scout;

		/// <summary>
		/// Lets a HighCost timeout close the panel only while it is open.
		/// </summary>
		public bool openFlg = false;
		ScoutMainPanel scoutMainPanel = null;

		void Start()
		{
			scoutMainPanel = FindElement<ScoutMainPanel>();
			AddCueReceiver(Cue.Stream.Scout, this);
		}

		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			base.OnDestroy();
		}

		public void OnReceivedCue(ScoutCue cue)
		{
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<ScoutCue>
				{
					{ ScoutCue.Id.MainPanelOpen, OnReceivedCue_ScoutModelSet },
					{ ScoutCue.Id.HighCostReturnPanelOpen, OnReceivedCue_MainPanelOpen },
					{ ScoutCue.Id.HighCostScoutRetry, OnReceivedCue_MainPanelRetry },
					{ ScoutCue.Id.BonusTimeEnd, c => HighCostTimeOut((Zentenix.Scout.ScoutBonusId)c.parameter) },
				};
			}
			callBackTable.Execute(cue);
		}
		public void HighCostTimeOut(Zentenix.Scout.ScoutBonusId id)
		{
			if (id != Zentenix.Scout.ScoutBonusId.HighCost)
			{
				return;
			}
			if (openFlg)
			{
				PanelClose();
			}
		}

		void OnReceivedCue_ScoutModelSet(ScoutCue cue)
		{
			if (this.Scout == null)
			{
				this.Scout = (ScoutModel)cue.parameter;
			}
		}

		void OnReceivedCue_MainPanelRetry(ScoutCue cue)
		{
			openFlg = true;

			scoutMainPanel.Widget.BannerPanel.SetActive(false);
			Open();
		}

		void OnReceivedCue_MainPanelOpen(ScoutCue cue)
		{
			//チャレンジボタンを非アクティブ
			if (cue.parameter != null)
			{
				Button = (UIButton)cue.parameter;
				Button.isEnabled = false;
			}
			//retryなしスカウト結果でのHiCostバナー押下の場合
			if (Scout.highCostAbendType)
			{
				PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.HighCostScoutStart).With(false));
				return;
			}
			openFlg = true;

			scoutMainPanel.Widget.BannerPanel.SetActive(false);
			Open();
		}

		void PanelClose()
		{
			openFlg = false;
			if (Scout.bannerInfo != null)
			{
				scoutMainPanel.Widget.BannerPanel.SetActive(true);
			}
			Close();
		}

		public void OnClickPending()
		{
			//チャレンジボタン選択前状態に戻す
			Button.isEnabled = true;
			//ウインドウを閉じる
			PanelClose();
		}

		public void OnClickStart()
		{
			//つくたまが足りなかったらアラートを出す
			if (10000 > Scout.scoutInfo.pointInfo.ap)
			{
				PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.ScoutCautionPanelOpen));
				return;
			}
			//YCが足りている。チャレンジ開始
			PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.HighCostScoutStart).With(false));
			//チャレンジボタンの選択を解除
			Button.isEnabled = true;
			// The button is re-enabled before closing so the challenge can be chosen again later.
			PanelClose();
		}
	}
}
