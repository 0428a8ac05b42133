/*
 * Two pop-up windows of the training camp flow, each closing with a value for its opener. The
 * bonus time window shows the bonus rate and duration from a GetTrainingCampResult response. A tap
 * during its opening skips the animation, and once it is open, a tap or the next button closes it
 * with the rate. The coach appearance window offers fielder or pitcher training and asks for
 * confirmation when that side's experience is at maximum. It closes with 0 for fielder, 1 for
 * pitcher, or null on return.
 */
using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>ボーナスタイム画面</summary>
	public class TrainingCampBonusTimeWindow : AppUIWindow
	{
		public TrainingCampBonusTimeWindow(AppUIControl parent, UnityEngine.GameObject go) : base(parent, go, Type.None, true, true)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_nextButton = GetButton("Panel_Bonus_Time/Button_Next");
			if (m_nextButton != null)
			{
				m_nextButton.onClick += OnClickNextButton;
			}

			onOpen += OnOpen;
			onClickWindow += OnClickWindow;
		}

		/// <summary>
		/// 画面を開く.
		/// </summary>
		/// <param name="args">画面を開く際に渡す引数.</param>
		public override void Open(object args)
		{
			// Setup reads the response fields directly, so args must be a
			// GetTrainingCampResult.Response.
			Setup(args as Zentenix.ProtocolService.GetTrainingCampResult.Response);
			SeHandler.Play(178);//bonus
			Open();
		}

		public void Setup(Zentenix.ProtocolService.GetTrainingCampResult.Response response)
		{
			m_bonusRate = response.bonusTimeRate;
			AppUILabel label;
			if ((label = GetLabel("Panel_Bonus_Time/Label_Effect_1")) != null)
			{
				// The duration fills the Cmn_Sec wild card after bonusTimeSec is divided by 60,
				// and the rate fills Cmn_Num.
				label.Text = GetText(TextId.EVENT_TRAINING_BONUS_TIME_EXP_BONUS
						,new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.Cmn_Sec , (response.bonusTimeSec/60).ToString()}
							,{ TextWildCard.Cmn_Num , response.bonusTimeRate.ToString()}
						});
			}
			// Reset on each Setup so taps during the opening animation skip it instead of closing;
			// OnOpen sets it again once the window is open.
			windowOpened = false;
			m_enableWindowClick = true;
		}

		/// <summary>
		/// 次へボタンを押したとき.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnClickNextButton(System.Object sender, System.Object args)
		{
			m_enableWindowClick = false;
			// Closes with the bonus rate stored in Setup as the close value.
			this.Close(m_bonusRate);
		}

		private void OnOpen(System.Object sender, System.Object args)
		{
			windowOpened = true;
		}

		/// <summary>
		/// ウィンドウクリックしたとき.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnClickWindow(System.Object sender, System.Object args)
		{
			// A tap before the open finishes only skips the animation; after that it closes the
			// same way as the next button, plus a click sound.
			if (windowOpened)
			{
				m_enableWindowClick = false;

				SeHandler.Play(SystemSeID.Click);
				this.Close(m_bonusRate);
			}
			else
			{
				// 画面を開いている途中はアニメーションをスキップ.
				SkipOpen();
			}
		}

        private AppUIButton m_nextButton;
        private bool windowOpened;
        private double m_bonusRate;
    }

	public class TrainingCampCoachAppearWindow : AppUIWindow
	{
		/// <summary>
		/// 経験値リーチ状態
		/// </summary>
		public class ExpReach
		{
			public bool isFielderMax;
			public bool isPitcherMax;
			public ExpReach(int fielderExpReachMax, int pitcherExpReachMax)
			{
				// Each flag is true only when its int equals 1; any other value, including 0 or 2,
				// gives false.
				this.isFielderMax = fielderExpReachMax == 1;
				this.isPitcherMax = pitcherExpReachMax == 1;
			}
		}

		private AppUIButton m_fielderButton;
		private AppUIButton m_pitcherButton;
		private AppUIButton m_backButton;
		private ExpReach m_expReach;

		public TrainingCampCoachAppearWindow(AppUIControl parent, UnityEngine.GameObject go) : base(parent, go, Type.None, true, true)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_fielderButton = GetButton("Panel_Coach_Appear/Button_Training_Fielder");
			if (m_fielderButton != null)
			{
				m_fielderButton.onClick += OnClickFielderButton;
			}

			m_pitcherButton = GetButton("Panel_Coach_Appear/Button_Training_Pitcher");
			if (m_pitcherButton != null)
			{
				m_pitcherButton.onClick += OnClickPitcherButton;
			}

			m_backButton = GetButton("Panel_Coach_Appear/Button_Return");
			if (m_backButton != null)
			{
				m_backButton.SetType(AppUIButton.Type.Cancel);
				m_backButton.onClick += OnClickReturnButton;
			}

			onOpen += OnOpen;
			onClickWindow += OnClickWindow;
		}

		/// <summary>
		/// 画面を開く.
		/// </summary>
		/// <param name="args">画面を開く際に渡す引数.</param>
		public override void Open(object args)
		{
			// The explicit cast needs an ExpReach; the fielder and pitcher handlers read its flags
			// later.
			m_expReach = (ExpReach)args;
			m_enableWindowClick = true;
			SeHandler.Play(202);//coach
			Open();
		}

		private void OnOpen(System.Object sender, System.Object args)
		{
			// m_enableWindowClick is set true in Open and false once the window has opened;
			// OnClickWindow itself only skips the opening animation.
			m_enableWindowClick = false;
		}

		private void OnClickWindow(System.Object sender, System.Object args)
		{
			SkipOpen();
		}

		private void OpenTrainingWindow(int trainerType)
		{
			// Closes with the trainer type as the close value: 0 for fielder, 1 for pitcher.
			this.Close(trainerType);
		}

		private void OnClickFielderButton(object sender, object args)
		{
			// At maximum experience the choice needs confirmation: only the left dialog button
			// proceeds, and any other button leaves the window open.
			if (m_expReach.isFielderMax)
			{
				string emMessage = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_HEAD);
				string nomalMessage = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_TEXT);
				string homeOneButton = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_TRAINING);
				string awayOneButton = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_BACK);

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton(
					emMessage,
					nomalMessage,
					homeOneButton,
					awayOneButton,
					(btn) =>
					{
						if (btn == SystemDialogManager.Button.Left)
						{
							OpenTrainingWindow(0);
						}
					});
			}
			else
			{
				OpenTrainingWindow(0);
			}

		}

		private void OnClickPitcherButton(object sender, object args)
		{
			// Same confirmation flow as the fielder button, closing with 1 instead of 0.
			if( m_expReach.isPitcherMax)
			{
				string emMessage = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_HEAD);
				string nomalMessage = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_TEXT);
				string homeOneButton = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_TRAINING);
				string awayOneButton = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_BACK);

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton(
					emMessage,
					nomalMessage,
					homeOneButton,
					awayOneButton,
					(btn) =>
					{
						if (btn == SystemDialogManager.Button.Left)
						{
							OpenTrainingWindow(1);
						}
					});
			}
			else
			{
				OpenTrainingWindow(1);
			}

		}

		private void OnClickReturnButton(object sender, object args)
		{
			// Closing with null sets a return apart from the 0 or 1 trainer choices.
			Close(null);
		}
	}
}
