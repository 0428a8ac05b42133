/*
 * Shows the event point breakdown from a StartExciteMatchEventGame response as a pop-up: base
 * points, the win count and its bonus, several rate bonuses and the total. The constructor wires
 * the close button once. Each Open stores the response, fills every label in Setup and then opens
 * the window; a missing or wrong-typed argument closes it instead. The bonus time, rare team and
 * victory road rows are shown only when their rate is above 1.0.
 */
namespace Zentenix
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// 格闘闘技日本 ポイント詳細ウインドウ
	/// </summary>
	public class GekitoJapanPointDetailWindow : AppUIWindow
	{
		//-------------------------------------------------------------------------
		// メンバー変数群
		//-------------------------------------------------------------------------
		#region member

		// <summary>次へボタンコンポーネント</summary>
		private AppUIButton m_buttonClose;

		// <summary>結果</summary>
		private ProtocolService.StartExciteMatchEventGame.Response result;

		#endregion
		//-------------------------------------------------------------------------
		// 関数群
		//-------------------------------------------------------------------------
		#region function

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="parent">親Window</param>
		/// <param name="go">Windowのゲームオブジェクト</param>
		public GekitoJapanPointDetailWindow(AppUIControl parent, GameObject go) : base(parent, go, Type.None, true, true)
		{
			InitializeUI(this.PanelRoot);
		}

		/// <summary>
		/// 殺す
		/// </summary>
		public override void Dispose()
		{
			if( this.m_buttonClose != null )
			{
				// The button is destroyed and the field cleared before base.Dispose, so a second
				// Dispose skips this block.
				AppUIButton.Destroy(this.m_buttonClose );
				this.m_buttonClose = null;
			}

			base.Dispose();
		}

		/// <summary>
		/// 開く
		/// </summary>
		/// <param name="args">ウィンドウオープン引数</param>
		public override void Open(object args)
		{
			// The as-cast turns both null and an argument of another type into null, and either
			// one takes the close path below.
			this.result = args as ProtocolService.StartExciteMatchEventGame.Response;

			// 引数が不正と判断した場合は閉じておく
			// NOTE: ウィンドウは存在しているので、遷移はできているが、画面にコントロールが無い状態となっている
			if( result == null )
			{
				this.Close();
				return;
			}

			// セットアップする
			Setup( this.PanelRoot );

			// The response is kept in the field for Setup only, and base.Open receives null rather
			// than the response.
			base.Open(null);
		}

		/// <summary>
		/// UIの初期化
		/// シーン初期化時に一度呼ばれる
		/// </summary>
		/// <param name="panelRoot">UIのルートオブジェクト</param>
		private void InitializeUI( GameObject panelRoot )
		{
			// --------------------------------------------------
			// とじる
			this.m_buttonClose = this.GetButton( "Panel_Pt_Detail/Button_Close" );
			if( this.m_buttonClose != null )
			{
				this.m_buttonClose.onClick += OnClickCloseButton;
			}

			// This runs after the base constructor, which received Type.None, so the window ends
			// up as a pop-up.
			this.WindowType = Type.PopUp;
		}
				
		/// <summary>
		/// セットアップ
		/// his.Openより、呼ばれ、データ更新等に使用する。
		/// </summary>
		/// <param name="panelRoot">UIのルートオブジェクト</param>
		private void Setup( GameObject panelRoot)
		{
			// 基本ポイント
			var labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Base_Pt" );
			// Setup dereferences result without checks, relying on Open to have returned early
			// when it is null.
			if (labelTemp != null)
			{
				// Each row formats one getEventPoint value into its text through a single-entry
				// wildcard dictionary.
				var param = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.EVENT_POINT_NUMERICAL_VALUE, result.getEventPoint.basePoint.ToString()}
				};
				labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_POINT_DETAIL_BASIC_NUM, param );
			}

			// 勝利
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Win" );
			if (labelTemp != null)
			{
				var param = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.NUM_EVENT_FIGHTING_POINT_WIN, result.matchResult.winNum.ToString()}
				};
				labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_POINT_DETAIL_WIN_COUNT, param );
			}

			// 勝利 ポイント
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Win_Pt" );
			if (labelTemp != null)
			{
				var param = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.EVENT_POINT_NUMERICAL_VALUE, result.getEventPoint.winNumBonusPoint.ToString()}
				};
				labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_POINT_DETAIL_WIN_COUNT_NUM, param );
			}

			// 特効ボーナス
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Special_Effect_Competitive" );
			if (labelTemp != null)
			{
				// eventPowerBonusPer is always shown, unlike the rate rows below, which hide at
				// 1.0 or less.
				var param = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.EVENT_POINT_DOUBLES, result.getEventPoint.eventPowerBonusPer.ToString()}
				};
				labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_POINT_DETAIL_EFECT_BONUS_NUM, param );
			}



			// 編成条件ボーナス
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Organization_Bonus" );
			if (labelTemp != null)
			{
				// The condition bonus heading is fixed text, and its value goes on the next label.
				labelTemp.text = this.GetText(TextId.EVENT_FIGHTING_POINT_DETAIL_ORDER_BONUS);
			}

			// 編成条件ボーナス ポイント
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Organization_Competitive" );
			if (labelTemp != null)
			{
				var param = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.EVENT_POINT_DOUBLES, result.getEventPoint.conditionBonusRate.ToString()}
				};
				labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_POINT_DETAIL_ORDER_BONUS_NUM, param );
			}



			// ボーナス時間ボーナス
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Bonus_Time" );
			if (labelTemp != null)
			{
				// A rate of 1.0 or less hides both the heading and the value of this row; for
				// example, 1.0 hides them and 1.5 shows "1.5" in the value text.
				if (result.getEventPoint.bonusTimeRate <= 1.0f) {
					labelTemp.gameObject.SetActive(false);
				}else{
					labelTemp.gameObject.SetActive(true);
				}
			}

			// ボーナス時間ボーナス ポイント
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Bonus_Time_Competitive" );
			if (labelTemp != null)
			{
				if (result.getEventPoint.bonusTimeRate <= 1.0f) {
					labelTemp.gameObject.SetActive(false);
				}else{
					var param = new Dictionary<TextWildCard, string>
					{
						{TextWildCard.EVENT_POINT_DOUBLES, result.getEventPoint.bonusTimeRate.ToString()}
					};
					labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_POINT_DETAIL_BONUS_TIME_BONUS_NUM, param );
					labelTemp.gameObject.SetActive(true);
				}
			}



			// 希少チーム
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Rare_Team_Bonus" );
			if (labelTemp != null)
			{
				if (result.getEventPoint.rareTeamBonusRate <= 1.0f) {
					labelTemp.gameObject.SetActive(false);
				}else{
					labelTemp.gameObject.SetActive(true);
				}
			}

			// 希少チーム ポイント
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Rare_Team_Bonus_Competitive" );
			if (labelTemp != null)
			{
				if (result.getEventPoint.rareTeamBonusRate <= 1.0f) {
					labelTemp.gameObject.SetActive(false);
				}else{
					// The rare-team rate is formatted by
					// GekitoJapanSceneManager.GetRareTeamRateText rather than by a plain ToString.
					string bonus = GekitoJapanSceneManager.GetRareTeamRateText(result.getEventPoint.rareTeamBonusRate);
					var param = new Dictionary<TextWildCard, string>
					{
						{TextWildCard.EVENT_POINT_DOUBLES, bonus}
					};

					labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_POINT_DETAIL_RARE_BONUS_NUM, param );
					labelTemp.gameObject.SetActive(true);
				}
			}


			// 勝ち抜きボーナス
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Victory_Bonus" );
			if (labelTemp != null)
			{
				// The same 1.0 threshold applies as in the other rate rows. The heading text is
				// set only when the row is shown.
				if (result.getEventPoint.victoryRoadRate <= 1.0f) {
					labelTemp.gameObject.SetActive(false);
				}else{
					labelTemp.gameObject.SetActive(true);
					labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_POINT_DETAIL_VICTORYROAD_BONUS );
					labelTemp.NoLocalize();
				}
			}

			// 勝ち抜きボーナス ポイント
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Victory_Bonus_Competitive" );
			if (labelTemp != null)
			{
				if (result.getEventPoint.victoryRoadRate <= 1.0f) {
					labelTemp.gameObject.SetActive(false);
				}else{
					// The victory-road value uses the same formatter and the same text id as the
					// rare-team value.
					string bonus = GekitoJapanSceneManager.GetRareTeamRateText(result.getEventPoint.victoryRoadRate);
					var param = new Dictionary<TextWildCard, string>
					{
						{TextWildCard.EVENT_POINT_DOUBLES, bonus}
					};
					labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_POINT_DETAIL_RARE_BONUS_NUM, param );
					labelTemp.gameObject.SetActive(true);
				}
			}


			// 合計
			labelTemp = this.GetNGUILabel( "Panel_Pt_Detail/Label_Total_Pt" );
			if (labelTemp != null)
			{
				var param = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.EVENT_POINT_NUMERICAL_VALUE, result.getEventPoint.totalPoint.ToString()}
				};
				// The total is shown as the response gives it; this window does not add up the
				// rows above.
				labelTemp.text = this.GetText( TextId.EVENT_FIGHTING_POINT_DETAIL_SUM_NUM, param );
			}
		}


		/// <summary>
		/// 次へボタン
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		private void OnClickCloseButton(object sender, object args)
		{
			// Unlike the result window's close paths, this close passes no result.
			this.Close();
		}

		#endregion
	}
}
