using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	/// <summary>
	/// ハイアンドローゲームウィンドウ.
	/// One dream scout game. GetDreamScoutGameInfo gives the face-up datum card and the face-down
	/// cards that follow; for each one the player guesses whether its cost is higher or lower than
	/// the datum's. A right guess wins the card, which becomes the new datum. A wrong guess opens
	/// the result window, which offers a continue (ContinueDreamScoutGame) for balls. Scout glasses
	/// (the glasses window) turn the next card face up before guessing. When the cards run out, or
	/// the player stops after a loss, GetDreamScoutGameResult ends the game and the total result,
	/// bonus time and scouted-card windows follow. The window then closes, handing the top window
	/// either { reward reached, reward title, NPB team id } or the NPB team id alone.
	/// Opening it also resumes an interrupted game: the server keeps the running game.
	/// </summary>
	public class DreamScoutHighAndLowGameWindow : AppUIWindow
	{
		private AppUIButton m_highButton;
		private AppUIButton m_lowButton;
		private AppUIButton m_grassesButton;
		private AppUILabel m_grassesCountLabel;
		private AppUILabel m_winCountLabel;
		private GameObject m_datumCardArea;
		private GameObject m_hiddenCardArea;
		private GameObject m_hiddenCardBack;

		private GetDreamScoutGameInfo.Response m_gameInfo;
		private MiniPlayerInfo m_datumCard;
		private int m_hiddenIndex;
		private int m_winCount;
		private int m_continueNum;
		private int m_itemNum;
		private int m_requireItemNum;
		private bool m_isRevealed;
		private bool m_isPlaying;
		private int m_npbTeamId;
		private GetDreamScoutGameResult.Response m_gameResult;

		public DreamScoutHighAndLowGameWindow(AppUIControl parent, GameObject go)
			: base(parent, go, Type.None, true, true)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_highButton = GetButton("Panel_High_And_Low_Game/Button_High");
			if (m_highButton != null)
			{
				m_highButton.onClick += OnClickHigh;
			}
			m_lowButton = GetButton("Panel_High_And_Low_Game/Button_Low");
			if (m_lowButton != null)
			{
				m_lowButton.onClick += OnClickLow;
			}
			m_grassesButton = GetButton("Panel_High_And_Low_Game/Button_Glasses");
			if (m_grassesButton != null)
			{
				m_grassesButton.onClick += OnClickGrasses;
			}
			m_grassesCountLabel = GetLabel("Panel_High_And_Low_Game/Button_Glasses/Label_Count");
			m_winCountLabel = GetLabel("Panel_High_And_Low_Game/Label_Win_Count");
			m_datumCardArea = GetGameObjectFromPath("Panel_High_And_Low_Game/Card_Datum");
			m_hiddenCardArea = GetGameObjectFromPath("Panel_High_And_Low_Game/Card_Hidden");
			m_hiddenCardBack = GetGameObjectFromPath("Panel_High_And_Low_Game/Card_Back");
		}

		private DreamScoutSceneManager SceneManagerOf
		{
			get { return ParentScene as DreamScoutSceneManager; }
		}

		/// <summary>
		/// The window opens once the game state has arrived.
		/// </summary>
		public override void Open(object args)
		{
			var request = new GetDreamScoutGameInfo();
			request.onReceiveResponse += OnReceiveGetDreamScoutGameInfo;
			ProtocolManager.Request(request);
		}

		private void OnReceiveGetDreamScoutGameInfo(ProtocolServiceBase res)
		{
			var response = res.responseObject as GetDreamScoutGameInfo.Response;
			if (response == null)
			{
				return;
			}
			if (response.status != (int)StatusCode.Success)
			{
				ShowError(response.status);
				return;
			}
			m_gameInfo = response;
			m_datumCard = response.datumPlayerCard;
			m_hiddenIndex = 0;
			// On a resumed game the cards already won count as wins.
			m_winCount = (response.scoutPlayerCardIds != null) ? response.scoutPlayerCardIds.Count : 0;
			m_continueNum = response.continueNum;
			m_gameResult = null;
			m_isPlaying = true;
			MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = response.pointInfo;

			PlayerSpec datumSpec = GetSpec(m_datumCard);
			m_npbTeamId = (datumSpec != null) ? (int)datumSpec.TeamNumber : 0;

			SetGrassesButton(response.itemNum, response.requireItemNum);
			ShowDatumCard();
			HideNextCard();
			UpdateLabels();

			WindowType = Type.PopUp;
			Open();
		}

		/// <summary>
		/// Shows the number of glasses owned and enables the glasses button while the next card is
		/// still face down.
		/// </summary>
		public void SetGrassesButton(int itemNum, int requireItemNum)
		{
			m_itemNum = itemNum;
			m_requireItemNum = requireItemNum;
			if (m_grassesCountLabel != null)
			{
				m_grassesCountLabel.Text = itemNum.ToString();
			}
			if (m_grassesButton != null)
			{
				m_grassesButton.Enabled = m_isPlaying && !m_isRevealed;
			}
		}

		/// <summary>
		/// Turns the next card face up: playerCard is that card, as the glasses request returned
		/// it. isRestore is true when a card turned up earlier is shown again, which plays no
		/// sound.
		/// </summary>
		public void UseGrasses(MiniPlayerInfo playerCard, int itemNum, int requireItemNum, bool isRestore)
		{
			if (m_gameInfo != null && m_gameInfo.hiddenPlayerCard != null && m_hiddenIndex < m_gameInfo.hiddenPlayerCard.Count)
			{
				m_gameInfo.hiddenPlayerCard[m_hiddenIndex] = playerCard;
			}
			m_isRevealed = true;
			ShowNextCard(playerCard);
			if (!isRestore)
			{
				SeHandler.Play(SystemSeID.Click);
			}
			SetGrassesButton(itemNum, requireItemNum);
		}

		private void OnClickHigh(object sender, object args)
		{
			Guess(true);
		}

		private void OnClickLow(object sender, object args)
		{
			Guess(false);
		}

		private void OnClickGrasses(object sender, object args)
		{
			AppUIWindow window = SceneManagerOf.GetWindow(DreamScoutSceneManager.WindowType.UseGrasses);
			if (window == null)
			{
				return;
			}
			SeHandler.Play(SystemSeID.Click);
			window.Open(new List<int>() {
				m_itemNum,
				m_requireItemNum,
				MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm,
				m_gameInfo.requireSC,
			});
		}

		/// <summary>
		/// A guess is right when the next card's cost is higher (or lower) than the datum card's.
		/// A card of the same cost counts as right for either guess.
		/// </summary>
		public static bool IsWin(int datumCost, int nextCost, bool guessHigh)
		{
			if (nextCost == datumCost)
			{
				return true;
			}
			return guessHigh ? nextCost > datumCost : nextCost < datumCost;
		}

		private void Guess(bool guessHigh)
		{
			if (!m_isPlaying || m_gameInfo.hiddenPlayerCard == null || m_hiddenIndex >= m_gameInfo.hiddenPlayerCard.Count)
			{
				return;
			}
			MiniPlayerInfo nextCard = m_gameInfo.hiddenPlayerCard[m_hiddenIndex];
			PlayerSpec datumSpec = GetSpec(m_datumCard);
			PlayerSpec nextSpec = GetSpec(nextCard);
			int datumCost = (datumSpec != null) ? datumSpec.Cost : 0;
			int nextCost = (nextSpec != null) ? nextSpec.Cost : 0;

			ShowNextCard(nextCard);
			if (IsWin(datumCost, nextCost, guessHigh))
			{
				SeHandler.Play(SystemSeID.Click);
				m_winCount++;
				AdvanceTo(nextCard);
			}
			else
			{
				SeHandler.Play(SystemSeID.Cancel);
				OpenContinue(nextCard);
			}
		}

		/// <summary>
		/// The card just turned becomes the datum; the game ends when no face-down card is left.
		/// </summary>
		private void AdvanceTo(MiniPlayerInfo card)
		{
			m_datumCard = card;
			m_hiddenIndex++;
			m_isRevealed = false;
			ShowDatumCard();
			HideNextCard();
			UpdateLabels();
			SetGrassesButton(m_itemNum, m_requireItemNum);
			if (m_hiddenIndex >= m_gameInfo.hiddenPlayerCard.Count)
			{
				EndGame();
			}
		}

		private void OpenContinue(MiniPlayerInfo lostCard)
		{
			AppUIWindow window = SceneManagerOf.GetWindow(DreamScoutSceneManager.WindowType.GameResult);
			// No continue left (or no window): the game ends with this loss.
			if (window == null || m_continueNum <= 0)
			{
				EndGame();
				return;
			}
			window.onClose += OnCloseGameResult;
			window.Open(new object[] {
				lostCard,
				MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm,
				m_gameInfo.continueSC,
				m_continueNum,
			});
		}

		/// <summary>
		/// The result window closes with the lost card when the player pays to continue, and with
		/// nothing when the player stops.
		/// </summary>
		private void OnCloseGameResult(object sender, object args)
		{
			((AppUIWindow)sender).onClose -= OnCloseGameResult;
			MiniPlayerInfo lostCard = args as MiniPlayerInfo;
			if (lostCard == null)
			{
				EndGame();
				return;
			}
			var request = new ContinueDreamScoutGame();
			request.onReceiveResponse += (res) =>
			{
				var response = res.responseObject as ContinueDreamScoutGame.Response;
				if (response == null)
				{
					return;
				}
				if (response.status != (int)StatusCode.Success)
				{
					ShowError(response.status);
					return;
				}
				m_continueNum--;
				m_winCount = response.comboCount;
				MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = response.pointInfo;
				// Continuing goes on from the card that was lost.
				AdvanceTo(lostCard);
			};
			ProtocolManager.Request(request);
		}

		private void EndGame()
		{
			m_isPlaying = false;
			SetButtonsEnabled(false);
			var request = new GetDreamScoutGameResult();
			request.onReceiveResponse += (res) =>
			{
				var response = res.responseObject as GetDreamScoutGameResult.Response;
				if (response == null)
				{
					return;
				}
				if (response.status != (int)StatusCode.Success)
				{
					ShowError(response.status);
					return;
				}
				m_gameResult = response;
				OpenTotalResult();
			};
			ProtocolManager.Request(request);
		}

		private void OpenTotalResult()
		{
			AppUIWindow window = SceneManagerOf.GetWindow(DreamScoutSceneManager.WindowType.TotalResult);
			if (window == null)
			{
				OpenBonusTime();
				return;
			}
			int bonusGauge = (SceneManagerOf.m_getDreamScoutInfoResponse != null) ? SceneManagerOf.m_getDreamScoutInfoResponse.bonusGauge : 0;
			window.onClose += OnCloseTotalResult;
			window.Open(new object[] { m_gameResult, bonusGauge, m_gameResult.bonusTimeRate });
		}

		private void OnCloseTotalResult(object sender, object args)
		{
			((AppUIWindow)sender).onClose -= OnCloseTotalResult;
			OpenBonusTime();
		}

		/// <summary>
		/// A game that started bonus time announces it.
		/// </summary>
		private void OpenBonusTime()
		{
			AppUIWindow window = SceneManagerOf.GetWindow(DreamScoutSceneManager.WindowType.BonusTime);
			if (window == null || m_gameResult.isBonusTime != 1 || m_gameResult.bonusTimeRemaingSec <= 0)
			{
				OpenResultMiniCard();
				return;
			}
			window.onClose += OnCloseBonusTime;
			window.Open(new object[] { m_gameResult.bonusTimeRate, m_gameResult.bonusTimeRemaingSec / 60, m_npbTeamId });
		}

		private void OnCloseBonusTime(object sender, object args)
		{
			((AppUIWindow)sender).onClose -= OnCloseBonusTime;
			OpenResultMiniCard();
		}

		private void OpenResultMiniCard()
		{
			AppUIWindow window = SceneManagerOf.GetWindow(DreamScoutSceneManager.WindowType.ResultMiniCard);
			if (window == null || m_gameResult.scoutPlayers == null || m_gameResult.scoutPlayers.Count == 0)
			{
				Finish();
				return;
			}
			window.onClose += OnCloseResultMiniCard;
			window.Open(m_gameResult.scoutPlayers);
		}

		private void OnCloseResultMiniCard(object sender, object args)
		{
			((AppUIWindow)sender).onClose -= OnCloseResultMiniCard;
			Finish();
		}

		/// <summary>
		/// Closes with the reward reached in this game, if any, for the top window's reward event.
		/// </summary>
		private void Finish()
		{
			SceneManagerOf.UpdateTopWindow();
			WindowType = Type.None;
			if (m_gameResult != null && m_gameResult.achievedRewardTitles != null && m_gameResult.achievedRewardTitles.Count > 0)
			{
				Close(new object[] { true, m_gameResult.achievedRewardTitles[0], m_npbTeamId });
			}
			else
			{
				Close(m_npbTeamId);
			}
		}

		private void ShowError(int status)
		{
			WindowManager.InputGuard(false);
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)status,
				(s) =>
				{
					if (status == (int)StatusCode.EVENT_END)
					{
						SceneManagerOf.GoToMain();
					}
					else
					{
						WindowType = Type.None;
						Close(m_npbTeamId);
					}
				});
		}

		private void ShowDatumCard()
		{
			if (m_datumCardArea != null && m_datumCard != null)
			{
				SceneManagerOf.SetBigCard(m_datumCard.cardId, m_datumCardArea);
			}
		}

		private void ShowNextCard(MiniPlayerInfo card)
		{
			if (m_hiddenCardBack != null)
			{
				m_hiddenCardBack.SetActive(false);
			}
			if (m_hiddenCardArea != null)
			{
				m_hiddenCardArea.SetActive(true);
				SceneManagerOf.SetBigCard(card.cardId, m_hiddenCardArea);
			}
		}

		private void HideNextCard()
		{
			if (m_hiddenCardArea != null)
			{
				m_hiddenCardArea.SetActive(false);
			}
			if (m_hiddenCardBack != null)
			{
				m_hiddenCardBack.SetActive(true);
			}
			SetButtonsEnabled(m_isPlaying);
		}

		private void SetButtonsEnabled(bool enabled)
		{
			if (m_highButton != null)
			{
				m_highButton.Enabled = enabled;
			}
			if (m_lowButton != null)
			{
				m_lowButton.Enabled = enabled;
			}
		}

		private void UpdateLabels()
		{
			if (m_winCountLabel != null)
			{
				m_winCountLabel.Text = m_winCount.ToString();
			}
		}

		private static PlayerSpec GetSpec(MiniPlayerInfo card)
		{
			if (card == null)
			{
				return null;
			}
			return MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(card.cardId, card.originalId);
		}
	}
}
