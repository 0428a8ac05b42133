/*
 * Builds and animates a scrollable list of tournament match panels. SetGameList clears the scroll
 * view's children, creates one panel per result from a prefab chosen by game type, stacks the
 * panels downward and selects the first open match. The tree-game overload turns one bracket game
 * into a single result and passes it to the list overload. Coroutines ask for state changes by
 * writing nextState, and Update applies them in the next frame; StartAnimation locks scrolling and
 * the right-side buttons, and StopAnimation unlocks them. Several methods write the shared static
 * round and game ids on TournamentSceneWorker.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix
{
	public class TournamentSchedule : UIElement
	{
		/// <summary>
		/// Only StartAnimation and StopAnimation cause any action in manageScreenTransition; the
		/// other values only change currentState.
		/// </summary>
		public enum SchedulePanelState {
			None,
			hideSchedule,
			ShowSchedule,
			StartAnimation,
			ShowAnimation,
			StopAnimation
		};

		[SerializeField] private TournamentResultPanel resultPanel;
		[SerializeField] private GameObject scrollView;
		[SerializeField] private GameObject gameResultPanelQualifying;
		[SerializeField] private GameObject gameResultPanelMain;
		[SerializeField] private GameObject gameResultPanelFinal;

		private List<TournamentGameResultPanel> resultPanelList = new List<TournamentGameResultPanel> ();
		private List<TournamentGameResult> currentGameResultList = null;
		private TournamentGameResultPanel selectedGameResultPanel = null;

		/// <summary>
		/// Local Y of the first panel; each later panel is placed below it.
		/// </summary>
		private float from = -130;
		private float delay = 0.1f;
		/// <summary>
		/// A panel's height is basicSize, minus starSize for qualifying, plus listSize per shown
		/// part result. For example, a main game with 3 parts is 225 + 3*55 = 390, and a qualifying
		/// game is 225 - 40 = 185.
		/// </summary>
		private float basicSize = 225f;
		private float listSize = 55f;
		private readonly float starSize = 40f;

		/// <summary>
		/// Recorded right after ResetPosition in SetGameList, so the animation can scroll back to
		/// the top of the list.
		/// </summary>
		private Vector3 scrollViewDefaultLocalPosition = Vector3.zero;

		public SchedulePanelState currentState = SchedulePanelState.None;
		public SchedulePanelState nextState = SchedulePanelState.None;

		public event EventHandler onClickRoundPanel;

		private	GameObject currentPanel;
		// Use this for initialization
		void Start ()
		{
			
		}

		// Update is called once per frame
		void Update ()
		{
			// At most one transition runs per frame. If nextState is set twice before Update runs,
			// only the last value's transition happens.
			if (currentState != nextState) {
				currentState = nextState;
				manageScreenTransition (currentState);
			}
		}

		/// <summary>
		/// Clears the serialized references and drops every onClickRoundPanel subscriber.
		/// </summary>
		public override void OnDestroy ()
		{
			base.OnDestroy ();
			scrollView = null;
			gameResultPanelMain = null;
			gameResultPanelFinal = null;
			gameResultPanelQualifying = null;
			onClickRoundPanel = null;
		}

		void manageScreenTransition(SchedulePanelState state){
			switch (state) {
			case SchedulePanelState.ShowSchedule:
				break;
			case SchedulePanelState.hideSchedule:
				break;
			case SchedulePanelState.StartAnimation:
				DisableScrollView ();
				resultPanel.SetRightButtonEnable (false, false, false, false);
				break;
			case SchedulePanelState.ShowAnimation:
				break;
			case SchedulePanelState.StopAnimation:
				EnableScrollView ();
				resultPanel.UpdateRightButtonEnable ();
				break;
			default:
				break;
			}
		}
				
		protected override IEnumerator CoOpen (object o)
		{
			// Holds the open until the application data is ready, then runs the base open
			// sequence.
			while (!ApplicationCore.dataReady) {
				yield return null;
			}
		
			yield return StartCoroutine (base.CoOpen (o));
		}

		public IEnumerator CoPlayShowGameResultAnimation(List<TournamentGameResult> roundResultList){
			// The frame yield after StartAnimation lets Update run its transition before
			// ShowAnimation overwrites nextState.
			nextState = SchedulePanelState.StartAnimation;
			yield return null;
			nextState = SchedulePanelState.ShowAnimation;

			UIScrollView view = scrollView.GetComponent<UIScrollView> ();
			if(view != null)
			{
				// Offset of the view from its recorded top position; moving by -vec.y over 0.5 s
				// returns it to the top.
				Vector3 vec = scrollView.transform.localPosition - scrollViewDefaultLocalPosition;
				yield return CoScrollScheduleList (view,-vec.y,0.5f);
			}

			yield return new WaitForSeconds(0.5f);
			int index = 0;
			// index only advances for rounds that have part results, and it is used as a position
			// in resultPanelList.
			foreach (TournamentGameResult roundResult in roundResultList) {
				if(roundResult.tournamentGamePartResults.Count > 0)
				{					
					// Only open matches that are not walkovers are animated; gameType 0 uses the
					// qualifying animation instead of the per-part one.
					if (roundResult.confirmed == 0 && roundResult.unearnedWinFlag == 0){
						if(roundResult.gameType == 0){
							yield return StartCoroutine(resultPanelList[index].CoAnimationQualifying());
						}else{
							yield return StartCoroutine(resultPanelList[index].CoShowAnimation(roundResult.tournamentGamePartResults));
							resultPanelList[index].UnLockGameSelect();
						}
						resultPanelList[index].ConfirmedResultPanel();
					}
					index ++;

					// Reveals the next panel, makes it the shared current round, and scrolls down
					// by the height of the panel just finished.
					if(index < resultPanelList.Count)
					{
						resultPanelList[index].gameObject.SetActive(true);
						TournamentSceneWorker.currentRoundResult = resultPanelList[index].gameResult;
						if(view != null)
						{
							yield return CoScrollScheduleList (view,resultPanelList[index-1].panelSize.y,0.5f);
						}
					}						
				}
			}
				
			// Setting StopAnimation here restores scrolling and the right-side buttons in the next
			// Update.
			nextState = SchedulePanelState.StopAnimation;
			yield return null;
		}

		/// <summary>
		/// DrageableScrollViewを有効にする
		/// </summary>
		public void EnableScrollView(){
			UIScrollView scrollView = this.scrollView.GetComponent<UIScrollView>();
			if (scrollView != null)
			{
				scrollView.enabled = true;
			}
		}

		/// <summary>
		/// DrageableScrollViewを無効にする
		/// </summary>
		public void DisableScrollView(){
			UIScrollView scrollView = this.scrollView.GetComponent<UIScrollView>();
			if (scrollView != null)
			{
				scrollView.enabled = false;
			}
		}

		/// <summary>
		/// トーナメントのスケジュールをセットする。
		/// </summary>
		public void SetGameList(TournamentTreeGame result,List<TournamentTreeTeam> teamObject)
		{
			// Bracket games are always treated as main-stage games (gameType 2).
			TournamentGameResult play = new TournamentGameResult ();
			play.gameType = 2;// 本戦のみ
			play.round = result.round;
			play.unearnedWinFlag = result.unearnedWinFlag; // 不戦勝フラグ
			play.schedule = result.time; // 日付
			play.cutIn = 0;// 未使用
			play.tournamentGamePartResults = result.tournamentGamePartResults;

			// A game with play == 1 starts with result 0 and stays open. Otherwise it starts with
			// result 3 and is confirmed. A matching winner id then overwrites result: 1 for the
			// left team, 2 for the right. For example, play 2 with winTeamId equal to rightTeamId
			// gives result 2 and confirmed 1.
			if (result.play == 1)
			{
				play.result = 0;
				play.confirmed = 0;
			}
			else
			{
				play.result = 3;
				play.confirmed = 1;
			}

			// 左側チーム詳細
			play.leftTeamId = result.leftTeamId;
			// If no team in teamObject has the id, the left-side team details keep their default
			// values.
			foreach (TournamentTreeTeam t in teamObject)
			{
				if(play.leftTeamId == t.id)
				{
					play.leftTeamLogo = t.logo;
					play.leftTeamName = t.name;
					play.leftTeamPower = t.power;
					play.leftTeamType = t.type;

					if(result.winTeamId == t.id)
					{
						play.result = 1;							
					}
				}
			}

			// 右側チーム詳細
			play.rightTeamId = result.rightTeamId;
			foreach (TournamentTreeTeam t in teamObject)
			{
				if(play.rightTeamId == t.id)
				{
					play.rightTeamLogo = t.logo;
					play.rightTeamName = t.name;
					play.rightTeamPower = t.power;
					play.rightTeamType = t.type;

					if(result.winTeamId == t.id)
					{
						play.result = 2;                          
					}
				}
			}

			// UnearnedWinFlag = 1 の時は、この対戦はリザルト不要なので、currentGameId = -1 にしておく。
			if (play.unearnedWinFlag == 1)
			{
				// A walkover needs no result screen, so the shared round and game ids are cleared
				// and the side menu is reset.
				TournamentSceneWorker.currentRoundResult = null;
				TournamentSceneWorker.currentGameId = -1;
				resultPanel.SetLeftSideMenuButtonState (TournamentResultPanel.ScreenState.Initialize, -1, -1);
			}
			else
			{
				TournamentSceneWorker.currentRoundResult = play;
				// With no part results, currentGameId keeps whatever value it had before.
				if(play.tournamentGamePartResults.Count > 0)
				{
					TournamentSceneWorker.currentGameId = play.tournamentGamePartResults [0].gameId;
				}
			}

			List<TournamentGameResult> gameResultsList = new List<TournamentGameResult> ();
			gameResultsList.Add (play);

			SetGameList (gameResultsList);
		}

		/// <summary>
        /// リストをセットする。
        /// </summary>
		public void SetGameList(List<TournamentGameResult> gameResultsList)
		{
			// A null list leaves the existing panels and stored list as they are.
			if (gameResultsList == null) {
				return;
			}
				
			// Stored for the Get*Last lookups, which search this list.
			currentGameResultList = gameResultsList;
			// Child を削除
			NGUITools.DestroyChildren (this.scrollView.transform);

			TournamentInfo info = TournamentSceneWorker.currentTournamentInfo;

			float topDistance = delay;

			float position = 0;
			currentPanel = null;

			// Rebuilt from scratch because the old panel objects were destroyed just above.
			this.resultPanelList = new List<TournamentGameResultPanel>();

			// 対戦スケジュール一覧を作る。
			int index = 0;
			foreach(TournamentGameResult result in gameResultsList)
			{
				// Height of this panel, used below to place the next panel.
				float posy = basicSize;
				int count = result.tournamentGamePartResults.Count;

				// 予選か不戦勝はゲームパターン表示しない
				if(result.unearnedWinFlag == 1 || result.gameType == 0)
				{
					count = 0;
				}

				// 予選
				GameObject model = null;
				switch ((CommonDefine.TournamentGameType)result.gameType)
				{
				case CommonDefine.TournamentGameType.Qualifying:
					model = NGUITools.AddChild (this.scrollView, gameResultPanelQualifying);
					posy = posy-starSize;
					break;

				case CommonDefine.TournamentGameType.Main:
					model = NGUITools.AddChild (this.scrollView, gameResultPanelMain);
					break;

				case CommonDefine.TournamentGameType.Final:
					// The final prefab is only used for the last round of the final stage; earlier
					// final-stage rounds use the main prefab.
					if (result.round == TournamentSceneWorker.currentTournamentFinalRoundNumber) {
						model = NGUITools.AddChild (this.scrollView, gameResultPanelFinal);
					}else{
						model = NGUITools.AddChild (this.scrollView, gameResultPanelMain);
					}
					break;
				}

				TournamentGameResultPanel resultPanel = model.GetComponent<TournamentGameResultPanel> ();
				if (resultPanel != null)
				{
					// Walkovers are shown and their result is looked up. The first regular open
					// match becomes the current panel and is shown, and later open ones are
					// hidden. Confirmed matches before the last get data without a change to their
					// active state. The last match, if confirmed, is shown only when no current
					// panel was set.
					if (result.confirmed == 0) {
						if (result.unearnedWinFlag == 1) {
							StartCoroutine (this.resultPanel.LookGameResult (result));
							resultPanel.SetGameData (result);
							model.SetActive (true);
						} else {
							if (currentPanel == null) {
								//最初の未確定を一番上に持ってくる
								currentPanel = model;
								resultPanel.SetGameData (result);
								currentPanel.SetActive (true);
							} else {
								resultPanel.SetGameData (result);
								model.SetActive (false);
							}
						}
					}else {
						if (index == gameResultsList.Count - 1) {
							//一番最後のゲームが確定されていたら一番上に持ってくる
							if (currentPanel == null) {
								currentPanel = model;
								resultPanel.SetGameData (result);
								currentPanel.SetActive (true);
							}
						} else {
							resultPanel.SetGameData (result);
						}
					}
					
					// Appends the list index so cloned panels have distinct names.
					model.name = model.name + "_" + index; 
					resultPanel.onClick += OnClickRoundResultPanel;
					resultPanelList.Add(resultPanel);
				}

				// Panels stack downward. For example, the first sits at -130, and a 390-high first
				// panel puts the second at -520.
				model.transform.localPosition = new Vector3 (0, from + position, 0);
                position = position - (posy+count*listSize);

				index++;
			}

			// UIScrollView に前のものをキャンセルしてリセットするよう指示する
			UIScrollView scrollView = this.scrollView.GetComponent<UIScrollView>();
			// Resets the view before its local position is recorded as the top reference.
			scrollView.ResetPosition ();

			scrollViewDefaultLocalPosition = scrollView.transform.localPosition;

			// 予選なのか本選初戦なのか決勝なのか判定する
			TournamentGameResult nextRoundResult = GetNotConfirmedGameResultLast(); 
			if (nextRoundResult != null) {
				SelectGameResultPanel(nextRoundResult.gameType,nextRoundResult.round);
			}
		}

		private void OnClickRoundResultPanel(object sender, EventArgs e){
			if (onClickRoundPanel != null) {
				// Re-raises the click with this schedule as sender, so the clicked panel is not
				// passed on.
				onClickRoundPanel (this, new EventArgs ());
			}
		}

		/// <summary>
		/// ゲームが確定した際にパネルの表示を更新する
		/// </summary>
		public void ConfirmedGame(TournamentGameResult result,long gameId){
			// Finds the panel whose game type and round match the argument, marks the argument
			// confirmed and shows it. On the next pass it activates the following panel, makes it
			// the shared current round and selects its first part. If the match is the last panel,
			// nothing moves forward.
			bool isNext = false;
			foreach (TournamentGameResultPanel resultPanel in resultPanelList) {
				if (isNext) {
					resultPanel.gameObject.SetActive (true);
					TournamentSceneWorker.currentRoundResult = resultPanel.gameResult; 
					resultPanel.SetGameData (TournamentSceneWorker.currentRoundResult);
					if(resultPanel.gameResult.tournamentGamePartResults.Count > 0){					
						resultPanel.Select (resultPanel.gameResult.tournamentGamePartResults [0].gameId);
					}
					break;
				}

				if (resultPanel.gameResult.gameType == result.gameType && resultPanel.gameResult.round == result.round) {
					result.confirmed = 1;
					resultPanel.SetGameData (result);
					isNext = true;
				}
			}
		}

		/// <summary>
		/// パネルの選択状態にする。
		/// </summary>
		public void SelectGameResultPanel(int phase,int round){
			
			// Only the first panel matching phase and round is shown, selected and scrolled to.
			foreach (TournamentGameResultPanel resultPanel in resultPanelList) {
				if (resultPanel.gameResult.gameType == phase && resultPanel.gameResult.round == round) {
					resultPanel.gameObject.SetActive (true);				
					resultPanel.SelectTopPanel ();
					ScrollMoveGameResultPanel (phase, round);
					break;
				}
			}
		}

		/// <summary>
		/// スクロールを該当GamePanelにする。
		/// </summary>
		public void ScrollMoveGameResultPanel (int phase, int round)
		{
			UIScrollView scrollView = this.scrollView.GetComponent<UIScrollView>();
			scrollView.MoveRelative(new Vector3 (0f, 0f, 0f));

			// Sums the heights of the panels above the target. For example, a third panel after
			// heights 390 and 185 needs a move of 575.
			float position = 0;
			foreach (TournamentGameResultPanel resultPanel in resultPanelList) {
				if (resultPanel.gameResult.gameType == phase && resultPanel.gameResult.round == round) {
					scrollView.MoveRelative(new Vector3 (0f, position, 0f));
					break;
				}
				position += resultPanel.panelSize.y;
			}
		}

		/// <summary>
		/// UIScrollViewをスクロールさせる。
		/// </summary>
		public IEnumerator CoScrollScheduleList(UIScrollView uiScrollView,float movement, float animationTime) {
			if (uiScrollView == null)
				yield break;

			// Speed in units per second. For example, 300 over 0.5 s moves 600 units per second.
			// The last frame is not clamped, so the total can slightly exceed movement.
			float addmovement = movement/animationTime;
			float addtime = 0f;

			while (addtime < animationTime) {
				if (uiScrollView != null) {
				uiScrollView.MoveRelative(new Vector3 (0f, addmovement * Yto3Time.deltaTime, 0f));
				}
				// Time keeps advancing even if the view is gone, so the loop still ends.
				addtime += Yto3Time.deltaTime;
				yield return null;
			}
		}

		/// <summary>
		/// 最後に確定した対戦を調べる。
		/// </summary>
		public TournamentGameResult GetConfirmedGameResultLast()
		{
			// Returns the last confirmed entry in list order, or null when the list is null, empty
			// or has none confirmed.
			if (currentGameResultList == null) {
				return null;
			}

			TournamentGameResult lastGameResult = null;

			foreach (TournamentGameResult result in currentGameResultList) {
				if (result.confirmed == 1)
				{
					lastGameResult = result;
				}
			}

			return lastGameResult;
		}

		/// <summary>
		/// 最後に確定した対戦を調べる。
		/// </summary>
		public TournamentGameResult GetConfirmedGameResultLast(List<TournamentGameResult> gameList)
		{
			// Same search as the overload above, but over a list passed in by the caller.
			if (gameList == null) {
				return null;
			}

			TournamentGameResult lastGameResult = null;

			foreach (TournamentGameResult result in gameList) {
				if (result.confirmed == 1)
				{
					lastGameResult = result;
				}
			}

			return lastGameResult;
		}

		/// <summary>
		/// 最初の未確定対戦を調べる（なければ最後の対戦）
		/// </summary>
		public TournamentGameResult GetNotConfirmedGameResultLast()
		{
			// Returns the first open match that is not a walkover. If there is none, it returns
			// the last entry, or null for an empty list.
			if (currentGameResultList == null) {
				return null;
			}

			TournamentGameResult lastGameResult = null;

			foreach (TournamentGameResult result in currentGameResultList) {
				lastGameResult = result;
				if (result.confirmed == 0 && result.unearnedWinFlag != 1)
				{
					return lastGameResult;

				}
			}

			return lastGameResult;

		}



		/// <summary>
		/// Turns off each panel's team-name colliders and its own BoxCollider, so panels stop
		/// taking touches.
		/// </summary>
		public void DisableBoxColliderAllPanel()
		{
			if (resultPanelList != null) {
				foreach (TournamentGameResultPanel panel in resultPanelList) {
					panel.DisableTeamNameCollider ();
					BoxCollider boxCollider = panel.gameObject.GetComponent<BoxCollider> ();
					if (boxCollider != null) {
						boxCollider.enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Turns back on what DisableBoxColliderAllPanel turned off.
		/// </summary>
		public void EnableBoxColliderAllPanel()
		{
			if (resultPanelList != null) {
				foreach (TournamentGameResultPanel panel in resultPanelList) {
					panel.EnableTeamNameCollider ();
					BoxCollider boxCollider = panel.gameObject.GetComponent<BoxCollider> ();
					if (boxCollider != null) {
						boxCollider.enabled = true;
					}
				}
			}
		}
	}
}
