/*
 * Drives the beginners league top screen: Open requests league progress from the server, and only
 * on an OK status does Setup fill the ranking list, quest header, reward and five-step progress
 * bar before the window actually opens. OnOpen then builds the match schedule list and may play a
 * quest event in the event window while this window's input is locked. How that event window
 * closes decides the next server request: advancing progress, resuming to a checkpoint, or
 * refetching progress and rerunning OnOpen. The two cached responses are the state every handler
 * reads, so Setup must run before SetResultList, GetMatchIndex or the shortcut handler. A non-OK
 * status shows an error dialog whose callback closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// ビギナーズリーグトップ画面.
	/// </summary>
	public partial class BeginnersLeagueTopWindow : AppUIWindow
	{
		/// <summary>
		/// メニューボタン.
		/// </summary>
		private AppUIButton m_menuButton;

		/// <summary>
		/// ゲームボタン.
		/// </summary>
		private AppUIButton m_gameButton;

		/// <summary>
		/// スコアボードボタン.
		/// </summary>
		private AppUIButton m_scoreBoardButton;

		/// <summary>
		/// 一括ボタン.
		/// </summary>
		private AppUIButton m_allButton;

		/// <summary>
		/// ショートカットボタン.
		/// </summary>
		private AppUIButton m_shortCutButton;

		/// <summary>
		/// メインメニューボタン.
		/// </summary>
		private AppUIButton m_mainButton;

		/// <summary>
		/// クエストメッセージ.
		/// </summary>
		private AppUILabel m_questMessageLabel;

		/// <summary>
		/// ショートカットラベル.
		/// </summary>
		private AppUILabel m_shortCutLabel;

		/// <summary>
		/// 報酬ラベル.
		/// </summary>
		private AppUILabel m_rewardLabel;

		/// <summary>
		/// ランキング用スクロール.
		/// </summary>
		private AppUIScrollViewController m_rankingScrollView = null;

		/// <summary>
		/// ペナント用スクロールコントローラー.
		/// </summary>
		private AppUIScrollViewController m_pennantScrollView = null;

		/// <summary>
		/// イベントウィンドウ.
		/// </summary>
		private BeginnersLeagueEventWindow m_eventWindow = null;

		/// <summary>
		/// ガイドウィンドウ.
		/// </summary>
		private BeginnersLeagueGuideWindow m_guideWindow = null;

		/// <summary>
		/// 吹き出し死体.
		/// </summary>
		private GameObject m_baloonGameObject = null;

		/// <summary>
		/// クエスト進捗数値テキスト欄.
		/// </summary>
		private Dictionary<int, string> m_dicQuestNumberSpriteName = new Dictionary<int, string>()
		{
			{ 1, "UIParts_text_quest_number_1"},{ 2, "UIParts_text_quest_number_2"},{ 3, "UIParts_text_quest_number_3"},{ 4, "UIParts_text_quest_number_4"},{ 5, "UIParts_text_quest_number_5"},
		};

		/// <summary>
		/// 最大クエスト数.
		/// </summary>
		private int QUEST_STEP_MAX = 5;

		/// <summary>
		/// クエスト進捗ステップ列挙.
		/// </summary>
		private List<GameObject> m_questStepGameObjectList = null;

		/// <summary>
		/// ショートカットメッセージマップ.
		/// </summary>
		private Dictionary<CommonDefine.QuestLink, string> m_dicShortCutTextId = new Dictionary<CommonDefine.QuestLink, string>()
		{
			{ CommonDefine.QuestLink.ComLvUpWithPoint, TextId.BEGINNER_ORDER},{ CommonDefine.QuestLink.Gacha, TextId.BEGINNER_ORDER},
			{ CommonDefine.QuestLink.TeamEdit, TextId.BEGINNER_TEAM_PRACTICE},{ CommonDefine.QuestLink.Lottery, TextId.BEGINNER_SKILL}
		};

		/// <summary>
		/// 対戦相手チームマップ.
		/// </summary>
		private Dictionary<long, int> m_dicTeamLogo = null;
		/// <summary>
		/// Team name per team id, filled by Setup from the same ranking rows as m_dicTeamLogo.
		/// SetResultList looks up home team ids in both maps, so every home team must appear in the
		/// rankings.
		/// </summary>
		private Dictionary<long, string> m_dicTeamName = null;

		/// <summary>
		/// 対戦成績表示用.
		/// </summary>
		private enum GameResult
		{
			/// <summary>
			/// Server match results are cast straight to this enum, so member order is the value
			/// mapping: 0 Next, 1 Lose, 2 Win, 3 Draw, 4 None. SetResultList also passes None
			/// itself for rounds not yet revealed.
			/// </summary>
			Next,
			Lose,
			Win,
			Draw,
			None
		}

		/// <summary>
		/// デフォルトならびカウント用.
		/// </summary>
		private int SCROLL_RANGE_PENNANT_NUM = 3;

		/// <summary>
		/// Latest progress response. Each progress fetch replaces it, and OnOpen, SetResultList,
		/// GetMatchIndex, the checkpoint handler and the shortcut button all read it afterwards.
		/// </summary>
		private Zentenix.ProtocolService.GetBeginnersLeagueProgress.Response m_getBeginnerLeagueProgressResponse = null;
		/// <summary>
		/// Latest progress-update response; its win flag chooses the branch taken on End in
		/// OnCloseEventWindow_After.
		/// </summary>
		private Zentenix.ProtocolService.UpdateBeginnersLeagueProgress.Response m_updateBeginnerLeagueProgressResponse = null;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="parent">親コントローラ.</param>
		/// <param name="go">ユニティゲームオブジェクトハンドル.</param>
		public BeginnersLeagueTopWindow(AppUIControl parent, GameObject go) :
				base(parent, go, AppUIWindow.Type.None, true, true)
		{
			// Widgets are bound once at construction, so every later method works from these
			// cached references.
			InitializeUI();
		}

		/// <summary>
		/// ハンドル破棄.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Finds widgets by fixed hierarchy paths and wires handlers. The main, bulk and shortcut
		/// buttons and the balloon are dereferenced directly later by SetInputEnable, so those
		/// paths must exist in the prefab.
		/// </summary>
		public void InitializeUI()
		{
			m_mainButton = GetButton("Panel_BeginnersLeague/Window/Sidebar/Button_main");
			if(m_mainButton != null)
			{
				m_mainButton.onClick += OnClickMain;
			}

			m_menuButton = GetButton("Panel_BeginnersLeague/Window/Sidebar/Button_Menu");
			if (m_menuButton != null)
			{
				// The menu, 3D and scoreboard buttons are disabled here, and SetInputEnable never
				// touches them, so they stay off on this screen.
				m_menuButton.Enabled = false;
			}

			m_gameButton = GetButton("Panel_BeginnersLeague/Window/Sidebar/Button_3D");
			if (m_gameButton != null)
			{
				m_gameButton.Enabled = false;
			}

			m_scoreBoardButton = GetButton("Panel_BeginnersLeague/Window/Sidebar/Button_ScoreBoard");
			if (m_scoreBoardButton != null)
			{
				m_scoreBoardButton.Enabled = false; 
			}

			m_allButton = GetButton("Panel_BeginnersLeague/Window/Sidebar/Button_Bulk");
			if (m_allButton != null)
			{
				m_allButton.onClick += OnClickAll;
			}

			m_shortCutButton = GetButton("Panel_BeginnersLeague/Window/Header/Button_Shortcut");
			if (m_shortCutButton != null)
			{
				m_shortCutButton.onClick += OnClickShortCut;
			}

			GameObject scrollViewObject = GetGameObjectFromPath("Panel_BeginnersLeague/Scroll View");
			GameObject scrollBar = GetGameObjectFromPath("Panel_BeginnersLeague/Scroll Bar");
			m_pennantScrollView = new AppUIScrollViewController(scrollViewObject, scrollBar, false);

			GameObject scrollViewObjectRanking = GetGameObjectFromPath("Panel_BeginnersLeague/Ranking_Pennant/Scroll View");
			m_rankingScrollView = new AppUIScrollViewController(scrollViewObjectRanking, null, false);

			m_questStepGameObjectList = new List<GameObject>();
			// Collects Quest_1 through Quest_5 in order; Setup relies on each list position
			// matching its step number.
			for (int idx = 1; idx <= QUEST_STEP_MAX; ++idx)
			{
				m_questStepGameObjectList.Add(GetGameObjectFromPath("Panel_BeginnersLeague/Window/Quest/Quest_" + idx.ToString()));
			}

			m_questMessageLabel = GetLabel("Panel_BeginnersLeague/Window/Header/Label_Quest");
			m_shortCutLabel = GetLabel("Panel_BeginnersLeague/Window/Header/Label_Shortcut");
			m_rewardLabel = GetLabel("Panel_BeginnersLeague/Window/Quest/Reward/Label_Reward");

			m_baloonGameObject = GetGameObjectFromPath("Panel_BeginnersLeague/Window/Sidebar/Balloon");

			m_dicTeamLogo = new Dictionary<long, int>();
			m_dicTeamName = new Dictionary<long, string>();

			WindowType = Type.SlideIn;
			// OnOpen runs whenever the base window opens, in addition to the direct calls made
			// after a refetch.
			onOpen += OnOpen;
		}

		public override void Update (float elapsedTime)
		{
			base.Update (elapsedTime);
		}

		/// <summary>
		/// args is not used; the window itself opens only in the response callback, after Setup has
		/// data to show.
		/// </summary>
		public override void Open(object args)
		{
			GetBeginnersLeagueProgress param = new GetBeginnersLeagueProgress();
			param.onReceiveResponse += OnReceiveBeginnersLeagueProgressInit;
			ProtocolManager.Request(param);
		}

		/// <summary>
		/// 通信ためのロード開始.
		/// </summary>
		private void OnReceiveBeginnersLeagueProgressInit(ProtocolServiceBase res)
		{
			// The response is stored before its status is checked, so later handlers read this
			// same object.
			m_getBeginnerLeagueProgressResponse = res.responseObject as GetBeginnersLeagueProgress.Response;

			if(m_getBeginnerLeagueProgressResponse.status == (int)ErrorCode.StatusCode.OK)
			{
				Setup(m_getBeginnerLeagueProgressResponse);
				// Opening after Setup means onOpen fires with the ranking and header already
				// populated.
				base.Open();
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)m_getBeginnerLeagueProgressResponse.status, (s) =>
				{
					// Once the error dialog callback runs, the window closes with
					// QuestLink.Invalid as its target.
					Close(CommonDefine.QuestLink.Invalid);
				}, false);
			}
		}

		/// <summary>
		/// 勝利したときのデータ再取得.
		/// </summary>
		/// <param name="res"></param>
		private void OnReceiveBeginnersLeagueProgress_AfterWin(ProtocolServiceBase res)
		{
			m_getBeginnerLeagueProgressResponse = res.responseObject as GetBeginnersLeagueProgress.Response;

			if (m_getBeginnerLeagueProgressResponse.status == (int)ErrorCode.StatusCode.OK)
			{
				Setup(m_getBeginnerLeagueProgressResponse);
				// Reruns OnOpen directly with true instead of reopening, so the schedule list is
				// rebuilt and the win-side event path is taken.
				OnOpen(this, true);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)m_getBeginnerLeagueProgressResponse.status, (s) =>
				{
					Close(CommonDefine.QuestLink.Invalid);
				}, false);
			}
		}

		/// <summary>
		/// 負けたときのデータ再取得.
		/// </summary>
		/// <param name="res"></param>
		private void OnReceiveBeginnersLeagueProgress_AfterLose(ProtocolServiceBase res)
		{
			m_getBeginnerLeagueProgressResponse = res.responseObject as GetBeginnersLeagueProgress.Response;

			if (m_getBeginnerLeagueProgressResponse.status == (int)ErrorCode.StatusCode.OK)
			{
				Setup(m_getBeginnerLeagueProgressResponse);
				// Passing false makes OnOpen skip the event window, so after a loss only the lists
				// are refreshed.
				OnOpen(this, false);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)m_getBeginnerLeagueProgressResponse.status, (s) =>
				{
					Close(CommonDefine.QuestLink.Invalid);
				}, false);
			}
		}

		/// <summary>
		/// レスポンス受信関数　先へ進む.
		/// </summary>
		private void OnReceiveUpdateBeginnersLeagueProgress(ProtocolServiceBase res)
		{
			m_updateBeginnerLeagueProgressResponse = res.responseObject as UpdateBeginnersLeagueProgress.Response;

			if(m_updateBeginnerLeagueProgressResponse.status == (int)ErrorCode.StatusCode.OK)
			{
				// A successful advance starts CoPlayResult as a coroutine on the ApplicationCore
				// singleton.
				MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoPlayResult());
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)m_updateBeginnerLeagueProgressResponse.status, (s) =>
				{
					Close(CommonDefine.QuestLink.Invalid);
				}, false);
			}
		}

		/// <summary>
		/// チェックポイントから再開時.
		/// </summary>
		/// <param name="res"></param>
		private void OnReceiveUpdateBeginnersLeagueProgress_CheckPoint(ProtocolServiceBase res)
		{
			m_updateBeginnerLeagueProgressResponse = res.responseObject as UpdateBeginnersLeagueProgress.Response;

			if (m_updateBeginnerLeagueProgressResponse.status == (int)ErrorCode.StatusCode.OK)
			{
				// These checks read the cached progress response, not the update response. A Skill
				// quest closes the window. Steps 1 and 2 with resumePoint 0 open the guide window
				// and disable this one until OnCloseGuideWindow enables it again. Any other case
				// changes nothing.
				if(m_getBeginnerLeagueProgressResponse.questInfo.questId == (int)CommonDefine.BeginnersLeagueQuestType.Skill)
				{
					Close(CommonDefine.QuestLink.Invalid);
				}
				else if(m_getBeginnerLeagueProgressResponse.progress == (int)CommonDefine.BeginnersLeagueQuestStepType.Step1 || 
						m_getBeginnerLeagueProgressResponse.progress == (int)CommonDefine.BeginnersLeagueQuestStepType.Step2)
				{
					if (m_getBeginnerLeagueProgressResponse.resumePoint == 0)
					{
						if (m_guideWindow != null)
						{
							m_guideWindow.onClose += OnCloseGuideWindow;
							m_guideWindow.Open(null);
							Enabled = false;
						}
					}
				}

			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)m_updateBeginnerLeagueProgressResponse.status, (s) =>
				{
					Close(CommonDefine.QuestLink.Invalid);
				}, false);
			}
		}

		/// <summary>
		/// デフォルト設定.
		/// </summary>
		/// <param name="response"></param>
		private void Setup(GetBeginnersLeagueProgress.Response response)
		{
			// Both maps are cleared first because Dictionary.Add throws on a key that is already
			// present, so each teamId may appear only once per response.
			m_dicTeamLogo.Clear();
			m_dicTeamName.Clear();

			// シーンマネージャー
			var sceneManager = (BeginnersLeagueSceneManager)ParentScene;
			// The explicit cast throws if the parent scene is another type. A null parent returns
			// here and leaves both maps empty.
			if (sceneManager == null)
			{
				return;
			}

			GameObject prefab = sceneManager.GetPrefabFromName("list_ranking");
			if (prefab == null)
			{
				return;
			}

			// スクロールビュー初期化
			m_rankingScrollView.RemoveAll();

			// ぐるーぷ取得
			foreach (var rankingInfo in response.rankings)
			{
				//辞書作成
				if(rankingInfo.teamId == (int)CommonDefine.TEAM_ID.USER_TEAM)
				{
					// The user's own row takes its logo and name from the local team info, not
					// from the server row.
					m_dicTeamLogo.Add(rankingInfo.teamId, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamIcon);
					m_dicTeamName.Add(rankingInfo.teamId, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamName);
				}
				else
				{
					m_dicTeamLogo.Add(rankingInfo.teamId, rankingInfo.teamIcon);
					// Names of other teams arrive as text ids and are resolved through GetText.
					m_dicTeamName.Add(rankingInfo.teamId, GetText(rankingInfo.teamName));
				}

				var panel = m_rankingScrollView.AddItem(prefab, false);
				if (panel == null)
				{
					continue;
				}

				GameObject targetObj;
				UILabel targetObjLabel;
				//順位
				if ((targetObj = panel.FindChildPath("Label_Ranking")) != null)
				{
					if ((targetObjLabel = targetObj.GetComponent<UILabel>()) != null)
					{
						targetObjLabel.text = rankingInfo.teamRank.ToString();
					}
				}
				//チーム名
				if ((targetObj = panel.FindChildPath("Label_Team_Name")) != null)
				{
					if ((targetObjLabel = targetObj.GetComponent<UILabel>()) != null)
					{
						if (rankingInfo.teamId == (int)CommonDefine.TEAM_ID.USER_TEAM)
						{
							targetObjLabel.text = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamName;
						}
						else
						{
							targetObjLabel.text = GetText(rankingInfo.teamName);
						}
					}
					targetObjLabel.NoLocalize();
				}
				//ゲーム差
				if ((targetObj = panel.FindChildPath("Label_ Games_Behind")) != null)
				{
					if ((targetObjLabel = targetObj.GetComponent<UILabel>()) != null)
					{
						// A zero games-behind value shows the hyphen text. Any other value shows
						// one decimal place, so 1.5 gives "1.5" and 2 gives "2.0".
						if(rankingInfo.gameBehind == 0)
						{
							targetObjLabel.text = GetText(TextId.COMM_HYPHEN);
						}
						else
						{
							targetObjLabel.text = string.Format("{0:0.0}", rankingInfo.gameBehind);
						}

						//把握してるだけ情報では常時白表示
						targetObjLabel.color = new Color(1, 1, 1);
					}
					targetObjLabel.NoLocalize();
				}

				//チームロゴ
				if ((targetObj = panel.FindChildPath("Teamlogo_Dummy")) != null)
				{
					// The logo id comes from the map filled a few lines above, so it matches the
					// user-team override.
					UITexture logoTexture = targetObj.GetComponent<UITexture>();
					if (logoTexture != null)
					{
						// 表示参照する．
						MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(logoTexture, m_dicTeamLogo[rankingInfo.teamId]);
					}
				}

				//ユーザーチームかをゲームオブジェクトを見るだけで判定する
				if ((targetObj = panel.FindChildPath("Own_Team")) != null)
				{
					// The Own_Team marker is visible only on the user team's row.
					if (rankingInfo.teamId == (int)CommonDefine.TEAM_ID.USER_TEAM)
					{
						targetObj.SetActive(true);
					}
					else
					{
						targetObj.SetActive(false);
					}
				}
			}

			// 生成完了
			m_rankingScrollView.Open(true);

			GameObject questProgressGameObject;
			// The header number sprite changes only when progress is a key from 1 to 5; any other
			// value leaves the previous sprite in place.
			if ((questProgressGameObject = GetGameObjectFromPath("Panel_BeginnersLeague/Window/Header/Text_Quest/Text_Quest_Number")) != null)
			{
				UISprite sprite = questProgressGameObject.GetComponent<UISprite>();
				if (sprite != null && m_dicQuestNumberSpriteName.ContainsKey(response.progress))
				{
					sprite.spriteName = m_dicQuestNumberSpriteName[response.progress];
				}
			}

			if (m_questMessageLabel != null)
			{
				// When condition parameters exist, only the first one fills the player wildcard in
				// the quest text.
				if(response.questInfo.conditionParams != null && response.questInfo.conditionParams.Count > 0)
				{
					var wcReplaces = new Dictionary<TextWildCard, string>()
					{
						{ TextWildCard.BaseBallPlayerStretch , response.questInfo.conditionParams[0]}
					};

					m_questMessageLabel.Text = GetText(response.questInfo.textId, wcReplaces);
				}
				else
				{
					m_questMessageLabel.Text = GetText(response.questInfo.textId);
				}
			}

			//ショートカットメッセージの取得
			if (m_shortCutLabel != null && m_dicShortCutTextId.ContainsKey((CommonDefine.QuestLink)response.questInfo.transitionTarget))
			{
				m_shortCutLabel.Text = GetText(m_dicShortCutTextId[(CommonDefine.QuestLink)response.questInfo.transitionTarget]);
			}

			//報酬の取得
			if (m_rewardLabel != null)
			{
				// Only the first reward item is shown, so rewardItems must hold at least one
				// entry.
				m_rewardLabel.Text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((CommonDefine.PresentType)response.questInfo.rewardItems[0].type, response.questInfo.rewardItems[0].id, response.questInfo.rewardItems[0].num);
			}

			//クエスト進捗のプログレス更新
			int questStep = 1;
			// All three children of a step are hidden first, so each step ends in exactly one
			// state, plus the marker on the current step.
			foreach (var step in m_questStepGameObjectList)
			{
				var offGameObj = step.FindChildPath("Off");
				var onGameObj = step.FindChildPath("On");
				var nowGameObj = step.FindChildPath("Now_Position");

				offGameObj.SetActive(false);
				onGameObj.SetActive(false);
				nowGameObj.SetActive(false);

				// With progress 3, steps 1 to 3 turn On, step 3 also shows Now_Position, and steps
				// 4 and 5 turn Off. Progress 0 turns every step Off.
				if(questStep <= response.progress)
				{
					onGameObj.SetActive(true);
					if(questStep == response.progress)
					{
						nowGameObj.SetActive(true);
					}
				}
				else
				{
					offGameObj.SetActive(true);
				}

				++questStep;
			}

			//ウィンドウ準備(データ取得時用)
			if (m_eventWindow == null)
			{
				// The event and guide windows come from the scene manager once and are then
				// cached; OnOpen and the close handlers rely on them.
				m_eventWindow = (BeginnersLeagueEventWindow)sceneManager.GetWindow(BeginnersLeagueSceneManager.WindowType.Event);
			}

			//ウィンドウ準備(ガイドウィンドウ用)
			if (m_guideWindow == null)
			{
				m_guideWindow = (BeginnersLeagueGuideWindow)sceneManager.GetWindow(BeginnersLeagueSceneManager.WindowType.Guide);
			}
		}

		/// <summary>
		/// ウィンドウを開いた時の処理.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnOpen(object sender, object args)
		{
			// Input is enabled first and is locked again below only when an event plays.
			this.SetInputEnable(true);

			SetResultList();

			//コマンドによって再生するイベント変わる場合用.
			bool isWinCommand = true;   //デフォルトは勝利時演出
			// With no args the win path is the default. The refetch callbacks pass an explicit
			// bool, and any other non-null type would fail this cast.
			if (args != null)
			{
				isWinCommand = (bool)args;
			}

			//演出を再生するか、しないか
			if (m_eventWindow != null && isWinCommand)
			{
				var eventData = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBeginnersLeagueEventSetSpec((CommonDefine.BeginnersLeagueQuestType)m_getBeginnerLeagueProgressResponse.questInfo.questId);

				if(eventData != null)
				{
					var eventType = (CommonDefine.BeginnersLeagueEventType)eventData.EventTypeBeforeWin;
					// achieved == 0 swaps in the lose variant of the event type.
					if (m_getBeginnerLeagueProgressResponse.achieved == 0)
					{
						eventType = (CommonDefine.BeginnersLeagueEventType)eventData.EventTypeBeforeLose;
					}

                    // voiceId stays -1 for every quest except Skill.
                    int voiceId = -1;

                    if(m_getBeginnerLeagueProgressResponse.questInfo.questId == (int)CommonDefine.BeginnersLeagueQuestType.Skill)
                    {
                        voiceId = 156;
                    }

                    object[] eventArgs;

                    // resumePoint 0 plays the event with messages and any other value plays it
                    // without. Both branches lock input until OnCloseEventWindow_Before handles
                    // the close.
                    if (m_getBeginnerLeagueProgressResponse.resumePoint == 0)
                    {
                        eventArgs = new object[] { eventType, BeginnersLeagueEvent.MessageType.MessageOn, m_getBeginnerLeagueProgressResponse, voiceId };
                        m_eventWindow.onClose += OnCloseEventWindow_Before;
                        this.SetInputEnable(false);
                    }
                    else
                    {
                        eventArgs = new object[] { eventType, BeginnersLeagueEvent.MessageType.MessageOff, m_getBeginnerLeagueProgressResponse, voiceId };
                        m_eventWindow.onClose += OnCloseEventWindow_Before;
                        this.SetInputEnable(false);
                    }

					// The event window receives the event type, message mode, the full progress
					// response and the voice id, in that order.
					m_eventWindow.Open(eventArgs);
				}
			}
		}

		/// <summary>
		/// 試合結果.
		/// </summary>
		private void SetResultList()
		{
			GameObject targetObj;
			UILabel targetObjLabel;

			// シーンマネージャー
			var sceneManager = (BeginnersLeagueSceneManager)ParentScene;
			if (sceneManager == null)
			{
				return;
			}

			// Builds one pennant row per schedule entry from the list prefab, after clearing the
			// previous rows.
			GameObject prefab = sceneManager.GetPrefabFromName("list");
			if (prefab == null)
			{
				return;
			}

			// スクロールビュー初期化
			m_pennantScrollView.RemoveAll();

			// ぐるーぷ取得
			foreach (var schedule in m_getBeginnerLeagueProgressResponse.matchSets)
			{
				var panel = m_pennantScrollView.AddItem(prefab, false);
				if (panel == null)
				{
					continue;
				}

				// 時刻表示.
				if ((targetObj = panel.FindChildPath("Label_Time")) != null)
				{
					if ((targetObjLabel = targetObj.GetComponent<UILabel>()) != null)
					{
                        // schedule.time packs hours and minutes as HHMM, so 1830 gives 18 hours
                        // and 30 minutes.
                        var time = new TimeSpan(schedule.time / 100, schedule.time % 100, 0);
                        targetObjLabel.text = TimeUtility.TimeSpanToStr(time, false, false, true);
					}
				}

				// NextGame表示.
				if ((targetObj = panel.FindChildPath("Next_Game")) != null)
				{
					// Next_Game marks only the round whose progress equals the current progress.
					if (schedule.progress == m_getBeginnerLeagueProgressResponse.progress)
					{
						targetObj.SetActive(true);
					}
					else
					{
						targetObj.SetActive(false);
					}
				}

				// Result slots are paired with schedule.matches by position through teamCnt, so a
				// revealed round needs at least as many matches as the row has
				// GameResultListPrefab children.
				var teams = panel.FindChildAll("GameResultListPrefab", true);
				
				int teamCnt = 0;
				foreach (var team in teams)
				{
					// The toggle, button and selection highlight are switched off so the slots are
					// display-only.
					var toggle = team.GetComponent<UIToggle>();
					if (toggle != null)
					{
						toggle.enabled = false;
					}

					var button = team.GetComponent<UIButton>();
					if (button != null)
					{
						button.enabled = false;
					}

					if ((targetObj = team.FindChildPath("On/Select")) != null)
					{
						targetObj.SetActive(false);
					}

					//試合時間取得
                    var time = new TimeSpan(schedule.time / 100, schedule.time % 100, 0);
                    var scheduleStr = TimeUtility.TimeSpanToStr(time, false, false, true);

					//勝敗勝利条件ではない場合(試合情報が開示されていない部分)
					if (schedule.progress > m_getBeginnerLeagueProgressResponse.progress)
					{
						SetResult(team, 0, 0, string.Empty, 0, 0, GameResult.None, scheduleStr);
					}
					else
					{
						//試合情報開示部分
						var match = schedule.matches[teamCnt];
						int gameNoStr = match.no;

						int homeId = match.homeTeamId;
						
						// Only the home team's logo and name are shown, taken from the maps Setup
						// built. The two scores follow in home, then visitor order.
						int logoId = m_dicTeamLogo[homeId];
						string nameStr = m_dicTeamName[homeId];
						int load = match.homeTeamScore;
						int tackle = match.visitorTeamScore;
						int result = match.result;

						SetResult(team, gameNoStr, logoId, nameStr, load, tackle, (GameResult)result, scheduleStr);
					}
					++teamCnt;
				}
			}

			// 生成完了
			m_pennantScrollView.Open(true);
			// Scrolls to the current round. GetMatchIndex returns progress - 1, so progress 3
			// gives index 2, passed with the range count of 3.
			m_pennantScrollView.SetScrollOffset(GetMatchIndex(), SCROLL_RANGE_PENNANT_NUM);
		}

		/// <summary>
		/// 試合結果セット.
		/// </summary>
		private void SetResult(GameObject panel, int gameNo, int teamLogo, string teamName, int score1, int score2, GameResult result, string schedule)
		{
			GameObject targetGameObject;

			//号車がデータで取れなかったため、上位セットで使われていないものを仮で使用
			if ((targetGameObject = panel.FindChildPath("On/Place/Label_Place_Home")) != null)
			{
				// In every slot the home place label is hidden and the visitor place label is
				// shown, whatever the result.
				targetGameObject.SetActive(false);
			}

			if ((targetGameObject = panel.FindChildPath("On/Place/Label_Place_Visitor")) != null)
			{
				targetGameObject.SetActive(true);
			}

			UILabel targetLabel;
			//試合番号
			if ((targetGameObject = panel.FindChildPath("On/Label_Game_Count")) != null)
			{
				if ((targetLabel = targetGameObject.GetComponent<UILabel>()) != null)
				{
					//試合番号ラベルの準備(号車ラベル上の)
					var teamWildCards = new Dictionary<TextWildCard, string>()
					{
						{ TextWildCard.GameCount, gameNo.ToString() }
					};

					// The game number is inserted through the GameCount wildcard of the
					// game-number text.
					targetLabel.text = GetText(TextId.PENNANT_GAME_NUMBER_WC, teamWildCards);
					targetLabel.NoLocalize();
				}
			}

			//結果に合わせて表示をつける
			//ロゴ
			if ((targetGameObject = panel.FindChildPath("On/TeamLogo")) != null)
			{
				UITexture logoTexture = targetGameObject.GetComponent<UITexture>();
				if (logoTexture != null)
				{
					// 表示参照する．
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(logoTexture, teamLogo);
				}
			}

			//チーム名
			if ((targetGameObject = panel.FindChildPath("On/Label_Teamname")) != null)
			{
				if ((targetLabel = targetGameObject.GetComponent<UILabel>()) != null)
				{
					targetLabel.text = teamName;
					targetLabel.NoLocalize();
				}

				var collider = targetGameObject.GetComponent<BoxCollider>();
				if (collider != null)
				{
					// The name label's collider is turned off, so the label takes no input.
					collider.enabled = false;
				}
			}

			//それぞれのオブジェを検索するのに最低2つは取得する必要がある。
			var onGameObject = panel.FindChildPath("On");
			var offGameObject = panel.FindChildPath("Off");

			//必須パーツはすべて非表示にしておく
			onGameObject.SetActive(false);
			offGameObject.SetActive(false);

			//結果なしの場合は別で判定することに
			if (result == GameResult.None)
			{
				offGameObject.SetActive(true);
				return;
			}

			//onパーツのみ別途処理
			onGameObject.SetActive(true);

			var resultWinObj = panel.FindChildPath("On/Result/Win");
			var resultLoseObj = panel.FindChildPath("On/Result/Lose");
			var resultDrawObj = panel.FindChildPath("On/Result/Draw");
			//結果
			if ((resultDrawObj) != null && (resultWinObj != null) && (resultLoseObj != null))
			{
				resultWinObj.SetActive(false);
				resultLoseObj.SetActive(false);
				resultDrawObj.SetActive(false);

				//引き分けをスキップして先に進める
				if (result == GameResult.Win)
				{
					resultWinObj.SetActive(true);
				}
				else if (result == GameResult.Lose)
				{
					resultLoseObj.SetActive(true);
				}
			}

			//スコア (勝敗用コントロールオブジェクト内制御用に別途で確認)
			if (result == GameResult.Win || result == GameResult.Lose)
			{
				//スコア
				if ((targetGameObject = panel.FindChildPath("On/Score")) != null)
				{
					targetGameObject.SetActive(true);
				}

				//試合時間待機中のラベル非表示
				if ((targetGameObject = panel.FindChildPath("On/Label_Schedule")) != null)
				{
					targetGameObject.SetActive(false);
				}

				//結果ラベルの制御スコア1
				if ((targetGameObject = panel.FindChildPath("On/Score/Label_Score_1")) != null)
				{
					if ((targetLabel = targetGameObject.GetComponent<UILabel>()) != null)
					{
						targetLabel.text = score1.ToString();
					}
				}

				//結果ラベルの制御スコア2
				if ((targetGameObject = panel.FindChildPath("On/Score/Label_Score_2")) != null)
				{
					if ((targetLabel = targetGameObject.GetComponent<UILabel>()) != null)
					{
						targetLabel.text = score2.ToString();
					}
				}
			}

			//先で試合
			if ((result == GameResult.Next))
			{
				//スコア
				if ((targetGameObject = panel.FindChildPath("On/Score")) != null)
				{
					targetGameObject.SetActive(false);
				}

				//試合時間待機中のラベル表示
				if ((targetGameObject = panel.FindChildPath("On/Label_Schedule")) != null)
				{
					targetGameObject.SetActive(true);
					
					if ((targetLabel = targetGameObject.GetComponent<UILabel>()) != null)
					{
						//結果ラベルの制御日時
						var wildCards = new Dictionary<TextWildCard, string>()
						{
							{ TextWildCard.Time, schedule }
						};

						targetLabel.text = GetText(TextId.BEGINNER_SCHEDULE_DAY_TIME, wildCards);
					}
				}
			}	
		}

		/// <summary>
		/// 一括有効性のセット
		/// </summary>
		/// <param name="enable"></param>
		private void SetInputEnable(bool enable)
		{
			//Windowそのもの
			this.Enabled = enable;
			// The window, its three active buttons, the balloon and pennant scrolling are locked
			// or unlocked together; the ranking scroll is left as it is.
			m_allButton.Enabled = enable;
			m_mainButton.Enabled = enable;
			m_shortCutButton.Enabled = enable;

			m_baloonGameObject.SetActive(enable);

			if (enable)
			{
				m_pennantScrollView.ScrollUnlock();
			}
			else
			{
				m_pennantScrollView.ScrollLock();
			}
		}

		/// <summary>
		/// 試合IDのインデックスを取得する.
		/// </summary>
		/// <returns></returns>
		private int GetMatchIndex()
		{
			//前提として、0がすでに開示されている試合となる
			return m_getBeginnerLeagueProgressResponse.progress - 1;
		}

		/// <summary>
		/// イベントウィンドウ閉じ時処理.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnCloseEventWindow_Before(object sender, object args)
		{
			// args arrives as a boxed int and is unboxed before the enum cast, so any other boxed
			// type would throw.
			var cmd = (BeginnersLeagueEventWindow.CloseStatus)(int)args;

			//OKキャンセルして問題ない
			if (cmd == BeginnersLeagueEventWindow.CloseStatus.Invalid)
			{
				return;
			}

			//内部のInvokeを無効にする
			SetInputEnable(true);

			if (m_eventWindow != null)
			{
				// Unsubscribing keeps later closes of the shared event window from reaching this
				// handler again.
				m_eventWindow.onClose -= OnCloseEventWindow_Before;
			}

			// OK asks the server to advance to the next progress. Cancel and End ask it to resume
			// to the checkpoint, and that response goes to the checkpoint handler.
			if (cmd == BeginnersLeagueEventWindow.CloseStatus.OK)
			{
				//先へ進める
				UpdateBeginnersLeagueProgress res = new UpdateBeginnersLeagueProgress();
				res.request.type = (int)CommonDefine.BeginnersLeagueProgressType.NextProgress;
				res.onReceiveResponse += OnReceiveUpdateBeginnersLeagueProgress;
				ProtocolManager.Request(res);
			}
			//すでに一度キャンセルログを再生しているので、2回目を把握しておく必要がある
			else if(cmd == BeginnersLeagueEventWindow.CloseStatus.Cancel || cmd == BeginnersLeagueEventWindow.CloseStatus.End)
			{
				//通信でチェックポイントまで戻される処理
				UpdateBeginnersLeagueProgress res = new UpdateBeginnersLeagueProgress();
				res.request.type = (int)CommonDefine.BeginnersLeagueProgressType.ResumeToCheckPoint;
				res.onReceiveResponse += OnReceiveUpdateBeginnersLeagueProgress_CheckPoint;
				ProtocolManager.Request(res);
			}
		}

		/// <summary>
		/// イベントウィンドウ閉じ時処理.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnCloseEventWindow_After(object sender, object args)
		{
			// Same unboxing and Invalid rule as OnCloseEventWindow_Before. OK and Cancel only
			// restore input and unsubscribe.
			BeginnersLeagueEventWindow.CloseStatus cmd = (BeginnersLeagueEventWindow.CloseStatus)(int)args;

			//OKキャンセルして問題ない
			if (cmd == BeginnersLeagueEventWindow.CloseStatus.Invalid)
			{
				return;
			}

			//内部のInvokeを無効にする
			SetInputEnable(true);

			if (m_eventWindow != null)
			{
				m_eventWindow.onClose -= OnCloseEventWindow_After;
			}

			if (cmd == BeginnersLeagueEventWindow.CloseStatus.OK)
			{
				//何もなし
				//ペナント結果の処理へ
			}
			else if (cmd == BeginnersLeagueEventWindow.CloseStatus.Cancel)
			{
				//何もなし
				//ペナント結果の処理へ
			}
			else if(cmd == BeginnersLeagueEventWindow.CloseStatus.End)
			{
				//通信でチェックポイントまで戻される処理
				if (m_updateBeginnerLeagueProgressResponse.win == 1)
				{
					//クエストの取得通信
					GetBeginnersLeagueProgress res = new GetBeginnersLeagueProgress();
					res.onReceiveResponse += OnReceiveBeginnersLeagueProgress_AfterWin;
					ProtocolManager.Request(res);
				}
				else
				{
					//ガイドウインドウオープン
					if (m_guideWindow != null)
					{
						m_guideWindow.onClose += OnCloseLoseGuideWindow;
						m_guideWindow.Open(null);
						// This window stays disabled while the guide is open;
						// OnCloseLoseGuideWindow enables it again.
						Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// ガイドウインドウ閉じ時処理.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnCloseGuideWindow(object sender, object args)
		{
			//内部のInvokeを無効にする
			if (m_guideWindow != null)
			{
				// Unhooks itself so a later guide close does not re-enable this window a second
				// time, then enables the window again.
				m_guideWindow.onClose -= OnCloseGuideWindow;
				Enabled = true;
			}
		}

		/// <summary>
		/// ガイドウインドウ閉じ時処理(負け用)
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnCloseLoseGuideWindow(object sender, object args)
		{
			//内部のInvokeを無効にする
			if (m_guideWindow != null)
			{
				// Unhooks itself and enables the window again. The progress refetch below is sent
				// even when the guide window is null.
				m_guideWindow.onClose -= OnCloseLoseGuideWindow;
				Enabled = true;
			}

			//クエストの取得通信
			GetBeginnersLeagueProgress res = new GetBeginnersLeagueProgress();
			res.onReceiveResponse += OnReceiveBeginnersLeagueProgress_AfterLose;
			ProtocolManager.Request(res);
		}

		/// <summary>
		/// メインメニューボタン押下時処理.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnClickMain(object sender, object args)
		{
			// Closes with QuestLink.Invalid, the same target the error paths use.
			Close(CommonDefine.QuestLink.Invalid);
		}


		/// <summary>
		/// 一括ボタン押下時処理.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnClickAll(object sender, object args)
		{
			//ペナントを所定の位置に戻す(初期位置戻し)
			m_pennantScrollView.SetScrollOffset(GetMatchIndex(), SCROLL_RANGE_PENNANT_NUM);

			//次のクエストに飛ばす
			UpdateBeginnersLeagueProgress res = new UpdateBeginnersLeagueProgress();
			res.request.type = (int)CommonDefine.BeginnersLeagueProgressType.NextProgress;
			res.onReceiveResponse += OnReceiveUpdateBeginnersLeagueProgress;
			ProtocolManager.Request(res);
		}

		/// <summary>
		/// ショートカットボタン押下時処理.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnClickShortCut(object sender, object args)
		{
			//そのシーンに移動
			Close(m_getBeginnerLeagueProgressResponse.questInfo.transitionTarget);
		}
	}
}
