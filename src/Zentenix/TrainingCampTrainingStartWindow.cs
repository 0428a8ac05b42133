/*
 * Shows the training start screen with one ball per entry of a PlayTrainingCampRoullet response,
 * each labelled with its exp and turned gold when rare. Open fills the balls before showing the
 * window. A click on the window before onOpen fires calls SkipOpen; after that, a click or the
 * next button closes it.
 */
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class TrainingCampTrainingStartWindow : AppUIWindow
	{
		// 次へボタン.
		AppUIButton m_nextButton = null;
		// オープンしたか.
		bool windowOpened = false;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TrainingCampTrainingStartWindow(AppUIControl parent, GameObject go) // override
			: base(parent, go, Type.None, true, true)
		{
			InitializeUI();

			return;
		}

		/// <summary>
		/// UI初期化
		/// </summary>
		public void InitializeUI()
		{
			m_nextButton = GetButton("Panel_Training_Start/Button_Next");
			if (m_nextButton != null)
			{
				m_nextButton.onClick += OnClickNextButton;
			}

			onOpen += OnOpen;
			onClickWindow += OnClickWindow;
		}

		/// <summary>
		/// ウィンドウを開く
		/// </summary>
		public override void Open(object args)
		{
			// 初期化処理
			Setup(args);
			
			SeHandler.Play(203);

			Open();
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		private void Setup(object args)
		{
			// The list order picks the ball, so item 0 goes to Ball_1, item 1 to Ball_2, and so
			// on.
			var responseData = args as PlayTrainingCampRoullet.Response;

			int index = 0;

			foreach (var item in responseData.trainingResultList)
			{
				// A positive bonusTimeRemaingSec switches every ball to the bonus-time exp label.
				createBall(index, item.exp, item.rare == 1, responseData.bonusTimeRemaingSec > 0);
				++index;
			}
			
			// Reset on each Open, so a click before onOpen calls SkipOpen instead of closing.
			windowOpened = false;

			m_enableWindowClick = true;

			return;
		}

		// ボール生成
		void createBall(int index, int exp, bool rare, bool bonus_time)
		{
			// 部屋.
			string roomName = "Ball_" + (index+1);

			// ボール表示.
			GameObject ball = UnityExtention.FindChildPath(PanelRoot, roomName);
			// Results beyond the balls present under PanelRoot are skipped.
			if (ball == null)
			{
				return;
			}

			// exp.
			AppUILabel labelExpNormal = GetLabel("Panel_Training_Start/" + roomName + "/Label_Exp_Normal");
			AppUILabel labelExpBonus = GetLabel("Panel_Training_Start/" + roomName + "/Label_Exp_Bonus_Time");

			if (bonus_time)
			{
				labelExpNormal.gameObject.SetActive(false);
				labelExpBonus.gameObject.SetActive(true);
				labelExpBonus.Text = exp.ToString();
			}
			else
			{
				labelExpNormal.gameObject.SetActive(true);
				labelExpBonus.gameObject.SetActive(false);
				labelExpNormal.Text = exp.ToString();
			}

			// レア玉ならば色かえ.
			UISprite spriteBall = ball.GetComponent<UISprite>();
			// rare picks the gold sprite and turns Gold_Effect on; otherwise the normal sprite is
			// set and the effect turned off, so a reused ball never stays gold.
			if(rare)
			{
				spriteBall.spriteName = "UIParts_icon_ball_gold";
				GameObject gold_effect = UnityExtention.FindChildPath(ball, "Gold_Effect");
				if(gold_effect != null)
					gold_effect.SetActive(true);
			}
			else
			{
				spriteBall.spriteName = "UIParts_icon_ball_normal";
				GameObject gold_effect = UnityExtention.FindChildPath(ball, "Gold_Effect");
				if(gold_effect != null)
					gold_effect.SetActive(false);
			}
		}

		/// <summary>
		/// Openイベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnOpen(System.Object sender, System.Object args)
		{
			windowOpened = true;

			return;
		}

		/// <summary>
		/// クリックイベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnClickWindow(System.Object sender, System.Object args)
		{
			if (windowOpened)
			{
				// Window clicks are switched off before Close, as the next button also does.
				m_enableWindowClick = false;

				SeHandler.Play(SystemSeID.Click);

				Close(null);
			}
			else 
			{
				SkipOpen();
			}


			return;
		}

		/// <summary>
		/// 次へボタン押下時のイベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnClickNextButton(System.Object sender, System.Object args)
		{
			m_enableWindowClick = false;

			Close(null);

			return;
		}
	}
}
