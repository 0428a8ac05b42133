/*
 * Runs the event top window's per-frame work and its opening setup. Update counts down the
 * GP-recovery, boost, bonus and combo timers into their labels and passes the remaining time to
 * the sibling GP-select, confirm and game-result windows. It then starts a server-request
 * coroutine when the requested sequence status differs from the current one. Last, it runs an
 * auto-refresh timer that re-requests the current screen's data. Open looks up the sibling windows
 * from the parent scene manager and sets the status pair to None and Top, so the next Update
 * starts the top-information request. Dispose drops the score board prefab and clears the shared
 * score board cache.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// トップページウインドウ
	/// </summary>
	public partial class EventAllStarsTopWindow : AppUIWindow
	{
		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="elapsedTime">Elapsed time.</param>
		public override void Update (float elapsedTime)
		{
			base.Update (elapsedTime);
			bool isChange = false;
			bool isEventEnd = false;
			//終了演出中、終了済みならタイマーを表示しない
			if (m_getGvgEventInfoResponse != null)
			{
				// The check repeats every frame, so the hidden state is reapplied even if
				// something else re-activates these objects; when it hits, the whole countdown
				// block below is skipped.
				if(m_getGvgEventInfoResponse.eventStatus == 3
					||m_getGvgEventInfoResponse.eventStatus == 1)
				{
					m_gpTimeLabel.gameObject.SetActive(false);
					m_gameGPTimeLabel.gameObject.SetActive(false);
					m_boostTimeObject.SetActive(false);
					m_gameBoostTimeObject.SetActive(false);
					m_bonusTimeObject.SetActive(false);
					m_gameBonusTimeObject.SetActive(false);
					m_comboGameObject.SetActive(false);
					isEventEnd = true;
				}
			}
			if (!isEventEnd)
			{
				if (m_gpRecoverTimer)
				{
					// GPラベル更新
					TimeSpan ts = m_gpRecoverTimer.GetTimeSpan();

					// A non-negative span means the timer has not run out; once it goes negative
					// the labels are hidden, and the activeSelf check keeps that from repeating
					// every frame.
					if (ts.TotalSeconds >= 0f)
					{
						if(m_gpTimeLabel != null && m_gameGPTimeLabel != null)
						{
							m_gpTimeLabel.gameObject.SetActive(true);
							m_gameGPTimeLabel.gameObject.SetActive(true);
							string strTime = TimeUtility.TimeSpanToStr(ts, false, false, false);
							var gpTimeInfoWid = new Dictionary<TextWildCard,string>{{TextWildCard.EventGvgRemainTimeNext, strTime}};
							m_gpTimeLabel.Text = GetText(TextId.EVENT_GVG_GP_RECOVER_TIME, gpTimeInfoWid);
							m_gameGPTimeLabel.Text = GetText(TextId.EVENT_GVG_GP_RECOVER_TIME, gpTimeInfoWid);
						}
					}
					else
					{
						if(m_gpTimeLabel.gameObject.activeSelf)
						{
							m_gpTimeLabel.gameObject.SetActive(false);
							m_gameGPTimeLabel.gameObject.SetActive(false);
						}
					}

					// GP選択ウィンドウ
					if (m_gpSelectWindow != null && m_getGuildPointInfoResponse != null)
					{
						// The span is passed even when negative, so the GP-select window gets the
						// expired time as is.
						m_gpSelectWindow.SetGPInfo(m_getGuildPointInfoResponse.gp, m_getGuildPointInfoResponse.maxGp,m_getGuildPointInfoResponse.yellGp, m_getGuildPointInfoResponse.maxYellGp, ts);
					}
				}

				if (m_boostTimer)
				{
					// ブーストラベル更新
					TimeSpan ts = m_boostTimer.GetTimeSpan();

					if (ts.TotalSeconds >= 0f)
					{
						if(m_boostTimeLabel != null && m_gameBoostTimeObject != null)
						{
							m_boostTimeObject.SetActive(true);
							m_gameBoostTimeObject.SetActive(true);
							string strTime = TimeUtility.TimeSpanToStr(ts, false, false, false);
							var boostTimeInfoWid = new Dictionary<TextWildCard, string> {{TextWildCard.EventGvgRemainTimeBonus, strTime}};
							m_boostTimeLabel.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_TIME_INFO, boostTimeInfoWid);
							m_gameBoostTimeLabel.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_TIME_INFO, boostTimeInfoWid);
						}
					}
					else
					{
						if (m_boostTimeObject.activeSelf)
						{
							isChange = true;
							m_boostTimeObject.SetActive(false);
							m_gameBoostTimeObject.SetActive(false);
						}
					}

					// 確認ウィンドウ
					if (m_confirmWindow != null && m_getGvgBoostTimeRemainingSecResponse != null)
					{
						// TotalSeconds can be negative here once the boost has ended; the confirm
						// window receives it unclamped.
						m_confirmWindow.SetBoostTimeRemainSec(ts.TotalSeconds);
					}

				}
				if (m_bonusTimer)
				{
					// ボーナスタイムラベル更新
					TimeSpan ts = m_bonusTimer.GetTimeSpan();

					if (ts.TotalSeconds >= 0f)
					{
						if(m_bonusTimeLabel != null && m_gameBonusTimeObject != null)
						{
							m_bonusTimeObject.SetActive(true);
							m_gameBonusTimeObject.SetActive(true);
							string strTime = TimeUtility.TimeSpanToStr(ts, false, false, false);
							var bonusTimeInfoWid = new Dictionary<TextWildCard, string> {{TextWildCard.EventGvgRemainTimeRemain, strTime}};
							m_bonusTimeLabel.Text = GetText(TextId.EVENT_GVG_BONUS_TIME_INFO, bonusTimeInfoWid);
							m_gameBonusTimeLabel.Text = GetText(TextId.EVENT_GVG_BONUS_TIME_INFO, bonusTimeInfoWid);
						}
					}
					else
					{
						if (m_bonusTimeObject.activeSelf)
						{
							isChange = true;
							m_bonusTimeObject.SetActive(false);
							m_gameBonusTimeObject.SetActive(false);
						}
					}

					// GP選択ウィンドウ
					if (m_gpSelectWindow != null && m_getGvgBonusTimeGaugeReponse != null)
					{
						// The bonus span goes to both the GP-select and game-result windows from
						// this one timer read, so they show the same remaining time.
						m_gpSelectWindow.SetBonusTimeInfo(m_getGvgBonusTimeGaugeReponse.gauge, m_getGvgBonusTimeGaugeReponse.gaugeMax, ts);
					}
					// ゲーム終了ウィンドウ
					if(m_gameResultWindow != null)
					{
						m_gameResultWindow.SetBonusTimeInfo(ts);
					}
				}
				if (m_comboTimer)
				{
					// コンボ時間
					TimeSpan ts = m_comboTimer.GetTimeSpan();
					// While the combo is running, the display flips between the count label and
					// the effect label every CHANGE_COMBO_TIME seconds, counted down with
					// elapsedTime rather than the combo timer itself.
					if (ts.TotalSeconds >= 0f)
					{
						m_comboGameObject.SetActive(true);
						m_changeComboTimer -= elapsedTime;
						if(m_changeComboTimer <= 0f)
						{
							m_changeComboTimer = CHANGE_COMBO_TIME;
							m_isDispComboCount = !m_isDispComboCount;
							if(m_isDispComboCount)
							{
								m_comboCountLabel.gameObject.SetActive(true);
								m_comboEffectLabel.gameObject.SetActive(false);
								m_comboEffectMaxLabel.gameObject.SetActive(false);
							}
							else
							{
								m_comboCountLabel.gameObject.SetActive(false);
								// On the effect half of the flip, the max label replaces the
								// normal effect label once bonus has reached bonusLimit, e.g.
								// bonusLimit 5 and bonus 5 shows the max label.
								if(m_getGvgComboInfoResponse.bonusLimit <= m_getGvgComboInfoResponse.bonus)
								{
									m_comboEffectLabel.gameObject.SetActive(false);
									m_comboEffectMaxLabel.gameObject.SetActive(true);
								}
								else
								{
									m_comboEffectLabel.gameObject.SetActive(true);
									m_comboEffectMaxLabel.gameObject.SetActive(false);
								}
							}
						}
						// 残り時間ラベル更新
						if(m_comboTimeLabel != null)
						{
							string strTime = TimeUtility.TimeSpanToStr(ts, false, false, false);
							var remainTimeInfoWid = new Dictionary<TextWildCard, string> {{TextWildCard.EventGvgRemainTimeRepose, strTime}};
							m_comboTimeLabel.Text = GetText(TextId.EVENT_GVG_MATCH_COMBO_TIME, remainTimeInfoWid);
						}
					}
					else
					{
						if (m_comboGameObject.activeSelf)
						{
							isChange = true;
							m_comboGameObject.SetActive(false);
						}
					}
				}

				// 更新ボタンの更新間隔
				if (m_updateButtonTimer > 0f)
				{
					// The cooldown re-enables the button only once, on the frame it crosses zero;
					// afterwards the value stays at or below zero and this branch no longer runs.
					m_updateButtonTimer -= elapsedTime;
					if (m_updateButtonTimer <= 0f)
					{
						m_updateButton.Enabled = true;
					}
				}
			}
			//シーケンスステータスがかわる場合、情報を更新をする
			if (m_seqStatus != m_requestSeqStatus)
			{
				// Only the listed transitions start a request: None to Top, Top to Game, Game to
				// Top or Result, and Result to Game or Top. Each coroutine gets the old and the
				// new status.
				switch (m_seqStatus)
				{
					case SeqStatus.None:
						if (m_requestSeqStatus == SeqStatus.Top)
						{
							ApplicationModel.Instance.StartCoroutine(CoRequestGetTopInformation(m_seqStatus, m_requestSeqStatus, false));
						}
						break;
					case SeqStatus.Top:
						if (m_requestSeqStatus == SeqStatus.Game)
						{
							ApplicationModel.Instance.StartCoroutine(CoRequestGetGameInformation(m_seqStatus, m_requestSeqStatus, false, false));
						}
						break;
					case SeqStatus.Game:
						if (m_requestSeqStatus == SeqStatus.Top)
						{
							ApplicationModel.Instance.StartCoroutine(
									CoRequestGetTopInformation(m_seqStatus, m_requestSeqStatus, false));
						}
						if (m_requestSeqStatus == SeqStatus.Result)
						{
							ApplicationModel.Instance.StartCoroutine(
									CoRequestGetResultInformation(m_seqStatus, m_requestSeqStatus));
						}
						break;
					case SeqStatus.Result:
						if (m_requestSeqStatus == SeqStatus.Game)
						{
							ApplicationModel.Instance.StartCoroutine(CoRequestGetGameInformation(m_seqStatus, m_requestSeqStatus, false, false));
						}
						if (m_requestSeqStatus == SeqStatus.Top)
						{
							ApplicationModel.Instance.StartCoroutine(
									CoRequestGetTopInformation(m_seqStatus, m_requestSeqStatus, false));
						}
						break;
				}
				// The status is adopted right away, even for a transition with no case above, so a
				// request is started once rather than on every frame.
				m_seqStatus = m_requestSeqStatus;
			}
			//対戦演出か、登場演出か演出ウインドウを表示してるか
			OwnerInformationTeamOtherSceneWorker informationVewer = SceneManager.FindWorker<OwnerInformationTeamOtherSceneWorker>();
			// While the owner-information worker exists, the rest of Update, auto refresh
			// included, is skipped. The flag is only set when no team-organization worker is
			// present, so only that case triggers the BGM reset below.
			if (informationVewer != null)
			{
				var otherVewer = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
				if(otherVewer == null)
				{
					m_isOpenOwnerInformation = true;
				}
				return;
			}
			else
			{
				if(m_isOpenOwnerInformation)
				{
					m_isOpenOwnerInformation = false;
					// When the information view closes, the background music is restored for the
					// current screen: Guild on Top, GvG on every other status.
					switch(m_seqStatus)
					{
						case SeqStatus.Top:
							BgmSelector.Instance.ChangeBgm(BgmSelector.Bgm.Guild);
							break;
						default:
							BgmSelector.Instance.ChangeBgm(BgmSelector.Bgm.GvG);
							break;
					}
				}
			}

			// 終了演出中、終了済みの場合、自動更新しない
			if (m_getGvgEventInfoResponse != null)
			{
				if(m_getGvgEventInfoResponse.eventStatus == 3
					||m_getGvgEventInfoResponse.eventStatus == 1)
				{
					// Resetting the timer means auto refresh starts counting from zero if the
					// event status later changes.
					m_autoUpdateTimer = 0f;
					return;
				}
			}
			//自動更新を行わない場合
			if(!m_autoUpdateToggle.value)
			{
				m_autoUpdateTimer = 0f;
				return;
			}
			//自動更新無効状態のとき
			if(m_stopUpdateTimer)
			{
				return;
			}

			// An open score board resets the timer each frame, while the guild scene check below
			// only pauses it and keeps the count.
			if (currentScoreBoard != null)
			{
				// 別ウィンドウの表示で自動更新待ちタイマーを止める
				m_autoUpdateTimer = 0f;
				return;
			}
			ApplicationCore app = MonoBehaviourSingleton<ApplicationCore>.Instance;
			AppUISystem appUISystem = app.GetAppUISystem();
			if(appUISystem != null)
			{
				OwnerGuildSceneManager ownerguild = appUISystem.GetUIScene<OwnerGuildSceneManager>();
				//ギルドシーン表示中は自動更新中断
				if (ownerguild != null)
				{
					return;
				}
			}
			//自動更新するか否か
			if (m_getGvgEventInfoResponse.autoUpdateSec == 0 || m_getGvgEventInfoResponse.autoUpdateSec > m_autoUpdateTimer)
			{
				// 自動更新
				// 時間を加算
				float oldTimer = m_autoUpdateTimer;
				// The timer is advanced before the interval test, which compares the old and new
				// values.
				m_autoUpdateTimer += elapsedTime;
				if(m_autoUpdateLabel != null)
				{
					m_autoUpdateLabel.SetColor(m_updateColor);
				}
				// 無操作間隔を過ぎたら更新
				if ((int)oldTimer%m_getGvgEventInfoResponse.noOperationSec > (int)m_autoUpdateTimer%m_getGvgEventInfoResponse.noOperationSec)
				{
					switch (m_seqStatus)
					{
						case SeqStatus.Top:
							ApplicationModel.Instance.StartCoroutine(
									CoRequestGetTopInformation(m_seqStatus, m_seqStatus, true));
							break;
						case SeqStatus.Game:
							ApplicationModel.Instance.StartCoroutine(CoRequestGetGameInformation(m_seqStatus, m_seqStatus, false, true));
							break;
						case SeqStatus.Result:
							break;
					}
				}
			}
			else
			{
				//更新がとまる時間のとき
				if(m_autoUpdateLabel != null)
				{
					m_autoUpdateLabel.SetColor(m_stopUpdateColor);
				}
			}
		}
		/// <summary>
		/// 廃棄
		/// </summary>
		public override void Dispose ()
		{
			// Dropping the prefab reference and the static cache before base.Dispose keeps score
			// board objects from outliving this window.
			m_scoreBoardPrefab = null;
			ScoreBoardWorker.cacheCollection.ClearCache();
			base.Dispose();
		}
		/// <summary>
		/// ウィンドウオープン
		/// </summary>
		/// <param name="args">Arguments.</param>
		public override void Open(object args)
		{
			//ウインドウを開く
			m_lastUpdateTimeStamp = RealServerTime.GetCurrentRealTime().ToString(LAST_UPDATE_TIME_FORMAT);
			EventAllStarsSceneManager eventAllStarsSceneManager = ParentScene as EventAllStarsSceneManager;
			// Each sibling is fetched by window type and cast with as, so a mismatched type leaves
			// the field null; Update null-checks the GP-select, confirm and game-result references
			// before using them.
			m_gpSelectWindow = eventAllStarsSceneManager.GetWindow(EventAllStarsSceneManager.WindowType.GpSelect) as EventAllStarsGpSelectWindow;
			m_confirmWindow = eventAllStarsSceneManager.GetWindow(EventAllStarsSceneManager.WindowType.Confirm) as EventAllStarsConfirmWindow;
			m_boostWindow = eventAllStarsSceneManager.GetWindow(EventAllStarsSceneManager.WindowType.BoostTime) as EventAllStarsBoostTimeWindow;
			m_gameResultWindow = eventAllStarsSceneManager.GetWindow(EventAllStarsSceneManager.WindowType.GameResult) as EventAllStarsGameResultWindow;
			m_bonusTimeWindow = eventAllStarsSceneManager.GetWindow(EventAllStarsSceneManager.WindowType.BonusTime) as EventAllStarsBonusTimeWindow;
			m_gameLogWindow = eventAllStarsSceneManager.GetWindow(EventAllStarsSceneManager.WindowType.GameLog) as EventAllStarsGameLogWindow;
			m_crushGuildEventWindow = eventAllStarsSceneManager.GetWindow(EventAllStarsSceneManager.WindowType.CrushEvent) as EventAllStarsCrushGuildEventWindow;
			m_appearanceGuildEventWindow = eventAllStarsSceneManager.GetWindow(EventAllStarsSceneManager.WindowType.AppearanceEvent) as EventAllStarsAppearanceGuildEvent;
			// 初期信号設定
			m_seqStatus = SeqStatus.None;
			// None differs from Top, so the first Update after Open goes through the None case and
			// starts CoRequestGetTopInformation.
			m_requestSeqStatus = SeqStatus.Top;
			//サーバーからの情報取得開始するまでで止めておく
			m_stopUpdateTimer = true;

			//戦闘相手ギルドに切り替え済みフラグ初期化
			m_isOpenedVSTeam = false;
			//チーム情報演出表示先判定用フラグ
			m_isOpenOwnerInformation = false;
		}
	}
}
