/*
 * Runs the top screen of the dream scout event. It fetches event info from the server and paints
 * the header, ranking, bonus, team progress and banners from the response. Clicks go to sibling
 * windows held by the parent DreamScoutSceneManager, or out through this window's events. Open and
 * UpdateWindow both send GetDreamScoutInfo, and OnReceiveDreamScoutInfo stores the reply, runs
 * Setup and opens the window on the first success only. Each frame, Update works from that stored
 * reply: it ticks the AP and bonus countdowns, triggers a refetch when the next AP is due, and
 * cycles each team's progress labels. The chosen team and the param type survive refetches, so the
 * big card is redrawn for the same team.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// Of the click and close handlers here, OnClickMain raises onGotoMain, OnClickShop raises
	/// onGotoShopScene and OnCloseQuestWindow raises onGotoAnotherScene. The scene manager that
	/// listens decides what each of these does.
	/// </summary>
	public class DreamScoutTopWindow : AppUIWindow {
		public event AppUIEventHandler onBack;
		public event AppUIEventHandler onGotoMain;
		public event AppUIEventHandler onGotoAnotherScene;
		public event AppUIEventHandler onGotoShopScene;

		/// <summary>
		/// Holds the latest server reply and is null until the first fetch completes. Update,
		/// OnOpen, OnClickPlus and OpenInfoDialog all read it. Each refetch replaces it whole,
		/// including replies that carry an error status.
		/// </summary>
		private ProtocolService.GetDreamScoutInfo.Response m_getDreamScoutInfoResponse = null;

		private AppUIButton m_backButton = null;
		private AppUIButton m_mainButton = null;
		private AppUIButton m_questButton = null;
		private AppUIButton m_shopButton = null;
		/// <summary>
		/// Switches the big card between the Default and Max player parameters. It starts disabled,
		/// and OnClickTeam enables it on the first team click, together with the detail and
		/// challenge buttons.
		/// </summary>
		private AppUIButton m_toggkeMaxButton = null;
		private AppUIButton m_detailButton = null;
		private AppUIButton m_rankingButton = null;
		private AppUIButton m_specialEffectPlayerButton = null;
		private AppUIButton m_plusButton = null;
		private AppUIButton m_challengeButton = null;
		private AppUIButton m_rewardButton = null;
		private AppUIButton m_eventDetailButton = null;
		private AppUILabel m_apRecoverTimerLabel = null;
		private AppUILabel m_bonusTimerLabel = null;

		/// <summary>
		/// Progress labels use white by default. They switch to the reddish labelColorComplete once
		/// a team's isRemainingReward is 0, meaning no reward is left.
		/// </summary>
		private Color labelColorDefaut = new Color(1f, 1f, 1f);
		private Color labelColorComplete = new Color(1f, 0.3f, 0.3f);

		/// <summary>
		/// This is the number of Toggle_N slots in the prefab. InitializeUI and Setup both stop at
		/// this count, so a thirteenth team in sort order gets no button, logo or progress labels.
		/// </summary>
		private const int NPB_TEAM_LOGO_BUTTON_NUM = 12;
		//進捗ラベルを変更する時間
		private const float CHANGE_PROGRESS_TEAM_LABEL_TIME = 2f;
		//進捗ラベルの数
		private const int CHANGE_PROGRESS_TEAM_LABEL_NUM = 2;
		//進捗チーム毎のラベルを変更する時間管理
		private int m_changeProgressTeamLabelIndex = 0;
		private float m_changeProgressTeamLabelTime = 0f;
		//進捗チームのスイッチラベルリスト
		private Dictionary<TeamNo, List<AppUILabel>> m_dicProgressTeamLabelList = null; 

		// ランキングバナータグ
		private GameObject m_rankingBannerObject = null;
		// ガチャバナータグ
		private GameObject m_gachaBannerObject = null;
		// クエストバナータグ
		private GameObject m_questBannerObject = null;
		// 大カードタグ
		private GameObject m_BigCardArea = null;
		/// <summary>
		/// Setup and team selection switch these panels. The complete panel follows the chosen
		/// team's isRemainingReward, the default panel shows until a team is picked, and the
		/// event-end and AP objects swap when the term is over.
		/// </summary>
		private GameObject m_completePanelObject = null;
		private GameObject m_defaultPanelObject = null;
		private GameObject m_eventEndObject = null;
		private GameObject m_APObject = null;

		/// <summary>
		/// Pairs a team number with its Toggle_N button. OnClickTeam finds the clicked team by
		/// comparing button references against this list.
		/// </summary>
		private struct TeamItem
		{
			public TeamNo m_teamNo;
			public AppUIButton m_teamButton;
		};
		private List<TeamItem> m_teamItemList = null;
		/// <summary>
		/// m_currentTeamItem is the team last passed to SetBigCard, or the first team in sort order
		/// before any click. m_currentTeamNo is the npbTeamId actually drawn, or -1 while none is.
		/// OnClickChallenge hands m_currentTeamNo to the AP select window.
		/// </summary>
		private TeamItem m_currentTeamItem;
		private int m_currentTeamNo = 0;

		/// <summary>
		/// Holds the span from the last Setup. The live countdown is read from the CountDownTimer
		/// components, not from these fields.
		/// </summary>
		private TimeSpan m_apRecoverTimeSpan;
		private CountDownTimer m_apRecoverTimer = null;
		/// <summary>
		/// This is the number of seconds left before Update triggers a refetch for the next AP. A
		/// value of 0 or less turns that refetch off.
		/// </summary>
		private float m_oneApRecoverTimer = 0f; //APを回復する時間で使用
		private TimeSpan m_bonusRestTimeSpan;
		private CountDownTimer m_bonusTimer = null;
		/// <summary>
		/// Scrolls the bonus-rate text inside the bonus panel. It is created in InitializeUI only
		/// if the ScrollView object exists, so Setup checks it for null.
		/// </summary>
		UIMarquee m_marqueeBonusRateTelop1 = null;

		/// <summary>
		/// OnOpen sets isOpened to true, and from then on responses skip base.Open. isFirst is used
		/// up by the first team click, which forces Max display once.
		/// </summary>
		private bool isOpened = false;
		private bool isMax = false; //ＭＡＸ状態で表示するかどうかのトグル情報
		private bool isFirst = true; //isMaxの初期化フラグ
		// カード詳細で使用するパラメータのタイプ
		private DreamScoutSceneManager.PlayerParamType m_playerParamType = DreamScoutSceneManager.PlayerParamType.Default;

		// 達成報酬演出の再生用
		private AppUIEventPlayer m_eventPlayer = null;
		/// <summary>
		/// These are the event id and asset name passed to the reward event player in
		/// OnCloseHighAndLowScout.
		/// </summary>
		private readonly int EventId = 23005;
		private readonly string AssetName = "EV_EVENT_ACHIEVEMENT_REWARD";
		/// <summary>
		/// Holds the team id reported when the HighAndLow window closes. While it is 0 or more, the
		/// next successful reply reopens the AP select window for that team. It is reset to -1
		/// after every reply and in CloseWindow.
		/// </summary>
		private int selectedNpbTeamId = -1;


		/// <summary>
		/// All control lookups and handler hooks happen here, once. Nothing is fetched from the
		/// server until Open is called.
		/// </summary>
		public DreamScoutTopWindow(AppUIControl parent, GameObject go)
			: base(parent, go)
		{
			InitializeUI();
		}

		/// <summary>
		/// Finds each control by its path under Panel_DreamScout_Top, hooks its click handler and
		/// sets its first state. The detail, MAX and challenge buttons stay disabled until a team
		/// is picked. It also builds the team list, adds the countdown and marquee components, and
		/// caches the panels that Setup toggles.
		/// </summary>
		public void InitializeUI()
		{
			m_mainButton = GetButton("Panel_DreamScout_Top/Footer/Button_Main");
			if(m_mainButton != null)
			{
				m_mainButton.onClick += OnClickMain;
			}

			m_backButton = GetButton("Panel_DreamScout_Top/Footer/Button_Back");
			if(m_backButton != null)
			{
				m_backButton.onClick += OnClickBack;
				m_backButton.gameObject.SetActive(false);
			}

			m_questButton = GetButton("Panel_DreamScout_Top/Button_Quest");
			if(m_questButton != null)
			{
				m_questButton.onClick += OnClickQuest;
			}

			m_shopButton = GetButton("Panel_DreamScout_Top/Button_Shop");
			if(m_shopButton != null)
			{
				m_shopButton.onClick += OnClickShop;
			}

			//＜ＭＡＸ＞ボタン
			m_toggkeMaxButton = GetButton("Panel_DreamScout_Top/Button/Toggle_Max");
			if(m_toggkeMaxButton != null)
			{
				m_toggkeMaxButton.onClick += OnClickToggleMax;
				//選手情報読み込み時にボタン有効化
				m_toggkeMaxButton.Enabled = false;
			}
			// This runs even when the button lookup returned null. isMax starts out matching the
			// toggle's state in the scene.
			UIToggle toggle = m_toggkeMaxButton.gameObject.GetComponent<UIToggle>();
			if(toggle != null){ isMax = toggle.value; }

			m_detailButton = GetButton("Panel_DreamScout_Top/Button/Button_Detail");
			if(m_detailButton != null)
			{
				m_detailButton.onClick += OnClickDetail;
				//選手情報読み込み時にボタン有効化
				m_detailButton.Enabled = false;
			}

			m_rankingButton = GetButton("Panel_DreamScout_Top/Event_Point/Button_Confirm");
			if(m_rankingButton != null)
			{
				m_rankingButton.onClick += OnClickRanking;
			}

			m_specialEffectPlayerButton = GetButton("Panel_DreamScout_Top/Footer/Special_Effect_Player/Button_Confirm");
			if(m_specialEffectPlayerButton != null)
			{
				m_specialEffectPlayerButton.onClick += OnClickSpecialEffectPlayer;
			}

			m_plusButton = GetButton("Panel_DreamScout_Top/Header/AP/Button_Plus");
			if(m_plusButton != null)
			{
				m_plusButton.onClick += OnClickPlus;
			}

			m_challengeButton = GetButton("Panel_DreamScout_Top/Footer/Button_Decice");
			if(m_challengeButton != null)
			{
				m_challengeButton.onClick += OnClickChallenge;
				//アクティブ選手を選択するまでchallengeボタンに当たり判定つけない
				m_challengeButton.Enabled = false;
			}

			m_rewardButton = GetButton("Panel_DreamScout_Top/Team_Select/Button_Confirm");
			if(m_rewardButton != null)
			{
				m_rewardButton.onClick += OnClickReward;
				m_rewardButton.gameObject.SetActive(true);
			}

			m_teamItemList = new List<TeamItem>();
			// Setup and Update call the same method for the team order. It must return the same
			// order each time, or the Toggle_N slots and the progress labels stop matching the
			// teams.
			List<TeamNo> npbSortingOrder = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
			int index = 1;
			foreach (TeamNo teamNo in npbSortingOrder)
			{
				// Only the first NPB_TEAM_LOGO_BUTTON_NUM (12) teams in sort order get a button,
				// Toggle_1 to Toggle_12. Setup uses the same order, so the Toggle_N indices match.
				if (NPB_TEAM_LOGO_BUTTON_NUM < index)
				break;

				TeamItem teamItem = new TeamItem();
				teamItem.m_teamNo = teamNo;
				// Example: the third team in sort order gets Toggle_3, and its label paths are
				// built the same way in Setup.
				teamItem.m_teamButton = GetButton(string.Format("Panel_DreamScout_Top/Team_Select/Team_Toggle/Toggle_{0}", index.ToString()));
				if(teamItem.m_teamButton != null)
				{
					teamItem.m_teamButton.onClick += OnClickTeam;
				}
				m_teamItemList.Add(teamItem);
				index++;
			}
			// This assumes the sort order is not empty, otherwise indexing [0] throws.
			// m_currentTeamNo is -1 until a team is clicked, which keeps Setup showing the default
			// panel instead of a big card.
			m_currentTeamItem = m_teamItemList[0];
			m_currentTeamNo = -1;

			m_apRecoverTimerLabel = GetLabel("Panel_DreamScout_Top/Header/AP/Label_Time");
			if(m_apRecoverTimerLabel != null)
			{
				// The CountDownTimer components are added at runtime to the label objects. Setup
				// gives them end times, and Update reads GetTimeSpan from them every frame.
				m_apRecoverTimer = m_apRecoverTimerLabel.gameObject.AddComponent<CountDownTimer>();
			}

			m_bonusTimerLabel = GetLabel("Panel_DreamScout_Top/Panel_Bonus_Count/Panel/Time/Label_Time");  
			if(m_bonusTimerLabel != null)
			{
				m_bonusTimer = m_bonusTimerLabel.gameObject.AddComponent<CountDownTimer>();
			}
///------スクロール TELOP開始
			GameObject m_objScrollItem = GetGameObjectFromPath("Panel_DreamScout_Top/Panel_Bonus_Count/ScrollView");
			if (m_objScrollItem != null) {

				// The marquee is tied to the ScrollView's UIPanel and to its Label_Explanation.
				// That label's pivot is set to Left before Initialize. Setup later supplies the
				// text and starts the scroll.
				m_marqueeBonusRateTelop1 = m_objScrollItem.AddComponent<UIMarquee>();

				GameObject m_labelSource = UnityExtention.FindChild(m_objScrollItem, "Label_Explanation", true);
				if( m_labelSource != null )
				{
					UILabel m_uiLabelBonusRateTelop1 = m_labelSource.GetComponent<UILabel>();
					if ( m_uiLabelBonusRateTelop1 != null)
					{
						m_uiLabelBonusRateTelop1.pivot = UIWidget.Pivot.Left;
						m_marqueeBonusRateTelop1.Initialize( m_objScrollItem.GetComponent<UIPanel>(), m_uiLabelBonusRateTelop1);
					}
				}
			}

			//スカウト獲得ポイント（イベント）
			m_eventDetailButton = GetButton("Panel_DreamScout_Top/Header/Button_EventDetail");
			if(m_eventDetailButton != null)
			{
				m_eventDetailButton.onClick += OnClickEventDetail;
			}
///------スクロール TELOP終了
			m_rankingBannerObject = GetGameObjectFromPath("Panel_DreamScout_Top/Event_Point/Banner");
			m_gachaBannerObject = GetGameObjectFromPath("Panel_DreamScout_Top/Button_Shop/Banner_Shop");
			m_questBannerObject = GetGameObjectFromPath("Panel_DreamScout_Top/Button_Quest/Banner_Quest");
			m_BigCardArea = GetGameObjectFromPath("Panel_DreamScout_Top/Panel_Big_Card_Container");
			m_completePanelObject = GetGameObjectFromPath("Panel_DreamScout_Top/Panel_Complete");
			m_defaultPanelObject = GetGameObjectFromPath("Panel_DreamScout_Top/Default");
			m_eventEndObject = GetGameObjectFromPath("Panel_DreamScout_Top/Event_End");
			m_APObject = GetGameObjectFromPath("Panel_DreamScout_Top/Header/AP");
	
			// Setup fills this map with each team's progress labels and Update cycles them. It is
			// created empty here, so Update's loop finds nothing before the first Setup.
			m_dicProgressTeamLabelList = new Dictionary<TeamNo, List<AppUILabel>>();

			m_playerParamType = DreamScoutSceneManager.PlayerParamType.Default;

			m_oneApRecoverTimer = 0f;

			// OnOpen runs when the window opens. It checks the stored reply for an interrupted
			// game and then marks the window as opened.
			onOpen += OnOpen;
			//ウィンドウを開いたかどうか
			isOpened = false;

			// isMaxの初期化フラグ
			isFirst = true;
		}

		/// <summary>
		/// Returns early until a reply exists and the parent scene provides an AP select window.
		/// Each frame it pushes the AP and bonus remaining times to their labels and to that
		/// window, triggers a refetch when the next AP is due, and rotates the progress labels.
		/// </summary>
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);

			//通信で詳細情報が来ていない場合以下の処理は行わない
			if(this.m_getDreamScoutInfoResponse == null)
			{
				return;
			}

			DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
			if (dreamScoutSceneManager == null)
			{
				return;
			}
			DreamScoutAPSelectWindow apSelectWindow = dreamScoutSceneManager.GetWindow(DreamScoutSceneManager.WindowType.APSelect) as DreamScoutAPSelectWindow;
			if(apSelectWindow == null)
			{
				return;
			}

			//AP回復タイマー
			if(m_apRecoverTimer != null && m_getDreamScoutInfoResponse.summary.ap < m_getDreamScoutInfoResponse.summary.maxAp && m_getDreamScoutInfoResponse.status == (int)ErrorCode.StatusCode.OK)
			{
				TimeSpan apRecoverTimeSpan = m_apRecoverTimer.GetTimeSpan();
				// A negative span means the countdown has passed its end. In that case the label
				// is hidden until Setup shows it again.
				if(0 <= apRecoverTimeSpan.TotalSeconds)
				{
					if(m_apRecoverTimerLabel != null)
					{
						string restTime = TimeUtility.TimeSpanToStr(apRecoverTimeSpan, false);
						Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard,string>{
							{TextWildCard.HOUR_MINUTES_SECONDS, restTime},
						};
						m_apRecoverTimerLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_AP_RECOVER_TIME, wildCard);
					}
				}
				else
				{
					// This dereferences the label without a null check, unlike the branch above.
					m_apRecoverTimerLabel.gameObject.SetActive(false);
				}

				//最後にAPが回復するまでタイマーを待たせる
				if(0 < this.m_oneApRecoverTimer)
				{
					this.m_oneApRecoverTimer -= elapsedTime;
					if(this.m_oneApRecoverTimer <= 0f)
					{
						// UpdateWindow only sends the request. The reply arrives later through
						// OnReceiveDreamScoutInfo, which runs Setup again.
						UpdateWindow();

						// This re-arms the countdown to one full refill interval. The refetch's
						// Setup will recompute it again when its response arrives.
						this.m_oneApRecoverTimer = m_getDreamScoutInfoResponse.apRecovarySec;
					}
				}

				// APの回復情報をAP選択ウィンドウに通知する
				apSelectWindow.UpdateAPRecoverInfo(m_getDreamScoutInfoResponse.summary.ap, (float)apRecoverTimeSpan.TotalSeconds);
			}
			else
			{
				m_apRecoverTimerLabel.gameObject.SetActive(false);
				// MaxAPを超えている場合は回復APをAPスロットに加算しない
				apSelectWindow.UpdateAPRecoverInfo(m_getDreamScoutInfoResponse.summary.ap, 0f);
			}

			//ボーナスタイマー
			if(m_bonusTimer != null)
			{
				TimeSpan bonusRestTimeSpan = m_bonusTimer.GetTimeSpan();

				// A non-OK status such as out-of-term hides the whole bonus panel. The remaining
				// time is still passed on below.
				if(0 <= bonusRestTimeSpan.TotalSeconds && m_getDreamScoutInfoResponse.status == (int)ErrorCode.StatusCode.OK)
				{
					if(m_bonusTimerLabel != null)
					{
						string restTime = TimeUtility.TimeSpanToStr(bonusRestTimeSpan, false);
						Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard,string>{
							{TextWildCard.HOUR_MINUTES_SECONDS, restTime},
						};
						m_bonusTimerLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_BONUS_ACTIVE_TIME, wildCard);
					}
				}
				else
				{
					SetBonusTimeActive(false);
				}

				// ボーナスの残り時間をAP選択ウィンドウに通知する
				apSelectWindow.UpdateBonusTimeInfo((float)bonusRestTimeSpan.TotalSeconds);
			}

			//進捗チームラベル変更タイマー
			if(this.m_dicProgressTeamLabelList != null)
			{
				// Labels are swapped every CHANGE_PROGRESS_TEAM_LABEL_TIME (2 s). The index cycles
				// 0, 1, 0 over CHANGE_PROGRESS_TEAM_LABEL_NUM. A team whose list is shorter than
				// the index shows no label for that phase.
				this.m_changeProgressTeamLabelTime -= elapsedTime;
				if(this.m_changeProgressTeamLabelTime <= 0f)
				{
					this.m_changeProgressTeamLabelIndex++;
					this.m_changeProgressTeamLabelIndex %= CHANGE_PROGRESS_TEAM_LABEL_NUM;
					this.m_changeProgressTeamLabelTime = CHANGE_PROGRESS_TEAM_LABEL_TIME;

					//進捗ラベルの変更
					List<TeamNo> npbSortingOrder = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
					foreach (TeamNo teamNo in npbSortingOrder)
					{
						// Teams that Setup skipped have no entry, so their labels are left as they
						// were.
						if(!this.m_dicProgressTeamLabelList.ContainsKey(teamNo))
							continue;

						List<AppUILabel> labelList = this.m_dicProgressTeamLabelList[teamNo];
						if(null == labelList)
							continue;

						foreach(AppUILabel label in labelList)
						{
							// Every label is hidden first, so at most one label per team is
							// visible in each phase.
							label.gameObject.SetActive(false);
						}

						if(labelList.Count > this.m_changeProgressTeamLabelIndex)
						{
							labelList[this.m_changeProgressTeamLabelIndex].gameObject.SetActive(true);
						}
					}
				}
			}
		}

		/// <summary>
		/// The args are ignored and the window is not shown yet. base.Open runs in
		/// OnReceiveDreamScoutInfo after the first successful reply.
		/// </summary>
		public override void Open(object args)
		{
			ProtocolService.GetDreamScoutInfo request = new ProtocolService.GetDreamScoutInfo();
			request.onReceiveResponse += OnReceiveDreamScoutInfo;
			ProtocolManager.Request(request);
		}
		
		/// <summary>
		/// 画面のCloseイベント
		/// </summary>
		public void CloseWindow()
		{
			// Clearing the chosen team means a reply that arrives after closing does not reopen
			// the AP select window.
			this.selectedNpbTeamId = -1;
			base.Close();
		}

		/// <summary>
		/// データを取得して画面を更新する
		/// </summary>
		public void UpdateWindow()
		{
			// This sends the same request as Open. By now isOpened is true, so the reply only
			// refreshes the contents.
			ProtocolService.GetDreamScoutInfo request = new ProtocolService.GetDreamScoutInfo();
			request.onReceiveResponse += OnReceiveDreamScoutInfo;
			ProtocolManager.Request(request);
		}

		private void OnReceiveDreamScoutInfo(ProtocolService.ProtocolServiceBase res)
		{
			// The stored reply is replaced before the status check. Update and the getters
			// therefore read the new reply even when it carries an error status.
			m_getDreamScoutInfoResponse = res.responseObject as ProtocolService.GetDreamScoutInfo.Response;
			// DREAM_SCOUT_TERM_IS_NOT_IN still builds and opens the screen. Setup then switches it
			// to the ended layout. Any other status shows an error dialog instead.
			if (m_getDreamScoutInfoResponse.status == (int)ErrorCode.StatusCode.OK || m_getDreamScoutInfoResponse.status == (int)ErrorCode.StatusCode.DREAM_SCOUT_TERM_IS_NOT_IN)
			{
				Setup();
				// A refetch (UpdateWindow) only refreshes the contents. base.Open runs just once,
				// and OnOpen sets isOpened after that.
				if (isOpened == false)
				{
					base.Open();
				}

				// スカウト結果の報告
				if (this.selectedNpbTeamId >= 0) {
					DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
					if (dreamScoutSceneManager != null) {
						AppUIWindow apSelectWindow = dreamScoutSceneManager.GetWindow(DreamScoutSceneManager.WindowType.APSelect);
						if (apSelectWindow != null) {
							object[] args = new object[] {
								m_getDreamScoutInfoResponse,
								this.selectedNpbTeamId,
							};
							apSelectWindow.Open(args);
						}
					}
				}

				// 通知の設定
				MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set(LocalNotificationHelper.NotifyKey.AP, m_getDreamScoutInfoResponse.apRecovaryRemainingTime, (m_getDreamScoutInfoResponse.endAt).Remove(m_getDreamScoutInfoResponse.endAt.Length - 3), GetText(TextId.OPTION_NOTICE_AP_RECOVERY));
			}
			else
			{
				// When the dialog is dismissed, an event-end status sends the user back to main,
				// and any other error status closes this window.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)m_getDreamScoutInfoResponse.status, delegate(SystemDialogManager.Button selectIndex)
				{
					// イベント終了の場合はメインからやり直し
					if (m_getDreamScoutInfoResponse.status == (int)ErrorCode.StatusCode.DREAM_SCOUT_EVENT_END)
					{
						DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
						if (dreamScoutSceneManager != null)
						{
							dreamScoutSceneManager.GoToMain();
						}
					}
					else
					{
						this.Close();
					}
				});
			}

			//選手選択後のレスポンス解析が終わったタイミングでチーム選択状態を初期化する
			this.selectedNpbTeamId = -1;
		}

		/// <summary>
		/// Repaints the whole screen from m_getDreamScoutInfoResponse and runs again on every
		/// reply. That is why each element is set to both its shown and hidden state here, rather
		/// than relying on what an earlier run left. The reply is handed to the scene manager
		/// first.
		/// </summary>
		private void Setup()
		{
			DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
			if (dreamScoutSceneManager == null)
			{
				return;
			}

			// 取得したパラメータをシーンマネージャにセットする
			dreamScoutSceneManager.SetDreamScoutInfoResponse(m_getDreamScoutInfoResponse);

			AppUILabel label = GetLabel("Panel_DreamScout_Top/Header/Title/Label_Term");
			if(label != null)
			{
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.DATE_MIN, GekitoJapanSceneManager.GetMonthDayHourMinitesStringFromDateTimeString((m_getDreamScoutInfoResponse.startAt)) },
						{ TextWildCard.DATE_MAX, GekitoJapanSceneManager.GetMonthDayHourMinitesStringFromDateTimeString((m_getDreamScoutInfoResponse.endAt).Remove(m_getDreamScoutInfoResponse.endAt.Length - 3)) }
					};
				label.Text = GetText(TextId.EVENT_DREAMSCOUT_PERIOD, wildCard);
			}

			label = GetLabel("Panel_DreamScout_Top/Header/AP/Label_AP_Numerator");
			if(label != null)
			{
				label.Text = m_getDreamScoutInfoResponse.summary.ap.ToString();
				// Only AP strictly above maxAp uses m_colorApOver. For example, 12/10 gets the
				// over color, while 10/10 keeps the default color.
				if(m_getDreamScoutInfoResponse.summary.maxAp < m_getDreamScoutInfoResponse.summary.ap)
				{
					label.SetColor(DreamScoutSceneManager.m_colorApOver);
				}
				else
				{
					label.SetColor(DreamScoutSceneManager.m_colorApDefault);
				}
			}

			label = GetLabel("Panel_DreamScout_Top/Header/AP/Label_AP_Denominator");
			if(label != null)
			{
				label.Text = m_getDreamScoutInfoResponse.summary.maxAp.ToString();
			}

			label = GetLabel("Panel_DreamScout_Top/Event_Point/Label_Pt");
			if(label != null)
			{
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>{
					{TextWildCard.DREAM_SCOUT_POINT, this.m_getDreamScoutInfoResponse.totalExp.ToString()},
				};
				label.Text = GetText(TextId.EVENT_DREAMSCOUT_TOTAL_POINT, wildCard);
			}
			label = GetLabel("Panel_DreamScout_Top/Event_Point/Ranking/Label_Caption");
			if(label != null)
			{
				// When the term is over, the ranking update time is left blank.
				if(m_getDreamScoutInfoResponse.status == (int)ErrorCode.StatusCode.DREAM_SCOUT_TERM_IS_NOT_IN)
				{
					label.Text = string.Empty;
				}
				else
				{
					Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>{
						{TextWildCard.HOUR_MINUTE, GekitoJapanSceneManager.GetTimeStringFromDateTimeString(this.m_getDreamScoutInfoResponse.lastUpdateAt)},
					};
					label.Text = GetText(TextId.EVENT_DREAMSCOUT_RANKING_UPDATE_AT, wildCard);
				}
			}

			// IsRankIn decides between showing the rank number and the No_Ranking object. The two
			// branches set the two objects oppositely, so at most one is active.
			if (dreamScoutSceneManager.IsRankIn(m_getDreamScoutInfoResponse.currentRank))
			{
				label = GetLabel("Panel_DreamScout_Top/Event_Point/Ranking/Ranking/Label_Ranking");
				if(label != null)
				{
					label.Text = this.m_getDreamScoutInfoResponse.currentRank.ToString();
				}
				GameObject rankGameObject = GetGameObjectFromPath("Panel_DreamScout_Top/Event_Point/Ranking/Ranking");
				if(rankGameObject != null)
				{
					rankGameObject.SetActive(true);
				}
				rankGameObject = GetGameObjectFromPath("Panel_DreamScout_Top/Event_Point/Ranking/No_Ranking");
				if(rankGameObject != null)
				{
					rankGameObject.SetActive(false);
				}
			}
			else
			{
				GameObject rankGameObject = GetGameObjectFromPath("Panel_DreamScout_Top/Event_Point/Ranking/Ranking");
				if(rankGameObject != null)
				{
					rankGameObject.SetActive(false);
				}
				rankGameObject = GetGameObjectFromPath("Panel_DreamScout_Top/Event_Point/Ranking/No_Ranking");
				if(rankGameObject != null)
				{
					rankGameObject.SetActive(true);
				}
			}

			label = GetLabel("Panel_DreamScout_Top/Event_Point/Label_Next_Rank_Up");
			if(label != null)
			{
				// When nextExp is 0 or less, the next rank-up label is hidden entirely.
				if(0 < m_getDreamScoutInfoResponse.nextExp)
				{
					Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>{
						{TextWildCard.DREAM_SCOUT_POINT, m_getDreamScoutInfoResponse.nextExp.ToString()},
					};
					label.Text = GetText(TextId.EVENT_DREAMSCOUT_RANKING_NEXT_UP, wildCard);
					label.gameObject.SetActive(true);
				}
				else
				{
					label.gameObject.SetActive(false);
				}
			}

			label = GetLabel("Panel_DreamScout_Top/Footer/Special_Effect_Player/Label_Count");
			if(label != null)
			{
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>{
					{TextWildCard.PLAYER_NUM, dreamScoutSceneManager.GetSpecialEffectTotal()},
				};
				// The count text is appended to the plain caption, so the label holds both in one
				// string.
				label.Text = GetText(TextId.EVENT_DREAMSCOUT_SP_PLAYER);
				label.Text += GetText(TextId.EVENT_DREAMSCOUT_SP_PLAYER_NUM, wildCard);
			}

			// 進捗ビューのラベル取得
			m_dicProgressTeamLabelList.Clear();
			List<TeamNo> npbSortingOrder = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
			int index = 1;
			// index advances for every team in sort order, so each team keeps the same Toggle_N
			// slot as in InitializeUI even when an earlier team is skipped here.
			foreach (TeamNo teamNo in npbSortingOrder)
			{
				if (NPB_TEAM_LOGO_BUTTON_NUM < index)
				break;
				
				BaseballTeamSpec baseballTeamSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballTeamSpec((int)teamNo);
				// A team with no spec, or no entry in npbResults, keeps whatever its Toggle_N slot
				// showed before and gets no map entry. Its index still advances.
				if(null == baseballTeamSpec)
				{
					index++;
					continue;
				}

				DreamScoutNpbResult dreamScoutAchievements = this.m_getDreamScoutInfoResponse.npbResults.Find(a => a.npbTeamId == (int)teamNo);
				if(dreamScoutAchievements == null)
				{
					index++;
					continue;
				}

				string baseObjectPath = string.Format("Panel_DreamScout_Top/Team_Select/Team_Toggle/Toggle_{0}/", index.ToString());
				
				//チームロゴバナー
				GameObject teamLogoObject = GetGameObjectFromPath(baseObjectPath + "Team_Logo");
				if(teamLogoObject != null)
				{
					UISprite teamLogoSprite = teamLogoObject.GetComponent<UISprite>();
					if(teamLogoSprite != null)
					{
						teamLogoSprite.spriteName = TeamLogoManager.GetNpbSmallSpriteName(teamNo);
					}
				}

				List<AppUILabel> labelList = new List<AppUILabel>();
				// Label_1 shows successes out of the maximum, for example 3 and 5 filled into the
				// current-progress text.
				label = GetLabel(baseObjectPath + "Label_1");
				if(label != null)
				{
					Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>{
						{TextWildCard.SUCCESS_NUM, dreamScoutAchievements.successNum.ToString()},
						{TextWildCard.SUCCESS_MAX, dreamScoutAchievements.successMax.ToString()},
					};
					label.Text = GetText(TextId.EVENT_DREAMSCOUT_TEAMBTN_CURRENT, wildCard);
					// isRemainingReward == 0 means every reward for the team has been earned. Both
					// labels are then drawn in the complete color.
					if (dreamScoutAchievements.isRemainingReward == 0)
					{
						label.SetColor(labelColorComplete);
					}
					else{
						label.SetColor(labelColorDefaut);
					}
					// Label_1 starts out visible and Label_2 hidden. This matches the cycle index
					// being reset to 0 below.
					label.gameObject.SetActive(true);
					labelList.Add(label);//表示対象に追加
				}

				// Label_2 shows the cleared text when no reward is left. Otherwise it shows the
				// wins needed for the next reward, taken from nextRewardWinNum.
				label = GetLabel(baseObjectPath + "Label_2");
				if(label != null)
				{
					if(dreamScoutAchievements.isRemainingReward == 0)
					{
						label.Text = GetText(TextId.EVENT_DREAMSCOUT_TEAMBTN_CLEARED);
						label.SetColor(labelColorComplete);
					}
					else
					{
						Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>{
							{TextWildCard.OVER_WIN, dreamScoutAchievements.nextRewardWinNum.ToString()},
						};
						label.Text = GetText(TextId.EVENT_DREAMSCOUT_TEAMBTN_NEXT_NEED_WIN, wildCard);
						label.SetColor(labelColorDefaut);
					}
					label.gameObject.SetActive(false);
					labelList.Add(label);//表示対象に追加
				}

				// Label_3 is only ever hidden and is never added to the cycle list.
				label = GetLabel(baseObjectPath + "Label_3");
				if(label != null)
				{
					label.gameObject.SetActive(false);
				}

				//ラベルリストを辞書に登録
				this.m_dicProgressTeamLabelList[teamNo] = labelList;
				index++;
			}

			//進捗ラベルの表示切替タイマー初期化
			this.m_changeProgressTeamLabelIndex = 0;
			// Each fetch restarts the label cycle at Label_1 with a full 2-second interval.
			this.m_changeProgressTeamLabelTime = CHANGE_PROGRESS_TEAM_LABEL_TIME;

			// The remaining time is truncated to whole seconds. The CountDownTimer takes its end
			// time as the TimeSpan's string form, for example "00:11:40".
			m_apRecoverTimeSpan = new TimeSpan(0, 0, (int)m_getDreamScoutInfoResponse.apRecovaryRemainingTime);
			if(m_apRecoverTimer != null)
			{
				string timeParam = m_apRecoverTimeSpan.ToString();
				m_apRecoverTimer.SetEndTime(timeParam, false, true);
			}
			if(m_apRecoverTimerLabel != null)
			{
				m_apRecoverTimerLabel.gameObject.SetActive(true);
			}

			// A guard on apRecovarySec being greater than zero keeps the modulo from dividing by
			// zero.
			if(0 < m_getDreamScoutInfoResponse.apRecovarySec)
			{
				// The refetch is armed for when the next single AP arrives, plus 2 seconds of
				// slack so the server has granted it. Example: 700 s remaining with 300 s per AP
				// gives 700 % 300 + 2 = 102 s. After that, Update re-arms it to apRecovarySec.
				this.m_oneApRecoverTimer = m_getDreamScoutInfoResponse.apRecovaryRemainingTime % m_getDreamScoutInfoResponse.apRecovarySec + 2f;
				
				//イベント中に時間が加算されてくのに、maxAPを超えた場合その秒数を表示しないようにするための処理
				if(m_getDreamScoutInfoResponse.summary.ap >= m_getDreamScoutInfoResponse.summary.maxAp)
				{
					// At or above maxAp no refill is pending, so a zero value keeps the countdown
					// in Update from ever firing a refetch.
					this.m_oneApRecoverTimer = 0f; // ゼロで、次のタイマーは働かないようにしている
				}
			}
			else
			{
				this.m_oneApRecoverTimer = 0f;
			}

			// bonusEndTime is used as seconds remaining, like the AP recovery time. A value of 0
			// or less hides the bonus panel.
			if(0 < m_getDreamScoutInfoResponse.summary.bonusEndTime)
			{
				SetBonusTimeActive(true);

				m_bonusRestTimeSpan = new TimeSpan(0, 0, (int)m_getDreamScoutInfoResponse.summary.bonusEndTime);
				if(m_bonusTimer != null)
				{
					string timeParam = m_bonusRestTimeSpan.ToString();
					m_bonusTimer.SetEndTime(timeParam, false, true);
				}
				if(m_bonusTimerLabel != null)
				{
					m_bonusTimerLabel.gameObject.SetActive(true);
				}

				// ボーナスタイムスクロール設定
				if (m_marqueeBonusRateTelop1 != null)
				{
					// The bonus rate from the reply fills the PARAM slot of the bonus-effect text
					// that the marquee scrolls.
					Dictionary<TextWildCard, string> bonusBoosRate = new Dictionary<TextWildCard, string>{
						{TextWildCard.PARAM, this.m_getDreamScoutInfoResponse.bonusTimeRate.ToString()}
					};

					string m_strBonustTelop1 = GetText(TextId.EVENT_DREAMSCOUT_BONUS_EFFECT, bonusBoosRate);
					//末尾だけスペースを挿入
					m_marqueeBonusRateTelop1.SetTextAdjustSpace(m_strBonustTelop1, true);
					m_marqueeBonusRateTelop1.Speed = 0.2f;
					m_marqueeBonusRateTelop1.StartMarquee();
				}
			}
			else
			{
				SetBonusTimeActive(false);
			}

			// Cached banners not in the current three URLs are deleted before the new ones are
			// set.
			MonoBehaviourSingleton<BannerManager>.Instance.DeleteBannerNotInList(BannerManager.Scene.DreamScout, new List<string>{
				this.m_getDreamScoutInfoResponse.rewardBannerImageURL,
				this.m_getDreamScoutInfoResponse.shopBannerImageURL,
				this.m_getDreamScoutInfoResponse.questBannerImageURL
			});
			if(m_rankingBannerObject != null)
			{
				// ランキングバナー表示
				UITexture UITexture = m_rankingBannerObject.GetComponent<UITexture>();
				// The old texture is cleared first, so a stale banner is not shown while the new
				// one loads.
				UITexture.mainTexture = null;
				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(UITexture, BannerManager.Scene.DreamScout, this.m_getDreamScoutInfoResponse.rewardBannerImageURL);
			}
			if(m_gachaBannerObject != null)
			{
				// ガチャバナー表示
				UITexture UITexture = m_gachaBannerObject.GetComponent<UITexture>();
				UITexture.mainTexture = null;
				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(UITexture, BannerManager.Scene.DreamScout, this.m_getDreamScoutInfoResponse.shopBannerImageURL);
			}
			if(m_questBannerObject != null)
			{
				// クエストバナー表示
				UITexture UITexture = m_questBannerObject.GetComponent<UITexture>();
				UITexture.mainTexture = null;
				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(UITexture, BannerManager.Scene.DreamScout, this.m_getDreamScoutInfoResponse.questBannerImageURL);
			}
			
			// These calls assume every button and object looked up in InitializeUI was found.
			if (m_getDreamScoutInfoResponse.status == (int)ErrorCode.StatusCode.DREAM_SCOUT_TERM_IS_NOT_IN)
			{
				// クエストボタンに当たり判定無し
				m_questButton.TweenTarget = false;
				m_questButton.Enabled = false;
				// チャレンジボタン非表示
				this.m_challengeButton.gameObject.SetActive(false);
				//プラスボタンに当たり判定無し
				m_plusButton.Enabled = false;
				//AP回復タイマー非表示
				m_apRecoverTimerLabel.gameObject.SetActive(false);
				//ボーナスタイマー非表示
				SetBonusTimeActive(false);
				//イベント終了通知
				m_eventEndObject.SetActive(true);
				//AP非表示
				m_APObject.SetActive(false);
			}
			else
			{
				//quest_buttonを有効化
				m_questButton.TweenTarget = true;
				m_questButton.Enabled = true;
				//challenge_buttonを表示
				m_challengeButton.gameObject.SetActive(true);
				//plus_button 当たり判定処理
				if(m_getDreamScoutInfoResponse.summary.ap >= m_getDreamScoutInfoResponse.summary.maxAp)
				{
					m_plusButton.Enabled = false;
				}
				else
				{
					m_plusButton.Enabled = true;					
				}
				
				//イベント終了通知
				m_eventEndObject.SetActive(false);
				//AP表示
				m_APObject.SetActive(true);
			}

			// A refetch redraws the big card for the team already chosen, so the current param
			// type is kept.
			if(0 <= this.m_currentTeamNo)
			{
				SetBigCard(m_currentTeamItem);
				m_defaultPanelObject.SetActive(false);
			}
			else
			{
				m_defaultPanelObject.SetActive(true);
			}
		}


		/// <summary>
		/// Looks the panel up by path on every call instead of caching it. Showing or hiding it
		/// also covers the bonus timer label and the marquee, which sit under it.
		/// </summary>
		private void SetBonusTimeActive(bool active)
		{
			GameObject gameObject = GetGameObjectFromPath("Panel_DreamScout_Top/Panel_Bonus_Count");
			if(gameObject != null)
			{
				gameObject.SetActive(active);
			}
		}

		/// <summary>
		/// Records the team, sets the complete panel from its isRemainingReward, and asks the scene
		/// manager to draw the card into m_BigCardArea with the current param type.
		/// m_currentTeamItem changes even when the team has no result, so a later refetch tries
		/// that team again.
		/// </summary>
		private void SetBigCard(TeamItem teamItem)
		{
			m_currentTeamItem = teamItem;
			
			DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
			if (dreamScoutSceneManager != null)
			{
				// If the team has no result in this response, the card and the complete panel keep
				// their previous state. m_currentTeamNo is not changed either.
				DreamScoutNpbResult npbAchievements = this.m_getDreamScoutInfoResponse.npbResults.Find(a => a.npbTeamId == (int)m_currentTeamItem.m_teamNo);
				if(npbAchievements == null)
				{
					return;
				}
				
				if(npbAchievements.isRemainingReward == 0)
				{
					m_completePanelObject.SetActive(true);
				}
				else
				{
					m_completePanelObject.SetActive(false);
				}
				m_currentTeamNo = npbAchievements.npbTeamId;
				dreamScoutSceneManager.SetBigCard(npbAchievements.npbTeamId, m_playerParamType, m_BigCardArea);
			}
		}

		/// <summary>
		/// If the reply reports an interrupted game, the HighAndLow window is opened over this one,
		/// with its close handler hooked.
		/// </summary>
		void OnOpen(object sender, object args)
		{
			// 中断した試合がある場合は表示
			if (this.m_getDreamScoutInfoResponse.interruptionGame == 1)
			{
				DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
				if (dreamScoutSceneManager != null)
				{
					AppUIWindow highAndLowGameWindow = dreamScoutSceneManager.GetWindow(DreamScoutSceneManager.WindowType.HighAndLowGame);
					if (highAndLowGameWindow != null)
					{
						// The handler is removed before it is added, so repeated opens never
						// register it twice.
						highAndLowGameWindow.onCloseStart -= OnCloseHighAndLowScout;
						highAndLowGameWindow.onCloseStart += OnCloseHighAndLowScout;
						highAndLowGameWindow.Open(null);
					}
				}
			}

			isOpened = true;
		}

		/// <summary>
		/// Unhooks itself, then reads an object array whose first item is an EventType. For
		/// GotoAnotherScene, the second item is a QuestLink that is forwarded through
		/// onGotoAnotherScene, except KIRISHIMA_TOP. Other event types do nothing.
		/// </summary>
		void OnCloseQuestWindow(object sender, object args) {
			EventQuestWindow window = (EventQuestWindow)sender;
			if(window == null) { return; }
			window.onClose -= OnCloseQuestWindow;
			object[] obj_array = (object[])args;
			if(obj_array == null) { return; }

			EventQuestWindow.EventType type = (EventQuestWindow.EventType)((int)obj_array[0]);
			switch(type) {
				case EventQuestWindow.EventType.GotoAnotherScene:
					CommonDefine.QuestLink link = (CommonDefine.QuestLink)((int)obj_array[1]);
					switch(link) {
						// このリンク先への遷移の場合は何もしない
						case CommonDefine.QuestLink.KIRISHIMA_TOP:
							break;
						default:
							if(onGotoAnotherScene != null) { 
								onGotoAnotherScene(this, link);
							}
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Only unhooks itself. Nothing on this screen is refreshed when the AP recover window
		/// closes.
		/// </summary>
		void OnCloseAPRecoverWindow(object sender, object args)
		{
			DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
			if (dreamScoutSceneManager != null)
			{
				AppUIWindow apRecoverWindow = dreamScoutSceneManager.GetWindow(DreamScoutSceneManager.WindowType.APRecover);
				if(apRecoverWindow != null)
				{
					apRecoverWindow.onClose -= OnCloseAPRecoverWindow;
				}
			}
		}

		private void OnClickBack(object sender, object args)
		{
			Close();
		}
		
		private void OnClickMain(object sender, object args)
		{
			// This invokes the event without a null check, unlike OnClickShop.
			onGotoMain(this, args);
		}

		private void OnClickQuest(object sender, object args)
		{			
			DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
			if (dreamScoutSceneManager != null)
			{
				// OnCloseQuestWindow removes itself when it runs, so each open leaves no extra
				// registration behind.
				AppUIWindow eventQuestWindow = dreamScoutSceneManager.GetWindow(DreamScoutSceneManager.WindowType.Quest);
				if(eventQuestWindow != null)
				{
					object[] obj_array = {
						ScenePattern.DreamScout,
						CommonDefine.QuestType.EVENT_MEASURE_QUEST
					};
					eventQuestWindow.onClose += OnCloseQuestWindow;
					eventQuestWindow.Open(obj_array);
				}
			}
		}
		
		private void OnClickShop(object sender, object args)
		{
			if(onGotoShopScene != null)
			{
				onGotoShopScene(this, args);
			}
		}

		/// <summary>
		/// Flips between the Max and Default parameters and redraws the current team's card with
		/// the new type.
		/// </summary>
		private void OnClickToggleMax(object sender, object args)
		{
			// This only flips the local flag. The UIToggle component is not set from here.
			isMax = isMax ? false : true;
			if(isMax){
				m_playerParamType = DreamScoutSceneManager.PlayerParamType.Max;
			}else{
				m_playerParamType = DreamScoutSceneManager.PlayerParamType.Default;	
			}
			SetBigCard(m_currentTeamItem);
		}

		private void OnClickDetail(object sender, object args)
		{
			DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
			if (dreamScoutSceneManager != null)
			{
				// Opens the big card detail scene for m_currentTeamItem's team, with the same
				// param type as the card on screen.
				dreamScoutSceneManager.AddBigCardScene((long)m_currentTeamItem.m_teamNo, this.m_playerParamType, Define.BigCard.BigCardDispType.Base);
			}
		}

		private void OnClickRanking(object sender, object args)
		{
			DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
			if (dreamScoutSceneManager != null)
			{
				AppUIWindow rankingWindow = dreamScoutSceneManager.GetWindow(DreamScoutSceneManager.WindowType.Ranking);
				if(rankingWindow != null)
				{
					rankingWindow.Open(null);
				}
			}
		}

		private void OnClickSpecialEffectPlayer(object sender, object args)
		{
			DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
			if (dreamScoutSceneManager != null)
			{
				AppUIWindow window = dreamScoutSceneManager.GetWindow(DreamScoutSceneManager.WindowType.SpecialEffectPlayer);
				if(window != null)
				{
					window.Open(null);
				}
			}
		}

		private void OnClickPlus(object sender, object args)
		{
			DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
			if (dreamScoutSceneManager != null)
			{
				AppUIWindow apRecoverWindow = dreamScoutSceneManager.GetWindow(DreamScoutSceneManager.WindowType.APRecover);
				if(apRecoverWindow != null)
				{
					// Opens in Recover mode with current and max AP, the recovery ticket list and
					// the model's pointInfo.vm. The close handler is removed and then added, so it
					// is registered once.
					DreamScoutAPRecoverWindow.OpenInfo windowInfo = new DreamScoutAPRecoverWindow.OpenInfo(DreamScoutAPRecoverWindow.OpenMode.Recover, 0,
					                    m_getDreamScoutInfoResponse.summary.ap, m_getDreamScoutInfoResponse.summary.maxAp, m_getDreamScoutInfoResponse.recoverTicketInfos,
					                    MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm);
					apRecoverWindow.onClose -= OnCloseAPRecoverWindow;
					apRecoverWindow.onClose += OnCloseAPRecoverWindow;
					apRecoverWindow.Open(windowInfo);
				}
			}
		}
		
		private void OnClickChallenge(object sender, object args)
		{
			DreamScoutSceneManager dreamScoutSceneManager = (DreamScoutSceneManager)ParentScene;
			if (dreamScoutSceneManager != null)
			{
				// Sends the current reply and m_currentTeamNo, which is -1 if no team card has
				// been drawn yet.
				AppUIWindow apSelectWindow = dreamScoutSceneManager.GetWindow(DreamScoutSceneManager.WindowType.APSelect);
				if(apSelectWindow != null)
				{
					//現在選択中のチームのnpbTeamIdを渡す
					object[] args2 = new object[] {
						m_getDreamScoutInfoResponse,
						this.m_currentTeamNo,
					};
					apSelectWindow.Open(args2);
				}
				AppUIWindow highAndLowGameWindow = dreamScoutSceneManager.GetWindow(DreamScoutSceneManager.WindowType.HighAndLowGame);
				if (highAndLowGameWindow != null)
				{
					// The HighAndLow close handler is registered here with remove-then-add, so it
					// is present once and the scout result can come back through
					// OnCloseHighAndLowScout.
					highAndLowGameWindow.onCloseStart -= OnCloseHighAndLowScout;
					highAndLowGameWindow.onCloseStart += OnCloseHighAndLowScout;
				}
			}
		}

		private void OnClickTeam(object sender, object args)
		{
			// Each Toggle_N button shares this handler, and the team is found by matching the
			// sender against the stored button references.
			AppUIButton button = sender as AppUIButton;
			if(null == button)
			{
				return;
			}

			foreach (TeamItem teamItem in this.m_teamItemList)
			{
				if(teamItem.m_teamButton != button)
					continue;

				// Clicking the team already shown does nothing.
				if(this.m_currentTeamNo == (int)teamItem.m_teamNo)
				{
					return;
				}

				// 初回の場合は表示するパラメータのタイプをMaxにしておく
				if(this.isFirst){
					m_playerParamType = DreamScoutSceneManager.PlayerParamType.Max;
					isMax = true;
					isFirst = false;
					UIToggle toggle = m_toggkeMaxButton.gameObject.GetComponent<UIToggle>();
					if(toggle != null)
					{
						toggle.value = true;
					}
				}

				// These are enabled only once a team is picked, because challenge, detail and MAX
				// all act on the current team.
				m_challengeButton.Enabled = true;
				m_detailButton.Enabled = true;
				m_toggkeMaxButton.Enabled = true;

				m_defaultPanelObject.SetActive(false);
				SetBigCard(teamItem);
				break;
			}
		}

		private void OnClickReward(object sender, object args)
		{
			// The reward and event-detail buttons share OpenInfoDialog and differ only in the tab
			// shown first.
			OpenInfoDialog(InfoEventDreamScoutTopWindow.ActiveInfoTab.Achieved);
		}

		private void OnClickEventDetail(object sender, object args)
		{
			OpenInfoDialog(InfoEventDreamScoutTopWindow.ActiveInfoTab.Overview);
		}

		//ゲージのボーナス率を返す
		public int GetBonusGageRate()
		{
			// Before the first reply there is no gauge value, so 0 is returned.
			if(m_getDreamScoutInfoResponse == null) { return 0; }
			return m_getDreamScoutInfoResponse.bonusGauge;
		}

		//排出率表示URLを返す
		public string GetScoutRateUrl()
		{
			// Before the first reply there is no URL, so an empty string is returned.
			if(m_getDreamScoutInfoResponse == null) { return string.Empty; }
			return m_getDreamScoutInfoResponse.dischargeRateURL;
		}

		private void OnCloseHighAndLowScout(object sender, object args)
		{
			// With these defaults, no reward event plays unless the array form of the arguments
			// asks for it.
			bool isMarkRewardGame = false;
			string achievedTeamName = string.Empty;

			// The window may close with an array of (reward flag, team name, team id) or with just
			// an int team id. Any other argument leaves the team id unchanged.
			if (args is object[])
			{
				object[] args2 = (object[])args;
				isMarkRewardGame = (bool)args2[0];
				achievedTeamName = (string)args2[1];
				this.selectedNpbTeamId = (int)args2[2];
			}
			else if(args is int)
			{
			    this.selectedNpbTeamId = (int)args;
			}

			// selectedNpbTeamId is only stored here and takes effect on the next reply. This
			// handler requests that reply only through OnCloseRewardEvent, when a reward event
			// plays.
			if (isMarkRewardGame)
			{
				// 達成報酬演出
				if (m_eventPlayer == null)
				{
					m_eventPlayer = new AppUIEventPlayer(this, MonoBehaviourSingleton<ApplicationModel>.Instance.prefabSimpleEventPlayer);

					object[] args2 = new object[] {
						EventId,
						null,/*setter*/
						AssetName,
						achievedTeamName
					};
					m_eventPlayer.onCloseStart -= OnCloseRewardEvent;
					m_eventPlayer.onCloseStart += OnCloseRewardEvent;
					m_eventPlayer.Open(args2);
				}
			}
		}

		// 達成報酬演出が終了したときにUIを更新する
		private void OnCloseRewardEvent(object sender, object args)
		{
			if (m_eventPlayer != null)
			{
				m_eventPlayer.Dispose();
				m_eventPlayer = null;
			}
			
			// The player is disposed before the refetch, so the next reward can create a new one.
			UpdateWindow();
		}

		
		//イベント詳細シーンの初期化完了時に開始する
		private void OnInitializedInfoEventDreamScout(object sender, object args)
		{
			// Releases the input guard set in OpenInfoDialog, then starts the info scene that the
			// UI system now holds.
			WindowManager.InputGuard(false);

			InfoEventDreamScoutSceneManager sm = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoEventDreamScoutSceneManager>();
			sm.Start(null);
		}

		private void OnClosedInfoEventDreamScout(object sender, object args)
		{
		}

		/// <summary>
		/// OverView, Achieved ダイアログの表示
		/// </summary>
		/// <param name="activeTab">最初にアクティブにしたいタブ</param>
		public void OpenInfoDialog(InfoEventDreamScoutTopWindow.ActiveInfoTab activeTab)
		{
			// A detailOpenStatus of 0 builds the in-app info scene. Any other value opens
			// detailURL in a web view instead.
			if (0 == this.m_getDreamScoutInfoResponse.detailOpenStatus) { //新しくシーンを生成する
				AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
				if(appUISystem != null){
					// Input stays blocked until OnInitializedInfoEventDreamScout releases it,
					// after the scene has finished initializing.
					WindowManager.InputGuard(true);
					InfoEventDreamScoutSceneManager sm = InfoEventDreamScoutSceneManager.CreateSceneManager(null, activeTab);
					appUISystem.AddUIScene(sm);
					
					// Each call creates a new scene manager and attaches fresh handlers to it, so
					// handlers never pile up on one instance.
					sm.onInitialized += OnInitializedInfoEventDreamScout;
					sm.onClosed += OnClosedInfoEventDreamScout;
				}
			}
			else {//URLで表示する
				WebViewHelper.Open(this.m_getDreamScoutInfoResponse.detailURL);
			}
		}
	}
}
