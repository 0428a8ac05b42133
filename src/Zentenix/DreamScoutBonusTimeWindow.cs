/*
 * Plays the bonus-time effect shown before a high-and-low battle. Open takes a rate, a minute
 * count and a team number, fills the caption, plays a sound and the open animation. Clicking the
 * next button or the window closes it, handing the team number to the close listeners, and plays
 * the close animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// High & low バトル前の演出 
	/// </summary>
	public class DreamScoutBonusTimeWindow : AppUIWindow
	{
		private AppUIButton m_nextButton;
		private AppUILabel m_bonusTimeCaptionLabel;
		private AppUIButton m_openControl;
		private AppUIButton m_closeControl;

		private double m_bonusRate;
		private int m_bonusMinites;
		private int selectedNpbTeamId;

		public DreamScoutBonusTimeWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_nextButton = GetButton("Panel_Bonus_Time/Button_Next");
			if (m_nextButton != null)
			{
				m_nextButton.onClick += new AppUIEventHandler(OnClickNext);
			}

			m_bonusTimeCaptionLabel = GetLabel("Panel_Bonus_Time/Label_Effect_1");

			// Both the next button and a click anywhere on the window route to OnClickNext.
			this.onClickWindow += OnClickNext;

			m_openControl  = GetButton("Control/Button_Open");
			m_closeControl = GetButton("Control/Button_Close");
			if(m_openControl != null) {
				// Window clicks are re-enabled only when the open animation ends, so the effect
				// cannot be skipped before it has played.
				m_openControl.onPlayAnimationFinished += OnPlayTweenEnd;
			}
		}

		public override void Open(object args)
		{
			object[] param = (object[]) args;
			// The array must hold a boxed double and two boxed ints in this order; any other boxed
			// type makes the unboxing casts throw.
			m_bonusRate    = (double) param[0];
			m_bonusMinites = (int) param[1];
			selectedNpbTeamId = (int)param[2];

			Setup();

			//SEを再生
			SeHandler.Play(178);
			
			WindowType = AppUIWindow.Type.None;
			base.Open();

			//Openアニメーションを再生する
			m_openControl.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		}

		private void Setup()
		{
			// 文言
			m_bonusTimeCaptionLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_H_AND_L_BONUS_TIME_MES,new Dictionary<TextWildCard, string>()
			{
				{TextWildCard.EventDreamscoutBonusMinutes,m_bonusMinites.ToString()},
				{TextWildCard.EventDreamscoutEffectedUpRate,m_bonusRate.ToString()}
			});



		}

		private void OnClickNext(object sender, object args)
		{
			// Disabled before closing so further clicks during the close animation do not close
			// again.
			m_enableWindowClick = false;
			Close(selectedNpbTeamId);
			m_closeControl.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		}

		private void OnPlayTweenEnd(object sender, object args) 
		{
			m_enableWindowClick = true;
		}
	}
}
