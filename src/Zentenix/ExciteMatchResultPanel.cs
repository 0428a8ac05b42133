/*
 * Drives the result panel shown after an excite-match round, in three modes chosen by
 * ResultSceneType: NPB matches, order matches (including event games) and dream matches. Each
 * Set...Result entry point stores the round's data, resets the shared state (sceneType,
 * SelectedGameId, Finished, the scoreboard cache), recolours the panel and rebinds the side-bar
 * buttons to that mode's OnClick handler through SetEvent. The handlers move between the result
 * list and a single scoreboard. SetScoreBoard routes on sceneType, and OpenScoreBoardMethod builds
 * one ScoreBoardWorker under ScoreBoardParent and keeps it in ScoreBoard. The Next, Return and
 * Close handlers destroy that board, step the selected result box or post ExciteMatchCue messages
 * that open game scenes and close the window. Side-bar buttons are moved by replaying their
 * UITweener groups 1 and 2, not by toggling state directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// エキサイトマッチ結果ウインドウ
	/// </summary>
	public class ExciteMatchResultPanel : UIElement
	{
		#region 定数

		/// <summary>ドリーム対決の色</summary>
		private readonly Color32 DreamMatchColor = new Color32(200,20,20,255);

		#endregion

		#region 定義

		/// <summary>
		/// Picks which result view, handler set and scoreboard path the panel uses. SetScoreBoard
		/// and OpenResult send any value other than OrderMatch and NPBMatch to the dream-match
		/// path. OpenScoreBoardMethod instead sends anything other than OrderMatch and DreamMatch
		/// to the NPB path.
		/// </summary>
		public enum ResultSceneType
		{
			NPBMatch,
			OrderMatch,
			DreamMatch,
		}

		/// <summary>
		/// Argument that SetNPBResult hands to NPBResult.SetResult. TeamNumber holds the chosen
		/// team and Finished holds the Winning flag passed in.
		/// </summary>
		public class NPBResultReceiver
		{
			public bool Finished;
			public int TeamNumber;
		}

		#endregion

		#region フィールド

		/// <summary>結果種類</summary>
		private ResultSceneType sceneType = ResultSceneType.OrderMatch;
		/// <summary>親ウインドウのGameObject</summary>
		public GameObject WindowObject;
		/// <summary>スコアボードボタン</summary>
		public UIButton ScoreBoardButton;
		/// <summary>ゲーム選択ボタン</summary>
		public UIButton GameSelectButton;
		/// <summary>次の試合ボタン</summary>
		public UIButton NextButton;
		/// <summary>戻るボタン</summary>
		public UIButton ReturnButton;
		/// <summary>まとめてボタン</summary>
		public UIButton CollectiveButton;
		/// <summary>閉じるボタン</summary>
		public UIButton CloseButton;
		/// <summary>試合観戦ボタン</summary>
		public UIButton GameBrawseButton;
		/// <summary>試合ダイジェストボタン</summary>
		public UIButton GameDigestButton;
		/// <summary>試合を閉じるボタン</summary>
		public UIButton GameCloseButton;
		/// <summary>背景</summary>
		public GameObject BackGround;
		/// <summary>ヘッダーオブジェクト</summary>
		public GameObject HeaderObject;
		/// <summary>NPB戦結果</summary>
		public NPBTeamMatchResult NPBResult;
		/// <summary>消化試合結果</summary>
		public OrderMatchResult OrderResult;
		/// <summary>ドリーム対決結果</summary>
		public DreamMatchResult DreamMatchResult;
		/// <summary>エキサイトマッチ結果見出し</summary>
		public ExciteMatchResultCaption ResultCaption;
		/// <summary>ドリーム対決結果見出し</summary>
		public DreamMatchResultCaption DreamMatchResultCaption;
		/// <summary>NPB戦の対戦カード名</summary>
		public GameObject GameName;
		/// <summary>消化試合（イベント）の対戦カード名</summary>
		public GameObject EventGameName;
		/// <summary>スコアボードの親</summary>
		public GameObject ScoreBoardParent;
		/// <summary>スコアボードPrefab</summary>
		public GameObject ScoreBoardPrefab;
		/// <summary>スコアボードデータ</summary>
		public ProtocolService.Param.ScoreboardInfo ScoreBoardInfo;
		/// <summary>スコアボードキャッシュ</summary>
		public Dictionary<long, ProtocolService.Param.ScoreboardInfo> ScoreBoardDictionary = new Dictionary<long, ProtocolService.Param.ScoreboardInfo>();
		/// <summary>ゲームID</summary>
		public long SelectedGameId;
		/// <summary>終了しているか</summary>
		public bool Finished;
		/// <summary>消化試合の色</summary>
		public Color32 ExciteColor;
		/// <summary>イベント消化試合の色</summary>
		public Color32 EventColor;
		/// <summary>色を付けるオブジェクト</summary>
		public List<UISprite> ColorObjects;
		///<summary>チームNO</summary>
		private int SelectedTeamNumber;
		///<summary>対戦相手のチームID</summary>
		public static long SelectedTeamId = 0;
		///<summary>チームロゴ</summary>
		public static int SelectedTeamLogo;
		/// <summary>スコアボード</summary>
		private ScoreBoardWorker ScoreBoard;
		/// <summary>イベント消化試合かどうか</summary>
		public bool EventFlag;
		/// <summary>イベントNPC戦チームID</summary>
		private long eventNpcTeamId = -1;
		/// <summary>ドリーム対決イベントID</summary>
		private int DreamMatchEventId = -1;
		/// <summary>チームNO</summary>
		private Define.Player.TeamNo TeamNo = Define.Player.TeamNo.None;
		/// <summary>
		/// Copied from isEventRareBattle in SetOrderResult. CloseOrderMatchResult adds it, times
		/// 10, into the value it posts with AppearEventTeam.
		/// </summary>
		private int rareTeamFlag;
		/// <summary>
		/// Copied from isVictoryRoad in SetOrderResult. It is added unscaled as the last term of
		/// that same AppearEventTeam value.
		/// </summary>
		private int victoryFlag;
		/// <summary>ドリーム対決結果を格納する</summary>
		private ProtocolService.Param.ExciteMatchResult DreamMatchResultData;
		#endregion

		#region MonoBehaviour

		/// <summary>
		/// Wires the scoreboard button for the panel's lifetime. None of the Set...Result methods
		/// pass this button to SetEvent, so this delegate is never cleared by them and stays
		/// attached across modes.
		/// </summary>
		void Start()
		{
			//スコアボードをONにする。
			EventDelegate.Add(ScoreBoardButton.onClick,delegate{
				// The sound handler may not exist, so every SE call in this class is guarded by a
				// null check like this one.
				if(SeHandler.Instance != null)
				{
					SeHandler.Instance.Play(0);
				}
				SetScoreBoard();
				});
			//押せるようにしておく
			ScoreBoardButton.isEnabled = true;
			// Enables every side-bar button at start-up. Each Set...Result method later applies
			// its own enabled pattern, and Close begins each round disabled.
			GameSelectButton.isEnabled = true;
			NextButton.isEnabled = true;
			ReturnButton.isEnabled = true;
			CollectiveButton.isEnabled = true;
			CloseButton.isEnabled = true;
			//ドリーム対決リザルト初期生成
			InitializeDreamMatchResult();
		}

		/// <summary>
		/// Empty per-frame hook. All the panel's work happens in button callbacks and in the Set...
		/// methods called from outside.
		/// </summary>
		void Update()
		{
		}

		/// <summary>
		/// 画面遷移完了時に呼ばれる
		/// </summary>
		/// <param name="pattern">遷移後のシーンパターン</param>
		private void OnSceneLoaded(ScenePattern pattern)
		{
			// Only the TopBar pattern is acted on; any other pattern passed here is ignored.
			if(pattern == ScenePattern.TopBar){
				// WindowManagerからデプスを変える用のメソッドを呼ぶ(第二引数はtrue:移動,false:戻す)
				WindowManager.ChangeTopBarDepth(20, true);
			}
		}

		/// <summary>
		/// Runs the base teardown first, then drops this component's reference to the scoreboard
		/// prefab.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			ScoreBoardPrefab = null;
		}
		#endregion

		#region ドリーム対決イベント用

		/// <summary>
		/// ドリーム対決ボタンが押された時
		/// </summary>
		void OnClickDreamMatch()
		{
			//SEを鳴らす
			if(SeHandler.Instance != null && UIButton.current.GetComponent<UIPlayCriSound>() == null)
			{
				// Close and game-close play SE 1 and every other button plays SE 0. Buttons that
				// carry a UIPlayCriSound component get neither, because of the outer check.
				if(UIButton.current != CloseButton && UIButton.current != GameCloseButton)
				{
					SeHandler.Instance.Play(0);
				}
				else
				{
					SeHandler.Instance.Play(1);
				}
			}
			// Dispatches on the button that raised the click. Next moves to the following game's
			// board, Collective shows all results at once, Return goes back to the list, Close
			// leaves the window, and GameSelect does nothing in this mode.
			if(UIButton.current == NextButton)
			{
				SetNextDreamMatchScoreBoard();
			}
			else if(UIButton.current == CollectiveButton)
			{
				CheckDreamMatchResultCollective();
			}
			else if(UIButton.current == ReturnButton)
			{
				ReturnDreamMatchResult();
			}
			else if(UIButton.current == CloseButton)
			{
				CloseDreamMatchResult();
			}
			else if(UIButton.current == ScoreBoardButton)
			{
				SetScoreBoard();
			}
			else if(UIButton.current == GameSelectButton)
			{
			}
			else if(UIButton.current == GameBrawseButton)
			{
				//ゲーム観戦ボタンアニメーション
				ScoreBoardWorker.RequestSetGameBrowseType(ScoreBoardWorker.BrowseGameType.Full);
				// The receiver and cue are built from the currently selected result box, so
				// SelectedNumber must index into ResultBoxes. BoxNum is passed one-based: box 0 is
				// sent as 1.
				var data = DreamMatchResult.ResultBoxes[DreamMatchResult.SelectedNumber];
				var selecteNum = data.BoxNum + 1;
				ExciteMatchSceneWorker.ScoreBoardReceiver = ExciteMatchSceneWorker.CreateReceiver(
					SelectedGameId, data.HomeTeamId, data.HomeTeamLogo, data.VisitorTeamId, data.VisitorTeamLogo, 0, selecteNum);
				// Dream-match cues carry four ids in this order: event id, game id, visitor team,
				// home team. DreamMatchEventId is an int and widens to long here.
				var gameList = new List<long>{DreamMatchEventId, SelectedGameId, data.VisitorTeamId, data.HomeTeamId};
				PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenDreamMatchGameScene).With(gameList));
				//開いたゲームをチェック済みゲームにする
				if(!DreamMatchResult.CheckedGameList.Contains(SelectedGameId))
				{
					// The viewed game is added only once, so opening the same game repeatedly
					// leaves a single entry in the list.
					DreamMatchResult.CheckedGameList.Add(SelectedGameId);
				}
				//スコアボードキャッシュがあったら、切り替えアニメーション省略
				if(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(SelectedGameId))
				{
					// When the game's scene data is already cached, every tween on the button's
					// target in the same group jumps to its end state. This means no switch
					// animation plays before the cached scene appears.
					var tween = UIButton.current.GetComponent<UIPlayTween>();
					var tweens = Array.FindAll(tween.tweenTarget.GetComponents<UITweener>(), x => { return x.tweenGroup == tween.tweenGroup; });
					foreach(var tw in tweens) tw.ResetToEnding();
				}
				//左バー変更
				ClearDreamMatchIcon(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(SelectedGameId));
				// Cached games pass true, so the result-list tweens jump straight to their end
				// state; other games rewind and replay them. Then the side bar is laid out for the
				// scoreboard view.
				SetDreamMatchSideBar();
			}
			else if(UIButton.current == GameDigestButton)
			{
				//ゲームダイジェストボタンアニメーション
				ScoreBoardWorker.RequestSetGameBrowseType(ScoreBoardWorker.BrowseGameType.Digest);
				// Same steps as the full-view branch. Only the Digest browse type requested above
				// and the OpenDreamMatchDigestScene cue differ.
				var data = DreamMatchResult.ResultBoxes[DreamMatchResult.SelectedNumber];
				var selecteNum = data.BoxNum + 1;
				ExciteMatchSceneWorker.ScoreBoardReceiver = ExciteMatchSceneWorker.CreateReceiver(
					SelectedGameId, data.HomeTeamId, data.HomeTeamLogo, data.VisitorTeamId, data.VisitorTeamLogo, 0, selecteNum);

				var gameList = new List<long>{DreamMatchEventId, SelectedGameId, data.VisitorTeamId, data.HomeTeamId};
				PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenDreamMatchDigestScene).With(gameList));
				//開いたゲームをチェック済みゲームにする
				if(!DreamMatchResult.CheckedGameList.Contains(SelectedGameId))
				{
					DreamMatchResult.CheckedGameList.Add(SelectedGameId);
				}
				//スコアボードキャッシュがあったら、切り替えアニメーション省略
				if(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(SelectedGameId))
				{
					var tween = UIButton.current.GetComponent<UIPlayTween>();
					var tweens = Array.FindAll(tween.tweenTarget.GetComponents<UITweener>(), x => { return x.tweenGroup == tween.tweenGroup; });
					foreach(var tw in tweens) tw.ResetToEnding();
				}
				//左バー変更
				ClearDreamMatchIcon(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(SelectedGameId));
				SetDreamMatchSideBar();
			}
		}
		#endregion

		#region Method

		/// <summary>
		/// 対象ボタンが押されたときに呼ばれる。
		/// ResultSceneType.OrderMatch用
		/// </summary>
		void OnClickOrderMatch()
		{
			//SEを鳴らす
			if(SeHandler.Instance != null && UIButton.current.GetComponent<UIPlayCriSound>() == null)
			{
				// Same sound rule as the dream-match handler: UIPlayCriSound buttons stay silent
				// here, and Close and game-close get SE 1.
				if(UIButton.current != CloseButton && UIButton.current != GameCloseButton)
				{
					SeHandler.Instance.Play(0);
				}
				else
				{
					SeHandler.Instance.Play(1);
				}
			}

			// Next, Collective, Return and Close route to the order-match versions of the
			// dream-match actions. GameSelect again has no action.
			if(UIButton.current == NextButton)
			{
				SetNextScoreBoard();
			}
			else if(UIButton.current == CollectiveButton)
			{
				CheckResultCollective();
			}
			else if(UIButton.current == ReturnButton)
			{
				ReturnOrderMatchResult();
			}
			else if(UIButton.current == CloseButton)
			{
				CloseOrderMatchResult();
			}
			else if(UIButton.current == ScoreBoardButton)
			{
				SetScoreBoard();
			}
			else if(UIButton.current == GameSelectButton)
			{
			}
			else if(UIButton.current == GameBrawseButton)
			{
				//ゲーム観戦ボタンアニメーション
				ScoreBoardWorker.RequestSetGameBrowseType(ScoreBoardWorker.BrowseGameType.Full);
				// The selected box supplies both teams and their logos. BoxNum is shifted to
				// one-based before it goes into the receiver the game scene reads.
				var data = OrderResult.ResultBoxes[OrderResult.SelectedNumber];
				var selecteNum = data.BoxNum + 1;
				ExciteMatchSceneWorker.ScoreBoardReceiver = ExciteMatchSceneWorker.CreateReceiver(
					SelectedGameId, data.HomeTeamId, data.HomeTeamLogo, data.VisitorTeamId, data.VisitorTeamLogo, 0, selecteNum);
				// Order-match cues use the list without an event id: game id, visitor team, home
				// team.
				var gameList = new List<long>{SelectedGameId, data.VisitorTeamId, data.HomeTeamId};
				PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenGameScene).With(gameList));
				//開いたゲームをチェック済みゲームにする
				if(!OrderResult.CheckedGameList.Contains(SelectedGameId))
				{
					OrderResult.CheckedGameList.Add(SelectedGameId);
				}
				//スコアボードキャッシュがあったら、切り替えアニメーション省略
				if(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(SelectedGameId))
				{
					var tween = UIButton.current.GetComponent<UIPlayTween>();
					var tweens = Array.FindAll(tween.tweenTarget.GetComponents<UITweener>(), x => { return x.tweenGroup == tween.tweenGroup; });
					foreach(var tw in tweens) tw.ResetToEnding();
				}
				//左バー変更
				ClearOrderMatchIcon(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(SelectedGameId));
				// Finishes or replays the result-list tweens depending on whether the game's scene
				// data is cached, then lays out the order-match scoreboard side bar.
				SetOrderSideBar();
			}
			else if(UIButton.current == GameDigestButton)
			{
				//ゲームダイジェストボタンアニメーション
				ScoreBoardWorker.RequestSetGameBrowseType(ScoreBoardWorker.BrowseGameType.Digest);
				// Mirrors the full-view branch, but requests the Digest browse type and posts
				// OpenDigestScene.
				var data = OrderResult.ResultBoxes[OrderResult.SelectedNumber];
				var selecteNum = data.BoxNum + 1;
				ExciteMatchSceneWorker.ScoreBoardReceiver = ExciteMatchSceneWorker.CreateReceiver(
					SelectedGameId, data.HomeTeamId, data.HomeTeamLogo, data.VisitorTeamId, data.VisitorTeamLogo, 0, selecteNum);
				var gameList = new List<long>{SelectedGameId, data.VisitorTeamId, data.HomeTeamId};
				PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenDigestScene).With(gameList));
				//開いたゲームをチェック済みゲームにする
				if(!OrderResult.CheckedGameList.Contains(SelectedGameId))
				{
					OrderResult.CheckedGameList.Add(SelectedGameId);
				}
				//スコアボードキャッシュがあったら、切り替えアニメーション省略
				if(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(SelectedGameId))
				{
					var tween = UIButton.current.GetComponent<UIPlayTween>();
					var tweens = Array.FindAll(tween.tweenTarget.GetComponents<UITweener>(), x => { return x.tweenGroup == tween.tweenGroup; });
					foreach(var tw in tweens) tw.ResetToEnding();
				}
				//左バー変更
				ClearOrderMatchIcon(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(SelectedGameId));
				SetOrderSideBar();
			}
		}

		/// <summary>
		/// 対象ボタンが押されたときに呼ばれる。
		/// ResultSceneType.NPBMatch用
		/// </summary>
		void OnClickNpbMatch()
		{
			//SEを鳴らす
			if(SeHandler.Instance != null)
			{
				// Unlike the other two handlers, this one plays a sound even for buttons that
				// carry a UIPlayCriSound component.
				if(UIButton.current != CloseButton && UIButton.current != GameCloseButton)
				{
					SeHandler.Instance.Play(0);
				}
				else
				{
					SeHandler.Instance.Play(1);
				}
			}

			// The receiver is filled before dispatch because both game buttons may post it. It
			// carries the team number stored by SetNPBResult and the game id from
			// SetNPBScoreBoard, or 0 if no board data has arrived.
			var recive = new NPBTeamMatchResult.NPBGameSceneReceiver();
			recive.TeamNumber = SelectedTeamNumber;
			recive.GameId = SelectedGameId;
			// Next and Collective have no action in NPB mode, and SetNPBResult hides both of them.
			if(UIButton.current == NextButton)
			{
			}
			else if(UIButton.current == CollectiveButton)
			{
			}
			else if(UIButton.current == ReturnButton)
			{
				ReturnNPBResult();
			}
			else if(UIButton.current == CloseButton)
			{
				CloseNPBResult();
			}
			else if(UIButton.current == NextButton)
			{
			}
			else if(UIButton.current == ScoreBoardButton)
			{
				SetScoreBoard();
			}
			else if(UIButton.current == GameSelectButton)
			{
			}
			else if(UIButton.current == GameBrawseButton)
			{
				// The full-view branch sets SceneType 0 and the digest branch sets 1. The receiver
				// passes this on with OpenNpbGameScene.
				recive.SceneType = 0;
				//gameIdを設定した後で、画面遷移。
				var gameList = new List<long>{recive.GameId, 0L, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId};
				// If ScoreBoardDictionary has no entry for the game, the NPB-specific cue carries
				// the receiver. Otherwise the generic OpenGameScene cue carries the game id, 0,
				// and the player's own team id.
				if(!ScoreBoardDictionary.ContainsKey(recive.GameId))
				{
					PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenNpbGameScene).With(recive));
				}
				else
				{
					PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenGameScene).With(gameList));
				}
				//スコアボードキャッシュがあったら、切り替えアニメーション省略
				if(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(SelectedGameId))
				{
					var tween = UIButton.current.GetComponent<UIPlayTween>();
					var tweens = Array.FindAll(tween.tweenTarget.GetComponents<UITweener>(), x => { return x.tweenGroup == tween.tweenGroup; });
					foreach(var tw in tweens) tw.ResetToEnding();
				}
			}
			else if(UIButton.current == GameDigestButton)
			{
				// Mirrors the full-view branch with SceneType 1, using OpenDigestScene for the
				// case where the dictionary already holds the game.
				recive.SceneType = 1;
				//gameIdを設定した後で、画面遷移。
				var gameList = new List<long>{recive.GameId, 0L, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId};
				if(!ScoreBoardDictionary.ContainsKey(recive.GameId))
				{
					PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenNpbGameScene).With(recive));
				}
				else
				{
					PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenDigestScene).With(gameList));
				}
				//スコアボードキャッシュがあったら、切り替えアニメーション省略
				if(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(SelectedGameId))
				{
					var tween = UIButton.current.GetComponent<UIPlayTween>();
					var tweens = Array.FindAll(tween.tweenTarget.GetComponents<UITweener>(), x => { return x.tweenGroup == tween.tweenGroup; });
					foreach(var tw in tweens) tw.ResetToEnding();
				}
			}
		}

		/// <summary>
		/// NPB戦を表示させる。
		/// </summary>
		/// <param name="TeamNumber">このチームの相手とのNPB戦結果が表示される</param>
		/// <param name="Winning">表彰式を行うかどうか</param>
		public void SetNPBResult(int TeamNumber, bool Winning)
		{
			// NPB results are never event games, so EventFlag is cleared and the normal colour and
			// card name are used.
			EventFlag = false;

			ChangeColor(ExciteColor);
			
			//通常の色名称
			NGUITools.SetActive(GameName, true);
			
			NGUITools.SetActive(EventGameName, false);
			//入力可能にする。
			AllowInput = true;
			//バックグラウンドを飛ばす
			NGUITools.SetActive(BackGround, true);
			//ヘッダーオブジェクトを飛ばす
			var headerTween = HeaderObject.GetComponent<TweenAlpha>();
			// The header fade jumps to its end state. OpenScoreBoardMethod rewinds this same tween
			// when a scoreboard opens, and the return methods jump it forward again.
			headerTween.ResetToEnding();
			//チーム番号を格納しておく
			SelectedTeamNumber = TeamNumber;
			//キャッシュをクリア
			ScoreBoardDictionary.Clear();
			//ゲームIDを初期化する。
			SelectedGameId = 0;
			// Clearing ScoreBoardInfo makes ReturnNPBResult return early. It also stops
			// OpenScoreBoardMethod from building an NPB board until SetNPBScoreBoard supplies new
			// data.
			ScoreBoardInfo = null;
			//NPB戦結果の場合、輝き新調
			var help = new  NPBResultReceiver();
			// The Winning flag travels to NPBResult as the receiver's Finished field.
			help.TeamNumber = TeamNumber;
			help.Finished = Winning;
			NPBResult.SetResult(help);
			sceneType = ResultSceneType.NPBMatch;
			//NPBとドリーム対決で使わないボタンを隠しておく
			NGUITools.SetActive(NextButton.gameObject, false);
			NGUITools.SetActive(CollectiveButton.gameObject, false);
			NGUITools.SetActive(ReturnButton.gameObject, false);
			ReturnButton.isEnabled = true;
			//それぞれのリザルトで使うボタンをOnにしておく
			CloseButton.isEnabled = false;
			GameBrawseButton.isEnabled = true;
			GameDigestButton.isEnabled = true;
			GameCloseButton.isEnabled = true;
			CollectiveButton.isEnabled = true;
			NextButton.isEnabled = true;
			GameSelectButton.isEnabled = true;
			ScoreBoardButton.isEnabled = true;
			// GameSelect is hidden unless UIBaseballHelper.IsPermitted returns true. The same rule
			// is applied in the order and dream setups.
			if(!UIBaseballHelper.IsPermitted()) NGUITools.SetActive(GameSelectButton.gameObject, false);
			//それぞれのボタンにイベントを登録しておく。
			SetEvent(ReturnButton, OnClickNpbMatch);
			SetEvent(CloseButton, OnClickNpbMatch);
			SetEvent(GameBrawseButton, OnClickNpbMatch);
			SetEvent(GameDigestButton, OnClickNpbMatch);
			SetEvent(GameCloseButton, OnClickNpbMatch);
			//SEを鳴らす
			if(SeHandler.Instance != null)
			{
				// Two sounds play back to back on entering NPB results, 3 and then 134, each
				// behind its own null check.
				SeHandler.Instance.Play(3);
			}
			//演出用SEを鳴らす
			if(SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(134);
			}

			//ボタンの内容を変更する
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With(Define.UnifiedUrl.Id.ExciteMatchResultPanelNpb));
		}

		/// <summary>
		/// ボタンにイベントを登録する
		/// </summary>
		private void SetEvent(UIButton btn,EventDelegate.Callback method)
		{
			// Clearing first means each later call, made by every Set...Result method, replaces
			// the button's handler. Without it a second handler would be stacked, and one click
			// would run the action twice.
			btn.onClick.Clear();
			EventDelegate.Add(btn.onClick, method);
		}

		/// <summary>
		/// NPB戦のスコアボードをセットする
		/// </summary>
		/// <param name="res">Res.res.</param>
		public void SetNPBScoreBoard(ProtocolService.StartExciteMatchPracticeGame.Response res)
		{
			// Stores the practice game's id and scoreboard. sceneType must already be NPBMatch, as
			// set by SetNPBResult, for OpenScoreBoardMethod to build from ScoreBoardInfo instead
			// of the order or dream path.
			SelectedGameId = res.gameId;
			ScoreBoardInfo = new ProtocolService.Param.ScoreboardInfo();
			ScoreBoardInfo = res.scoreboard;

			SetNPBSideBar();
			CloseNPBIcon();
			//スコアボードを開く
			OpenScoreBoardMethod(SelectedGameId);
		}

		/// <summary>
		/// NPB戦用の左バーの処理
		/// </summary>
		public void SetNPBSideBar()
		{
			// Unlike the order and dream side bars, this leaves Return and Next hidden; only the
			// scoreboard button's group-2 tweens play.
			NGUITools.SetActive(NextButton.gameObject, false);
			NGUITools.SetActive(CollectiveButton.gameObject, false);
			CloseButton.isEnabled = true;
			SetSideBarTween(ScoreBoardButton.gameObject.GetComponents<UITweener>(), 2);
		}

		/// <summary>
		/// NPB戦の結果画面を戻す
		/// </summary>
		void ReturnNPBResult()
		{
			// There is nothing to return from until SetNPBScoreBoard has stored data, because
			// SetNPBResult sets it to null at the start of each round.
			if(ScoreBoardInfo == null) return;
			if(ScoreBoard != null)
			{
				//スコアボードを破棄
				DestroyImmediate(ScoreBoard.gameObject);
			}
			//左バーを元に戻す。
			SetSideBarTween(ScoreBoardButton.gameObject.GetComponents<UITweener>(), 1);
			SetSideBarTween(CloseButton.gameObject.GetComponents<UITweener>(), 1);
			// Marking the NPB view finished and enabling Close lets the player leave the window
			// after viewing a board.
			Finished = true;
			CloseButton.isEnabled = true;
		}

		/// <summary>
		/// NPB戦の結果画面を閉じる
		/// </summary>
		void CloseNPBResult()
		{			
			//NPB戦リザルトだけ閉じる
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseNPBTeamMatchResultWindow));
			if(ScoreBoard != null)
			{
				//スコアボードを破棄
				DestroyImmediate(ScoreBoard.gameObject);
			}
			//ボタンの内容を変更する
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With(Define.UnifiedUrl.Id.ExciteMatchNpb));
			// WaitReturnNpb runs ReturnNPBResult and then posts ReturnNPB. The board is therefore
			// already gone and the side bar restored when that cue goes out, and the scene-data
			// cache is cleared last.
			WaitReturnNpb();
			//スコアボードキャッシュ空にしておく
			ScoreBoardWorker.cacheCollection.ClearCache();
		}

		private void WaitReturnNpb()
		{
			ReturnNPBResult();
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ReturnNPB));
		}

		public void CloseNPBIcon()
		{
			// Only the scoreboard button's UIPlayTween that targets the NPB result object is used
			// here.
			var tween = Array.Find(ScoreBoardButton.GetComponents<UIPlayTween>(), x => x.tweenTarget == NPBResult.gameObject);
			var panel = NPBResult.GetComponent<UIPanel>();
			// Because && binds before ||, this returns when no such tween exists, or when the NPB
			// panel exists but is not fully opaque (alpha below 1).
			if(tween == null || panel != null && panel.alpha < 1f)
			{
				return;
			}
			//左バーも初期化する
			tween.ResetToBeginning();
			tween.Play(true);
		}
		#endregion

		#region 消化試合

		/// <summary>
		/// 消化試合結果画面の値をセットする
		/// </summary>
		/// <param name="res">Res.res.opponentTeamm</param>
		public void SetOrderResult(ProtocolService.StartExciteMatchGame.Response res, bool eventFlag = false, bool bulkFlag = true)
		{
			// Event games use EventColor and the rest use ExciteColor. EventFlag is read later by
			// CloseOrderMatchResult to decide which follow-up cues to post.
			var color = eventFlag ? EventColor : ExciteColor;
			//イベント消化試合かどうかを格納しておく(スコアボードで使う)
			EventFlag = eventFlag;

			// Both card names are hidden first, then only the one that matches the mode is shown
			// again.
			NGUITools.SetActive(GameName, false);
			NGUITools.SetActive(EventGameName, false);
			if(eventFlag)
			{
				NGUITools.SetActive(EventGameName, true);
			}
			else
			{
				NGUITools.SetActive(GameName, true);
				// TeamNo is reset only for normal games. This lets SetEventResultPanel set it
				// before calling this method and have it survive into the scoreboards.
				TeamNo = Define.Player.TeamNo.None;
			}

			ChangeColor(color);
			// OrderResult is switched with true here, and SetEventResultPanel switches it back
			// with false after this method returns.
			OrderResult.ShiftEventGame(true);

			//共通処理
			//入力可能にする。
			AllowInput = true;
			// These three server values are combined by CloseOrderMatchResult into the single
			// number posted with AppearEventTeam.
			eventNpcTeamId = res.eventNpbTeamId;
			rareTeamFlag = res.isEventRareBattle;
			victoryFlag = res.isVictoryRoad;

			//バックグラウンドを飛ばす
			NGUITools.SetActive(BackGround, true);
			//ヘッダーオブジェクトを飛ばす
			var headerTween = HeaderObject.GetComponent<TweenAlpha>();
			headerTween.ResetToEnding();
			//対戦相手のIDを格納しておく
			SelectedTeamId = res.opponentTeam.opponentTeamId;
			SelectedTeamLogo = res.opponentTeam.teamLogo;
			//キャッシュをクリア
			ScoreBoardDictionary = new Dictionary<long, ProtocolService.Param.ScoreboardInfo>();
			//消化試合結果の場合、輝きを新調
			ResultCaption.SetResultCaption(res.matchResult);
			sceneType = ResultSceneType.OrderMatch;
			//消化試合結果の場合、消化試合の原本を作る
			OrderResult.SetResult(res.opponentTeam, res.gameResults, eventFlag);
			// The check counters and the list of viewed games restart at zero for each round.
			// Finished is cleared so that ReturnOrderMatchResult can detect when every box has
			// been checked.
			OrderResult.CheckedCount = 0;
			OrderResult.CheckedNumber = 0;
			OrderResult.CheckedGameList.Clear();
			Finished = false;
			//ゲームIDを格納しておく
			SelectedGameId = res.gameResults[0].gameId;
			//それぞれのリザルトで使うボタンをOnにしておく
			CloseButton.isEnabled = false;
			ReturnButton.isEnabled = true;
			GameBrawseButton.isEnabled = true;
			GameDigestButton.isEnabled = true;
			GameCloseButton.isEnabled = true;
			CollectiveButton.isEnabled = true;
			NextButton.isEnabled = true;
			GameSelectButton.isEnabled = true;
			ScoreBoardButton.isEnabled = true;
			//隠しておく
			NGUITools.SetActive(CollectiveButton.gameObject, false);
			NGUITools.SetActive(ReturnButton.gameObject, false);
			NGUITools.SetActive(NextButton.gameObject, false);
			if(!UIBaseballHelper.IsPermitted()) NGUITools.SetActive(GameSelectButton.gameObject, false);
			//それぞれのボタンにイベントを登録しておく。
			//閉じるボタンから。
			SetEvent(CloseButton, OnClickOrderMatch);
			// gameResults must hold at least one entry, because index 0 on an empty list throws.
			// If the first game has scene data, the remaining buttons get the handler. Otherwise
			// they are all disabled and only Close is bound, still disabled until a later step
			// enables it.
			if (!res.gameResults[0].sceneData.IsNullOrEmpty())
			{
				SetEvent(ReturnButton, OnClickOrderMatch);
				SetEvent(GameBrawseButton, OnClickOrderMatch);
				SetEvent(GameDigestButton, OnClickOrderMatch);
				SetEvent(GameCloseButton, OnClickOrderMatch);
				SetEvent(CollectiveButton, OnClickOrderMatch);
				SetEvent(NextButton, OnClickOrderMatch);
			}
			else
			{
				//リザルトおかしなったら消す
				ReturnButton.isEnabled = false;
				GameBrawseButton.isEnabled = false;
				GameDigestButton.isEnabled = false;
				GameCloseButton.isEnabled = false;
				CollectiveButton.isEnabled = false;
				NextButton.isEnabled = false;
				GameSelectButton.isEnabled = false;
				ScoreBoardButton.isEnabled = false;
			}
			//SEを鳴らす
			if(SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(3);
			}

			//ボタンの内容を変更する
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With(Define.UnifiedUrl.Id.ExciteMatchResultPanelOrder));

			//まとめて全部試合開始
			if(bulkFlag) CheckResultCollective();
		}

		/// <summary>
		/// 消化試合のスコアボードを開く処理
		/// </summary>
		void SetOrderScoreBoard()
		{
			// The side bar is laid out before the tween lookup, so it changes even when no
			// matching tween exists and no board opens.
			SetOrderSideBar();
			//消化試合結果向けのtweenを探す
			var tween = Array.Find(ScoreBoardButton.GetComponents<UIPlayTween>(), x => x.tweenTarget == OrderResult.gameObject);
			
			//何も登録してなかったらUIポップアップのスコアボードボタンを表示させないようにしている
			if(tween == null)
			{
				return;
			}
			//左バーも初期化する
			tween.ResetToBeginning();
			tween.Play(true);
			// SelectedGameId is the first game set by SetOrderResult, or whichever game
			// SetNextScoreBoard last moved to.
			OpenScoreBoardMethod(SelectedGameId);
		}

		/// <summary>
		/// consectiveMatch--Pressed,次のスコアボードを出す
		/// </summary>
		void SetNextScoreBoard()
		{
			// This guard reads ScoreBoard, which is destroyed right after it, so a board must
			// already be open when Next is pressed.
			if(ScoreBoard == null) return;
			//スコアボード閉じる
			DestroyImmediate(ScoreBoard.gameObject);
			// Advances and then clamps the index. With 3 boxes, 0 becomes 1 and Next stays. Then 1
			// becomes 2, and since 2+1 >= 3, Next's group-2 tweens play. A further press would
			// give 3, which is clamped back to 2.
			OrderResult.SelectedNumber++;
			if(OrderResult.SelectedNumber >= OrderResult.ResultBoxes.Count)
			{
				OrderResult.SelectedNumber = OrderResult.ResultBoxes.Count - 1;
			}
			if(OrderResult.SelectedNumber+1 >= OrderResult.ResultBoxes.Count)
			{
				//次へボタンを引っ込める
				SetSideBarTween(NextButton.gameObject.GetComponents<UITweener>(), 2);
			}
			var data = OrderResult.ResultBoxes[OrderResult.SelectedNumber];
			//ゲームIDを格納しておく
			SelectedGameId = data.GameId;
			// Destroying the old board first is what lets this open a new one. Unity treats a
			// destroyed object as null, so OpenScoreBoardMethod passes its ScoreBoard check and
			// builds a board for the new game instead of only clearing CutEffect.
			OpenScoreBoardMethod(SelectedGameId);
		}

		/// <summary>
		/// 消化試合の左バー
		/// </summary>
		void SetOrderSideBar()
		{
			// Next and Return are made active before their tweens play. Collective, ScoreBoard and
			// Close play their group-2 tweens.
			NGUITools.SetActive(NextButton.gameObject, true);
			NGUITools.SetActive(ReturnButton.gameObject, true);
			SetSideBarTween(CollectiveButton.gameObject.GetComponents<UITweener>(), 2);
			SetSideBarTween(ScoreBoardButton.gameObject.GetComponents<UITweener>(), 2);
			SetSideBarTween(CloseButton.gameObject.GetComponents<UITweener>(), 2);
			// On the last box there is no following game, so Next is deactivated instead of having
			// its group-1 tweens played.
			if(OrderResult.SelectedNumber != OrderResult.ResultBoxes.Count - 1)
			{
				SetSideBarTween(NextButton.gameObject.GetComponents<UITweener>(), 1);
			}
			else
			{
				NGUITools.SetActive(NextButton.gameObject, false);
			}
			SetSideBarTween(ReturnButton.gameObject.GetComponents<UITweener>(), 1);
		}
		/// <summary>
		/// 確認結果を全部羅列する。必ず3試合分入力しておくこと。
		/// </summary>
		public void CheckResultCollective()
		{
			// The coroutine runs on this component rather than on OrderResult, so Unity stops it
			// if this panel is disabled or destroyed.
			StartCoroutine(OrderResult.SetCollectiveGameResult());
			CollectiveButton.isEnabled = false;
			CloseButton.isEnabled = true;
			// Setting Finished here means ReturnOrderMatchResult will not post EndCheckGame for
			// this round later. WindowManager's input guard is switched on as the collective view
			// starts.
			Finished = true;
			WindowManager.InputGuard(true);
		}

		/// <summary>
		/// scable--Pressed,スコアボードを消し、消化試合結果に戻す
		/// </summary>
		void ReturnOrderMatchResult()
		{
			if(ScoreBoard != null)
			{
				DestroyImmediate(ScoreBoard.gameObject);
			}
			//ヘッダーオブジェクトを飛ばす
			var headerTween = HeaderObject.GetComponent<TweenAlpha>();
			// The header jumps back to its end state, undoing the rewind done by
			// OpenScoreBoardMethod.
			headerTween.ResetToEnding();
			SetSideBarTween(ScoreBoardButton.gameObject.GetComponents<UITweener>(), 1);
			SetSideBarTween(CloseButton.gameObject.GetComponents<UITweener>(), 1);
			SetSideBarTween(ReturnButton.gameObject.GetComponents<UITweener>(), 2);
			// Next may already be inactive when the last box was shown, so its tweens are replayed
			// only while it is in the hierarchy.
			if(NextButton.gameObject.activeInHierarchy)
			{
				SetSideBarTween(NextButton.gameObject.GetComponents<UITweener>(), 2);				
			}
			SetSideBarTween(CollectiveButton.gameObject.GetComponents<UITweener>(), 1);

			OrderResult.SetSeriesGameResult();
			OrderResult.CheckedNumber = 0;
			OrderResult.CheckedGameList.Clear();
			// EndCheckGame or EndCheckEventGame is posted at most once per round. It needs the
			// checked count to cover every box while Finished is still false, and it then sets
			// Finished.
			if(OrderResult.CheckedCount >= OrderResult.ResultBoxes.Count && !Finished)
			{
				Finished = true;
				CloseButton.isEnabled = true;
				CollectiveButton.isEnabled = false;
				if(!OrderResult.EventMode)
				{
					//リザルトボタン以外が押せるようになる	
					PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndCheckGame));
				} else {
					PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndCheckEventGame));
				}
			}

			//通信していない場合はここでtweenを戻す
			var tween = Array.Find(ReturnButton.GetComponents<UIPlayTween>(), p => p.tweenTarget.GetComponent<OrderMatchResult>() != null );
			if(tween != null)
			{
				tween.Play(true);
			}
		}

		/// <summary>
		/// 消化試合の結果画面を閉じる
		/// </summary>
		public void CloseOrderMatchResult(bool openEventTop = true)
		{
			//消化試合リザルトを閉じる
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseOrderMatchResultWindow).With(openEventTop));
			//NPB試合ボタンを表示する
			if(!openEventTop || !EventFlag)
			{
				// Posted when the caller asks not to open the event top, or when this round was
				// not an event game.
				PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch).With(false));
				//ボタンの内容を変更する
				PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With(Define.UnifiedUrl.Id.ExciteMatchOrder));
			}
			// Worked example: eventNpcTeamId 5, rare 1, victory 0 gives 500 + 10 + 0 = 510, which
			// is posted. With the id at -1 and both flags at most 1, the most it reaches is -100 +
			// 10 + 1 = -89, so no cue is sent.
			var data = eventNpcTeamId*100; data += rareTeamFlag*10; data += victoryFlag;
			if(data >= 0) PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.AppearEventTeam).With(data));
			//スコアボードキャッシュ空にしておく
			ScoreBoardWorker.cacheCollection.ClearCache();
			// EventFlag is cleared last because the branch above still reads it.
			EventFlag = false;
		}
		/// <summary>
		/// 消化試合結果を閉じる時の作法。シーンオープンから実行する
		/// </summary>
		public void PlayCloseOrderMatchResultAnimaion()
		{
			// Plays every UIPlayTween on the Close button forward, without running the click
			// handler or posting any of its cues.
			var closeButtons = CloseButton.gameObject.GetComponents<UIPlayTween>();
			if(closeButtons == null) return;
			foreach(var c in closeButtons)
			{
				c.Play(true);
			}
		}

		/// <summary>
		/// 消化試合結果のアイコンを切り替える
		/// </summary>
		void ClearOrderMatchIcon(bool end = false)
		{
			// When end is true, every tween on the result object in the found tween's group jumps
			// to its end. When false, the found tween rewinds and replays. If there is no matching
			// tween, nothing changes.
			var tween = Array.Find(ScoreBoardButton.GetComponents<UIPlayTween>(), x => x.tweenTarget == OrderResult.gameObject);

			if(tween == null)
			{
				return;
			}
			if(end)
			{
				//アニメーションを終了状態にする
				var tweens = Array.FindAll(tween.tweenTarget.GetComponents<UITweener>(), x => { return x.tweenGroup == tween.tweenGroup; });
				foreach(var tw in tweens) tw.ResetToEnding();
			}
			else
			{
				//左バーも初期化する
				tween.ResetToBeginning();
				tween.Play(true);
			}
		}

		/// <summary>
		/// イベント消化試合の結果画面をセットする
		/// </summary>
		public void SetEventResultPanel(ProtocolService.Param.ExciteMatchOpponentTeamInfo opponentTeamInfo, ProtocolService.Param.ExciteMatchResult result, List<ProtocolService.Param.ExciteMatchGameResult> gameResults, List<ProtocolService.Param.ExciteMatchCondition> conditions, Define.Player.TeamNo teamNo)
		{
			// Builds a response so the event path can reuse SetOrderResult. With eventNpbTeamId -1
			// and isEventRareBattle 0, the AppearEventTeam sum in CloseOrderMatchResult starts at
			// -100.
			var res = new ProtocolService.StartExciteMatchGame.Response();
			res.opponentTeam = opponentTeamInfo;
			res.matchResult = result;
			// The game list is copied, so later changes to the caller's list do not reach the
			// stored response.
			res.gameResults = new List<ProtocolService.Param.ExciteMatchGameResult>(gameResults);
			res.eventNpbTeamId = -1;
			res.isEventRareBattle = 0;

			// EventMode is set first, so ReturnOrderMatchResult later posts EndCheckEventGame
			// instead of EndCheckGame.
			OrderResult.EventMode = true;
			
			ChangeColor(EventColor);
			// TeamNo is set before SetOrderResult, which leaves it alone for event games and
			// passes it on to each scoreboard built.
			TeamNo = teamNo;
			
			// bulkFlag is false, so results start in the list view rather than the collective one.
			// ShiftEventGame(false) then reverses the true that SetOrderResult applied.
			SetOrderResult(res, true, false);
			OrderResult.ShiftEventGame(false);
			OrderResult.SetOrderCondition(conditions);
		}

		public void SetEventResultCaption(ProtocolService.Param.ExciteMatchEventGetPointInfo info)
		{
		}
		#endregion

		#region スコアボード

		/// <summary>
		/// スコアボードを出力する。
		/// </summary>
		public void SetScoreBoard()
		{
			// Order and dream modes open a board inside this panel. NPB mode instead posts
			// OpenNPBResult carrying SelectedTeamNumber.
			if(sceneType == ResultSceneType.OrderMatch)
			{
				//消化試合スコアボード出力
				SetOrderScoreBoard();
			}
			else if(sceneType == ResultSceneType.NPBMatch)
			{
				//NPB戦の時はチーム番号を渡してNPB戦結果を開く
				var cue = new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenNPBResult);
				PostCue(cue.With(SelectedTeamNumber));
			}
			else
			{
				//エキサイトドリーム対決スコアボード
				SetDreamMatchScoreBoard();
			}
		}

		/// <summary>
		/// Rewinds and plays forward only the tweens whose tweenGroup equals the argument, and
		/// leaves the rest of the array untouched. This class passes only groups 1 and 2.
		/// </summary>
		private void SetSideBarTween(UITweener[] tweens, int tweenGroup)
		{
			foreach(var tween in tweens)
			{
				if(tween.tweenGroup != tweenGroup) continue;
				tween.ResetToBeginning();
				tween.PlayForward();
			}
		}

		/// <summary>
		/// スコアボードOpenMethod
		/// </summary>
		public void OpenScoreBoardMethod(long gameId)
		{
			//戻るボタンをスケジュールに戻すようにする
			SetSideBarTween(ReturnButton.gameObject.GetComponents<UITweener>(), 1);
			// Only one board exists at a time. If one is already open, only
			// ScoreBoardWorker.CutEffect is cleared and nothing is built, so callers that switch
			// games must destroy the old board first. Return's group-1 tweens above still play on
			// every call.
			if(ScoreBoard != null)
			{
				//入ってきた一回目は画面切り替えのみ
				ScoreBoardWorker.CutEffect = false;
				return;
			}
			//ヘッダーオブジェクトを飛ばす
			var headerTween = HeaderObject.GetComponent<TweenAlpha>();
			// The header fade is rewound when a board opens. The return methods jump it back to
			// its end when they close the board.
			headerTween.ResetToBeginning();
			if(sceneType == ResultSceneType.OrderMatch)
			{
				OpenOrderMatchScoreBoard(gameId);
			}
			else if(sceneType == ResultSceneType.DreamMatch)
			{
				OpenDreamMatchScoreBoard(gameId);
			}
			else
			{
				// On the NPB path the board is built from ScoreBoardInfo with no team number.
				// Without data nothing is built and ScoreBoard stays null.
				if(ScoreBoardInfo == null) return;
				//スコアボードを生成
				var scoreObject = NGUITools.AddChild(ScoreBoardParent, ScoreBoardPrefab);
				StartCoroutine(ScoreBoardWorker.SetExciteScoreBoard(gameId, ScoreBoardInfo, false, scoreObject, null, Define.Player.TeamNo.None));
				ScoreBoard = scoreObject.GetComponent<ScoreBoardWorker>();
			}
		}
		
		/// <summary>
		/// 消化試合用スコアボードOpen
		/// </summary>
		public void OpenOrderMatchScoreBoard(long gameId)
		{
			// sbInfo stays null unless ScoreBoardDictionary already holds this game, and that null
			// is what goes to SetExciteScoreBoard.
			ProtocolService.Param.ScoreboardInfo sbInfo = null;
			//開いたゲームをチェック済みゲームにする
			if(!OrderResult.CheckedGameList.Contains(gameId))
			{
				OrderResult.CheckedGameList.Add(gameId);
			}
			if(ScoreBoardDictionary.ContainsKey(gameId))
			{
				sbInfo = ScoreBoardDictionary[gameId];
			}
			// The receiver is built from the box at SelectedNumber, with BoxNum shifted to
			// one-based as in the click handlers.
			var data = OrderResult.ResultBoxes[OrderResult.SelectedNumber];
			var selecteNum = data.BoxNum + 1;
			ExciteMatchSceneWorker.ScoreBoardReceiver = ExciteMatchSceneWorker.CreateReceiver(
				SelectedGameId, data.HomeTeamId, data.HomeTeamLogo, data.VisitorTeamId, data.VisitorTeamLogo, 0, selecteNum);
			//確認済み試合数を++しておく
			OrderResult.CheckedNumber++;
			//スコアボードを生成
			var scoreObject = NGUITools.AddChild(ScoreBoardParent, ScoreBoardPrefab);
			// TeamNo carries the team number set by SetEventResultPanel, or None after a normal
			// order round.
			Define.Player.TeamNo teamNo = TeamNo;
			StartCoroutine(ScoreBoardWorker.SetExciteScoreBoard(gameId, sbInfo, false, scoreObject, null, teamNo));
			// ScoreBoard is stored as soon as the coroutine has been started. The single-board
			// check in OpenScoreBoardMethod therefore sees it on the next call, even before the
			// board finishes building.
			ScoreBoard = scoreObject.GetComponent<ScoreBoardWorker>();
		}

		/// <summary>
		/// 確認ボタンが押せるようになる。
		/// </summary>
		public void ConfirmFinished()
		{
			// Only enables Close; Finished and the other buttons are left as they are.
			CloseButton.isEnabled = true;
		}

		void ChangeColor(Color32 color)
		{
			// Applies one tint to every sprite in ColorObjects. The list must be assigned, because
			// enumerating a null list throws.
			foreach(var co in ColorObjects)
			{
				co.color = color;
			}
		}
		#endregion

		#region 共通処理

		/// <summary>
		/// 結果画面出す
		/// </summary>
		/// <param name="type"></param>
		public void OpenResult(ResultSceneType type = ResultSceneType.NPBMatch)
		{
			// Three sets of group-1 tweens are replayed from the start: all tweens under
			// WindowObject, those on this object, and those on the result view chosen by type.
			var tweens = Array.FindAll(WindowObject.GetComponentsInChildren<UITweener>(), x => { return x.tweenGroup == 1; });
			foreach(var tween in tweens)
			{
				tween.ResetToBeginning();
				tween.PlayForward();
			}
			var tweens2 = Array.FindAll(GetComponents<UITweener>(), x => { return x.tweenGroup == 1; });
			foreach(var tween in tweens2)
			{
				tween.ResetToBeginning();
				tween.PlayForward();
			}
			// OrderMatch picks OrderResult and NPBMatch picks NPBResult; any other value picks
			// DreamMatchResult.
			var obj = type == ResultSceneType.OrderMatch ? OrderResult.gameObject : type == ResultSceneType.NPBMatch ? NPBResult.gameObject : DreamMatchResult.gameObject;
			//試合ステータスの種類
			var tweens3 = Array.FindAll(obj.GetComponents<UITweener>(), x => { return x.tweenGroup == 1; });
			foreach(var tween in tweens3)
			{
				tween.ResetToBeginning();
				tween.PlayForward();
			}
		}
		#endregion

		#region ExciteMatch

		/// <summary>
		/// ドリーム対決結果の初期化を行う
		/// </summary>
		private void InitializeDreamMatchResult()
		{
			// Runs from Start, so these references are replaced only after Start has run. A
			// Set...Result call made earlier uses whatever references were assigned before.
			GameObject resultObj = null;
			//バトルリザルトオブジェクトを探し出し、存在しない場合追加する
			if((resultObj = UnityExtention.FindChild(gameObject, "Panel_Schedule_DreamMatch", true)) != null)
			{
				DreamMatchResult drResult = null;
				// An existing component on the found child is reused, and otherwise one is added.
				// If the child is not found, the field keeps its earlier value.
				if((drResult = resultObj.GetComponent<DreamMatchResult>()) != null)
				{
					DreamMatchResult = drResult;
				}
				else if((drResult = resultObj.AddComponent<DreamMatchResult>()) != null)
				{
					DreamMatchResult = drResult;
				}
			}
			//バトルキャプションオブジェクトを探し出し、存在しない場合追加する
			if((resultObj = UnityExtention.FindChild(gameObject.GetComponentInParent<UIRoot>().gameObject, "Panel_Set_Dreammatch_TotalResult", true)) != null)
			{
				// The caption child is searched from the enclosing UIRoot, not from this object,
				// so the panel must sit under a UIRoot. A null from GetComponentInParent would
				// throw when .gameObject is read.
				DreamMatchResultCaption resultCap = null;
				if((resultCap = resultObj.GetComponent<DreamMatchResultCaption>()) != null)
				{
					DreamMatchResultCaption = resultCap;
				}
				else if((resultCap = resultObj.AddComponent<DreamMatchResultCaption>()) != null)
				{
					DreamMatchResultCaption = resultCap;
				}
			}
		}

		/// <summary>
		/// ドリーム対決用のスコアボードを表示する
		/// </summary>
		private void SetDreamMatchScoreBoard()
		{
			// Same flow as SetOrderScoreBoard, with the dream-match result object as the tween
			// target and its side bar.
			SetDreamMatchSideBar();
			//ドリーム対決結果向けのtweenを探す
			var tween = Array.Find(ScoreBoardButton.GetComponents<UIPlayTween>(), x => x.tweenTarget == DreamMatchResult.gameObject);

			//何も登録してなかったらUIポップアップのスコアボードボタンを表示させないようにしている
			if(tween == null)
			{
				return;
			}
			//左バーも初期化する
			tween.ResetToBeginning();
			tween.Play(true);
			OpenScoreBoardMethod(SelectedGameId);
		}

		/// <summary>
		/// ドリーム対決用の左バーの処理
		/// </summary>
		private void SetDreamMatchSideBar()
		{
			// Mirrors SetOrderSideBar, checking DreamMatchResult's selection against its boxes so
			// that Next is deactivated on the last game.
			NGUITools.SetActive(NextButton.gameObject, true);
			NGUITools.SetActive(ReturnButton.gameObject, true);
			SetSideBarTween(CollectiveButton.gameObject.GetComponents<UITweener>(), 2);
			SetSideBarTween(ScoreBoardButton.gameObject.GetComponents<UITweener>(), 2);
			SetSideBarTween(CloseButton.gameObject.GetComponents<UITweener>(), 2);
			if(DreamMatchResult.SelectedNumber != DreamMatchResult.ResultBoxes.Count - 1)
			{
				SetSideBarTween(NextButton.gameObject.GetComponents<UITweener>(), 1);
			}
			else
			{
				NGUITools.SetActive(NextButton.gameObject, false);
			}
			SetSideBarTween(ReturnButton.gameObject.GetComponents<UITweener>(), 1);
		}

		/// <summary>
		/// ドリーム対決用スコアボードOpen
		/// </summary>
		public void OpenDreamMatchScoreBoard(long gameId)
		{
			// Same steps as OpenOrderMatchScoreBoard, except the dream-match builder also gets
			// DreamMatchEventId. That id stays -1 until SetDreamMatchResult sets it.
			ProtocolService.Param.ScoreboardInfo sbInfo = null;
			//開いたゲームをチェック済みゲームにする
			if(!DreamMatchResult.CheckedGameList.Contains(gameId))
			{
				DreamMatchResult.CheckedGameList.Add(gameId);
			}
			if(ScoreBoardDictionary.ContainsKey(gameId))
			{
				sbInfo = ScoreBoardDictionary[gameId];
			}
			var data = DreamMatchResult.ResultBoxes[DreamMatchResult.SelectedNumber];
			var selecteNum = data.BoxNum + 1;
			ExciteMatchSceneWorker.ScoreBoardReceiver = ExciteMatchSceneWorker.CreateReceiver(
				SelectedGameId, data.HomeTeamId, data.HomeTeamLogo, data.VisitorTeamId, data.VisitorTeamLogo, 0, selecteNum);
			//確認済み試合数を++しておく
			DreamMatchResult.CheckedNumber++;
			//スコアボードを生成
			var scoreObject = NGUITools.AddChild(ScoreBoardParent, ScoreBoardPrefab);
			Define.Player.TeamNo teamNo = TeamNo;
			StartCoroutine(ScoreBoardWorker.SetDreamMatchScoreBoard(gameId, DreamMatchEventId, sbInfo, false, scoreObject, null, teamNo));
			ScoreBoard = scoreObject.GetComponent<ScoreBoardWorker>();
		}

		/// <summary>
		/// ドリーム対決結果画面の値をセットする
		/// </summary>
		/// <param name="res">Res.res.opponentTeamm</param>
		public void SetDreamMatchResult(ProtocolService.StartExciteMatchSeriesGame.Response res,int eventId,int strongType,bool bulkFlag = true)
		{
			//ゲーム名の表示、非表示処理
			NGUITools.SetActive(EventGameName, false);
			// Dream rounds always show the normal card name and use no team number.
			NGUITools.SetActive(GameName, true);
			TeamNo = Define.Player.TeamNo.None;

			// Stored for the scoreboard builder and as the first id in the dream-match open cues.
			DreamMatchEventId = eventId;

			// Uses the fixed DreamMatchColor constant instead of an inspector-assigned colour.
			ChangeColor(DreamMatchColor);

			//共通処理
			//入力可能にする。
			AllowInput = true;

			//バックグラウンドを飛ばす
			NGUITools.SetActive(BackGround, true);
			//ヘッダーオブジェクトを飛ばす
			var headerTween = HeaderObject.GetComponent<TweenAlpha>();
			headerTween.ResetToEnding();
			//対戦相手のIDを格納しておく
			SelectedTeamId = res.opponentTeam.opponentTeamId;
			SelectedTeamLogo = res.opponentTeam.teamLogo;
			//キャッシュをクリア
			ScoreBoardDictionary = new Dictionary<long, ProtocolService.Param.ScoreboardInfo>();
			//消化試合結果の場合、輝きを新調
			DreamMatchResultCaption.SetResultCaption(res.matchResult);
			sceneType = ResultSceneType.DreamMatch;
			// Kept so that ReturnDreamMatchResult can show this round's caption again after a
			// scoreboard closes.
			DreamMatchResultData = res.matchResult;
			//消化試合結果の場合、消化試合の原本を作る
			DreamMatchResult.SetResult(res.opponentTeam, res.gameResults, strongType, res.npbTeamId);
			DreamMatchResult.CheckedCount = 0;
			DreamMatchResult.CheckedNumber = 0;
			DreamMatchResult.CheckedGameList.Clear();
			Finished = false;
			//ゲームIDを格納しておく
			SelectedGameId = res.gameResults[0].gameId;
			//それぞれのリザルトで使うボタンをOnにしておく
			CloseButton.isEnabled = false;
			ReturnButton.isEnabled = true;
			GameBrawseButton.isEnabled = true;
			GameDigestButton.isEnabled = true;
			GameCloseButton.isEnabled = true;
			CollectiveButton.isEnabled = true;
			NextButton.isEnabled = true;
			GameSelectButton.isEnabled = true;
			ScoreBoardButton.isEnabled = true;
			//まとめるボタンだけ残しておく
			NGUITools.SetActive(CollectiveButton.gameObject, true);
			// Unlike the order path, Collective stays visible here while Return and Next are
			// hidden.
			NGUITools.SetActive(ReturnButton.gameObject, false);
			NGUITools.SetActive(NextButton.gameObject, false);
			if(!UIBaseballHelper.IsPermitted()) NGUITools.SetActive(GameSelectButton.gameObject, false);
			//それぞれのボタンにイベントを登録しておく。
			SetEvent(ReturnButton, OnClickDreamMatch);
			// Seven buttons are bound to the dream-match handler, leaving out ScoreBoard and
			// GameSelect. There is no scene-data check as in SetOrderResult.
			SetEvent(CloseButton, OnClickDreamMatch);
			SetEvent(GameBrawseButton, OnClickDreamMatch);
			SetEvent(GameDigestButton, OnClickDreamMatch);
			SetEvent(GameCloseButton, OnClickDreamMatch);
			SetEvent(CollectiveButton, OnClickDreamMatch);
			SetEvent(NextButton, OnClickDreamMatch);
			//SEを鳴らす
			if(SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(3);
			}

			//ボタンの内容を変更する
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With(Define.UnifiedUrl.Id.ExciteMatchResultPanelDreamMatch));

			//まとめて全部試合開始
			if(bulkFlag) CheckDreamMatchResultCollective();
		}

		/// <summary>
		/// 確認結果を全部羅列する。必ず3試合分入力しておくこと。
		/// </summary>
		public void CheckDreamMatchResultCollective()
		{
			// Same steps as CheckResultCollective, but for the dream-match view, including the
			// input guard and setting Finished.
			StartCoroutine(DreamMatchResult.SetCollectiveGameResult());
			CollectiveButton.isEnabled = false;
			CloseButton.isEnabled = true;
			Finished = true;
			WindowManager.InputGuard(true);
		}
		/// <summary>
		/// ドリーム対決結果のアイコンを切り替える
		/// </summary>
		void ClearDreamMatchIcon(bool end = false)
		{
			// Mirrors ClearOrderMatchIcon, with the scoreboard button's tween that targets the
			// dream-match result object.
			var tween = Array.Find(ScoreBoardButton.GetComponents<UIPlayTween>(), x => x.tweenTarget == DreamMatchResult.gameObject);
			
			if(tween == null)
			{
				return;
			}
			if(end)
			{
				//アニメーションを終了状態にする
				var tweens = Array.FindAll(tween.tweenTarget.GetComponents<UITweener>(), x => { return x.tweenGroup == tween.tweenGroup; });
				foreach(var tw in tweens) tw.ResetToEnding();
			}
			else
			{
				//左バーも初期化する
				tween.ResetToBeginning();
				tween.Play(true);
			}
		}

		/// <summary>
		/// consectiveMatch--Pressed,次のスコアボードを出す
		/// </summary>
		void SetNextDreamMatchScoreBoard()
		{
			// This guard reads ScoreBoard, which is destroyed right after it, so a board must
			// already be open.
			if(ScoreBoard == null) return;
			//スコアボード閉じる
			DestroyImmediate(ScoreBoard.gameObject);
			// Same clamp rule as the order version. With a single box, 0 becomes 1, is clamped
			// back to 0, Next's group-2 tweens play, and the same game's board is rebuilt.
			DreamMatchResult.SelectedNumber++;
			if(DreamMatchResult.SelectedNumber >= DreamMatchResult.ResultBoxes.Count)
			{
				DreamMatchResult.SelectedNumber = DreamMatchResult.ResultBoxes.Count - 1;
			}
			if(DreamMatchResult.SelectedNumber+1 >= DreamMatchResult.ResultBoxes.Count)
			{
				//次へボタンを引っ込める
				SetSideBarTween(NextButton.gameObject.GetComponents<UITweener>(), 2);
			}
			var data = DreamMatchResult.ResultBoxes[DreamMatchResult.SelectedNumber];
			//ゲームIDを格納しておく
			SelectedGameId = data.GameId;
			OpenScoreBoardMethod(SelectedGameId);
		}

		/// <summary>
		/// scable--Pressed,スコアボードを消し、消化試合結果に戻す
		/// </summary>
		void ReturnDreamMatchResult()
		{
			if(ScoreBoard != null)
			{
				DestroyImmediate(ScoreBoard.gameObject);
			}
			//ヘッダーオブジェクトを飛ばす
			var headerTween = HeaderObject.GetComponent<TweenAlpha>();
			headerTween.ResetToEnding();
			SetSideBarTween(ScoreBoardButton.gameObject.GetComponents<UITweener>(), 1);
			SetSideBarTween(CloseButton.gameObject.GetComponents<UITweener>(), 1);
			SetSideBarTween(ReturnButton.gameObject.GetComponents<UITweener>(), 2);
			if(NextButton.gameObject.activeInHierarchy)
			{
				SetSideBarTween(NextButton.gameObject.GetComponents<UITweener>(), 2);				
			}
			SetSideBarTween(CollectiveButton.gameObject.GetComponents<UITweener>(), 1);
			// The stored caption is re-applied only after SetDreamMatchResult has run, since the
			// field starts out null.
			if(DreamMatchResultData != null)
			{
				DreamMatchResultCaption.SetResultCaption(DreamMatchResultData);
			}

			DreamMatchResult.SetSeriesGameResult();
			DreamMatchResult.CheckedNumber = 0;
			DreamMatchResult.CheckedGameList.Clear();
			// EndCheckDreamMatchGame is posted at most once, under the same checked-count and
			// Finished rule as the order path.
			if(DreamMatchResult.CheckedCount >= DreamMatchResult.ResultBoxes.Count && !Finished)
			{
				Finished = true;
				CloseButton.isEnabled = true;
				CollectiveButton.isEnabled = false;
				//リザルトボタン以外が押せるようになる
				PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndCheckDreamMatchGame));
			}

			//通信していない場合はここでtweenを戻す
			var tween = Array.Find(ReturnButton.GetComponents<UIPlayTween>(), p => p.tweenTarget.GetComponent<DreamMatchResult>() != null );
			if(tween != null)
			{
				tween.Play(true);
			}
		}
		/// <summary>
		/// ドリーム対決の結果画面を閉じる
		/// </summary>
		public void CloseDreamMatchResult()
		{
			//ドリーム対決リザルトを閉じる
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseDreamMatchResultWindow));
			//NPB試合ボタンを表示する
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenNPBMatch));
			//ボタンの内容を変更する
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With(Define.UnifiedUrl.Id.ExciteMatchResultPanelDreamMatch));
			//スコアボードキャッシュ空にしておく
			ScoreBoardWorker.cacheCollection.ClearCache();
		}
		#endregion
	}
}
