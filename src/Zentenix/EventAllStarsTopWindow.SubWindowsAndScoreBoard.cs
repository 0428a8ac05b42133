/*
 * Holds the top window's button handlers, data getters, guild-event observers and score-board
 * flow. Opening a sub window sets m_stopUpdateTimer to pause auto refresh and registers an onClose
 * handler. That handler removes itself, clears the pause and usually starts
 * CoRequestGetGameInformation for the current m_seqStatus. For the score board, the game is picked
 * from the toggled result row, and the board data comes from a static cache or, failing that, from
 * the server. A ScoreBoardWorker is created on demand under Panel_Battle, and "next" advances
 * through gameResults. A replay hides and keeps the scene root, then restores it when
 * UIBaseballHelper reports that the game scene has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public partial class EventAllStarsTopWindow : AppUIWindow
	{
		/// <summary>
		/// Pairs one of our guild's member entries with its battle effect object.
		/// </summary>
		public class OwnGuildTeam
		{
			public GvgGuildMemberInfo m_guildMemberInfo;
			public GameObject m_battleEffect;
		}

		/// <summary>
		/// Pairs an opposing guild member with its selectable button and battle effect object.
		/// </summary>
		public class EnemyGuildTeam
		{
			public OpponentGuildMemberInfo	m_enemyGuildMemberInfo;
			public AppUIButton				m_btn;
			public GameObject				m_battleEffect;
		}


		// 個別対戦結果
		public class ResultGame
		{
			/// <summary>
			/// Index of this row in the game results, used with the per-side win counts.
			/// </summary>
			public int			m_gameIndex;
			public int			m_ownerWinCount;
			public int			m_enemyWinCount;
			public UIToggle		m_toggle;
			public UIButton		m_button;
			public UILabel		m_gameNoLabel;  	// ゲーム番号
			public GameObject	m_ownerHomeObject;	// 自分が後攻
			public GameObject	m_ownerVisitorObject;// 自分が先攻
			public GameObject	m_ownerWinObject; 	// リーチ状況の自分が勝ったアイコン
			public GameObject	m_ownerLoseObject; 	// リーチ状況の自分が負けたアイコン
			public GameObject	m_ownerDrawObject; 	// リーチ状況の引き分けアイコン
			public GameObject	m_enemyHomeObject;	// 相手が後攻
			public GameObject	m_enemyVisitorObject;// 相手が先攻
			public GameObject	m_enemyWinObject; 	// リーチ状況の相手が勝ったアイコン
			public GameObject	m_enemyLoseObject; 	// リーチ状況の相手が負けたアイコン
			public GameObject	m_enemyDrawObject; 	// リーチ状況の引き分けアイコン
			public UILabel		m_ownerScoreLabel;	// 自分の得点状況
			public UILabel		m_enemyScoreLabel;	// 相手の得点状況
			public GameObject	m_rootObject;		// ToggleのTween制御用
		}

		// 今何の画面をオープンしているか
		public enum SeqStatus
		{
			None = 0,		// 何も開いていない
			Top,			// TOPシーン
			Game,			// 通常のゲーム中
			Result,			// ゲーム終了時
		};

		//============ボタンイベント====================

		// ログボタンが押された
		private void OnClickLog(object sender, object args)
		{
			if (m_gameLogWindow != null)
			{
				// Tweenを流したい
				m_stopUpdateTimer = true;
				m_autoUpdateTimer = 0.0f; // 再オープン時にはstop中の時間を加味しない

				// onClose is added on every open and removed in OnCloseGameLog, so handlers do not
				// pile up across opens.
				m_gameLogWindow.onClose += OnCloseGameLog;
				m_gameLogWindow.Open(m_getGvgEventInfoResponse); // アクシデントが発生していたらバグ
			}
		}

		// ゲームログが閉じられた
		private void OnCloseGameLog(object sender, object args)
		{
			m_stopUpdateTimer = false;

			// After unsubscribing, the game info is requested again with m_seqStatus given as both
			// the current and the next state.
			m_gameLogWindow.onClose -= OnCloseGameLog;

			// あらかじめ設定されていたToggleをオンにしたいのだ
			// メニューシーンにするのだ
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(this.CoRequestGetGameInformation(m_seqStatus, m_seqStatus, false));
		}

		// イベント終了　ゲーム管理に戻す
		public void CloseWindow(object sender, object args)
		{
			//戻る
			base.Close();

			// 統一参加連盟戦・BaseballMasterのシーンをキャンセルしないと、
			// マップ移動時に アプリ内ブラウザが開き、正常な操作を続行できない。
			BaseballMessageManager.Instance.SendEventMessage(
					BaseballMessageManager.Layer.Scene,
					new BaseballEventMessage(BaseballEventMessage.MessageType.RequestExit, null)
			);

			// The scene's UI root is found by its instantiated name and destroyed; if it is not
			// found, nothing more happens.
			GameObject parent = GameObject.Find("UI_Root_EventAllStars(Clone)");
			if (parent != null)
			{
				Object.Destroy(parent);
			}
		}

		// チーム変更
		public void GotoTeamOrganization(object sender, object args)
		{
			// Tweenを流したい
			m_stopUpdateTimer = true;
			m_autoUpdateTimer = 0.0f; // 再オープン時にはstop中の時間を加味しない

			// Coroutines are run through the ApplicationCore singleton rather than by the window
			// itself.
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoStartTeamOrganization());
		}

		private IEnumerator CoStartTeamOrganization()
		{
			// The team organization scene receives the current event id through GvgParam.
			TeamOrganizationSceneWorker.GvgParam param = new TeamOrganizationSceneWorker.GvgParam();
			param.eventId = m_getGvgEventInfoResponse.eventId;

			SceneManager.AddScene(ScenePattern.TeamOrganization, new object[] { param });

			TeamOrganizationSceneWorker worker;
			// This polls one frame at a time until the added scene's worker can be found, then
			// hooks its termination to OnCloseTeamOrganization.
			while ((worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>()) == null)
			{
				yield return null;
			}
			if (null != worker)
			{
				worker.onTerminateEnd += this.OnCloseTeamOrganization;
			}
		}

		private void OnCloseTeamOrganization(object sender, object args)
		{
			// Tweenを戻す
			m_stopUpdateTimer = false;

			// カメラの角度を修正しないと 球が回転するタイミングでカメラがおかしくなる
			EventAllStarsSceneManager sceneManager = this.ParentScene as EventAllStarsSceneManager;

			// The camera is reset only when the parent scene really is an
			// EventAllStarsSceneManager, because the as-cast yields null otherwise.
			if(sceneManager != null) sceneManager.SetupCamera();

			// Top refreshes the top info and Game refreshes the game info; Result and None trigger
			// no request.
			if (m_seqStatus == SeqStatus.Top)
			{
				MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(this.CoRequestGetTopInformation(m_seqStatus, m_seqStatus, false));
			}					
			else if (m_seqStatus == SeqStatus.Game)
			{
				MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(this.CoRequestGetGameInformation(m_seqStatus, m_seqStatus, false));
			}
		}

		// 任務ボタンを押した
		public void OnClickQuest(object sender, object args)
		{
			EventAllStarsSceneManager sceneManager = (EventAllStarsSceneManager)ParentScene;
			if (sceneManager == null)
			{
				return;
			}

			EventQuestWindow window = (EventQuestWindow)sceneManager.GetWindow(EventAllStarsSceneManager.WindowType.Quest);
			if (window == null)
			{
				return;
			}
			window.onClose += OnCloseQuestWindow;

			// The Panel_Quest child is activated before Open is called.
			GameObject questWindow = UnityExtention.FindChild(window.gameObject, "Panel_Quest", true);
			NGUITools.SetActive(questWindow, true);

			// The quest window receives the scene pattern to return to and the quest type EventVs.
			object[] questArgs = new object[2] { ScenePattern.EventAllStars, CommonDefine.QuestType.EventVs };
			// Tweenを流したい
			m_stopUpdateTimer = true;

			m_autoUpdateTimer = 0.0f; // 再オープン時にはstop中の時間を加味しない
			window.Open(questArgs);
		}

		// 任務ウインドウが閉じた
		public void OnCloseQuestWindow(object sender, object args)
		{
			m_stopUpdateTimer = false;

			EventQuestWindow eventQuestWindow = (EventQuestWindow)sender;
			if (eventQuestWindow == null)
			{
				return;
			}
			eventQuestWindow.onClose -= OnCloseQuestWindow;

			// The close args are an object[]: index 0 is the event type as an int, and for
			// GotoAnotherScene index 1 is the quest link as an int.
			object[] openType = (object[])args;
			if (openType == null)
			{
				return;
			}

			EventQuestWindow.EventType eventType = (EventQuestWindow.EventType)(int)openType[0];
			switch (eventType)
			{
				// Model、Worker、Windowの破棄が必要なため一旦ToTopSceneする
				case EventQuestWindow.EventType.GotoAnotherScene:
				{
					CommonDefine.QuestLink questLink = (CommonDefine.QuestLink)(int)openType[1];

					// A link back to EventVS keeps this window open. Any other link plays the top
					// close tween and closes with the link as the result.
					if (questLink != CommonDefine.QuestLink.EventVS)
					{
						m_closeTopTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick); // Topを閉じるtweenを流してから　飛ばないと ボタンが分からない。
						base.Close(questLink); 
					}
				}
				break;
			}
		}


		// 更新ボタンを押した
		public void OnClickUpdate(object sender, object args)
		{
			m_stopUpdateTimer = false;

			// メニューシーンにするのだ
			MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(this.CoRequestGetGameInformation(m_seqStatus, m_seqStatus, false));
		}

		// 自動更新ボタンを押した
		public void OnChangeAutoUpdate()
		{
			// The toggle state is written to prefs and saved at once, so it persists across
			// sessions.
			MonoBehaviourSingleton<PrefsManager>.Instance.GvgAutoUpdate = m_autoUpdateToggle.value;
			MonoBehaviourSingleton<PrefsManager>.Instance.Save();
		}

		// ブーストボタンを押した
		public void OnClickBoost(object sender, object args)
		{
			m_autoUpdateTimer = 0.0f; // ブースト中は自動更新止めたのだ
			m_stopUpdateTimer = true;

			m_confirmWindow.onClose += OnCloseUseBoostWindow;
			m_confirmWindow.Open(EventAllStarsConfirmWindow.OpenStatus.UseBoost);
		}

		// 使用確認ウィンドウが閉じられた
		public void OnCloseUseBoostWindow(object sender, object args)
		{
			// Update停止を戻す
			m_stopUpdateTimer = false;
			m_confirmWindow.onClose -= OnCloseUseBoostWindow;

			// はい
			bool useBoost = (bool)args;
			// The confirm window's close args are a bool here, and true means the player
			// confirmed.
			if (useBoost == true)
			{
				int useBoostItemNum = m_confirmWindow.GetUseBoostItemNum();
				if (useBoostItemNum > 0)
				{
					m_stopUpdateTimer = true;
					m_boostWindow.onClose += OnCloseBoostWindow;
					// Multiplying before dividing keeps whole minutes: 2 items with maxSec 90 give
					// 180 / 60 = 3, whereas 2 * (90 / 60) would give 2.
					int userBoostMin = useBoostItemNum * m_getGvgBoostTimeInfoResponse.maxSec / 60;
					m_boostWindow.Open(userBoostMin);
				}
				else
				{
					// アイテムが選ばれていなかった場合 ブーストリクエスト抜きで更新だけするか・・・
					MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(this.CoRequestGetGameInformation(m_seqStatus, m_seqStatus, true));
				}
			}
		}

		// ブーストウィンドウが閉じられた
		public void OnCloseBoostWindow(object sender, object args)
		{
			// Update停止を戻す
			m_stopUpdateTimer = false;
			// The handler is removed before the refresh so a later boost window close does not run
			// it twice.
			m_boostWindow.onClose -= OnCloseBoostWindow;

			// 再びリクエストを送り
			MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(this.CoRequestGetGameInformation(m_seqStatus, m_seqStatus, true));
		}

		// 味方を応援ボタンを押した
		public void OnClickYell(object sender, object args)
		{
			// アイテム選択ウインドウを開く
			m_confirmWindow.onClose += OnCloseExecYellWindow;
			// The same m_confirmWindow serves boost and yell; the subscribed handler decides how
			// its close args are read.
			m_confirmWindow.Open(EventAllStarsConfirmWindow.OpenStatus.ExecYell);
		}

		// アイテム選択ウィンドウが閉じられた
		public void OnCloseExecYellWindow(object sender, object args)
		{
			m_confirmWindow.onClose -= OnCloseExecYellWindow;
			// A bool result is ignored; only a two-element array goes on to the yell flow.
			if (args is bool) return;

			object[] resultArgs = (object[])args;
			if (resultArgs == null || resultArgs.Length != 2)
			{
				return;
			}

			// Element 0 says whether the appeal item was used, and element 1 is the treasure
			// amount to show.
			bool useAppealItem = (bool)resultArgs[0];
			if (useAppealItem == true)
			{
				int addTreasure = (int)resultArgs[1];
				// The guild point info is refreshed first, then the confirm window reopens as
				// ExecYellSuccess. The handler was already removed above, so closing that success
				// view does not come back here.
				MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(this.CoRequestGetGuildPointInformation(false, () =>
				{
					// 引数 OpenStatus.ExecYell状態で開いたわけでは無いので 得点の設定を直接設定=>開くことにする
					m_confirmWindow.SetTreasureGauge = addTreasure;
					m_confirmWindow.Open(EventAllStarsConfirmWindow.OpenStatus.ExecYellSuccess);
				}));
			}
		}

		// レンタル結果ウインドウを開く
		public void OpenRentalResultWindow(object sender, object args)
		{
			// Unlike the quest handler, this casts Parent and not ParentScene.
			EventAllStarsSceneManager sceneManager = (EventAllStarsSceneManager)Parent ;
			AppUIWindow rentalResultWindow = sceneManager.GetWindow(EventAllStarsSceneManager.WindowType.RentalResult);
			rentalResultWindow.Open();
		}

		//============各ボタンから呼ばれるデータ取得系====================
		public GetGvgEventInfo.Response GetEventInfo()
		{
			// These getters return the stored responses as they are, without making any request.
			return m_getGvgEventInfoResponse;
		}
		public GetGvgDialogInfo.Response GetDialogInfo()
		{
			return m_getGvgDialogInfoResponse;
		}
		public GetGuildPointInfo.Response GetGuildPointInfo()
		{
			return m_getGuildPointInfoResponse;
		}
		public GetGvgGuildPointRecoverInfo.Response GetGuildPointRecoverInfo()
		{
			return m_getGvgGuildPointRecoverInfoResponse;
		}
		public GetGvgBoostItemNum.Response GetBoostItemNum()
		{
			return m_getGvgBoostItemNumResponse;
		}
		public GetGvgBoostTimeInfo.Response GetBoostTimeInfo()
		{
			return m_getGvgBoostTimeInfoResponse;
		}
		public GetGvgBonusTimeInfo.Response	GetBonusTimeInfo()
		{
			return m_getGvgBonusTimeInfoResponse;
		}
		public GetGvgBonusTimeGauge.Response GetBonusTimeGauge()
		{
			return m_getGvgBonusTimeGaugeReponse;
		}
		public GetGvgTeamPowerInfo.Response	GetTeamPowerInfo()
		{
			return m_getGvgTeamPowerInfoResponse;
		}
		public OpponentGuildMemberInfo GetOpponentGuildMemberInfo()
		{
			// Reads the opponent selected through m_currentEnemyGuildTeam.
			return m_currentEnemyGuildTeam.m_enemyGuildMemberInfo;
		}
		public GetGvgTeamScore.Response GetTeamScore()
		{
			return m_getGvgTeamScoreResponse;
		}
		public GetGvgGuildScore.Response GetGuildScore()
		{
			return m_getGvgGuildScoreResponse;
		}
		public GetGuildPointBoostSetting.Response GetGuildPointSetting()
		{
			return m_getGuildPointBoostSettingResponse;
		}

		// ゲーム結果が欲しい
		public object[] GetGvgDialogInfoList()
		{
			// The element order is event, dialog, team score, middle guild score, guild score;
			// whoever reads this array relies on that order.
			object[] objList = new object[]{	m_getGvgEventInfoResponse, 
												m_getGvgDialogInfoResponse,
												m_getGvgTeamScoreResponse,
												m_getGvgGuildMiddleScoreResponse ,
												m_getGvgGuildScoreResponse };
			return objList;
		}

		//シーンから離れる
		public void CloseEventAllStars()
		{
			// Leaving the scene closes with QuestLink.Invalid, whereas the quest path closes with
			// a real link.
			base.Close(CommonDefine.QuestLink.Invalid);
		}

		//============オブザーバー====================

		//ギルドが現れました
		private void OnGuildAppeared()
		{
			EventAllStarsSceneManager scene = (EventAllStarsSceneManager)Parent;
			// The appearance window shows the opponent guild info; its close handler only
			// unsubscribes.
			EventAllStarsAppearanceGuildEvent guild = (EventAllStarsAppearanceGuildEvent)scene.GetWindow(EventAllStarsSceneManager.WindowType.AppearanceEvent);
			guild.onClose += OnClosedGuildAppeared;
			guild.Open(m_getGvgOpponentGuildInfoResponse);
		}

		//ギルドが現われました
		private void OnClosedGuildAppeared(object sender, object args)
		{
			EventAllStarsSceneManager scene = (EventAllStarsSceneManager)Parent;
			EventAllStarsAppearanceGuildEvent guild = (EventAllStarsAppearanceGuildEvent)scene.GetWindow(EventAllStarsSceneManager.WindowType.AppearanceEvent);
			guild.onClose -= OnClosedGuildAppeared;
		}

		//ギルドから逃げました
		private void OnGuildCrushed()
		{
			EventAllStarsSceneManager scene = (EventAllStarsSceneManager)Parent;
			// Same pattern as OnGuildAppeared, but with the crush event window.
			EventAllStarsCrushGuildEventWindow guild = (EventAllStarsCrushGuildEventWindow)scene.GetWindow(EventAllStarsSceneManager.WindowType.CrushEvent);
			guild.onClose += OnClosedGuildCrushed;
			guild.Open(m_getGvgOpponentGuildInfoResponse);
		}

		//ギルドから逃げました
		private void OnClosedGuildCrushed(object sender, object args)
		{
			EventAllStarsSceneManager scene = (EventAllStarsSceneManager)Parent;
			EventAllStarsCrushGuildEventWindow guild = (EventAllStarsCrushGuildEventWindow)scene.GetWindow(EventAllStarsSceneManager.WindowType.CrushEvent);
			guild.onClose -= OnClosedGuildCrushed;
		}

		// ステータスエラーダイアログ
		private void ShowStatusErrorDialog(int statusCode, System.Action<SystemDialogManager.Button> act = null)
		{
			// Auto refresh is paused while the error dialog is shown and resumes on any button
			// before the optional callback runs.
			m_stopUpdateTimer = true;
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)statusCode, delegate (SystemDialogManager.Button b) {
				m_stopUpdateTimer = false;
				if (act != null)
				{
					act(b);
				}
			});
		}

		//============ソート制御====================
		private static int CompareGuildMember(GvgGuildMemberInfo a, GvgGuildMemberInfo b)
		{
			// Leader teams sort first because b - a is negative when only a is the leader (this
			// relies on isLeaderTeam being 0 or 1). Among non-leaders, the player's own team sorts
			// first: a own and b other gives 0 - 1 = -1. Any other pair compares equal.
			if (a.isLeaderTeam == 0 && b.isLeaderTeam == 0)
			{
				// 自チームを上にしないといけないのだ
				int aTeamId = 0;
				if (a.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
				{
					aTeamId = 1;
				}
				int bTeamId = 0;
				if (b.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
				{
					bTeamId = 1;
				}	
				return bTeamId - aTeamId;

			}
			else
			{
				return b.isLeaderTeam - a.isLeaderTeam;
			}
		}

		//============得点盤関連====================
		private IEnumerator CoLoadExtraAsset()
		{
			// The score-board prefab must finish loading into m_scoreBoardPrefab before
			// AddScoreBoard instantiates it.
			AssetLoader loader = AssetLoader.Create();;
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.UI, "panel_scoreboard_root_new");
			this.m_scoreBoardPrefab = loader.GetAsset<GameObject>();

			loader.UnLoadAll();
		}

		// ゲームリザルトが押された　選択中のゲームの得点盤を見せる
		private void ViewScoreBoard()
		{
			if (m_startGvgGameResponse.gameResults.IsNullOrEmpty())
			{
				return;
			}

			// FindIndex picks the first result row whose toggle is on.
			this.currentResultIndex = m_resultGameList.FindIndex(list => list.m_toggle.value);

			selectedGameId = 0;
			byte[] sceneData = null;

			// The game id and scene data are set only when the index falls within gameResults;
			// otherwise the id stays 0 and the data stays null.
			if (m_startGvgGameResponse.gameResults.Count > currentResultIndex)
			{
				ExciteMatchGameResult res = m_startGvgGameResponse.gameResults[currentResultIndex];
				selectedGameId = res.gameId;
				sceneData = res.sceneData;
			}

			RequestGetGvgScoreBoard(selectedGameId, sceneData, response =>
			{
				// gameCount is 1-based: with 3 results and index 2, this passes 3 and isLastGame
				// true.
				OpenScoreBoard(response, currentResultIndex + 1, (m_startGvgGameResponse.gameResults.Count <= currentResultIndex + 1));
			});
		}

		// 「次へ」ボタンが押された
		public void GotoNextScoreBoard(object sender, object args)
		{
			// Does nothing past the last game or when no board is open.
			if (m_startGvgGameResponse.gameResults.Count <= currentResultIndex + 1 || null == currentScoreBoard)
			{
				return;
			}

			currentResultIndex++;

			ExciteMatchGameResult res = m_startGvgGameResponse.gameResults[currentResultIndex];
			selectedGameId = res.gameId;
			byte[] sceneData = res.sceneData;

			RequestGetGvgScoreBoard(selectedGameId, sceneData,response => {
				// The old board is destroyed in the callback, and OpenScoreBoard then creates a
				// new one. reopen is true so the close tweens, already played, are skipped.
				Object.DestroyImmediate(currentScoreBoard.gameObject);
				currentScoreBoard = null;
				OpenScoreBoard(response, currentResultIndex + 1, m_startGvgGameResponse.gameResults.Count == currentResultIndex + 1, true);
			});
		}

		// 得点盤が閉じられた
		public void CloseScoreBoard(object sender, object args)
		{
			currentScoreBoard = null;

			// 選択を戻す
			if(m_resultGameList.Count > currentResultIndex)
			{
				// The row toggled back on is the last board shown, which after "next" may be later
				// than the one first picked.
				m_resultGameList[currentResultIndex].m_toggle.Set(true);
			}

			// 状況ボードの表示状態を戻す
			m_openVsTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			m_upVsTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			m_openResultTweenContoller.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		}

		// ゲームスコアボードを開く
		private void OpenScoreBoard(GetGvgScoreboard.Response res, int gameCount, bool isLastGame, bool reopen = false)
		{
			if(reopen == false)
			{
				// 状況ボードの表示状態を変える
				m_closeVsTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
				m_closeResultTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			}

			if (null == currentScoreBoard)
			{
				// A board is created only when none is open, so repeated opens reuse it.
				currentScoreBoard = AddScoreBoard();
			}
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(ScoreBoardWorker.SetGvgScoreBoard(selectedGameId, res.scoreboard, currentScoreBoard, gameCount, isLastGame));
		}

		// GvgScoreBoardを用意
		private ScoreBoardWorker AddScoreBoard()
		{
			GameObject parent = GetGameObjectFromPath("Panel_Battle");
			// The prefab is instantiated under Panel_Battle, and the board's replay, next and
			// close events are wired to this window.
			GameObject obj = NGUITools.AddChild(parent, m_scoreBoardPrefab);
			ScoreBoardWorker worker = obj.GetComponent<ScoreBoardWorker>();
			worker.onOpenInningScene += this.GotoGameScene;
			worker.onClickNextButton += this.GotoNextScoreBoard;
			worker.onCloseScoreBoard += this.CloseScoreBoard;

			return worker;
		}

		// スコアボードを要望する
		private GetGvgScoreboard RequestGetGvgScoreBoard(long gameId, byte[] sceneData, System.Action<GetGvgScoreboard.Response> onAction = null)
		{
			if (sceneData != null)
			{
				// Scene bytes are stored per game id, replacing any earlier entry.
				ScoreBoardWorker.cacheCollection.GvgSceneBinary[gameId] = sceneData;
			}

			// サーバーにスコアボードを要望するのだ
			GetGvgScoreboard getGvgScoreboard = new GetGvgScoreboard();
			getGvgScoreboard.request.gameId = gameId;
			// On a cache hit the callback runs before this method returns. On a miss the server
			// response is cached and then passed on.
			if (ScoreBoardWorker.cacheCollection.GvgScoreBoardCache.ContainsKey(gameId))
			{
				getGvgScoreboard.response = ScoreBoardWorker.cacheCollection.GvgScoreBoardCache[gameId];
				onAction.Call(getGvgScoreboard.response);
			}
			else
			{
				ProtocolManager.RequestUsual<GetGvgScoreboard>(getGvgScoreboard, (s) =>
				{
					// server の リソースを保存し
					GetGvgScoreboard.Response res = s.responseObject as GetGvgScoreboard.Response;
					ScoreBoardWorker.cacheCollection.GvgScoreBoardCache.Add(gameId, res);
					onAction.Call(res);
				});
			}

			// The returned object holds a response only in the cache-hit case; otherwise the reply
			// arrives later through the callback.
			return getGvgScoreboard;
		}

		// 選択中の試合を見る
		private void ViewSelectGameScene()
		{
			if (m_startGvgGameResponse.gameResults.IsNullOrEmpty())
			{
				return;
			}
			currentResultIndex = m_resultGameList.FindIndex(list => list.m_toggle.value);

			selectedGameId = 0;
			byte[] sceneData = null;
			ExciteMatchGameResult res = null;

			if (m_startGvgGameResponse.gameResults.Count > currentResultIndex)
			{
				res = m_startGvgGameResponse.gameResults[currentResultIndex];
				selectedGameId = res.gameId;
				sceneData = res.sceneData;
			}
			// isLastGame is true when the 1-based game number equals the result count.
			ViewSelectGameScene(selectedGameId, res, currentResultIndex + 1, (currentResultIndex + 1 == m_startGvgGameResponse.gameResults.Count), sceneData);
		}

		// 試合の再現
		private void ViewSelectGameScene(long gameId, ExciteMatchGameResult result, int gameCount, bool isLastGame, byte[] sceneData)
		{
			// 自分チームのデータを取得
			long ownerTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
			int ownerTeamIcon = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamIcon;

			// 敵チームのデータを取得
			long enemyTeamId = m_currentEnemyGuildTeam.m_enemyGuildMemberInfo.member.teamId;
			int enemyTeamLogo = m_currentEnemyGuildTeam.m_enemyGuildMemberInfo.member.teamLogo;

			// 先攻、後攻のデータを
			long visitorTeamId;
			int visitorTeamIcon;
			long homeTeamId;
			int homeTeamIcon;
			// isHomeGame 1 makes our team the home side. Any other value, or a null result, puts
			// us as the visitor and the opponent at home.
			if (result != null && result.isHomeGame == 1)
			{
				homeTeamId = ownerTeamId;
				homeTeamIcon = ownerTeamIcon;
				visitorTeamId = enemyTeamId;
				visitorTeamIcon = enemyTeamLogo;

			}
			else
			{
				homeTeamId = enemyTeamId;
				homeTeamIcon = enemyTeamLogo;
				visitorTeamId = ownerTeamId;
				visitorTeamIcon = ownerTeamIcon;
			}

			// ゲーム用リザルトを保存するかな？
			if (sceneData != null)
			{
				ScoreBoardWorker.cacheCollection.GvgSceneBinary[gameId] = sceneData;
			}
			if (null == currentScoreBoard)
			{
				currentScoreBoard = AddScoreBoard();
			}
			// The receiver is set before OpenGvgViewGameOnly, which shows that game.
			currentScoreBoard.Receiver = ScoreBoardWorker.CreateSimpleReceiver(gameId, homeTeamId, homeTeamIcon, visitorTeamId, visitorTeamIcon, gameCount, isLastGame);
			currentScoreBoard.OpenGvgViewGameOnly(gameId);
		}

		// 試合のリプレイを行う
		public void GotoGameScene(object sender, object args)
		{
			//シーン入れ替え
			//まずこのシーンを退避させる
			// 後から戻るからDestroyはしない

			// 状況ボードを閉じる
			m_closeVsTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			m_closeResultTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);

			// The worker is deactivated and the scene root is kept across scene loads and hidden,
			// so the replay can run and this scene can be restored afterwards.
			SceneManager.ChangeActiveWorker<EventAllStarsSceneWorker>(false);
			UnityEngine.Object.DontDestroyOnLoad(this.ParentScene.SceneRoot);
			this.ParentScene.SceneRoot.SetActive(false);

			//試合終了時のコールバックを登録
			UIBaseballHelper.onFinishGameScene += this.OnFinishGameScene;
		}

		//試合終了時のコールバック
		private void OnFinishGameScene()
		{
			//コールバック削除
			UIBaseballHelper.onFinishGameScene -= OnFinishGameScene;

			//親シーンの表示を復活させる
			this.ParentScene.SceneRoot.SetActive(true);

			//スコアボードが消えた後もう一度 得点ボードを出すようにしている
			SceneManager.ChangeActiveWorker<EventAllStarsSceneWorker>(true);
			// After any replay other than an Inning scene, the result score view is opened again.
			if (UIBaseballHelper.sceneInfo.param.type != UIBaseballHelper.SceneType.Inning) {
				OnClickResultScore(this,null);
			}
		}
	}
}
