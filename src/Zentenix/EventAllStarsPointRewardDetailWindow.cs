/*
 * A window that shows the point breakdown carried in a StartGvgGame response: base points,
 * special-effect bonus, GP bonus, combo bonus, boost-time bonus and total. Open casts its argument
 * and passes it to Setup. Setup writes each value into its label through a GetText template with
 * one wildcard, then shows the window. The close button closes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	// 対戦ポイント詳細
	public class EventAllStarsPointRewardDetailWindow : AppUIWindow
	{
		//=========================================================================
		// コンポーネントラベル
		//=========================================================================
		private AppUIButton m_closeButton;
		/// <summary>
		/// Each label is rewritten from response.point on every Open, so nothing from an earlier
		/// opening stays visible.
		/// </summary>
		private AppUILabel m_basePointLabel;
		private AppUILabel m_specialBonusLabel;
		private AppUILabel m_gpBonusLabel;
		private AppUILabel m_comboBonusLabel;
		private AppUILabel m_boostTimeLabel;
		private AppUILabel m_totalPointLabel;

		public EventAllStarsPointRewardDetailWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		//=========================================================================
		// コンポーネント初期化
		//=========================================================================
		public void InitializeUI()
		{
			// objectから取る
			m_closeButton = GetButton("Panel_Reward_Detail/Button_Close");
			if (m_closeButton != null)
			{
				m_closeButton.onClick += OnClickClose;
			}

			m_basePointLabel = GetLabel("Panel_Reward_Detail/Label_Pt");
			m_specialBonusLabel = GetLabel("Panel_Reward_Detail/Label_Effect");
			m_gpBonusLabel = GetLabel("Panel_Reward_Detail/Label_GP_Bonus");
			m_comboBonusLabel = GetLabel("Panel_Reward_Detail/Label_Combo_Bonus");
			m_boostTimeLabel = GetLabel("Panel_Reward_Detail/Label_Boost_Time");
			m_totalPointLabel = GetLabel("Panel_Reward_Detail/Label_Total_Pt");
		}

		//=========================================================================
		// ウィンドウオープン
		//=========================================================================
		public override void Open(object args)
		{
			// This is a direct cast, so args must be a StartGvgGame.Response; any other type
			// throws before Setup runs.
			Setup((ProtocolService.StartGvgGame.Response)args);
		}

		//=========================================================================
		// ウィンドウセットアップ
		//=========================================================================
		private void Setup(ProtocolService.StartGvgGame.Response startGvgGameResponse)
		{
			// 基礎ポイント
			{
				// All six blocks follow the same pattern: one numeric field is turned into a
				// string and put into its wildcard in a detail text.
				Dictionary<TextWildCard, string> wildcardList = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.RewardBasePoint, startGvgGameResponse.point.basePoint.ToString() }
					};
				m_basePointLabel.Text = GetText(TextId.EVENT_GVGPOINT_DETAIL_BASIC_NUM, wildcardList, false);
			}

			// 要素ボーナスポイント
			{
				Dictionary<TextWildCard, string> wildcardList = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.RewardSpecialBonus, startGvgGameResponse.point.specialEffectPer.ToString() }
					};
				m_specialBonusLabel.Text = GetText(TextId.EVENT_GVGPOINT_DETAIL_SPECIAL_ORDER_BONUS_NUM, wildcardList, false);
			}

			// GPボーナスポイント
			{
				Dictionary<TextWildCard, string> wildcardList = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.RewardGpBonus, startGvgGameResponse.point.gpBonusRate.ToString() }
					};
				m_gpBonusLabel.Text = GetText(TextId.EVENT_GVGPOINT_DETAIL_GP_BONUS_NUM, wildcardList, false);

			}
			// コンボボーナスポイント
			{
				Dictionary<TextWildCard, string> wildcardList = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.RewardComboBonus, startGvgGameResponse.point.comboBonusRate.ToString() }
					};
				m_comboBonusLabel.Text = GetText(TextId.EVENT_GVGPOINT_DETAIL_COMBO_BONUS_NUM, wildcardList, false);
			}

			// 回復Boostポイント
			{
				Dictionary<TextWildCard, string> wildcardList = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.EventGvgBonusTimeRate, startGvgGameResponse.point.boostTimeRate.ToString() }
					};
				m_boostTimeLabel.Text = GetText(TextId.EVENT_GVGPOINT_DETAIL_BONUS_TIME_BONUS_NUM, wildcardList, false);
				// Of the six labels, only this one gets NoLocalize, and it is called after its
				// text has been set.
				m_boostTimeLabel.NoLocalize();
			}

			// トータルポイント
			{
				Dictionary<TextWildCard, string> wildcardList = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.TotalPoint, startGvgGameResponse.point.totalPoint.ToString() }
					};
				m_totalPointLabel.Text = GetText(TextId.EVENT_GVGPOINT_DETAIL_TOTAL, wildcardList, false);
			}

			// base.Open is called only after all six labels are filled.
			base.Open();
		}

		public void OnClickClose(object sender, object args)
		{
			// Closes without a result value, unlike the GP select window, which closes with the
			// chosen amount.
			Close();
		}

	}
}
