/*
 * Fills the all-stars event top window's labels, banners, buttons and log rows from server
 * responses already stored in fields, and drives the tween animations and popup windows shown when
 * the window's sequence moves between Top, Game and Result. SetupTop and SetupGame are the entry
 * points, and each calls SetupAutoUpdate first. SetupTop calls SetupEventStatus after the banner
 * and reward-button setup. Popup chains share m_stopUpdateTimer, which is set when a crush,
 * appearance or boost window opens and cleared by that chain's last close handler. They also share
 * m_isOpenedVSTeam, which keeps the open-VS tween from replaying, and every named handler removes
 * itself from the event it was added to, so each subscription fires once.
 */
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix {
	public partial class EventAllStarsTopWindow : AppUIWindow {
		/// <summary>
		/// Reads the own team's logo and name from the ApplicationModel singleton and the power
		/// figures from m_getGvgTeamPowerInfoResponse, which must be non-null when this runs.
		/// </summary>
		public void SetupTeamPowerInfo() {
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(m_teamLogoTexture, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamIcon);
			m_teamNameLabel.Text = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamName;
			m_teamPowerLabel.Text = m_getGvgTeamPowerInfoResponse.strengthValue.ToString();

			// Each text template is filled by substituting its wildcards from a dictionary; here
			// the ability label gets the abilityPlayers count.
			Dictionary<TextWildCard, string> args = new Dictionary<TextWildCard, string>()
			{
				{TextWildCard.EVENT_GVG_ABILITY_COUNT, m_getGvgTeamPowerInfoResponse.abilityPlayers.ToString()},
			};
			m_abilityPowerLabel.Text = GetText(TextId.EVENT_GVG_SP_PLAYER_ABILITY_NUM, args);

			Dictionary<TextWildCard, string> argscounts = new Dictionary<TextWildCard, string>()
			{
				{TextWildCard.EVENT_GVG_POINT_COUNT, m_getGvgTeamPowerInfoResponse.pointPlayers.ToString()},
				{TextWildCard.EVENT_GVG_POINT_NUM, m_getGvgTeamPowerInfoResponse.pointEffect.ToString()},
			};
			// The point template takes two wildcards, filled from pointPlayers and pointEffect.
			m_pointPowerLabel.Text = GetText(TextId.EVENT_GVG_SP_PLAYER_POINT_NUM, argscounts);
		}

		/// <summary>
		/// Shows the team's standing and points, falling back to the hyphen text when the score
		/// response is null or its rank is not positive; a rank of 0 therefore shows hyphens even
		/// if point is non-zero.
		/// </summary>
		public void SetupTeamRanking() {
			if(m_getGvgTeamScoreResponse != null && m_getGvgTeamScoreResponse.rank > 0) {
				m_personalRankingLabel.Text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(m_getGvgTeamScoreResponse.rank);
			} else {
				m_personalRankingLabel.Text = GetText(TextId.COMM_HYPHEN);
			}

			if(m_getGvgTeamScoreResponse != null && m_getGvgTeamScoreResponse.rank > 0) {
				Dictionary<TextWildCard, string> args = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.POINT, m_getGvgTeamScoreResponse.point.ToString()},
				};
				m_personalPointLabel.Text = GetText(TextId.EVENT_GVG_GUILD_EVENT_RESULT_POINT, args);
				m_gamePersonalPointLabel.Text = m_getGvgTeamScoreResponse.point.ToString();
			} else {
				// In the fallback the hyphen is substituted into the same point template, so the
				// label keeps its surrounding wording while the plain game label shows just the
				// hyphen.
				Dictionary<TextWildCard, string> args = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.POINT, GetText(TextId.COMM_HYPHEN)},
				};
				m_personalPointLabel.Text = GetText(TextId.EVENT_GVG_GUILD_EVENT_RESULT_POINT, args);
				m_gamePersonalPointLabel.Text = GetText(TextId.COMM_HYPHEN);
			}
		}

		/// <summary>
		/// Resets the status objects to event-off visible and the rest hidden, then the first
		/// matching branch decides what shows; the checks run in a fixed priority, so eventStatus
		/// wins over aggregationStatus, which wins over the team power status.
		/// </summary>
		public void SetupEventStatus() {
			m_eventOnObject.SetActive(false);
			m_eventOffObject.SetActive(true);
			m_eventOffEndObject.SetActive(false);
			m_eventOffCostOverObject.SetActive(false);
			m_eventOffTotalingObject.SetActive(false);

			if(m_getGvgEventInfoResponse.eventStatus == 3) {
				m_eventOffEndObject.SetActive(true);
				// The label sits on the end object or one of its children, which
				// GetComponentInChildren searches.
				UILabel labelEnd = m_eventOffEndObject.GetComponentInChildren<UILabel>();
				labelEnd.text = GetText(TextId.EVENT_GVG_RIVAL_EVENT_END);
			} else if(m_getGvgEventInfoResponse.eventStatus == 1) {
				m_eventOffEndObject.SetActive(true);
				UILabel labelEnd = m_eventOffEndObject.GetComponentInChildren<UILabel>();
				Dictionary<TextWildCard, string> args = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.EVENT_GVG_EVENT_DATE, m_getGvgEventInfoResponse.startAt},
				};
				labelEnd.text = GetText(TextId.EVENT_GVG_TRAILER_DIALOG, args);
			} else if(m_getGvgEventInfoResponse.aggregationStatus == 1) {
				m_aggregationLabel.Text = GetText(TextId.EVENT_GVG_RIVAL_BREAK);
				Dictionary<TextWildCard, string> args = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.EVENT_GVG_AGORS_DATE_TIME1, m_getGvgEventInfoResponse.aggregationStartAt},
					{TextWildCard.EVENT_GVG_AGORS_DATE_TIME2, m_getGvgEventInfoResponse.aggregationEndAt},
				};
				m_aggregationTermLabel.Text = GetText(TextId.EVENT_GVG_RIVAL_BREAK_INFO, args);
				m_eventOffTotalingObject.SetActive(true);
			} else if(m_getGvgTeamPowerInfoResponse.status == 4105) {
				m_eventOffCostOverObject.SetActive(true);
			} else if(m_getGvgTeamPowerInfoResponse.status == 4104) {
				m_eventOffCostOverObject.SetActive(true);
			} else {
				m_eventOnObject.SetActive(true);
				m_eventOffObject.SetActive(false);
			}
		}

		/// <summary>
		/// Ranking and point default to 0 so a null guild score response takes the same hyphen path
		/// as a rank of 0; for example a null response gives an empty update label, a hyphen rank
		/// and hyphen points.
		/// </summary>
		public void SetupGuildRanking() {
			int ranking = 0;
			long point = 0;
			if(m_getGvgGuildScoreResponse != null) {
				ranking = m_getGvgGuildScoreResponse.rank;
				point = m_getGvgGuildScoreResponse.point;
			}
			if(m_getGvgGuildScoreResponse != null) {
				// When eventStatus is 3 the last-update line is blanked instead of showing
				// lastUpdateAt.
				if(m_getGvgEventInfoResponse.eventStatus == 3) {
					m_updateRankingLabel.Text = string.Empty;
				} else {
					// lastUpdateAt is converted by the scene manager's time formatter before
					// substitution.
					Dictionary<TextWildCard, string> args = new Dictionary<TextWildCard, string>
					{
						{TextWildCard.EVENT_GVG_RANKING_DATE, GekitoJapanSceneManager.GetTimeStringFromDateTimeString(m_getGvgGuildScoreResponse.lastUpdateAt)},
					};
					m_updateRankingLabel.Text = GetText(TextId.EVENT_GVG_RANKING_UPDATE_AT, args);
				}

			} else {
				m_updateRankingLabel.Text = string.Empty;
			}

			if(ranking > 0) {
				m_guildRankingLabel.Text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(ranking);
			} else {
				m_guildRankingLabel.Text = GetText(TextId.COMM_HYPHEN);
			}

			if(ranking > 0) {
				Dictionary<TextWildCard, string> args = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.POINT, point.ToString()},
				};
				m_guildPointLabel.Text = GetText(TextId.EVENT_GVG_GUILD_EVENT_RESULT_POINT, args);
				m_gameGuildPointLabel.Text = point.ToString();
			} else {
				Dictionary<TextWildCard, string> args = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.POINT, GetText(TextId.COMM_HYPHEN)},
				};
				m_guildPointLabel.Text = GetText(TextId.EVENT_GVG_GUILD_EVENT_RESULT_POINT, args);
				m_gameGuildPointLabel.Text = GetText(TextId.COMM_HYPHEN);
			}
		}

		/// <summary>
		/// Shows the auto-update toggle only when noOperationSec is positive, restoring its state
		/// from the saved GvgAutoUpdate preference; otherwise the toggle is hidden, forced off and
		/// m_autoUpdateTimer is reset to 0 so no leftover count carries over.
		/// </summary>
		public void SetupAutoUpdate() {
			if(m_getGvgEventInfoResponse.noOperationSec > 0) {
				m_autoUpdateToggle.gameObject.SetActive(true);
				m_autoUpdateToggle.Set(MonoBehaviourSingleton<PrefsManager>.Instance.GvgAutoUpdate);
			} else {
				m_autoUpdateToggle.gameObject.SetActive(false);
				m_autoUpdateToggle.Set(false);
				m_autoUpdateTimer = 0.0f;
			}
		}

		/// <summary>
		/// Builds the top screen for a move from prevStatus to afterStatus; it needs
		/// m_getGvgEventInfoResponse set beforehand, and for eventStatus 2 also the opponent guild
		/// and game result responses.
		/// </summary>
		public void SetupTop(SeqStatus prevStatus, SeqStatus afterStatus) {
			SetupAutoUpdate();
			// startAt and endAt are reformatted to month, day, hour and minute strings for the
			// term label.
			Dictionary<TextWildCard, string> args = new Dictionary<TextWildCard, string>
			{
				{TextWildCard.EVENT_GVG_GAME_TIME1, GekitoJapanSceneManager.GetMonthDayHourMinitesStringFromDateTimeString(m_getGvgEventInfoResponse.startAt)},
				{TextWildCard.EVENT_GVG_GAME_TIME2, GekitoJapanSceneManager.GetMonthDayHourMinitesStringFromDateTimeString(m_getGvgEventInfoResponse.endAt)},
			};
			m_termLabel.Text = GetText(TextId.EVENT_GVG_GUILD_EVENT_TERM, args);

			// When eventStatus is 3 all three banners are hidden and only the ranking button stays
			// usable; eventStatus 1 keeps just the shop banner and shop button.
			if(m_getGvgEventInfoResponse.eventStatus == 3) {
				m_shopBannerObject.SetActive(false);
				m_questBannerObject.SetActive(false);
				m_rewardBannerObject.SetActive(false);
				m_goToShopButton.Enabled = false;
				m_questButton.Enabled = false;
				m_rankingButton.Enabled = true;
			} else if(m_getGvgEventInfoResponse.eventStatus == 1) {
				m_questBannerObject.SetActive(false);
				m_rewardBannerObject.SetActive(false);
				m_goToShopButton.Enabled = true;
				m_questButton.Enabled = false;
				m_rankingButton.Enabled = false;

				if(m_shopBannerObject != null) {
					m_shopBannerObject.SetActive(true);
					UITexture uiTexture = m_shopBannerObject.GetComponent<UITexture>();
					// Clearing mainTexture first keeps the previous image from showing while
					// BannerManager loads the new one.
					uiTexture.mainTexture = null;
					MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(uiTexture, BannerManager.Scene.GuildGvG, m_getGvgEventInfoResponse.shopBannerUrl);
				}
			} else {
				// For other statuses banners reload only if there is no cached URL list or any of
				// the three current URLs is missing from it; when all three are present, the
				// banner objects and the shop and quest buttons keep their existing state.
				m_rankingButton.Enabled = true;
				if(m_bannerList == null
					|| m_bannerList.Find(s => s == m_getGvgEventInfoResponse.shopBannerUrl) == null
					|| m_bannerList.Find(s => s == m_getGvgEventInfoResponse.achieveBannerUrl) == null
					|| m_bannerList.Find(s => s == m_getGvgEventInfoResponse.questBannerUrl) == null) {

					// Banners cached for the GuildGvG scene whose URL is not one of the three
					// current ones are deleted before the new ones are requested.
					MonoBehaviourSingleton<BannerManager>.Instance.DeleteBannerNotInList(BannerManager.Scene.GuildGvG, new List<string>(){m_getGvgEventInfoResponse.shopBannerUrl, m_getGvgEventInfoResponse.achieveBannerUrl, m_getGvgEventInfoResponse.questBannerUrl});

					m_shopBannerObject.SetActive(true);
					m_questBannerObject.SetActive(true);
					m_rewardBannerObject.SetActive(true);
					m_goToShopButton.Enabled = true;
					m_questButton.Enabled = true;
					// Recording the list here is what lets the next call skip the reload when the
					// URLs are unchanged.
					m_bannerList = new List<string>(){m_getGvgEventInfoResponse.shopBannerUrl, m_getGvgEventInfoResponse.achieveBannerUrl, m_getGvgEventInfoResponse.questBannerUrl};

					if(m_shopBannerObject != null) {
						m_shopBannerObject.SetActive(true);
						UITexture uiTexture = m_shopBannerObject.GetComponent<UITexture>();
						uiTexture.mainTexture = null;
						MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(uiTexture, BannerManager.Scene.GuildGvG, m_getGvgEventInfoResponse.shopBannerUrl);
					}
					if(m_questBannerObject != null) {
						m_questBannerObject.SetActive(true);
						UITexture uiTexture = m_questBannerObject.GetComponent<UITexture>();
						uiTexture.mainTexture = null;
						MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(uiTexture, BannerManager.Scene.GuildGvG, m_getGvgEventInfoResponse.questBannerUrl);
					}
					if(m_rewardBannerObject != null) {
						m_rewardBannerObject.SetActive(true);
						UITexture uiTexture = m_rewardBannerObject.GetComponent<UITexture>();
						uiTexture.mainTexture = null;
						MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(uiTexture, BannerManager.Scene.GuildGvG, m_getGvgEventInfoResponse.achieveBannerUrl);
					}
				}
			}

			// The reward button is enabled only when isDetailOpenPeriod is exactly 1.
			if(m_getGvgEventInfoResponse.isDetailOpenPeriod == 1) {
				m_rewardButton.Enabled = true;
			} else {
				m_rewardButton.Enabled = false;
			}

			SetupEventStatus();

			// Team organization is reachable only for eventStatus 2 or 1.
			if(m_getGvgEventInfoResponse.eventStatus == 2 || m_getGvgEventInfoResponse.eventStatus == 1) {
				m_goToTeamOrganizationButton.Enabled = true;
			} else {
				m_goToTeamOrganizationButton.Enabled = false;
			}

			if(m_getGvgEventInfoResponse.eventStatus == 2) {
				// A None to Top transition opens the window itself in one of three ways chosen
				// below; other transitions assume it is already open.
				if(prevStatus == SeqStatus.None && afterStatus == SeqStatus.Top) {
					// 救助中
					if(m_getGvgOpponentGuildInfoResponse.status == 4103) {
						// With opponent status 4103 only the top tween plays; the VS panel stays
						// closed and m_isOpenedVSTeam is left unchanged.
						Open();
						m_openTopTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
					} else if(m_getGvgGameResultResponse.defeatGuild == 1) {
						m_stopUpdateTimer = true;
						m_appearanceGuildEventWindow.onClose += OnCloseAppearToTopOpen;
						m_appearanceGuildEventWindow.Open(m_getGvgOpponentGuildInfoResponse);
					} else {
						// Otherwise the top and VS panels open together and sound effect 217 is
						// played.
						Open();
						m_isOpenedVSTeam = true;
						m_openTopTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
						m_openVsTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
						PlaySE(217);
					}
				} else if(m_getGvgOpponentGuildInfoResponse.status != 4103) {

					// Returning from Game or Result plays the same three tweens, open top, lower
					// VS and close the game list; other transitions play none of them.
					if(prevStatus == SeqStatus.Game && afterStatus == SeqStatus.Top) {
						m_openTopTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
						m_downVsTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
						m_closeGameListTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
					}
					if(prevStatus == SeqStatus.Result && afterStatus == SeqStatus.Top) {
						m_openTopTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
						m_downVsTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
						m_closeGameListTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
					}

					// Popups after returning follow one priority, a guild defeat, then a reserved
					// boost, then a team defeat, and at most one of them starts per call.
					if(m_getGvgGameResultResponse.defeatGuild == 1) {
						// 相手ギルド撃破
						m_stopUpdateTimer = true;
						m_crushGuildEventWindow.onClose += OnCloseCruchGuild;
						// The crush window gets m_prevGetGvgOpponentGuildInfoResponse, while the
						// appearance window opened from OnCloseCruchGuild gets the current
						// response.
						m_crushGuildEventWindow.Open(m_prevGetGvgOpponentGuildInfoResponse);
					} else if(m_isReserveBoostEvent) {
						// ブーストの予約があるとき
						m_stopUpdateTimer = true;
						// Clearing the reservation flag before opening makes the boost window open
						// once per reservation.
						m_isReserveBoostEvent = false;
						m_boostWindow.onClose += (s, a) => {
							m_stopUpdateTimer = false;

						};
						// Dividing by 60 passes the remaining time in minutes, e.g. 120 seconds
						// gives 2.
						m_boostWindow.Open(m_getGvgBoostTimeRemainingSecResponse.remainingSec / 60);

						// m_isOpenedVSTeam guards the open-VS tween so it plays only once while
						// the flag stays true.
						if(!m_isOpenedVSTeam) {
							m_isOpenedVSTeam = true;
							m_openVsTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
						}

					} else if(m_getGvgGameResultResponse.defeatTeam == 1) {
						// 敵撃破の処理
						SetupGameResultEffect();
					} else {
						if(!m_isOpenedVSTeam) {
							m_isOpenedVSTeam = true;
							m_openVsTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
						}
					}
				}
			} else if(m_getGvgEventInfoResponse.eventStatus == 3 || m_getGvgEventInfoResponse.eventStatus == 1) {
				Open();
				m_openTopTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			}

			// The window accepts input again only after all setup above has run.
			Enabled = true;
		}

		/// <summary>
		/// Closing the crush window refreshes the enemy guild display with the current sequence
		/// status as both previous and next status, opens the VS panel if not yet open, then chains
		/// to the appearance window; the update timer stays stopped until OnCloseAppearGuild.
		/// </summary>
		void OnCloseCruchGuild(object sender, object args) {
			m_crushGuildEventWindow.onClose -= OnCloseCruchGuild;
			// 敵情報を切り替える
			SetupEnemyGuildInfo(m_seqStatus, m_seqStatus);

			if(!m_isOpenedVSTeam) {
				m_isOpenedVSTeam = true;
				m_openVsTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			}
			m_appearanceGuildEventWindow.onClose += OnCloseAppearGuild;
			m_appearanceGuildEventWindow.Open(m_getGvgOpponentGuildInfoResponse);
		}

		/// <summary>
		/// Ends the crush-then-appearance chain started from SetupTop by resuming the update timer.
		/// </summary>
		void OnCloseAppearGuild(object sender, object args) {
			m_appearanceGuildEventWindow.onClose -= OnCloseAppearGuild;
			m_stopUpdateTimer = false;
		}

		/// <summary>
		/// Handles the deferred first open from SetupTop: refreshes enemy info, opens the window
		/// with both top and VS tweens, and resumes the update timer.
		/// </summary>
		void OnCloseAppearToTopOpen(object sender, object args) {
			m_appearanceGuildEventWindow.onClose -= OnCloseAppearToTopOpen;
			// 敵情報を切り替える
			SetupEnemyGuildInfo(m_seqStatus, m_seqStatus);
			Open();
			m_isOpenedVSTeam = true;
			m_openTopTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			m_openVsTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			m_stopUpdateTimer = false;
		}

		/// <summary>
		/// Opens the rental result window with the rentable-player point response, but only if that
		/// response exists, isTodayFirst is 1, jointStrugglePoint is positive and the scene manager
		/// returned that window.
		/// </summary>
		void OnOpen(object sender, object args) {
			EventAllStarsSceneManager manager = ParentScene as EventAllStarsSceneManager;

			// 貸出ポイントウィンドウに渡す
			AppUIWindow rentalResultWindow = manager.GetWindow(EventAllStarsSceneManager.WindowType.RentalResult);

			// 説明が終わったらウィンドウを開いて通常進行に戻す
			if(FirstDescriptionHelper.FirstDescriptionCheck(Zentenix.Define.CommonDefine.SecretaryDescription.EVENT_ALL_STARS_RENTALPOINT)) {

				// If the first-time rental point description still needs showing, the check is
				// deferred into the callback passed to FirstDescriptionStart, so the rental window
				// opens only when that callback runs.
				FirstDescriptionHelper.FirstDescriptionStart(Zentenix.Define.CommonDefine.SecretaryDescription.EVENT_ALL_STARS_RENTALPOINT, () =>{
					if(m_getGvgEventPointByRentablePlayerResponse != null) {
						if(m_getGvgEventPointByRentablePlayerResponse.isTodayFirst == 1) {
							// 本日初日であるか
							if(m_getGvgEventPointByRentablePlayerResponse.jointStrugglePoint > 0) {
								if(rentalResultWindow != null) {
									rentalResultWindow.Open(m_getGvgEventPointByRentablePlayerResponse);
								}
							}
						}
					}
				});
			} else {
				// Without a pending description the same conditions are checked and the window
				// opens right away.
				if(m_getGvgEventPointByRentablePlayerResponse != null) {
					if(m_getGvgEventPointByRentablePlayerResponse.isTodayFirst == 1) {
						// 本日初日であるか
						if(m_getGvgEventPointByRentablePlayerResponse.jointStrugglePoint > 0) {
							if(rentalResultWindow != null) {
								rentalResultWindow.Open(m_getGvgEventPointByRentablePlayerResponse);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets up the game screen for a transition; scroll views reopen only when a member list
		/// changed or the status actually changed, so a Game to Game refresh with unchanged members
		/// leaves them as they are.
		/// </summary>
		void SetupGame(SeqStatus prevStatus, SeqStatus afterStatus) {
			EventAllStarsSceneManager manager = (EventAllStarsSceneManager)ParentScene;
			SetupAutoUpdate();
			if(IsOwnGuildMemberChange() || prevStatus != afterStatus) {
				m_ownerGuildScrollView.Open();
			}
			if(IsEnemyGuildMemberChange() || prevStatus != afterStatus) {
				m_enemyGuildScrollView.Open();
			}
			// From Top the popup checks wait for the up-VS tween: OnFinishedUpVsTween is
			// subscribed after the tween starts and runs them when it ends.
			if(prevStatus == SeqStatus.Top && afterStatus == SeqStatus.Game) {
				m_closeTopTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
				m_upVsTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
				m_upVsTweenContoller.onPlayAnimationFinished += OnFinishedUpVsTween;
				m_openGameListTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			} else if(prevStatus == SeqStatus.Result && afterStatus == SeqStatus.Game) {
				m_closeResultTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
				m_openGameListTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
				if(m_getGvgGameResultResponse.defeatGuild == 1) {
					// 相手ギルド撃破
					m_stopUpdateTimer = true;
					m_crushGuildEventWindow.onClose += OnCloseCrushGuild_Game;
					// The crush window shows the previous opponent; OnCloseCrushGuild_Game then
					// refreshes enemy info and shows the appearance window for the current one.
					m_crushGuildEventWindow.Open(m_prevGetGvgOpponentGuildInfoResponse);
				} else if(m_isReserveBoostEvent) {
					// ブーストの予約があるとき
					m_stopUpdateTimer = true;
					m_isReserveBoostEvent = false;
					m_boostWindow.onClose += (sender, args) => {
						m_stopUpdateTimer = false;

					};
					m_boostWindow.Open(m_getGvgBoostTimeRemainingSecResponse.remainingSec / 60);
				} else if(m_getGvgGameResultResponse.defeatTeam == 1) {
					// 敵撃破の処理
					SetupGameResultEffect();
				}

			} else {
				// Any other transition, including Game to Game, runs the same popup priority with
				// no tweens.
				if(m_getGvgGameResultResponse.defeatGuild == 1) {
					// 相手ギルド撃破
					m_stopUpdateTimer = true;
					m_crushGuildEventWindow.onClose += OnCloseCrushGuild_Game;
					m_crushGuildEventWindow.Open(m_prevGetGvgOpponentGuildInfoResponse);
				} else if(m_isReserveBoostEvent) {
					// ブーストの予約があるとき
					m_stopUpdateTimer = true;
					m_isReserveBoostEvent = false;
					m_boostWindow.onClose += (sender, args) => {
						m_stopUpdateTimer = false;

					};
					m_boostWindow.Open(m_getGvgBoostTimeRemainingSecResponse.remainingSec / 60);
				} else if(m_getGvgGameResultResponse.defeatTeam == 1) {
					// 敵撃破の処理
					SetupGameResultEffect();
				}
			}
		}

		/// <summary>
		/// Runs when the up-VS tween finishes, removing itself first, then applies the same popup
		/// priority as SetupGame.
		/// </summary>
		void OnFinishedUpVsTween(object sender, object args) {
			m_upVsTweenContoller.onPlayAnimationFinished -= OnFinishedUpVsTween;
			if(m_getGvgGameResultResponse.defeatGuild == 1) {
				// 相手ギルド撃破
				m_stopUpdateTimer = true;
				m_crushGuildEventWindow.onClose += OnCloseCrushGuild_Game;
				m_crushGuildEventWindow.Open(m_prevGetGvgOpponentGuildInfoResponse);
			} else if(m_isReserveBoostEvent) {
				// ブーストの予約があるとき
				m_stopUpdateTimer = true;
				m_isReserveBoostEvent = false;
				m_boostWindow.onClose += (s, a) => {
					m_stopUpdateTimer = false;

				};
				m_boostWindow.Open(m_getGvgBoostTimeRemainingSecResponse.remainingSec / 60);
			} else if(m_getGvgGameResultResponse.defeatTeam == 1) {
				// 敵撃破の処理
				SetupGameResultEffect();
			}
		}

		/// <summary>
		/// Game-screen version of the crush chain: unlike OnCloseCruchGuild it leaves the VS tween
		/// alone, and its appearance close handler resumes the timer.
		/// </summary>
		void OnCloseCrushGuild_Game(object sender, object args) {
			m_crushGuildEventWindow.onClose -= OnCloseCrushGuild_Game;
			// 敵情報を切り替える
			SetupEnemyGuildInfo(m_seqStatus, m_seqStatus);
			m_appearanceGuildEventWindow.onClose += OnCloseAppearGuild_Game;
			m_appearanceGuildEventWindow.Open(m_getGvgOpponentGuildInfoResponse);
		}

		/// <summary>
		/// Resumes the update timer and detaches itself, ending the game-screen crush chain.
		/// </summary>
		void OnCloseAppearGuild_Game(object sender, object args) {
			m_stopUpdateTimer = false;
			m_appearanceGuildEventWindow.onClose -= OnCloseAppearGuild_Game;
		}

		/// <summary>
		/// Fills the fixed log rows in reverse list order: with 5 rows and 3 logs, rows 0, 1 and 2
		/// show logs[2], logs[1] and logs[0] and rows 3 and 4 stay hidden; logs beyond the row
		/// count are not shown.
		/// </summary>
		void SetupGameLog() {
			GameObject logobj;
			EventAllStarsSceneManager manager = (EventAllStarsSceneManager)ParentScene;
			// すべて非表示にする

			foreach(GameObject obj in m_logGameObjectList) {
				// Every row is hidden first so rows past the current log count don't keep content
				// from an earlier call.
				obj.SetActive(false);
			}
			int count = 0;
			foreach(GameObject obj in m_logGameObjectList) {
				if(count >= m_getGvgGuildLogResponse.logs.Count) {
					break;
				}
				obj.SetActive(true);
				GvgGuildLog log = m_getGvgGuildLogResponse.logs[m_getGvgGuildLogResponse.logs.Count - 1 - count];
				// 挑戦チーム名
				logobj = obj.FindChildPath("Label_Team_Name");
				if(logobj != null) {
					UILabel label = logobj.GetComponent<UILabel>();
					// 日本語の「ガードマン」が入っている可能性が有るため一応こぴぺ対策
					if(log.teamName.Length > GAME_LOG_TEAM_NAME_LENGTH) {
						// Names longer than GAME_LOG_TEAM_NAME_LENGTH are cut to that many
						// characters: as the length exceeds the limit, Math.Min returns the limit,
						// so a 12-character name with a limit of 8 keeps its first 8.
						int point = Math.Min(log.teamName.Length - 1, GAME_LOG_TEAM_NAME_LENGTH);
						label.text = log.teamName.Remove(point);
					} else {
						label.text = log.teamName;
					}
				}

				// コメント
				logobj = obj.FindChildPath("Label_Comment");
				if(logobj != null) {
					UILabel label = logobj.GetComponent<UILabel>();
					// The same wildcard set, the target team name and the event name, is passed to
					// whichever template the log type selects.
					Dictionary<TextWildCard, string> args = new Dictionary<TextWildCard, string>
					{
						{TextWildCard.STAR_NAME, log.targetTeamName},
						{TextWildCard.EVENT_NAME, m_getGvgEventInfoResponse.name},
					};

					if(label != null) {
						string text = string.Empty;
						switch((Zentenix.Define.CommonDefine.GvgGuildLogType)log.logType) {
							case Zentenix.Define.CommonDefine.GvgGuildLogType.WIN:
								text = GetText(TextId.EVENT_GVG_MATCH_LOG_GUILD_MEMBER_LOG_WIN, args, true);
								break;
							case Zentenix.Define.CommonDefine.GvgGuildLogType.LOSE:
								// A loss picks one of two texts depending on whether the scene
								// manager reports a change between beforeCondition and
								// afterCondition.
								if(!manager.IsConditionChange((Zentenix.Define.CommonDefine.TeamCondition)log.beforeCondition, (Zentenix.Define.CommonDefine.TeamCondition)log.afterCondition)) {
									text = GetText(TextId.EVENT_GVG_LOG_LOSE, args, true);
								} else {
									text = GetText(TextId.EVENT_GVG_MATCH_LOG_GUILD_MEMBER_LOG_LOSE, args, true);
								}
								break;
							case Zentenix.Define.CommonDefine.GvgGuildLogType.EVENT:
								text = GetText(TextId.EVENT_GVG_LOG_EVENT, args, true);
								break;
							case Zentenix.Define.CommonDefine.GvgGuildLogType.GUILD_SCRAMBLE:
								text = GetText(TextId.EVENT_GVG_MATCH_LOG_GUILD_MEMBER_LOG_GUILD_BONUS, args, true);
								break;
						}

						// Log types not listed leave text empty, which clears the label; otherwise
						// the text goes through GetShorteningString with GAME_LOG_COMMENT_LENGTH
						// and the abridgement word.
						if(!string.IsNullOrEmpty(text)) {
							label.text = TextManager.GetShorteningString(text, GAME_LOG_COMMENT_LENGTH, GetText(TextId.COMM_ABRIDGEMENT_WORD));
						} else {
							label.text = string.Empty;
						}
					}
				}

				// 時間
				logobj = obj.FindChildPath("Label_Time");
				if(logobj != null) {
					UILabel label = logobj.GetComponent<UILabel>();
					if(label != null) {
						// loggedAt is shown with its default ToString, unlike the chat log, which
						// formats hours and minutes.
						label.text = log.loggedAt.ToString();
					}
				}
				count++;
			}
		}

		/// <summary>
		/// Fills chat rows bottom-aligned: the first log goes into the row at index rows minus
		/// logs, so 5 rows and 2 logs put logs[0] in row 3 and logs[1] in row 4, leaving rows 0 to
		/// 2 hidden.
		/// </summary>
		void SetupChatLog() {
			GameObject logobj;
			foreach(GameObject obj in m_chatGameObjectList) {
				obj.SetActive(false);
			}

			// A null or empty log list returns after all rows have been hidden.
			if(m_getGuildChatLogResponse.logs == null || m_getGuildChatLogResponse.logs.Count == 0) {
				return;
			}

			int count = m_chatGameObjectList.Count - m_getGuildChatLogResponse.logs.Count;
			foreach(GuildChatLog log in m_getGuildChatLogResponse.logs) {
				GameObject obj = m_chatGameObjectList[count];
				obj.SetActive(true);
				// 挑戦チーム名
				logobj = obj.FindChildPath("Label_Team_Name");

				if(logobj != null) {
					// Only senderType 1 shows the sender's team name, cut to
					// CHAT_LOG_TEAM_NAME_LENGTH the same way as the game log; other sender types
					// show the system name text.
					if(log.senderType == 1) {
						UILabel label = logobj.GetComponent<UILabel>();
						// 日本語の「ガードマン」が入っている可能性が有るため一応こぴぺ対策
						if(log.teamName.Length > CHAT_LOG_TEAM_NAME_LENGTH) {
							int point = Math.Min(log.teamName.Length - 1, CHAT_LOG_TEAM_NAME_LENGTH);
							label.text = log.teamName.Remove(point);
						} else {
							label.text = log.teamName;
						}
					} else {
						UILabel label = logobj.GetComponent<UILabel>();
						if(label != null) {
							label.text = GetText(TextId.GUILD_CHAT_SYSTEM_NAME);
						}
					}
				}

				// コメント
				logobj = obj.FindChildPath("Label_Comment");
				if(logobj != null) {
					UILabel label = logobj.GetComponent<UILabel>();
					if(label != null) {
						// Comment text comes from GetChatString and is shortened to
						// CHAT_LOG_COMMENT_LENGTH; any non-zero deletedFlag switches it to the
						// deleted color instead of orange.
						label.text = TextManager.GetShorteningString(GetChatString(log), CHAT_LOG_COMMENT_LENGTH, GetText(TextId.COMM_ABRIDGEMENT_WORD));
						// 削除されたメッセージの場合
						if(log.deletedFlag != 0) {
							label.color = BBSSceneManager.m_deleteColor;
						} else {
							label.color = BBSSceneManager.m_orangeColor;
						}
					}
				}

				// 時間
				logobj = obj.FindChildPath("Label_Time");
				if(logobj != null) {
					UILabel label = logobj.GetComponent<UILabel>();
					if(label != null) {
						// The timestamp is converted by BBSSceneManager.GetUniversalTime and shown
						// as 24-hour HH:mm.
						var DateTime = BBSSceneManager.GetUniversalTime(log.timestamp);
						label.text = DateTime.ToString("HH:mm");
					}
				}
				count++;
			}
		}
	}
}
