/*
 * Offers a two-button choice during an Entry message and closes with the chosen CloseStatus as its
 * close argument. Open takes the event type: BeginnersLeague shows the Entry/Late group, and any
 * other type shows the Challenge/Ready group. InitializeUI wires the four buttons, giving each an
 * Ok or Cancel type, and delays the panel's opening tweens.
 */
using UnityEngine;

namespace Zentenix
{
	public class BeginnersLeagueSelectWindow : AppUIWindow
	{
		public enum CloseStatus
		{
			None,
			Entry,
			Late,
			Challenge,
			Ready,
		}

		/// <summary>
		/// Delay in seconds given to the panel tweens in the open button's tween group. It is read
		/// only in InitializeUI, which the constructor runs, so a change after construction does
		/// not reach those tweens.
		/// </summary>
		public float OPEN_START_DELAY = 2.0f;

		private AppUIButton						m_entryButton;
		private	AppUIButton						m_lateButton;
		private	AppUIButton						m_challengeButton;
		private AppUIButton						m_readyButton;

		private GameObject						m_entrySelectableObject;
		private GameObject						m_challengeSelectableObject;

		public BeginnersLeagueSelectWindow(AppUIControl parent, GameObject go)
			: base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		public override void Dispose()
		{
			base.Dispose();
		}
		
		public void InitializeUI()
		{
			m_entryButton	= GetButton("Panel_Select/Select_1/Button_1");
			if (m_entryButton != null)
			{
				m_entryButton.onClick += OnClickEntry;
				m_entryButton.SetType(AppUIButton.Type.Ok);
			}

			m_lateButton	= GetButton("Panel_Select/Select_1/Button_2");
			if (m_lateButton != null)
			{
				m_lateButton.onClick += OnClickLate;
				m_lateButton.SetType(AppUIButton.Type.Cancel);
			}
			
			m_challengeButton	= GetButton("Panel_Select/Select_2/Button_1");
			if (m_challengeButton != null)
			{
				m_challengeButton.onClick += OnClickChallenge;
				m_challengeButton.SetType(AppUIButton.Type.Ok);
			}
			m_readyButton		= GetButton("Panel_Select/Select_2/Button_2");
			if (m_readyButton != null)
			{
				m_readyButton.onClick += OnClickReady;
				m_readyButton.SetType(AppUIButton.Type.Cancel);
			}

			m_entrySelectableObject	    = GetGameObjectFromPath("Panel_Select/Select_1");
			m_challengeSelectableObject	= GetGameObjectFromPath("Panel_Select/Select_2");
			
			{
				// 開く動作にディレイも入れる
				GameObject	go;
				UILayeredWindow	window = PanelRoot.GetComponent<UILayeredWindow>();
				if(window != null)
				{
					window.TogetherTop = true;
				}

				// Group 0 is used when the open button or its UIPlayTween is missing.
				int groupIndex = 0;
				if ((go = GetGameObjectFromPath("Control/Button_Open")) != null)
				{
					UIPlayTween	playTween = go.GetComponent<UIPlayTween>();
					if (playTween != null)
					{
						groupIndex = playTween.tweenGroup;
					}
				}

				// Only tweens on the panel root object itself are found here, and each one in the
				// matching group gets the delay.
				UITweener[] tweens = PanelRoot.GetComponents<UITweener>();
				if (tweens != null)
				{
					foreach (var tween in tweens)
					{
						if (tween.tweenGroup == groupIndex)
						{
							tween.delay = OPEN_START_DELAY;
						}
					}
				}
			}
		}
		
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}
		
		public override void Open(object args)
		{
			Zentenix.Define.CommonDefine.BeginnersLeagueEventType eventType = (Zentenix.Define.CommonDefine.BeginnersLeagueEventType)(int)args;
			Setup(eventType);
		}

		/// <summary>
		/// Shows exactly one of the two button groups, then opens.
		/// </summary>
		private void Setup(Zentenix.Define.CommonDefine.BeginnersLeagueEventType eventType)
		{
			if (eventType == Zentenix.Define.CommonDefine.BeginnersLeagueEventType.BeginnersLeague)
			{
				// 参加不参加しか存在しない
				m_entrySelectableObject.SetActive(true);
				m_challengeSelectableObject.SetActive(false);
			}
			else
			{
				m_entrySelectableObject.SetActive(false);
				m_challengeSelectableObject.SetActive(true);
			}

			Open();
		}
		
		/// <summary>
		/// Each click handler closes with its own status; the event window maps Entry and Challenge
		/// to OK, and Late and Ready to Cancel.
		/// </summary>
		private void OnClickEntry(object sender, object args)
		{
			base.Close(CloseStatus.Entry);
		}

		private void OnClickLate(object sender, object args)
		{
			base.Close(CloseStatus.Late);
		}

		private void OnClickChallenge(object sender, object args)
		{
			base.Close(CloseStatus.Challenge);
		}
		
		private void OnClickReady(object sender, object args)
		{
			base.Close(CloseStatus.Ready);
		}

	}
}
