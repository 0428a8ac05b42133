/*
 * Shows the end-of-game summary for a DreamScout round: Open unpacks the server's game result, the
 * current bonus gauge rate and the bonus-time effect rate, and Setup fills the win, point and
 * multiplier labels before the window appears as a pop-up. The bonus gauge animates from the
 * current rate toward the result's bonusGauge, and the first click on the window skips that
 * animation. A countdown timer on the bonus-time label sets m_effectFinished and m_countFinished,
 * which decide whether the bonus-time panel appears and what Close reports. Closing clears that
 * timer first.
 */
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class DreamScoutTotalResultWindow : AppUIWindow
	{
		private AppUIButton				m_closeButton;
		private UILabel					m_totalWinCountLabel;
		private UILabel					m_baseSelectionPointLabel;
		private UILabel					m_specifcEffectLabel;
		private UILabel					m_apBonusEffectLabel;
		private UILabel					m_bonusEffectLabel;
		private UILabel					m_totalPointLabel;
		private GameObject				m_reasureBoxGaugeObject;
		private AppUILabel				m_reasureBoxGaugeLabel;

		// ボーナスタイムの効果
		private UILabel					m_bonusTimeEffectLabel;
		private GameObject				m_bonusTimeObject;
		private AppUILabel				m_bonusTimeLabel;

		// ボーナスゲージ
		private AppUILabel				m_bonusGageLabel;
		private AppUIGaugeController	m_bonusGageController;

		/// <summary>
		/// Result passed in through Open; Setup and OnReachBonusGageEnd both read it, so it has to
		/// be set before either runs.
		/// </summary>
		private GetDreamScoutGameResult.Response	m_gameResultResponse;

		/// <summary>
		/// Set true by a window click, and cleared again on Open and when the gauge animation ends.
		/// </summary>
		private bool					m_isSkiped;
		/// <summary>
		/// Starting fill of the bonus gauge, on the 0 to 100 scale that Setup hands to the gauge
		/// controller.
		/// </summary>
		private int						m_currentBonusGageRate;
		/// <summary>
		/// Written with plain double.ToString into the bonus effect text, without the one-decimal
		/// format used for the other rates.
		/// </summary>
		private double					m_bonusTimeEffectRate;
		/// <summary>
		/// True once the bonus-time panel has been settled, either shown at Setup because
		/// isBonusTime is 0 or ended by the countdown; while true, the gauge-end handler does not
		/// show the panel.
		/// </summary>
		private bool					m_effectFinished;
		private bool					m_countFinished; // カウントダウンが終わるまではCloseで返さない

		public DreamScoutTotalResultWindow( AppUIControl parent, GameObject go ) : base( parent, go, AppUIWindow.Type.None, true, true )
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_closeButton = GetButton( "Panel_Total_Result/Button_Close" );
			if( m_closeButton != null )
			{
				m_closeButton.onClick += OnClickClose;
				m_closeButton.SetType( AppUIButton.Type.Ok );

			}

			// Each result label is found as an AppUILabel and its UILabel component kept; any
			// attached UILocalizeCustom is turned off, as Setup writes these texts itself.
			AppUILabel totalWinCountLabel = GetLabel( "Panel_Total_Result/Result/Label_Win_Count" );
			m_totalWinCountLabel = totalWinCountLabel.gameObject.GetComponent<UILabel>();
			if( m_totalWinCountLabel.GetComponent<UILocalizeCustom>() != null )
			{
				( m_totalWinCountLabel.GetComponent<UILocalizeCustom>() ).enabled = false;
			}
			AppUILabel baseSelectionPointLabel = GetLabel( "Panel_Total_Result/Result/Label_Point" );
			m_baseSelectionPointLabel = baseSelectionPointLabel.gameObject.GetComponent<UILabel>();
			if( m_baseSelectionPointLabel.GetComponent<UILocalizeCustom>() != null )
			{
				( m_baseSelectionPointLabel.GetComponent<UILocalizeCustom>() ).enabled = false;
			}
			AppUILabel specifcEffectLabel = GetLabel( "Panel_Total_Result/Result/Label_Special_Effect" );
			m_specifcEffectLabel = specifcEffectLabel.gameObject.GetComponent<UILabel>();
			if( m_specifcEffectLabel.GetComponent<UILocalizeCustom>() != null )
			{
				( m_specifcEffectLabel.GetComponent<UILocalizeCustom>() ).enabled = false;
			}
			AppUILabel apBonusEffectLabel = GetLabel( "Panel_Total_Result/Result/Label_AP_Effect" );
			m_apBonusEffectLabel = apBonusEffectLabel.gameObject.GetComponent<UILabel>();
			if( m_apBonusEffectLabel.GetComponent<UILocalizeCustom>() != null )
			{
				( m_apBonusEffectLabel.GetComponent<UILocalizeCustom>() ).enabled = false;
			}
			AppUILabel bonusEffectLabel = GetLabel( "Panel_Total_Result/Result/Label_AP_Bonus_Time" );
			m_bonusEffectLabel = bonusEffectLabel.gameObject.GetComponent<UILabel>();
			if( m_bonusEffectLabel.GetComponent<UILocalizeCustom>() != null )
			{
				( m_bonusEffectLabel.GetComponent<UILocalizeCustom>() ).enabled = false;
			}
			AppUILabel totalPointLabel = GetLabel( "Panel_Total_Result/Result/Label_Total_Point" );
			m_totalPointLabel = totalPointLabel.gameObject.GetComponent<UILabel>();
			if( m_totalPointLabel.GetComponent<UILocalizeCustom>() != null )
			{
				( m_totalPointLabel.GetComponent<UILocalizeCustom>() ).enabled = false;
			}

			// ボーナスタイム
			m_bonusTimeObject = GetGameObjectFromPath( "Panel_Total_Result/Bonus_Time" );
			m_bonusTimeLabel = GetLabel( "Panel_Total_Result/Bonus_Time/Label" );

			// ボーナスタイムの効果
			m_bonusTimeEffectLabel = GetGameObjectFromPath( "Panel_Total_Result/Bonus_Gauge/Label" ).GetComponent<UILabel>();
			// ボーナスゲージ
			GameObject bonusGaugeObj = GetGameObjectFromPath( "Panel_Total_Result/Bonus_Gauge/Progress Bar" );
			// The controller is only built when the progress bar exists; Setup and OnClickWindow
			// use it without a null check, so the window object must contain that bar.
			if( bonusGaugeObj != null )
			{
				m_bonusGageController = new AppUIGaugeController( bonusGaugeObj, true );
			}

			// 宝箱ゲージ
			m_reasureBoxGaugeObject = GetGameObjectFromPath( "Panel_Total_Result/TreasureBox" );
			m_reasureBoxGaugeLabel = GetLabel( "Panel_Total_Result/TreasureBox/Count/Label_Caption" );
			AppUILabel label;

			// This caption is fixed text, so it is set once here rather than on every Setup, and
			// marked with NoLocalize.
			label = GetLabel( "Panel_Total_Result/TreasureBox/Label_Caption" );
			if( label != null )
			{
				label.Text = GetText( TextId.EVENT_DREAMSCOUT_GUILD_TREASURE_UP );
				label.NoLocalize();
			}

			// A click on the window body goes to OnClickWindow, which skips the gauge animation.
			onClickWindow += OnClickWindow;
		}

		/// <summary>
		/// args must be an object[] of at least three items: the game result Response, the starting
		/// gauge rate as int and the effect rate as double; any other shape makes the casts throw.
		/// </summary>
		public override void Open( object args )
		{
			// Re-enables window clicks that a skip in an earlier opening turned off.
			m_isSkiped = false;
			m_enableWindowClick = true;

			object[] arg				= (object[])args;
			m_gameResultResponse		= (GetDreamScoutGameResult.Response)arg[0];
			m_currentBonusGageRate		= (int)arg[1];
			m_bonusTimeEffectRate		= (double)arg[2];

			// Setup runs before the base Open, so labels and gauge are filled before the window is
			// shown.
			Setup();

			// Shown as a pop-up while open; OnClickClose switches the type back to None before
			// closing.
			WindowType = Type.PopUp;
			Open();
		}

		private void OnClickWindow( System.Object sender, System.Object args )
		{
			// Window clicks are turned off after this, so the skip happens at most once per
			// opening.
			m_bonusGageController.Skip();
			m_isSkiped = true;
			m_enableWindowClick = false;
		}

		private void Setup()
		{
			// Both flags start false on every opening and only turn true through the bonus-time
			// checks and the countdown callback below.
			m_effectFinished = false;
			m_countFinished = false;

			// 獲得勝利数
			m_totalWinCountLabel.text = GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_RESULT_DIALOG_1,
										new System.Collections.Generic.Dictionary<TextWildCard, string>{
											{ TextWildCard.EVENT_DREAMSCOUT_WIN_NUM, m_gameResultResponse.winNum.ToString() } }
									);

			// ボーナス勝利数
			if( m_gameResultResponse.winNumBonus > 0 )
			{
				// The bonus win text is appended to the win-count text only when winNumBonus is
				// positive.
				m_totalWinCountLabel.text += GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_SMALL_RESULT_DIALOG_1_BONUS,
									new System.Collections.Generic.Dictionary<TextWildCard, string>{
									{ TextWildCard.EVENT_DREAMSCOUT_BONUS_WIN_NUM, m_gameResultResponse.winNumBonus.ToString() } }
									);
			}

			// 総合ポイント
			m_totalPointLabel.text = GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_RESULT_DIALOG_2,
										new System.Collections.Generic.Dictionary<TextWildCard, string>{
											{ TextWildCard.EVENT_DREAMSCOUT_RESULT_POINT, m_gameResultResponse.addEventPoint.totalPoint.ToString() } }
									);

			// Fill starts at the current rate out of 100; the handler is removed before being
			// added so repeated Setup calls leave a single subscription.
			m_bonusGageController.Set( m_currentBonusGageRate, 100f );
			m_bonusGageController.onAnimationFinished -= OnReachBonusGageEnd;
			m_bonusGageController.onAnimationFinished += OnReachBonusGageEnd;
			// 基礎選択ポイント
			m_baseSelectionPointLabel.text = GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_RESULT_DIALOG_2,
										new System.Collections.Generic.Dictionary<TextWildCard, string>{
											{ TextWildCard.EVENT_DREAMSCOUT_RESULT_POINT, m_gameResultResponse.addEventPoint.basePoint.ToString() } }
									);
			// 特性効果
			m_specifcEffectLabel.text = GetText( TextId.COMM_ADDITION ) +
				GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_RESULT_DIALOG_5,
						new System.Collections.Generic.Dictionary<TextWildCard, string>{
						{ TextWildCard.EVENT_DREAMSCOUT_ATTRIBUTE_PER, m_gameResultResponse.addEventPoint.specialEffectPer.ToString() } } ) +
				GetText( TextId.COMM_PERCENT );

			// ApBonus効果
			string apBonusEffectRage = string.Format("{0:0.0}", m_gameResultResponse.addEventPoint.useApBonusRate );
			// Rates use the "0.0" format, so 1.5 shows as 1.5 and 2 as 2.0, placed after the
			// multiplication sign text.
			m_apBonusEffectLabel.text = GetText( TextId.COMM_MULTIPLICATION ) +
				GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_RESULT_DIALOG_6,
						new System.Collections.Generic.Dictionary<TextWildCard, string>{
							{ TextWildCard.EVENT_DREAMSCOUT_AP_BONUS_RATE, apBonusEffectRage } } );

			// BonusTime効果
			string bonusEffectRage = string.Format("{0:0.0}", m_gameResultResponse.addEventPoint.bonusTimeRate );
			m_bonusEffectLabel.text = GetText( TextId.COMM_MULTIPLICATION ) +
				GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_RESULT_DIALOG_7,
						new System.Collections.Generic.Dictionary<TextWildCard, string>{
							{ TextWildCard.EVENT_DREAMSCOUT_BONUSTIME_RATE, bonusEffectRage } } );

			// The bonus-time panel starts hidden and is shown only by the isBonusTime check below
			// or by OnReachBonusGageEnd.
			NGUITools.SetActive( m_bonusTimeObject, false );
			// The timer component is kept on the label across openings; a reused one is cleared
			// before it is set up again.
			CountDownTimer cd = m_bonusTimeLabel.gameObject.GetComponent<CountDownTimer>();
			if( cd == null )
			{
				cd = m_bonusTimeLabel.gameObject.AddComponent<CountDownTimer>();
			}
			else
			{
				cd.Clear();
			}

			if( m_bonusTimeLabel.gameObject.GetComponent<UILocalizeCustom>() != null )
			{
				( m_bonusTimeLabel.gameObject.GetComponent<UILocalizeCustom>() ).enabled = false;
			}

			System.TimeSpan timeSpan = System.TimeSpan.FromSeconds( m_gameResultResponse.bonusTimeRemaingSec );
			// TotalMinutes is above zero exactly when the remaining seconds are, e.g. 90 seconds
			// gives 1.5; with no time left the timer gets no end time or callback, so
			// m_countFinished stays false.
			if( timeSpan.TotalMinutes > 0.0f )
			{
				cd.labelCountDown = m_bonusTimeLabel.gameObject.GetComponent<UILabel>();
				cd.SetEndTime( timeSpan, false, true, true );
				// When the countdown ends the panel hides and both flags turn true, which makes
				// Close report true.
				cd.SetFinishCallback( () =>
				{
					m_effectFinished = true;
					m_countFinished = true;
					NGUITools.SetActive( m_bonusTimeObject, false );
				} );
			}
			m_bonusTimeLabel.Text = string.Empty;

			// Remaining time with isBonusTime 0 shows the panel at once and marks the effect
			// finished; with isBonusTime 1 the panel waits for the gauge animation to end.
			if( m_gameResultResponse.bonusTimeRemaingSec > 0 && m_gameResultResponse.isBonusTime == 0 )
			{
				m_effectFinished = true;
				NGUITools.SetActive( m_bonusTimeObject, true );
			}

			m_bonusTimeEffectLabel.text = GetText( TextId.EVENT_DREAMSCOUT_BONUS_EFFECT,
				new System.Collections.Generic.Dictionary<TextWildCard, string>{
				{ TextWildCard.EVENT_DREAMSCOUT_BONUS_DRAW_RATE, m_bonusTimeEffectRate.ToString() } } );

			// ボーナスゲージ
			m_bonusGageController.Play( m_gameResultResponse.bonusGauge, 1.0f );

			// お宝ゲージ
			if( m_gameResultResponse.treasureBoxGauge <= 0 )
			{
				// A zero or negative treasureBoxGauge hides the treasure box panel; otherwise the
				// panel is shown and the count written into its caption.
				NGUITools.SetActive( m_reasureBoxGaugeObject, false );
			}
			else
			{
				NGUITools.SetActive( m_reasureBoxGaugeObject, true );
				var args = new System.Collections.Generic.Dictionary<TextWildCard, string>
				{
					{ TextWildCard.EVENT_DREAMSCOUT_GUILD_TREASURE_UP_NUM, m_gameResultResponse.treasureBoxGauge.ToString() },
				};
				m_reasureBoxGaugeLabel.Text = GetText( TextId.EVENT_DREAMSCOUT_GUILD_TREASURE_UP_NUM, args );
			}
		}

		private void OnReachBonusGageEnd( System.Object sender, System.Object args )
		{
			// Runs when the gauge animation finishes; the panel appears here only for isBonusTime
			// 1 with time remaining, and only if neither the Setup check nor the countdown has set
			// m_effectFinished.
			if( m_gameResultResponse.bonusTimeRemaingSec > 0 && m_gameResultResponse.isBonusTime == 1 && m_effectFinished == false )
			{
				m_effectFinished = false;
				NGUITools.SetActive( m_bonusTimeObject, true );
			}

			m_isSkiped = false;
		}

		private void OnClickClose( System.Object sender, System.Object args )
		{
			// The countdown is cleared before the window closes.
			CountDownTimer cd = m_bonusTimeLabel.gameObject.GetComponent<CountDownTimer>();
			if( cd != null )
			{
				cd.Clear();
			}
			WindowType = AppUIWindow.Type.None;
			// Close receives m_countFinished, which is true only if the countdown ended during
			// this opening.
			Close( m_countFinished );
		}
	}
}
