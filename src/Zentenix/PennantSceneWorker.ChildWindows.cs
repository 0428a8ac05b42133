/*
 * Drives the pennant scene's child windows: tab tweens, the ranking, team, player,
 * excellent-player and MVP score views, stepping to the next game's scoreboard, and the schedule
 * result requests. Selection state on the worker (selectedSeason, selectedDay, selectedInfoType,
 * selectedInfoSplit, DateShowType) decides which dataList cell or game list each method reads.
 * Score views redraw from the dataList cell for the current type and split when it is present, and
 * otherwise send a request whose callback does the redraw. Scoreboard stepping chooses its game
 * list by DateShowType, finds the open game and shows the entry after it. Each result request
 * handler sets Game_Blank_Mode and the current-date window from the response status.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Pennant;

namespace Zentenix
{
	public partial class PennantSceneWorker : SceneWorker, ICueReceiver<GameResultCue>, ICueReceiver<PennantCue>
	{
		#region Private members

		/// <summary>
		/// トグルを切り替えたときにTData消去.
		/// </summary>
		private IEnumerator PlayToggleTween(UIToggle Current)
		{
			// isFinish turns true only once the loop has visited as many UIPlayTween components as
			// the toggle's object holds, so the wait below depends on that count.
			bool isFinish = false;
			int count = 0;
			foreach (UIPlayTween player in Current.gameObject.GetComponents<UIPlayTween>())
			{

				// A tween set to Forward plays forward and one set to Reverse plays in reverse.
				// Tweens with any other direction are not played but are still counted.
				if (player.playDirection == AnimationOrTween.Direction.Forward)
				{
					player.Play(true);
				}
				else if (player.playDirection == AnimationOrTween.Direction.Reverse)
				{
					player.Play(false);
				}


				count++;
				if (count >= Current.gameObject.GetComponents<UIPlayTween>().Count())
				{
					isFinish = true;
				}
			}

			while (!isFinish)
			{
				yield return null;
			}

			// The tab is picked by the name of NGUI's static UIToggle.current, not by the Current
			// parameter. Its list objects are deleted only when isFirstToggle is false.
			switch (UIToggle.current.name)
			{
				case "Toggle_Schedule":
					if (!isFirstToggle)
					{
						DeleteGameObjectList(gameResultListObjects);
					}
					break;
				case "Toggle_Ranking":
					if (!isFirstToggle)
					{
						DeleteGameObjectList(rankingWindowCollection.ranking.GetComponent<TeamRankingValue>().teamRankDataObjects);
					}
					break;
				case "Toggle_Team_Record":
					if (!isFirstToggle)
					{
						teamScore.DeleteListObject();
					}
					break;
				case "Toggle_Player_Record":
					if (!isFirstToggle)
					{
						playerScore.DeleteListObject();
					}
					break;
				// The excellent-result tab has no list objects to clear here.
				case "Toggle_ExcellentResult":
					break;
			}
		}

		#endregion

		#region Public Function

		/// <summary>
		/// MVP選手スコアを閉じた際に呼び出されます.
		/// </summary>
		public void OnCloseMvpWindow()
		{
			// The sound is skipped when no SeHandler instance exists.
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(1);
			}
			//次回開いた時のために値を戻す
			mvpScore.MvpInfoType = MvpInfoType.Daily;
			// Switching the scene type to ExcellentResult and clearing the old rows comes before
			// the request, so the reply fills an empty list.
			PSceneType = PennantSceneType.ExcellentResult;
			excellentScore.ExcellentScoreParent.DestroyChildren();
			//優秀選手プロトコルリクエストに変更
			RequestID(PennantSceneType.ExcellentResult, false);
		}

		#endregion

		#region Change ChildWindow

		/// <summary>
		/// ランキングの表示順変更.
		/// </summary>
		/// <param name="category">カレゴリ.</param>
		private void ChangeRankingCategory(TeamRankingValue.RankingDataCategory category, int num)
		{
			var obj = rankingWindowCollection.ranking.GetComponent<TeamRankingValue>();

			// In a beginner season the ranking only shows rows whose week equals selectedDay. In
			// any other season it uses the full teamRankDataList.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
			{
				//指定日
				var sortWeekList = teamRankDataList.FindAll(a => a.week == selectedDay);
				obj.SetCategory(list: sortWeekList, category: category, num: num);
			}
			else
			{
				obj.SetCategory(list: teamRankDataList, category: category, num: num);
			}
		}

		/// <summary>
		/// 試合結果リストを月/日,試合前後の昇順にソート.
		/// </summary>
		/// <returns>The result.</returns>
		private int SortResult(GameResult a, GameResult b)
		{
			// Orders by day first, then by schedule time, then by gameCnt. For example, two games
			// on the same day at "04/01 14:00" and "04/01 18:00" sort 14:00 first. Games with the
			// same time sort by the lower gameCnt first.
			if (a.day < b.day)
			{
				return -1;
			}
			if (a.day > b.day)
			{
				return 1;
			}
			// ParseExact requires the exact "MM/dd HH:mm" form and throws FormatException
			// otherwise. With no year in the format, both values get the same year, so only month,
			// day and time are compared.
			DateTime aGame = DateTime.ParseExact(a.schedule, "MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
			DateTime bGame = DateTime.ParseExact(b.schedule, "MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
			if (aGame.CompareTo(bGame) < 0)
			{
				return -1;
			}
			if (aGame.CompareTo(bGame) > 0)
			{
				return 1;
			}
			int aNum = a.gameCnt;
			int bNum = b.gameCnt;
			if (aNum < bNum)
			{
				return -1;
			}
			if (aNum > bNum)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// チーム成績の表示順変更.
		/// </summary>
		/// <param name="category">カレゴリ.</param>
		private void ChangeTeamCategory(int category, int num, int order)
		{
			// If the cell for the current type and split has not been loaded, the reorder is
			// skipped and no request is sent.
			if (dataList.TeamScoreDataList[selectedInfoType, selectedInfoSplit] != null)
			{
				teamScore.UpdateCategory(category: category, num: num, order: order, resultList: dataList.TeamScoreDataList[selectedInfoType, selectedInfoSplit].teamResultList);
			}
		}

		/// <summary>
		/// チーム成績のチーム,表示順,表示回数に変更.
		/// </summary>
		/// <param name="type">チーム成績タイプ.</param>
		private void ChangeTeamMatchType(int type)
		{
			// selectedInfoType is stored before the lookup, so the callback below reads the type
			// and split that are current when the reply arrives.
			selectedInfoType = type;
			// week stays -1 outside a beginner season; in a beginner season it carries selectedDay
			// to the request.
			int week = -1;
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
			{
				week = selectedDay;
			}
			if (dataList.TeamScoreDataList[type, selectedInfoSplit] != null)
			{
				teamScore.SetData(resultList: dataList.TeamScoreDataList[selectedInfoType, selectedInfoSplit].teamResultList, type: (InfoType)type, isSort: false, sort: -1, isFirst: false, isData: false);
			}
			else
			{
				RequestGetTeamResult(response =>
				{
					// Unlike the player callbacks, this one draws from the dataList cell rather
					// than from response.
					teamScore.SetData(resultList: dataList.TeamScoreDataList[selectedInfoType, selectedInfoSplit].teamResultList, type: (InfoType)type, isSort: false, sort: -1, isFirst: false, isData: false);
				}, selectedSeason, selectedLeagueId, gameSeriesId, type, selectedInfoSplit, week);
			}
		}

		/// <summary>
		/// チーム成績のチーム,表示順,表示回数に変更.
		/// </summary>
		/// <param name="split">チーム成績タイプ.</param>
		private void ChangeTeamSplit(int split)
		{
			int week = -1;
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
			{
				week = selectedDay;
			}
			selectedInfoSplit = split;
			// This path also requests when the cell exists but its teamResultList is null.
			if (dataList.TeamScoreDataList[selectedInfoType, split] != null && dataList.TeamScoreDataList[selectedInfoType, split].teamResultList != null)
			{
				teamScore.SetData(resultList: dataList.TeamScoreDataList[selectedInfoType, selectedInfoSplit].teamResultList, type: (InfoType)selectedInfoType, isSort: false, sort: -1, isFirst: false, isData: false);
			}
			else
			{
				RequestGetTeamResult(response =>
				{
					teamScore.SetData(resultList: dataList.TeamScoreDataList[selectedInfoType, split].teamResultList, type: (InfoType)selectedInfoType, isSort: false, sort: -1, isFirst: false, isData: false);
				}, selectedSeason, selectedLeagueId, gameSeriesId, selectedInfoType, split, week);
			}
			// Ends by switching the type to 0 through ChangeTeamResult. That draws or requests
			// again for type 0 with the new split, whatever type was selected before.
			ChangeTeamResult(0);
		}

		/// <summary>
		/// チーム成績のチーム,表示順,表示回数に変更.
		/// </summary>
		/// <param name="type">チーム成績タイプ.</param>
		/// <param name="split">チーム成績タイプ.</param>
		private void ChangeTeamResult(int type = -1, int split = -1)
		{
			int week = -1;
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
			{
				week = selectedDay;
			}
			// -1 means "keep the current value", so callers can change only the type, only the
			// split, or both.
			if (type != -1)
			{
				selectedInfoType = type;
			}
			if (split != -1)
			{
				selectedInfoSplit = split;
			}
			if (dataList.TeamScoreDataList[selectedInfoType, selectedInfoSplit] != null)
			{
				teamScore.SetData(resultList: dataList.TeamScoreDataList[selectedInfoType, selectedInfoSplit].teamResultList, type: (InfoType)selectedInfoType, isSort: false, sort: -1, isFirst: false, isData: false);
			}
			else
			{
				RequestGetTeamResult(response =>
				{
					teamScore.SetData(resultList: dataList.TeamScoreDataList[selectedInfoType, selectedInfoSplit].teamResultList, type: (InfoType)selectedInfoType, isSort: false, sort: -1, isFirst: false, isData: false);
				}, selectedSeason, selectedLeagueId, gameSeriesId, selectedInfoType, selectedInfoSplit, week);
			}
		}

		/// <summary>
		/// 選手成績の表示順変更.
		/// </summary>
		/// <param name="category">カレゴリ.</param>
		private void ChangePlayerCategory(int category, int num, int order)
		{
			// This indexes the cell without a null check on the cell itself, unlike
			// ChangeTeamCategory.
			if (dataList.PlayerScoreDataList[selectedInfoType, selectedInfoSplit].playerResultList != null)
			{
				playerScore.UpdateCategory(category: category, num: num, order: order, resultList: dataList.PlayerScoreDataList[selectedInfoType, selectedInfoSplit].playerResultList);
			}
		}

		/// <summary>
		/// 選手成績のチーム,表示順,表示回数に変更.
		/// </summary>
		/// <param name="type">選手成績タイプ.</param>
		private void ChangePlayerType(int type)
		{
			int week = -1;
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
			{
				week = selectedDay;
			}
			selectedInfoType = type;
			if (dataList.PlayerScoreDataList[selectedInfoType, selectedInfoSplit] != null && dataList.PlayerScoreDataList[selectedInfoType, selectedInfoSplit].playerResultList != null)
			{
				playerScore.SetData(resultList: dataList.PlayerScoreDataList[selectedInfoType, selectedInfoSplit].playerResultList, type: (InfoType)type, isAltLogo: selectedTeamId, teamLogoList: teamLogoList, isSort: false, sort: -1, isFirst: false, isData: false);
			}
			else
			{
				RequestGetPlayerResult(response =>
				{
					// The view is drawn straight from the response's list, not from dataList.
					playerScore.SetData(resultList: response.playerResultList, type: (InfoType)type, isAltLogo: selectedTeamId, teamLogoList: teamLogoList, isSort: false, sort: -1, isFirst: false, isData: false);
				}, selectedSeason, selectedTeamId, gameSeriesId, type, selectedInfoSplit, week);
			}
		}

		/// <summary>
		/// 選手成績のチーム,表示順,表示回数に変更.
		/// </summary>
		/// <param name="split">split.</param>
		private void ChangePlayerSplit(int split)
		{
			int week = -1;
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
			{
				week = selectedDay;
			}
			selectedInfoSplit = split;
			if (dataList.PlayerScoreDataList[selectedInfoType, split] != null)
			{
				playerScore.SetData(resultList: dataList.PlayerScoreDataList[selectedInfoType, split].playerResultList, type: (InfoType)selectedInfoType, isAltLogo: selectedTeamId, teamLogoList: teamLogoList, isSort: false, sort: -1, isFirst: false, isData: false);
			}
			else
			{
				RequestGetPlayerResult(response =>
				{
					playerScore.SetData(resultList: response.playerResultList, type: (InfoType)selectedInfoType, isAltLogo: selectedTeamId, teamLogoList: teamLogoList, isSort: false, sort: -1, isFirst: false, isData: false);
				}, selectedSeason, selectedTeamId, gameSeriesId, selectedInfoType, split, week);
			}
		}

		/// <summary>
		/// 選手成績のチーム,表示順,表示回数に変更.
		/// </summary>
		/// <param name="type">選手成績タイプ.</param>
		/// <param name="split">選手成績タイプ.</param>
		private void ChangePlayerResult(int type = -1, int split = -1, int sort = -1)
		{
			int week = -1;
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
			{
				week = selectedDay;
			}
			if (type != -1)
			{
				selectedInfoType = type;
				// Type 2 forces the split back to 0 and updates the split label. A split given in
				// the same call is applied afterwards and overrides it.
				if (selectedInfoType == 2)
				{
					selectedInfoSplit = 0;
					playerScore.SetSplitLabel(selectedInfoSplit);
				}
			}
			if (split != -1)
			{
				selectedInfoSplit = split;
				playerScore.SetSplitLabel(selectedInfoSplit);
			}
			// A sort request redraws from the cached cell with isSort set and returns early, so no
			// fetch happens on this path.
			if (sort != -1)
			{
				playerScore.SetData(resultList: dataList.PlayerScoreDataList[selectedInfoType, selectedInfoSplit].playerResultList, type: (InfoType)selectedInfoType, isAltLogo: selectedTeamId, teamLogoList: teamLogoList, isSort: true, sort: sort, isFirst: false, isData: false);
				return;
			}
			if (dataList.PlayerScoreDataList[selectedInfoType, selectedInfoSplit] != null)
			{
				playerScore.SetData(resultList: dataList.PlayerScoreDataList[selectedInfoType, selectedInfoSplit].playerResultList, type: (InfoType)selectedInfoType, isAltLogo: selectedTeamId, teamLogoList: teamLogoList, isSort: false, sort: -1, isFirst: false, isData: false);
			}
			else
			{
				RequestGetPlayerResult(response =>
				{
					playerScore.SetData(resultList: response.playerResultList, type: (InfoType)selectedInfoType, isAltLogo: selectedTeamId, teamLogoList: teamLogoList, isSort: false, sort: -1, isFirst: false, isData: false);
				}, selectedSeason, selectedTeamId, gameSeriesId, selectedInfoType, selectedInfoSplit, week);
			}

		}

		/// <summary>
		/// 優秀選手スコア
		/// </summary>
		/// <param name="type">表示設定</param>
		/// <param name="rank">ランク数</param>
		private void ChangeExcellentScore(int type = -1, int rank = -1, int scoreNumber = -1)
		{
			if (type != -1)
			{
				// Changing the type resets rankCount to 3. A rank passed in the same call is
				// applied afterwards and wins.
				dataList.ExcellentScoreDataList.infoType = (PlayerScoreType)type;
				dataList.ExcellentScoreDataList.rankCount = 3;
			}
			if (rank != -1)
			{
				dataList.ExcellentScoreDataList.rankCount = rank;
			}
			if (scoreNumber != -1)
			{
				dataList.ExcellentScoreDataList.scoreNumber = scoreNumber;
			}
			List<ExcellentPlayerList> playerList;
			// infoType 0 selects the fielder list and Pitcher selects the pitcher list. Any other
			// type returns without redrawing.
			if (dataList.ExcellentScoreDataList.infoType == 0)
			{
				playerList = dataList.ExcellentScoreDataList.fielderList;
			}
			else if (dataList.ExcellentScoreDataList.infoType == PlayerScoreType.Pitcher)
			{
				playerList = dataList.ExcellentScoreDataList.pitcherList;
			}
			else
			{
				return;
			}
			excellentScore.SetData(playerList, dataList.ExcellentScoreDataList.infoType, teamLogoList, dataList.ExcellentScoreDataList.scoreNumber, selectedSeason);
		}

		/// <summary>
		/// 優秀選手スコアを優秀/良秀に並べ替える
		/// </summary>
		/// <param name="scoreNumber"></param>
		private void ChangeExcellentScoreNumber(int scoreNumber)
		{
			List<ExcellentPlayerList> playerList;
			// Same list choice as ChangeExcellentScore, but the scoreNumber passed in is only
			// drawn, not stored in ExcellentScoreDataList.
			if (dataList.ExcellentScoreDataList.infoType == 0)
			{
				playerList = dataList.ExcellentScoreDataList.fielderList;
			}
			else if (dataList.ExcellentScoreDataList.infoType == PlayerScoreType.Pitcher)
			{
				playerList = dataList.ExcellentScoreDataList.pitcherList;
			}
			else
			{
				return;
			}
			excellentScore.SetData(playerList, dataList.ExcellentScoreDataList.infoType, teamLogoList, scoreNumber, selectedSeason);
		}

		/// <summary>
		/// MVPスコア画面_表示内容変更
		/// </summary>
		/// <param name="type"></param>
		private void ChangeMvpScoreInfoType(MvpInfoType type)
		{
			switch (type)
			{
				case MvpInfoType.Daily:
					// The daily view indexes dailyReceiverList by the day already held in
					// mvpScore.SelectedDay. MvpInfoType values other than these three do nothing.
					mvpScore.SetDailyMvp(dataList.dailyMvpData.dailyReceiverList[mvpScore.SelectedDay]);
					break;
				case MvpInfoType.Title:
					mvpScore.SetTitleMvp(dataList.titleMvpData.titleReceiver, mvpScore.TitleType);
					break;
				case MvpInfoType.Season:
					mvpScore.SetSeasonMvp(dataList.seasonMvpData.seasonReceiver);
					break;
			}
		}

		/// <summary>
		/// MVPスコア画面_表示日変更
		/// </summary>
		/// <param name="day"></param>
		private void ChangeMvpScoreDay(int day)
		{
			// The day is stored on mvpScore first, so a later switch back to the daily view shows
			// the same day.
			mvpScore.SelectedDay = day;
			mvpScore.SetDailyMvp(dataList.dailyMvpData.dailyReceiverList[day]);
		}

		/// <summary>
		/// MVPスコア画面_表示種類変更
		/// </summary>
		/// <param name="type"></param>
		private void ChangeMvpScoreType(int type)
		{
			mvpScore.SetTitleMvp(dataList.titleMvpData.titleReceiver, (PlayerScoreType)type);
		}

		#endregion

		#region ScoreBoardManage

		/// <summary>
		/// スコアボードの次の値を表示.
		/// </summary>
		private void ShowNextScoreBoard(bool GameScene = false)
		{
			List<GameResultList> gameList;
			// Uses the same DateShowType-to-list mapping as CheckLastGame. Any other show type
			// leaves the scoreboard as it is.
			switch (DateShowType)
			{
				case CurrentDateShowType.NormalRace:
					gameList = gameResultList;
					break;
				case CurrentDateShowType.CTGameList:
					gameList = scheduleWindowCollection.CTResult.GetComponent<ClimaxTournamentResultValue>().gameResultList;
					break;
				case CurrentDateShowType.CTDate:
					gameList = climaxTournamentInfo.userGameResultList;
					break;
				case CurrentDateShowType.ChampionSeries:
					gameList = championSeriesInfo.gameResultList;
					break;
				case CurrentDateShowType.FriendlyMatchList:
					gameList = testMatchInfo.gameResultList;
					break;
				default:
					return;
			}

			int openGameIndex = gameList.FindIndex(x => x.gameId == ScoreBoardWorker.OpenGameId);

			// 現在開いている試合が一覧の最終試合の場合。もしくは被りの余円サヨナラ試合の場合
			if (openGameIndex + 1 > gameList.Count - 1) { return; }
			// Stops at the end of the list, and also when the next entry's homeResultMessage is 0.
			if (gameList[openGameIndex + 1].homeResultMessage == 0) { return; }

			// In the game scene the scoreboard is closed through UIBaseballHelper and NextScore is
			// flagged. In the pennant scene the existing ScoreBoard object is destroyed instead.
			if (GameScene)
			{
				UIBaseballHelper.CloseScoreBoard();
				ScoreBoardWorker.NextScore = true;
			}

			if (ScoreBoard != null && !GameScene)
			{
				DestroyImmediate(ScoreBoard.gameObject);
			}

			bool isLastGame = CheckLastGame(gameList[openGameIndex + 1].gameId);

			GameObject scoreboardObject = null;
			if (!GameScene)
			{
				// The new scoreboard goes under ScoreBoardParent in the pennant scene, or under
				// the active SceneWorker's root in the game scene, where it is also kept in
				// GameSceneScoreBoard and ScoreBoardReceiver.
				scoreboardObject = NGUITools.AddChild(ScoreBoardParent, ScoreBoardPrefab);
				ScoreBoard = scoreboardObject.GetComponent<ScoreBoardWorker>();
			}
			else
			{
				scoreboardObject = NGUITools.AddChild(MonoBehaviourSingleton<ApplicationCore>.Instance.GetComponent<SceneWorker>().Root.gameObject, ScoreBoardPrefab);
				GameSceneScoreBoard = scoreboardObject.GetComponent<ScoreBoardWorker>();
				ScoreBoardReceiver = new ScoreBoardWorker.ScoreBoardReceiver(
											result: gameList[openGameIndex + 1],
											season: selectedSeason,
											isLastGame: isLastGame);
			}

			// Records the newly shown game's id on the collection and raises the top bar depth
			// before the scoreboard coroutine starts.
			scoreBoardCollection.gameId = gameList[openGameIndex + 1].gameId;
			WindowManager.ChangeTopBarDepth(20, true);

			StartCoroutine(
				ScoreBoardWorker.SetScoreBoard(
					receiver: new ScoreBoardWorker.ScoreBoardReceiver(
						result: gameList[openGameIndex + 1],
						season: selectedSeason,
						isLastGame: CheckLastGame(gameList[openGameIndex + 1].gameId)),
					obj: scoreboardObject,
					gameScene: GameScene,
					onEnd: null));

			// When the newly shown game is the last one, the Next button fades out: the game-scene
			// board's button, or the collection's button in the pennant scene.
			if (GameScene && isLastGame)
			{
				CreatePlayTweenAnimation(
					GameSceneScoreBoard.NextButton.gameObject,
					PennantSceneAnimationType.FadeOut);
			}
			else if (isLastGame)
			{
				CreatePlayTweenAnimation(
					scoreBoardCollection.NextButton,
					PennantSceneAnimationType.FadeOut);
			}
		}

		/// <summary>
		/// 最後の試合かどうか.
		/// </summary>
		/// <returns><c>true</c>, if game was checked, <c>false</c> otherwise.</returns>
		/// <param name="gameId">Game identifier.</param>
		private bool CheckLastGame(long gameId)
		{
			// どこのゲームソースを利用するか判定.
			// 戦っているゲーム.
			// CTゲーム.
			// CTトーナメント.
			// CS.
			// 対外戦.
			List<GameResultList> gameList;
			// Picks the game list from DateShowType: the own-season list, the CT result list, the
			// CT user list, the champion series or the friendly matches. Any other type returns
			// false.
			switch (DateShowType)
			{
				case CurrentDateShowType.NormalRace:
					gameList = gameResultList;
					break;
				case CurrentDateShowType.CTGameList:
					gameList = scheduleWindowCollection.CTResult.GetComponent<ClimaxTournamentResultValue>().gameResultList;
					break;
				case CurrentDateShowType.CTDate:
					gameList = climaxTournamentInfo.userGameResultList;
					break;
				case CurrentDateShowType.ChampionSeries:
					gameList = championSeriesInfo.gameResultList;
					break;
				case CurrentDateShowType.FriendlyMatchList:
					gameList = testMatchInfo.gameResultList;
					break;
				default:
					return false;
			}
			int openGameIndex = gameList.FindIndex(x => x.gameId == gameId);

			// 現在開いている試合が一覧の最終試合の場合。サヨナラ余円試合の際に戦っていない被りのゲーム情報の場合
			if (openGameIndex >= gameList.Count - 1)
			{
				return true;
			}

			if (gameList[openGameIndex + 1].homeResultMessage == 0)
			{
				return true;
			}
			return false;
		}

		#endregion

		#region Public Function

		/// <summary>
		/// Lets other code read the season selected in the pennant scene without holding a worker
		/// reference. It returns -1 when no PennantSceneWorker is found.
		/// </summary>
		public static int GetSelectedSeason()
		{
			var worker = SceneManager.FindWorker<PennantSceneWorker>();

			if (worker == null) { return -1; }

			return worker.selectedSeason;
		}

		#endregion

		#region Request Method

		/// <summary>
		/// 試合結果の取得及び、データのセット.
		/// </summary>
		public void RequestGetScResultPennant(int pennant, long teamId)
		{
			var request = new GetScResultPennant();
			request.request.pennant = pennant;
			request.request.teamId = teamId;
			// Only this request carries selectedDay. The interleague request sends only the
			// pennant and team id.
			request.request.day = selectedDay;

			ProtocolManager.Request(request, -1f);

			request.onReceiveResponse += (s) =>
			{
				var data = s.responseObject as GetScResultPennant.Response;
				// Status 0 with at least one game loads the list. The current-date window fades in
				// only when gameResultList ends up non-empty.
				if (data.status == 0 && data.gameResults.Count > 0)
				{
					SetGameResultListDataNew(data);

					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
					if (!gameResultList.IsNullOrEmpty())
					{
						FadeInCurrentDateWindow(CurrentDateShowType.NormalRace);
						Game_Blank_Mode = false;
					}
				}
				else if (data.status == 1603)
				{
					OnReceivedUnknownGame();
				}
				else if (data.status == 1602 || data.gameResults.Count == 0)
				{
					Game_Blank_Mode = true;
					UnknownCollection.PennantRank.DeleteRanking();
					UnknownCollection.InterLeagueRank.DeleteRanking();
				}
			};
		}

		/// <summary>
		/// 試合結果の取得及び、データのセット.
		/// </summary>
		public void RequestGetScResultInterleagueGame(int pennant, long teamId)
		{
			var request = new GetScResultInterleagueGame();
			request.request.pennant = pennant;
			request.request.teamId = teamId;

			ProtocolManager.Request(request, -1f);

			request.onReceiveResponse += (s) =>
			{
				var data = s.responseObject as GetScResultInterleagueGame.Response;
				if (data.status == 0 && data.gameResults.Count > 0)
				{
					SetGameResultListDataNew(data);

					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
					if (!gameResultList.IsNullOrEmpty())
					{
						FadeInCurrentDateWindow(CurrentDateShowType.NormalRace);
						Game_Blank_Mode = false;
					}
				}
				else if (data.status == 1603)
				{
					OnReceivedUnknownGame();
				}
				else if (data.status == 1602 || data.gameResults.Count == 0)
				{
					Game_Blank_Mode = true;
					UnknownCollection.PennantRank.DeleteRanking();
					UnknownCollection.InterLeagueRank.DeleteRanking();
				}
				else
				{
					UnknownCollection.PennantRank.DeleteRanking();
					UnknownCollection.InterLeagueRank.DeleteRanking();
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(data.status);
				}
			};
		}

		/// <summary>
		/// チャンピオンシリーズ取得.
		/// </summary>
		/// <param name="pennant">Pennant.</param>
		public void RequestGetScResultPlayOff(int pennant)
		{
			var request = new GetScResultPlayOff();
			request.request.pennant = pennant;

			ProtocolManager.Request(request, -1f);

			request.onReceiveResponse += (s) =>
			{
				var data = s.responseObject as GetScResultPlayOff.Response;
				if (data.status == 0 && data.gameResults.Count > 0)
				{
					// A new ChampionSeriesInfo replaces the old one, and it is what
					// ShowNextScoreBoard reads in the ChampionSeries show type.
					championSeriesInfo = new ChampionSeriesInfo(data);
					scheduleWindowCollection.championSeries.GetComponent<ChampionSeriesValue>().SetData(championSeriesInfo, pennantTeamList, ownLeagueId, ownLeagueNameId);

					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
					FadeInCurrentDateWindow(CurrentDateShowType.ChampionSeries);
					Game_Blank_Mode = false;
				}
				else if (data.status == 1603)
				{
					OnReceivedUnknownGame();
				}
				else if (data.status == 1602 || data.gameResults.Count == 0)
				{
					Game_Blank_Mode = true;
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(data.status);
				}
			};
		}

		/// <summary>
		/// クライマックストーナメント取得.
		/// </summary>
		/// <param name="pennant">Pennant.</param>
		/// <param name="leagueId">League identifier.</param>
		public void RequestGetScResultClimax(int pennant, long leagueId)
		{
			var request = new GetScResultClimax();
			request.request.pennant = pennant;
			request.request.leagueId = leagueId;

			ProtocolManager.Request(request, -1f);

			request.onReceiveResponse += (s) =>
			{
				var data = s.responseObject as GetScResultClimax.Response;
				// Success here depends on tournamentGames rather than gameResults, and the window
				// shown is CTournament.
				if (data.status == 0 && data.tournamentGames.Count > 0)
				{
					climaxTournamentInfo = new ClimaxTournamentInfo();
					// The tournament view takes its league name from the header label's current
					// text, so that label must already be set.
					climaxTournamentInfo.SetData(data);
					scheduleWindowCollection.CTTournament.GetComponent<ClimaxTournamentValue>()
											 .SetTournamentData(ct: climaxTournamentInfo,
																							leagueName: headerCollection.leagueNameLabel.GetComponent<UILabel>().text);
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
					FadeInCurrentDateWindow(CurrentDateShowType.CTournament);
					Game_Blank_Mode = false;
				}
				else if (data.status == 1603)
				{
					OnReceivedUnknownGame();
				}
				else if (data.status == 1602 || data.tournamentGames.Count == 0)
				{
					Game_Blank_Mode = true;
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(data.status);
				}
			};
		}

		/// <summary>
		/// 外部戦取得.
		/// </summary>
		/// <param name="pennant">Pennant.</param>
		/// <param name="teamId">Team identifier.</param>
		public void RequestGetScResultStrengthening(int pennant, long teamId)
		{
			var request = new GetScResultStrengthening();
			request.request.pennant = pennant;
			request.request.teamId = teamId;

			ProtocolManager.Request(request, -1f);

			request.onReceiveResponse += (s) =>
			{
				var data = s.responseObject as GetScResultStrengthening.Response;
				if (data.status == 0 && data.gameResults.Count > 0)
				{
					// Results are ordered with SortResult before TestMatchInfo is built, so the
					// friendly match list and next-game stepping follow day, time and game count
					// order.
					data.gameResults.Sort((a, b) => SortResult(a, b));
					testMatchInfo = new TestMatchInfo(data, teamId);
					scheduleWindowCollection.testMatchSchedule.GetComponent<TestMatchValue>().SetData(testMatchInfo);
					Game_Blank_Mode = false;
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
					FadeInCurrentDateWindow(CurrentDateShowType.FriendlyMatchList);
				}
				else if (data.status == 1603)
				{
					OnReceivedUnknownGame();
				}
				else if (data.status == 1602 || data.gameResults.Count == 0)
				{
					Game_Blank_Mode = true;
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(data.status);
				}
			};
		}
		#endregion
	}
}
