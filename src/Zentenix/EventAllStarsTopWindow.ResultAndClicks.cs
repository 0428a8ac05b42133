/*
 * Drives the result stage of a group-versus-group match screen and the buttons that lead away from
 * it. After a match, the result board is filled from the start-game response; a chain of
 * tween-finished and window-close callbacks then plays the animations, lights the win stars, and
 * opens the result, bonus-time, crushed-guild and new-opponent windows in turn. Each step ends by
 * setting m_requestSeqStatus, so the window's sequence moves on. Many handlers set
 * m_stopUpdateTimer while a dialog, scene or animation is up and clear it in the matching close
 * handler, so the shared timer stays paused only for that span.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public partial class EventAllStarsTopWindow : AppUIWindow
	{
		/// <summary>
		/// Shows the outcome of a match between two other teams: logos, names, win or lose balloons
		/// and stars come from m_getGvgGameResultResponse, and the matching team icons on the board
		/// get a battle effect. The effect is hidden and the update timer resumed in
		/// OnFinishedOtherGameEffectTween, once the movement tween ends.
		/// </summary>
		private void SetupGameResultEffect()
		{
			// Stays true until OnFinishedOtherGameEffectTween clears it after the tween.
			m_stopUpdateTimer = true;

			// 組織情報
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(
				m_vsResultOwnerTeamLogoTexture, 
				m_getGvgGameResultResponse.guildMember.teamLogo, 
				false
				);
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(
				m_vsResultEnemyTeamLogoTexture, 
				m_getGvgGameResultResponse.opponentGuildMember.member.teamLogo, 
				false
				);
			m_vsResultOwnerTeamName.Set(m_getGvgGameResultResponse.guildMember.teamName, m_getGvgGameResultResponse.guildMember.teamId);
			m_vsResultEnemyTeamName.Set(m_getGvgGameResultResponse.opponentGuildMember.member.teamName, m_getGvgGameResultResponse.opponentGuildMember.member.teamId);

			// 組織勝敗ふきだし
			int ownerWinNum = m_getGvgGameResultResponse.winNum;
			// loseNum is taken as the opponent's win count.
			int enemyWinNum = m_getGvgGameResultResponse.loseNum;
			// Only a strict majority marks the owner as winner; a tie, e.g. 2 and 2, takes the
			// else branch and shows the enemy as winner.
			if (ownerWinNum > enemyWinNum)
			{
				m_vsResultOwnerWinObject.SetActive(true);
				m_vsResultOwnerLoseObject.SetActive(false);
				m_vsResultEnemyWinObject.SetActive(false);
				m_vsResultEnemyLoseObject.SetActive(true);
			}
			else
			{
				m_vsResultOwnerWinObject.SetActive(false);
				m_vsResultOwnerLoseObject.SetActive(true);
				m_vsResultEnemyWinObject.SetActive(true);
				m_vsResultEnemyLoseObject.SetActive(false);
			}

			// 星
			for (int i = 0; i < 4; i++)
			{
				// Four star slots are filled from the left; with ownerWinNum 3, stars 0 to 2 show
				// and star 3 is hidden.
				if (i < ownerWinNum)
				{
					m_vsResultOwnerStarObjectList[i].SetActive(true);
				}
				else
				{
					m_vsResultOwnerStarObjectList[i].SetActive(false);
				}
			}
			for (int i = 0; i < 4; i++)
			{
				if (i < enemyWinNum)
				{
					m_vsResultEnemyStarObjectList[i].SetActive(true);
				}
				else
				{
					m_vsResultEnemyStarObjectList[i].SetActive(false);
				}
			}

			// アイコン
			OwnGuildTeam ownGuildTeam = m_ownGuildTeamList.Find(s => s.m_guildMemberInfo.teamId == m_getGvgGameResultResponse.guildMember.teamId);
			// Either team may be missing from the board lists, in which case no icon effect is
			// shown for it.
			if (ownGuildTeam != null)
			{
				ownGuildTeam.m_battleEffect.SetActive(true);
			}

			EnemyGuildTeam enemyGuildTeam = m_enemyGuildTeamList.Find(s => s.m_enemyGuildMemberInfo.member.teamId == m_getGvgGameResultResponse.opponentGuildMember.member.teamId);
			if (enemyGuildTeam != null)
			{
				enemyGuildTeam.m_battleEffect.SetActive(true);
			}

			// 移動
			m_otherGameEffectTweenContoller.onPlayAnimationFinished += OnFinishedOtherGameEffectTween;
			// Subscribing before PlayAnimation lets the finished callback catch the end of this
			// run.
			m_otherGameEffectTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);

			// サウンド
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoOtherGameSoundEffect());
		}

		/// <summary>
		/// Plays the three blow sounds on a timeline: two at once, the second blow 0.8 s later,
		/// then 2 s after that the first is stopped and the third played. It runs on the
		/// ApplicationCore instance, not on this window.
		/// </summary>
		private IEnumerator CoOtherGameSoundEffect()
		{
			SeHandler.Instance.Play((int)SystemSE.EVENT_GVG_BLOW1);
			SeHandler.Instance.Play((int)SystemSE.EVENT_GVG_BLOW_MIX);
			yield return new UnityEngine.WaitForSeconds(0.8f);

			SeHandler.Instance.Play((int)SystemSE.EVENT_GVG_BLOW2);
			yield return new UnityEngine.WaitForSeconds(2f);

			SeHandler.Instance.Stop((int)SystemSE.EVENT_GVG_BLOW1);
			SeHandler.Instance.Play((int)SystemSE.EVENT_GVG_BLOW3);
		}

		/// <summary>
		/// Repeats the team lookups from SetupGameResultEffect so it can turn off the same two
		/// battle effects, then lets the update timer run again.
		/// </summary>
		private void OnFinishedOtherGameEffectTween(object sender, object args)
		{
			OwnGuildTeam ownGuildTeam = m_ownGuildTeamList.Find(s => s.m_guildMemberInfo.teamId == m_getGvgGameResultResponse.guildMember.teamId);
			if (ownGuildTeam != null)
			{
				ownGuildTeam.m_battleEffect.SetActive(false);
			}

			EnemyGuildTeam enemyGuildTeam = m_enemyGuildTeamList.Find(s => s.m_enemyGuildMemberInfo.member.teamId == m_getGvgGameResultResponse.opponentGuildMember.member.teamId);
			if (enemyGuildTeam != null)
			{
				enemyGuildTeam.m_battleEffect.SetActive(false);
			}

			m_stopUpdateTimer = false;
		}

		/// <summary>
		/// Builds the result screen for the player's own match from m_startGvgGameResponse. When
		/// the start response reports the crushing limit, a one-button dialog is shown instead and
		/// closing it sends the sequence back to Game.
		/// </summary>
		private void SetupResult()
		{
			if (m_startGvgGameResponse.status == (int)GvgErrorCode.GUILD_CRUSHING_COUNT_LIMIT_OVER)
			{
				m_stopUpdateTimer = true;
				string title = GetText(TextId.COMM_CONFIRM);
				// The opponent guild name from the current opponent response fills the wildcard in
				// the error text.
				Dictionary<TextWildCard, string> replaceTable = new()
				{
					{ TextWildCard.EventGvgGuildName, m_getGvgOpponentGuildInfoResponse.guildName },
				};
				string content = GetText(TextId.EVENT_GVG_MATCH_ERROR_TEXT_GUILD_CRUSHING, replaceTable, true);
				string yes = GetText(TextId.COMM_CLOSE);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, content, yes, s =>
				{
					// Timer and sequence change only happen when the dialog is closed, not when it
					// is shown.
					m_stopUpdateTimer = false;
					m_requestSeqStatus = SeqStatus.Game;
				});
			}
			else
			{
				// The star lists are hidden here and lit later in OnFinishedResultOpen, after the
				// animation.
				EventAllStarsSceneManager sceneManager = ParentScene as EventAllStarsSceneManager;

				// 自組織情報
				m_resultOwnerTeamName.Set(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamName, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
				foreach (var star in m_resultOwnerStarList)
				{
					star.gameObject.SetActive(false);
				}
				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(m_resultOwnerTeamLogoTexture, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamIcon, false);
				m_resultOwnerPowerLabel.Text = m_getGvgTeamPowerInfoResponse.strengthValue.ToString();

				// 相手組織情報
				m_resultEnemyTeamName.Set(m_currentEnemyGuildTeam.m_enemyGuildMemberInfo.member.teamName, m_currentEnemyGuildTeam.m_enemyGuildMemberInfo.member.teamId);
				foreach(var star in m_resultEnemyStarList)
				{
					star.gameObject.SetActive(false);
				}
				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(m_resultEnemyTeamLogoTexture, m_currentEnemyGuildTeam.m_enemyGuildMemberInfo.member.teamLogo, false);
				m_resultEnemyPowerLabel.Text = m_currentEnemyGuildTeam.m_enemyGuildMemberInfo.member.teamPower.ToString();
				// The stored condition value is cast to TeamCondition to look up its sprite name.
				m_resultEnemyConditionSprite.spriteName = sceneManager.GetConditionSpriteName((CommonDefine.TeamCondition)m_currentEnemyGuildTeam.m_enemyGuildMemberInfo.condition);

				// 試合結果
				int gameCount = 1;
				int ownerWinCount = 0;
				int enemyWinCount = 0;
				foreach (var resultGame in m_resultGameList)
				{
					// Rows past the number of results are hidden; with 5 rows and 3 results, rows
					// 4 and 5 are turned off and skipped.
					if (gameCount > m_startGvgGameResponse.gameResults.Count)
					{
						resultGame.m_rootObject.SetActive(false);
						continue;
					}
					resultGame.m_rootObject.SetActive(true);

					ExciteMatchGameResult gameResult = m_startGvgGameResponse.gameResults[gameCount - 1];

					// ゲーム番号
					Dictionary<TextWildCard, string> wildcards = new()
					{
						{ TextWildCard.EventGvgMatch, gameCount.ToString() },
					};
					resultGame.m_gameNoLabel.text = GetText(TextId.EVENT_GVG_MATCH_CONFIRMATION_SCORE_BOARD_MATCH, wildcards, false);

					// ホーム・ビジター
					resultGame.m_ownerHomeObject.SetActive(false);
					resultGame.m_ownerVisitorObject.SetActive(false);
					resultGame.m_enemyHomeObject.SetActive(false);
					resultGame.m_enemyVisitorObject.SetActive(false);
					// isHomeGame equal to 1 means the owner is home and the enemy visitor; any
					// other value gives the reverse.
					if (gameResult.isHomeGame == 1)
					{
						resultGame.m_ownerHomeObject.SetActive(true);
						resultGame.m_enemyVisitorObject.SetActive(true);
					}
					else
					{
						resultGame.m_ownerVisitorObject.SetActive(true);
						resultGame.m_enemyHomeObject.SetActive(true);
					}

					int ownerScore = gameResult.runsScore;
					int enemyScore = gameResult.runsAgainst;

					// スコア
					resultGame.m_ownerScoreLabel.text = ownerScore.ToString();
					resultGame.m_enemyScoreLabel.text = enemyScore.ToString();
					// Colours and win counters follow runsScore against runsAgainst; equal scores
					// get the draw colour and add to neither counter.
					if (gameResult.runsScore > gameResult.runsAgainst)
					{
						resultGame.m_ownerScoreLabel.color = this.m_winColor;
						resultGame.m_enemyScoreLabel.color = this.m_loseColor;
						ownerWinCount++;
					}
					else if (gameResult.runsScore < gameResult.runsAgainst)
					{
						resultGame.m_ownerScoreLabel.color = this.m_loseColor;
						resultGame.m_enemyScoreLabel.color = this.m_winColor;
						enemyWinCount++;
					}
					else
					{
						resultGame.m_ownerScoreLabel.color = this.m_drawColor;
						resultGame.m_enemyScoreLabel.color = this.m_drawColor;
					}
					// These are running totals, so each row holds the wins so far; after a win, a
					// loss and a win they read 1-0, 1-1, 2-1.
					resultGame.m_ownerWinCount = ownerWinCount;
					resultGame.m_enemyWinCount = enemyWinCount;

					// 勝敗表示
					resultGame.m_ownerWinObject.SetActive(false);
					resultGame.m_ownerLoseObject.SetActive(false);
					resultGame.m_ownerDrawObject.SetActive(false);
					resultGame.m_enemyWinObject.SetActive(false);
					resultGame.m_enemyLoseObject.SetActive(false);
					resultGame.m_enemyDrawObject.SetActive(false);
					if (gameResult.runsScore > gameResult.runsAgainst)
					{
						resultGame.m_ownerWinObject.SetActive(true);
						resultGame.m_enemyLoseObject.SetActive(true);
					}
					else if (gameResult.runsScore < gameResult.runsAgainst)
					{
						resultGame.m_ownerLoseObject.SetActive(true);
						resultGame.m_enemyWinObject.SetActive(true);
					}
					else
					{
						resultGame.m_ownerDrawObject.SetActive(true);
						resultGame.m_enemyDrawObject.SetActive(true);
					}

					// ボタン
					resultGame.m_toggle.enabled = false;
					resultGame.m_toggle.Set(false);
					resultGame.m_button.enabled = false;

					resultGame.m_rootObject.SetActive(true);
					gameCount++;
				}

				// アニメーション
				m_collectiveGameTweenController.ResetAnimation(AnimationOrTween.Trigger.OnClick);
				m_resultBackButton.Enabled = false;
				m_openResultTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
				m_openResultTweenContoller.onPlayAnimationFinished += OnOpenedResult;
				m_closeGameListTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
				WindowManager.InputGuard(true);
			}
		}

		/// <summary>
		/// Runs once the result panel has opened: unsubscribes itself so a later play of the same
		/// tween does not re-enter, resets m_playFinishedIndex, plays the per-game tween and starts
		/// the star sounds.
		/// </summary>
		private void OnOpenedResult(object sender, object args)
		{
			m_openResultTweenContoller.onPlayAnimationFinished -= OnOpenedResult;

			m_playFinishedIndex = 0;
			m_collectiveGameTweenController.onPlayAnimationFinished += OnFinishedResultOpen;
			m_collectiveGameTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);

			// サウンド
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoResultSoundControl());
		}

		/// <summary>
		/// Plays the star sound once per game result, 0.2 s apart; the same sound is used for win,
		/// loss and draw, so three games give three sounds over about 0.6 s.
		/// </summary>
		private IEnumerator CoResultSoundControl()
		{
            int resultIndex = 0;
            while (resultIndex < m_startGvgGameResponse.gameResults.Count)
			{
                ExciteMatchGameResult result = m_startGvgGameResponse.gameResults[resultIndex];
                if(result.runsScore > result.runsAgainst)
				{
                    SeHandler.Instance.Play((int)SystemSE.EVENT_GVG_STAR_OWN);
                }
                if(result.runsScore < result.runsAgainst)
				{
                    SeHandler.Instance.Play((int)SystemSE.EVENT_GVG_STAR_OWN);
                }
                if(result.runsScore == result.runsAgainst)
				{
                    SeHandler.Instance.Play((int)SystemSE.EVENT_GVG_STAR_OWN);
                }

                resultIndex++;
				yield return new UnityEngine.WaitForSeconds(0.2f);
			}
		}

		/// <summary>
		/// Lights one owner star per won game and one enemy star per lost game, in order; draws
		/// light none. The Count checks keep the index inside each star list, so extra wins only
		/// raise the counter.
		/// </summary>
		private void OnFinishedResultOpen(object sender, object args)
		{
			int ownerNum = 0;
			int enemyNum = 0;
			foreach (ExciteMatchGameResult result in m_startGvgGameResponse.gameResults)
			{
				if (result.runsScore > result.runsAgainst)
				{
					if(m_resultOwnerStarList.Count > ownerNum)
					{
						m_resultOwnerStarList[ownerNum].gameObject.SetActive(true);
					}
					ownerNum++;
				}
				if (result.runsScore < result.runsAgainst)
				{
					if (m_resultEnemyStarList.Count > enemyNum)
					{
						m_resultEnemyStarList[enemyNum].gameObject.SetActive(true);
					}
					enemyNum++;
				}
			}

			// With the stars set, the detailed result window is opened, its close routed to
			// OnCloseGameResult, and the input guard raised in SetupResult is released.
			m_collectiveGameTweenController.onPlayAnimationFinished -= OnFinishedResultOpen;

			m_gameResultWindow.onClose += OnCloseGameResult;
			m_gameResultWindow.Open(m_startGvgGameResponse);
			WindowManager.InputGuard(false);
		}

		/// <summary>
		/// Recounts stars from the first game up to and including m_playFinishedIndex, then
		/// advances the index, so each call reveals one more game's star; with index 1, games 0 and
		/// 1 are checked.
		/// </summary>
		private void OnFinishedResultGameOpen()
		{
			int ownerNum = 0;
			int enemyNum = 0;
			for (int i = 0; i <= m_playFinishedIndex; i++)
			{
				ExciteMatchGameResult result = m_startGvgGameResponse.gameResults[i];
				if (result.runsScore > result.runsAgainst)
				{
					m_resultOwnerStarList[ownerNum].gameObject.SetActive(true);
					ownerNum++;
				}
				if (result.runsScore < result.runsAgainst)
				{
					m_resultEnemyStarList[enemyNum].gameObject.SetActive(true);
					enemyNum++;
				}
			}
			m_playFinishedIndex++;
		}

		/// <summary>
		/// Routes the flow after the result window closes, using the close status passed as an int
		/// in args. Bonus time takes priority; its close handler then applies the same Score,
		/// crushed-guild or Game routing.
		/// </summary>
		private void OnCloseGameResult(object sender, object args)
		{
			m_gameResultWindow.onClose -= OnCloseGameResult;

			// The status is kept in a field because OnCloseBonusTime needs it after the bonus
			// window closes.
			m_gameResultCloseStatus = (EventAllStarsGameResultWindow.CloseStatus)((int)args);

			// ボーナスタイム
			if (m_startGvgGameResponse.inBonusTime == 1)
			{
				m_bonusTimeWindow.onClose += OnCloseBonusTime;
				m_bonusTimeWindow.Open(null);
			}
			else if((int)m_gameResultCloseStatus == (int)EventAllStarsGameResultWindow.CloseStatus.Score)
			{
				// 試合の情報画面を開けるようにする
				foreach (ResultGame resultGame in m_resultGameList)
				{
					// The Score status keeps the player on the result board with its rows enabled
					// and the first one selected; the back button then leads on through
					// OnClickResultBack.
					resultGame.m_toggle.enabled = true;
					resultGame.m_button.enabled = true;
				}
				m_resultGameList[0].m_toggle.Set(true);
				m_resultBackButton.Enabled = true;
			}
			else if (m_startGvgGameResponse.defeatGuild == 1)
			{
				m_crushGuildEventWindow.onClose += OnCloseCrushGuild_Result;
				m_crushGuildEventWindow.Open(m_getGvgOpponentGuildInfoResponse);
			}
			// 制覇してない場合はGAMEに
			else
			{
				m_requestSeqStatus = SeqStatus.Game;
			}
		}

		/// <summary>
		/// Same routing as the last three branches of OnCloseGameResult, run once the bonus-time
		/// window has closed.
		/// </summary>
		private void OnCloseBonusTime(object sender, object args)
		{
			m_bonusTimeWindow.onClose -= OnCloseBonusTime;

			if ((int)m_gameResultCloseStatus == (int)EventAllStarsGameResultWindow.CloseStatus.Score)
			{
				// 試合の情報画面を開けるようにする
				foreach(ResultGame resultGame in m_resultGameList)
				{
					resultGame.m_toggle.enabled = true;
					resultGame.m_button.enabled = true;
				}
				m_resultGameList[0].m_toggle.Set(true);
				m_resultBackButton.Enabled = true;
			}
			else if (m_startGvgGameResponse.defeatGuild == 1)
			{
				m_crushGuildEventWindow.onClose += OnCloseCrushGuild_Result;
				m_crushGuildEventWindow.Open(m_getGvgOpponentGuildInfoResponse);
			}
			// 制覇してない場合はGAMEに
			else
			{
				m_requestSeqStatus = SeqStatus.Game;
			}
		}

		/// <summary>
		/// Asks the server for the next opponent guild after a guild was crushed; the answer goes
		/// to OnReceiveGvgOpponentGuildInfo_Result.
		/// </summary>
		private void OnCloseCrushGuild_Result(object sender, object args)
		{
			m_crushGuildEventWindow.onClose -= OnCloseCrushGuild_Result;

			// 制覇して、対戦カードを継続した際の次の相手の組織を取得する
			GetGvgOpponentGuildInfo getGvgOpponentGuildInfo = new GetGvgOpponentGuildInfo();
			getGvgOpponentGuildInfo.request.eventId = m_getGvgEventInfoResponse.eventId;
			getGvgOpponentGuildInfo.onReceiveResponse += OnReceiveGvgOpponentGuildInfo_Result;
			ProtocolManager.Request(getGvgOpponentGuildInfo);
		}

		public void OnReceiveGvgOpponentGuildInfo_Result(ProtocolServiceBase response)
		{
			// The old response is kept in m_prevGetGvgOpponentGuildInfoResponse before being
			// replaced.
			m_prevGetGvgOpponentGuildInfoResponse = m_getGvgOpponentGuildInfoResponse;
			m_getGvgOpponentGuildInfoResponse = response.responseObject as GetGvgOpponentGuildInfo.Response;
			// Status 0 shows the appearance of the new opponent guild; the weekly crushing limit
			// goes straight back to Game; any other status shows the error dialog.
			if (m_getGvgOpponentGuildInfoResponse.status == 0)
			{
				m_appearanceGuildEventWindow.onClose += OnCloseAppearGuild_Result;
				m_appearanceGuildEventWindow.Open(m_getGvgOpponentGuildInfoResponse);
			}
			else if (m_getGvgOpponentGuildInfoResponse.status == (int)GvgErrorCode.GUILD_CRUSHING_COUNT_LIMIT_OVER)
			{
				// 週に倒せる可能回数制限
				m_requestSeqStatus = SeqStatus.Game;
			}
			else
			{
				ShowStatusErrorDialog(m_getGvgOpponentGuildInfoResponse.status);
			}
		}

		private void OnCloseAppearGuild_Result(object sender, object args)
		{
			m_appearanceGuildEventWindow.onClose -= OnCloseAppearGuild_Result;
			m_requestSeqStatus = SeqStatus.Game;
		}

		/// <summary>
		/// Picks the line to show for a chat log entry. Deletion flags come first, then stamps,
		/// then the message text; a missing spec falls through to the next check.
		/// </summary>
		private string GetChatString(GuildChatLog log)
		{
			if (log.deletedFlag == 1)
			{
				GuildSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetGuildSpec();
				if (spec != null)
				{
					return GetText(spec.ChatDeleteComment);
				}
			}

			if (log.deletedFlag == 2)
			{
				return GetText(TextId.GUILD_CHAT_COMMON_DELETE_LEADER);
			}

			if (log.stampId > 0)
			{
				GuildChatStampSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetGuildChatStmpSpec(log.stampId);
				if (spec != null)
				{
					return GetText(spec.Text);
				}
			}

			// Only the first line of a multi-line message is shown, followed by the abridgement
			// text; "a\nb" becomes "a" plus that text, while "a" is returned unchanged.
			string[] messageSplit = log.message.Split('\n');
			if (messageSplit == null || messageSplit.Length == 1)
			{
				return log.message;
			}
			else
			{
				return messageSplit[0] + GetText(TextId.COMM_ABRIDGEMENT_WORD); 
			}
		}

		public TimeSpan GetBonusTimeTimeSpan()
		{
			// Returns whatever span m_bonusTimer reports.
			return m_bonusTimer.GetTimeSpan();
		}

		// ゲームへ
		public void OnClickPlayGame(object sender, object args)
		{
			// sender must be an AppUIButton, because it is matched against each enemy team's m_btn
			// to find the chosen opponent.
			AppUIButton btn = (AppUIButton)sender;

			m_stopUpdateTimer = true;
			m_autoUpdateTimer = 0f;

			m_currentEnemyGuildTeam = m_enemyGuildTeamList.Find(s => btn.Equals(s.m_btn));
			// If no team owns the button, the method returns with the timer still stopped.
			if (m_currentEnemyGuildTeam == null)
			{
				return;
			}

			if(m_gpSelectWindow != null)
			{
				m_gpSelectWindow.onClose += OnCloseGPSelect;
				m_gpSelectWindow.Open(m_currentEnemyGuildTeam.m_enemyGuildMemberInfo);
			}
		}

		/// <summary>
		/// Receives the number of guild points chosen in the GP select window as an int; 0 means no
		/// game is started.
		/// </summary>
		private void OnCloseGPSelect(object sender, object args)
		{
			// The timer resumes whether or not a game follows.
			m_stopUpdateTimer = false;

			if(m_gpSelectWindow != null)
			{
				m_gpSelectWindow.onClose -= OnCloseGPSelect;
			}

			m_useGuildPoint = (int)args;
			if(m_useGuildPoint == 0)
			{
				return;
			}

			// ゲーム開始
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoRequestGetGuildPointInformation(true));
		}

		// 結果画面 -> 戻る
		public void OnClickResultBack(object sender, object args)
		{
			// The score board cache is cleared before leaving the result board.
			ScoreBoardWorker.cacheCollection.ClearCache();

			// 制覇はケア
			if (m_startGvgGameResponse.defeatGuild == 1)
			{
				m_crushGuildEventWindow.onClose += OnCloseCrushGuild_Result;
				m_crushGuildEventWindow.Open(m_getGvgOpponentGuildInfoResponse);
			}
			else
			{
				m_requestSeqStatus = SeqStatus.Game;
			}
		}

		// 結果画面 -> スコア表示
		public void OnClickResultScore(object sender, object args)
		{
			ViewScoreBoard();
		}

		// 結果画面 -> 試合を見る
		public void OnClickResultView(object sender, object args)
		{
			ViewSelectGameScene();
		}

		// チケット回復
		public void OnClickRecoverButton(object sender, object args)
		{
			// The timer is paused here and resumed in OnCloseRecoverWindow.
			m_stopUpdateTimer = true;
			m_autoUpdateTimer = 0f;

			m_confirmWindow.Open(EventAllStarsConfirmWindow.OpenStatus.GPRecover);
			m_confirmWindow.onClose += OnCloseRecoverWindow;
		}

		public void OnCloseRecoverWindow(object sender, object args)
		{
			m_stopUpdateTimer = false;
			m_confirmWindow.onClose -= OnCloseRecoverWindow;

			// args carries a bool saying whether recovery was confirmed; on true, the guild point
			// info is fetched with false as the first argument and the success message opens from
			// the callback.
			bool isRecover = (bool)args;
			if (isRecover)
			{
				MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoRequestGetGuildPointInformation(false, () =>
				{
					m_confirmWindow.Open(EventAllStarsConfirmWindow.OpenStatus.GPRecoverSuccess);
				}));
			}
		}

		// ゲーム画面へ
		public void OnClickGoToGame(object sender, object args)
		{
			// When the current opponent response reports the crushing limit, a new opponent is
			// drawn by lottery first; otherwise the sequence goes straight to Game.
			if (m_getGvgOpponentGuildInfoResponse.status == (int)GvgErrorCode.GUILD_CRUSHING_COUNT_LIMIT_OVER)
			{
				LotteryGvgOpponentGuild lotteryGvgOpponentGuild = new LotteryGvgOpponentGuild();
				lotteryGvgOpponentGuild.request.eventId = m_getGvgEventInfoResponse.eventId;
				lotteryGvgOpponentGuild.onReceiveResponse += OnReceiveLotteryGvgOpponentGuild;
				ProtocolManager.Request(lotteryGvgOpponentGuild);
			}
			else
			{
				m_requestSeqStatus = SeqStatus.Game;
			}
		}

		public void OnReceiveLotteryGvgOpponentGuild(ProtocolServiceBase response)
		{
			LotteryGvgOpponentGuild.Response res = response.responseObject as LotteryGvgOpponentGuild.Response;
			// GUILD_CHALLENGE_FAIL_MAX_ORDER_MISSING is handled like success, and the opponent
			// info is fetched again.
			if (res.status == 0 || res.status == (int)GvgErrorCode.GUILD_CHALLENGE_FAIL_MAX_ORDER_MISSING)
			{
				GetGvgOpponentGuildInfo getGvgOpponentGuildInfo = new GetGvgOpponentGuildInfo();
				getGvgOpponentGuildInfo.request.eventId = m_getGvgEventInfoResponse.eventId;
				getGvgOpponentGuildInfo.onReceiveResponse += OnGetGvgOpponentGuildInfo;
				ProtocolManager.Request(getGvgOpponentGuildInfo);
			}
			else
			{
				ShowStatusErrorDialog(res.status, b =>
				{
					// For these two statuses the window closes once the error dialog is dismissed;
					// for other errors it stays open.
					if (res.status == (int)GvgErrorCode.EVENT_NOT_OPEN  // イベント開催前
						|| res.status == (int)GvgErrorCode.EVENT_END)   // イベント終了
					{
						Close(CommonDefine.QuestLink.INVALID);
					}
				});
			}
		}

		public void OnGetGvgOpponentGuildInfo(ProtocolServiceBase response)
		{
			m_prevGetGvgOpponentGuildInfoResponse = m_getGvgOpponentGuildInfoResponse;
			m_getGvgOpponentGuildInfoResponse = response.responseObject as GetGvgOpponentGuildInfo.Response;
			// The crushing limit status is accepted here too, so the VS panel is still built and
			// opened with that response.
			if (m_getGvgOpponentGuildInfoResponse.status == 0
				|| m_getGvgOpponentGuildInfoResponse.status == (int)GvgErrorCode.GUILD_CRUSHING_COUNT_LIMIT_OVER)
			{
				// The current sequence status is passed as both arguments.
				SetupEnemyGuildInfo(m_seqStatus, m_seqStatus);
				m_isOpenedVSTeam = true;
				m_openVsTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);

				PlaySE((int)CommonDefine.SystemSE.SE_OPEN_SCREEN_TYPE_A);
			}
			else
			{
				ShowStatusErrorDialog(m_getGvgOpponentGuildInfoResponse.status);
			}
		}

		// イベントトップへ
		public void OnClickGoToTop(object sender, object args)
		{
			m_requestSeqStatus = SeqStatus.Top;
		}

		// ゲーム選択へ
		public void OnClickGoToMain(object sender, object args)
		{
			// Close is called right after starting the close tween, without waiting for it to
			// finish.
			m_closeTopTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);

			Close(CommonDefine.QuestLink.SELECT_GVG);
		}

		// ランキングへ
		private void OnClickRanking(object sender, object args)
		{
			// Parent must be an EventAllStarsSceneManager and the Ranking window an
			// EventAllStarsRankingWindow, or these casts throw.
			EventAllStarsSceneManager sceneManager = (EventAllStarsSceneManager)Parent;
			EventAllStarsRankingWindow window = (EventAllStarsRankingWindow)sceneManager.GetWindow(EventAllStarsSceneManager.WindowType.Ranking);
			window.onClose += OnCloseRanking;
			window.Open(args);
			m_stopUpdateTimer = true;
			m_autoUpdateTimer = 0f;
		}

		private void OnCloseRanking(object sender, object args)
		{
			EventAllStarsSceneManager sceneManager = (EventAllStarsSceneManager)Parent;
			EventAllStarsRankingWindow window = (EventAllStarsRankingWindow)sceneManager.GetWindow(EventAllStarsSceneManager.WindowType.Ranking);
			window.onClose -= OnCloseRanking;
			m_stopUpdateTimer = false;
		}

		// 報酬情報
		private void OnClickReward(object sender, object args)
		{
			// Opens reward info in a way chosen by detailOpenStatus: 1 opens the web page when a
			// URL is set, 2 opens the event info scene on its personal achievement tab, and any
			// other value does nothing.
			EventAllStarsSceneManager sceneManager = (EventAllStarsSceneManager)Parent;
			GetGvgEventInfo.Response eventInfo = m_getGvgEventInfoResponse;
			if (eventInfo != null)
			{
				switch (eventInfo.detailOpenStatus)
				{
					case 1: // Web の公開期間
						{
							if (eventInfo.webUrl != null)
							{
								WebViewHelper.Open(eventInfo.webUrl, true);
							}
						}
						break;
					case 2: // EventWarpの公開期間
						{
							var appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
							if (appUISystem != null)
							{
								var sub = InfoEventAllStarsSceneManager.CreateSceneManager(null, InfoEventAllStarsTopWindow.ActiveInfoTab.AchievedPersonal);
								appUISystem.AddUIScene(sub);
								// The info window and its start parameters only exist once the new
								// scene has initialized, so hooking the close handler and pausing
								// the timer wait for this callback.
								sub.onInitialized += (s, a) =>
								{
									var targetScene = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoEventAllStarsSceneManager>();
									m_gvgInfoWindow = targetScene.getGvgInfoWindow;
									m_gvgInfoWindow.onClose += OnCloseDialogInfo;

									object[] param = GetGvgDialogInfoList();
									targetScene.Start(param);

									//タイマー停止
									m_stopUpdateTimer = true;
									m_autoUpdateTimer = 0f;
								};
							}
						}
						break;
				}
			}
		}

		/// <summary>
		/// Drops the info window reference after its close so a later open hooks a fresh window.
		/// </summary>
		private void OnCloseDialogInfo(object sender, object args)
		{
			m_gvgInfoWindow.onClose -= OnCloseDialogInfo;
			m_gvgInfoWindow = null;
			m_stopUpdateTimer = false;
		}

		// イベント詳細
		private void OnClickEventDetail(object sender, object args)
		{
			// Same flow as OnClickReward, but the info scene opens on its Overview tab.
			EventAllStarsSceneManager sceneManager = (EventAllStarsSceneManager)Parent;
			GetGvgEventInfo.Response eventInfo = m_getGvgEventInfoResponse;
			if (eventInfo != null)
			{
				switch (eventInfo.detailOpenStatus)
				{
					case 1: // Web の公開期間
						{
							if (eventInfo.webUrl != null)
							{
								WebViewHelper.Open(eventInfo.webUrl, true);
							}
						}
						break;
					case 2: // EventWarpの公開期間
						{
							var appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
							if (appUISystem != null)
							{
								var sub = InfoEventAllStarsSceneManager.CreateSceneManager(null, InfoEventAllStarsTopWindow.ActiveInfoTab.Overview);
								appUISystem.AddUIScene(sub);
								sub.onInitialized += (s, a) =>
								{
									var targetScene = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoEventAllStarsSceneManager>();
									m_gvgInfoWindow = targetScene.getGvgInfoWindow;
									m_gvgInfoWindow.onClose += OnCloseDialogInfo;

									object[] param = GetGvgDialogInfoList();
									targetScene.Start(param);

									//タイマー停止
									m_stopUpdateTimer = true;
									m_autoUpdateTimer = 0f;
								};
							}
						}
						break;
				}
			}
		}

		// ショップへ
		private void OnClickGotoShop(object sender, object args)
		{
			// ショップと交換所へ移動
			Close(CommonDefine.QuestLink.SHOP_TOP);
		}

		// 掲示板へ
		private void OnClickBBS(object sender, object args)
		{
			// Nothing happens if the UI system is missing; otherwise this window stays disabled
			// until OnInitializedBBS starts the board scene.
			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if (appUISystem != null)
			{
				Enabled = false;

				m_stopUpdateTimer = true;
				m_autoUpdateTimer = 0f;
				m_bbsSceneManager = BBSSceneManager.CreateSceneManager(null);
				appUISystem.AddUIScene(m_bbsSceneManager);
				m_bbsSceneManager.onInitialized += OnInitializedBBS;
				m_bbsSceneManager.onClosed += OnClosedBBS;
			}
		}

		private void OnInitializedBBS(object sender, object args)
		{
			m_bbsSceneManager.onInitialized -= OnInitializedBBS;

			// The board scene is started with the GVG origin and the guild info from
			// m_getGuildInfoResponse.
			object[] param = new object[] { CommonDefine.GuildChatFrom.GVG, m_getGuildInfoResponse.guildInfo };
			m_bbsSceneManager.Start(param);
			Enabled = true;
		}

		private void OnClosedBBS(object sender, object args)
		{
			m_bbsSceneManager.onClosed -= OnClosedBBS;

			//タイマー再開
			m_stopUpdateTimer = false;

			// args is read as an int; 1 closes this window.
			if ((int)args == 1)
			{
				// 組織脱退
				Close(CommonDefine.QuestLink.INVALID);
				return;
			}
			else
			{
				// レスポンスを最新化させる
				GetGuildChatLog request = new GetGuildChatLog();
				// The chat log is requested again so the chat view reflects the board; senderType
				// is 1 when the message filter preference is on, else 0.
				request.request.logNum = CHAT_LOG_NUM;
				request.request.senderType = MonoBehaviourSingleton<PrefsManager>.Instance.MessageFilterEnabled ? 1 : 0;
				request.onReceiveResponse += OnReceiveGetGuildChatLog;
				ProtocolManager.Request(request);
			}
		}

		/// <summary>
		/// Stores the new chat log response and redraws the chat only when its status is 0; other
		/// statuses show the error dialog.
		/// </summary>
		private void OnReceiveGetGuildChatLog(ProtocolServiceBase response)
		{
			m_getGuildChatLogResponse = response.responseObject as GetGuildChatLog.Response;
			if (m_getGuildChatLogResponse.status == 0)
			{
				SetupChatLog();
			}
			else
			{
				ShowStatusErrorDialog(m_getGuildChatLogResponse.status);
			}
		}
	}
}
