/*
 * Fills a baseball score board prefab with one game's result, and from it opens the record window
 * and the game playback. Each static Set* coroutine finds the ScoreBoardWorker and sets its battle
 * type. It sets the dream-match flags through SetNpc for excite, dream, tournament and GvG games.
 * It then gets a GetScoreboardInfo.Response, either loaded through CoLoadScoreBoard or built by
 * ConvertScoreBoard from a ScoreboardInfo, and passes it to Show. Show stores OpenGameId and both
 * team ids, which the RequestGet* record methods and advice read later, so a board must be shown
 * before its buttons are used. Server answers and the static flags are shared by all boards, so
 * the board shown last decides them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Result;

namespace Zentenix
{
	/// <summary>
	/// Root component of a score board prefab. The static Set*ScoreBoard coroutines fill the board
	/// (ScoreBoardValues below it) for pennant, results, excite/dream/order match, tournament and GvG
	/// games; the board is the way into the match playback (UIBaseballHelper) and into advice.
	/// Server answers shared by all boards are kept in the static cacheCollection.
	/// </summary>
	public class ScoreBoardWorker : MonoBehaviourExtends
	{
		public enum BrowseGameType
		{
			None,
			ScoreBoard,
			Full,
			Digest,
		}

		public enum CallbackType
		{
			PreOpen,
			PostOpen,
		}

		/// <summary>What a score board knows of its game, also handed to the playback.</summary>
		public class ScoreBoardReceiver
		{
			public long GameId;
			public int Season;
			public int GameSeries;
			public int Day;
			public int PennantDay;
			public int ClimaxRound;
			public string GameCount = string.Empty;
			public long HomeTeamId;
			public long VisitorTeamId;
			public int HomeTeamLogo;
			public int VisitorTeamLogo;
			public int HomeTeamRank;
			public int VisitorTeamRank;
			public int OwnerLevel;
			public bool Victory;
			public bool IsLastGame;
			public int WinPitcherCardId;
			public int LosePitcherCardId;
			public int TutorialDHBatterCardId;

			public ScoreBoardReceiver()
			{
			}

			/// <summary>
			/// Copies all 19 fields one by one; a field added to the class stays at its default in
			/// the copy unless it is added here too.
			/// </summary>
			public ScoreBoardReceiver(ScoreBoardReceiver src)
			{
				GameId = src.GameId;
				Season = src.Season;
				GameSeries = src.GameSeries;
				Day = src.Day;
				PennantDay = src.PennantDay;
				ClimaxRound = src.ClimaxRound;
				GameCount = src.GameCount;
				HomeTeamId = src.HomeTeamId;
				VisitorTeamId = src.VisitorTeamId;
				HomeTeamLogo = src.HomeTeamLogo;
				VisitorTeamLogo = src.VisitorTeamLogo;
				HomeTeamRank = src.HomeTeamRank;
				VisitorTeamRank = src.VisitorTeamRank;
				OwnerLevel = src.OwnerLevel;
				Victory = src.Victory;
				IsLastGame = src.IsLastGame;
				WinPitcherCardId = src.WinPitcherCardId;
				LosePitcherCardId = src.LosePitcherCardId;
				TutorialDHBatterCardId = src.TutorialDHBatterCardId;
			}

			/// <summary>
			/// Season -1 makes Show print an empty season, since only a Season of 0 or more is
			/// turned into text.
			/// </summary>
			public ScoreBoardReceiver(GameResultList result) : this(result, -1, false)
			{
			}

			/// <summary>
			/// Day and PennantDay both come from result.PennantDay; OwnerLevel and the pitcher card
			/// ids keep their defaults.
			/// </summary>
			public ScoreBoardReceiver(GameResultList result, int season, bool isLastGame)
			{
				GameId = result.gameId;
				Season = season;
				GameSeries = result.gameSeries;
				Day = result.PennantDay;
				PennantDay = result.PennantDay;
				ClimaxRound = result.round;
				GameCount = result.gameCount;
				HomeTeamId = result.homeTeamId;
				VisitorTeamId = result.visitorTeamId;
				HomeTeamLogo = result.homeTeamLogo;
				VisitorTeamLogo = result.visitorTeamLogo;
				HomeTeamRank = result.HomeTeamRankNum;
				VisitorTeamRank = result.VisitorTeamRankNum;
				Victory = result.Victory;
				IsLastGame = isLastGame;
			}
		}

		/// <summary>
		/// Static, so an answer loaded for one board is reused by any later board of the same game
		/// id.
		/// </summary>
		public static GameScoreCache cacheCollection = new GameScoreCache();
		/// <summary>Game of the board opened last (read by advice and the result lists).</summary>
		public static long OpenGameId;
		/// <summary>
		/// Only RequestSetGameBrowseType writes it in this class.
		/// </summary>
		public static BrowseGameType GameBrowseType = BrowseGameType.None;
		/// <summary>
		/// Written by SetTournamentScoreBoard and sent by RequestGetTournamentRecord; being static,
		/// the tournament of the last tournament board opened is the one asked for.
		/// </summary>
		public static int tournamentId;
		/// <summary>Skip the result effect of the next board.</summary>
		public static bool CutEffect;
		/// <summary>The board is shown as the next one of a series (after the playback).</summary>
		public static bool NextScore;
		/// <summary>In a dream match, the visitor / home side is an NPB (computer) team.</summary>
		public static bool NpcVisitor;
		public static bool NpcHome;

		/// <summary>
		/// Handed to the playback in ViewInningScene, so its team ids and logos must match the game
		/// shown.
		/// </summary>
		public ScoreBoardReceiver Receiver = new ScoreBoardReceiver();
		public CommonDefine.GameBattleType BattleType = CommonDefine.GameBattleType.Pennant;
		public bool isDreamMatch;
		public int DreamMatchEventId;
		/// <summary>
		/// Set by Show from the board answer; the record requests and CreateRecordInfo use them to
		/// pick a side's team (First is the visitor).
		/// </summary>
		public long visitorTeamId;
		public long homeTeamId;
		public UIButton NextButton;

		public event AppUIEventHandler onOpenInningScene;
		public event AppUIEventHandler onClickNextButton;
		public event AppUIEventHandler onCloseScoreBoard;

		ScoreBoardValues scoreBoardValue;

		/// <summary>
		/// Looked up once, including inactive children; if none is found it stays null and the
		/// search runs again on the next read.
		/// </summary>
		public ScoreBoardValues ScoreBoardValue
		{
			get
			{
				if (scoreBoardValue == null)
				{
					scoreBoardValue = GetComponentInChildren<ScoreBoardValues>(true);
				}
				return scoreBoardValue;
			}
		}

		/// <summary>
		/// The Next button lambda reads onClickNextButton at click time, so handlers added after
		/// Awake still receive the click.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			if (NextButton != null)
			{
				EventDelegate.Add(NextButton.onClick, () => {
					if (onClickNextButton != null) onClickNextButton(this, null);
				});
			}
			if (ScoreBoardValue != null)
			{
				ScoreBoardValue.onClickAdvice += OnClickAdvice;
			}
		}

		void OnClickAdvice(object sender, object arg)
		{
			// アドバイスは OpenGameId の試合を見る
			SceneManager.AddScene(ScenePattern.Advice);
		}

		public static void RequestSetGameBrowseType(BrowseGameType type)
		{
			GameBrowseType = type;
		}

		/// <summary>
		/// Season and GameSeries are -1 and Day/PennantDay stay 0, so Show prints no season and a
		/// day of "0"; gameCount 3 becomes the text "3".
		/// </summary>
		public static ScoreBoardReceiver CreateSimpleReceiver(long gameId, long homeTeamId, int homeTeamLogo, long visitorTeamId, int visitorTeamLogo, int gameCount, bool isLastGame)
		{
			return new ScoreBoardReceiver() {
				GameId = gameId,
				Season = -1,
				GameSeries = -1,
				HomeTeamId = homeTeamId,
				HomeTeamLogo = homeTeamLogo,
				VisitorTeamId = visitorTeamId,
				VisitorTeamLogo = visitorTeamLogo,
				GameCount = gameCount.ToString(),
				IsLastGame = isLastGame,
			};
		}

		/// <summary>
		/// Turns the board of an excite/tournament/GvG game into the pennant score board answer:
		/// the first team bats first (visitor, num1), the second team is home (num2).
		/// </summary>
		public static GetScoreboardInfo.Response ConvertScoreBoard(ScoreboardInfo info)
		{
			// A null info returns a response with only default values; its lists are not created.
			var r = new GetScoreboardInfo.Response();
			if (info == null) return r;
			// A missing team is replaced by an empty result, so every field read below succeeds
			// and takes its default.
			var v = info.firstTeam ?? new MatchTeamResult();
			var h = info.secondTeam ?? new MatchTeamResult();
			r.visitorLogo = v.logo; r.visitorOwnerName = v.ownerName; r.visitorTeamName = v.teamName;
			r.visitorOwnerId = v.ownerId; r.visitorTeamId = v.teamId;
			r.visitorWin = v.winNum; r.visitorLose = v.loseNum; r.visitorDraw = v.drawNum; r.visitorSuccessive = v.successive;
			r.visitorTotalWin = v.totalWinNum; r.visitorTotalLose = v.totalLoseNum; r.visitorTotalDraw = v.totalDrawNum;
			r.homeLogo = h.logo; r.homeOwnerName = h.ownerName; r.homeTeamName = h.teamName;
			r.homeOwnerId = h.ownerId; r.homeTeamId = h.teamId;
			r.homeWin = h.winNum; r.homeLose = h.loseNum; r.homeDraw = h.drawNum; r.homeSuccessive = h.successive;
			r.homeTotalWin = h.totalWinNum; r.homeTotalLose = h.totalLoseNum; r.homeTotalDraw = h.totalDrawNum;

			r.scores = new List<Scores>();
			r.visitorHits = new List<InningInfo>(); r.visitorErrors = new List<InningInfo>();
			r.homeHits = new List<InningInfo>(); r.homeErrors = new List<InningInfo>();
			// The inning count is the longer of the two score lists. With 9 visitor innings and 8
			// home innings, inning 9 gets num1 from the visitor, num2 = -1, and home hits and
			// errors of 0. A missing visitor half gives 0 instead.
			int innings = Math.Max(v.scores == null ? 0 : v.scores.Count, h.scores == null ? 0 : h.scores.Count);
			for (int i = 0; i < innings; i++)
			{
				var vs = (v.scores != null && i < v.scores.Count) ? v.scores[i] : null;
				var hs = (h.scores != null && i < h.scores.Count) ? h.scores[i] : null;
				r.scores.Add(new Scores() { inningNo = i + 1, num1 = vs != null ? vs.runsScore : 0, num2 = hs != null ? hs.runsScore : -1 });
				r.visitorHits.Add(new InningInfo() { inningNo = i + 1, val = vs != null ? vs.hitNum : 0 });
				r.visitorErrors.Add(new InningInfo() { inningNo = i + 1, val = vs != null ? vs.errorNum : 0 });
				r.homeHits.Add(new InningInfo() { inningNo = i + 1, val = hs != null ? hs.hitNum : 0 });
				r.homeErrors.Add(new InningInfo() { inningNo = i + 1, val = hs != null ? hs.errorNum : 0 });
			}
			// Three total rows, numbered 1 to 3: runs scored, hits and runs against, visitor in
			// num1 and home in num2.
			r.results = new List<ResultInfo>() {
				new ResultInfo() { no = 1, num1 = v.runsScore, num2 = h.runsScore },
				new ResultInfo() { no = 2, num1 = v.hits, num2 = h.hits },
				new ResultInfo() { no = 3, num1 = v.runsAgainst, num2 = h.runsAgainst },
			};
			// A null pitcher yields an empty name and zero win, save and lose counts.
			SetPitcher(info.winPitcher, out r.winPitcherName, out r.winPitcherWin, out r.winPitcherSave, out r.winPitcherLose);
			SetPitcher(info.losePitcher, out r.losePitcherName, out r.losePitcherWin, out r.losePitcherSave, out r.losePitcherLose);
			SetPitcher(info.savePitcher, out r.savePitcherName, out r.savePitcherWin, out r.savePitcherSave, out r.savePitcherLose);
			// Null player lists become empty lists.
			r.visitorHomerunPlayers = v.homerunPlayers ?? new List<PlayerNames>();
			r.homeHomerunPlayers = h.homerunPlayers ?? new List<PlayerNames>();
			r.visitorPitcherRelay = v.pitchersRelay ?? new List<PlayerNames>();
			r.homePitcherRelay = h.pitchersRelay ?? new List<PlayerNames>();
			r.spectator = info.spectator;
			r.point = info.point;
			r.stadiumLevel = info.stadiumLevel;
			r.fanclubMember = info.fanclubMember;
			r.population = info.population;
			r.gameInformation = info.teamInformation;
			// A converted answer always has rank -1 for both teams; Show passes these ranks on to
			// SetViewData.
			r.visitorTeamRank = -1;
			r.homeTeamRank = -1;
			return r;
		}

		static void SetPitcher(GamePitcherInfo p, out string name, out int win, out int save, out int lose)
		{
			name = p != null ? p.name : string.Empty;
			win = p != null ? p.winNum : 0;
			save = p != null ? p.saveNum : 0;
			lose = p != null ? p.loseNum : 0;
		}

		//--------------------------------------------------------------
		// opening boards
		//--------------------------------------------------------------

		/// <summary>Pennant / result board from a receiver: loads the board answer (cached per game) and shows it.</summary>
		public static IEnumerator SetScoreBoard(ScoreBoardReceiver receiver, GameObject obj, bool gameScene = false, Action onEnd = null)
		{
			// Without a worker, or when the load fails, the coroutine ends without calling onEnd.
			var worker = obj.GetComponent<ScoreBoardWorker>();
			if (worker == null) yield break;
			worker.Receiver = receiver;
			GetScoreboardInfo.Response response = null;
			// Started on the worker, so the load stops if the board object is destroyed first.
			yield return worker.StartCoroutine(CoLoadScoreBoard(receiver.GameId, r => response = r));
			if (response == null) yield break;
			worker.Show(receiver.GameId, response, gameScene, null);
			if (onEnd != null) onEnd();
		}

		/// <summary>Board for a game id; a null response is loaded. callback gets PreOpen before and PostOpen after it shows.</summary>
		public static IEnumerator SetScoreBoard(long gameId, ScoreBoardWorker worker, GetScoreboardInfo.Response response, Action<CallbackType> callback)
		{
			if (worker == null) yield break;
			// Only GameId and the team fields are written; any other Receiver fields keep earlier
			// values.
			if (worker.Receiver == null) worker.Receiver = new ScoreBoardReceiver();
			worker.Receiver.GameId = gameId;
			// A response passed in is shown as it is and is not stored in the cache.
			if (response == null)
			{
				yield return worker.StartCoroutine(CoLoadScoreBoard(gameId, r => response = r));
				if (response == null) yield break;
			}
			worker.Receiver.HomeTeamId = response.homeTeamId;
			worker.Receiver.VisitorTeamId = response.visitorTeamId;
			worker.Receiver.HomeTeamLogo = response.homeLogo;
			worker.Receiver.VisitorTeamLogo = response.visitorLogo;
			worker.Receiver.HomeTeamRank = response.homeTeamRank;
			worker.Receiver.VisitorTeamRank = response.visitorTeamRank;
			// PreOpen comes before Show fills the board and PostOpen after, both in the same
			// frame.
			if (callback != null) callback(CallbackType.PreOpen);
			worker.Show(gameId, response, false, null);
			if (callback != null) callback(CallbackType.PostOpen);
		}

		/// <summary>
		/// Like every Set* coroutine, nothing runs until the returned enumerator is iterated, for
		/// example by StartCoroutine.
		/// </summary>
		public static IEnumerator SetExciteScoreBoard(long gameId, ScoreboardInfo info, bool gameScene, GameObject obj, Action onEnd, TeamNo npbTeam)
		{
			var worker = obj.GetComponent<ScoreBoardWorker>();
			if (worker == null) yield break;
			worker.BattleType = CommonDefine.GameBattleType.ExciteMatch;
			worker.isDreamMatch = false;
			// SetNpc reuses flags already cached for this game id, even if they were made as a
			// dream match.
			SetNpc(gameId, info, false);
			worker.Show(gameId, ConvertScoreBoard(info), gameScene, info);
			if (onEnd != null) onEnd();
		}

		public static IEnumerator SetDreamMatchScoreBoard(long gameId, int eventId, ScoreboardInfo info, bool gameScene, GameObject obj, Action onEnd, TeamNo npbTeam)
		{
			var worker = obj.GetComponent<ScoreBoardWorker>();
			if (worker == null) yield break;
			worker.BattleType = CommonDefine.GameBattleType.ExciteMatch;
			worker.isDreamMatch = true;
			worker.DreamMatchEventId = eventId;
			SetNpc(gameId, info, true);
			worker.Show(gameId, ConvertScoreBoard(info), gameScene, info);
			if (onEnd != null) onEnd();
		}

		public static IEnumerator SetTournamentScoreBoard(int tournament, long gameId, ScoreboardInfo info, bool gameScene, GameObject obj, Action onEnd)
		{
			var worker = obj.GetComponent<ScoreBoardWorker>();
			if (worker == null) yield break;
			// Written before Show so that the record requests of this board send this tournament.
			tournamentId = tournament;
			worker.BattleType = CommonDefine.GameBattleType.Tournament;
			worker.isDreamMatch = false;
			SetNpc(gameId, info, false);
			worker.Show(gameId, ConvertScoreBoard(info), gameScene, info);
			if (onEnd != null) onEnd();
		}

		public static IEnumerator SetGvgScoreBoard(long gameId, ScoreboardInfo info, ScoreBoardWorker worker, int gameCount, bool isLastGame)
		{
			if (worker == null) yield break;
			// BattleType must be set before Show, because SetViewData uses it to bind the record
			// buttons.
			worker.BattleType = CommonDefine.GameBattleType.Gvg;
			worker.isDreamMatch = false;
			SetNpc(gameId, info, false);
			// Home is secondTeam and visitor is firstTeam, the same sides ConvertScoreBoard uses;
			// a missing team gives id and logo 0.
			worker.Receiver = CreateSimpleReceiver(gameId,
				info != null && info.secondTeam != null ? info.secondTeam.teamId : 0, info != null && info.secondTeam != null ? info.secondTeam.logo : 0,
				info != null && info.firstTeam != null ? info.firstTeam.teamId : 0, info != null && info.firstTeam != null ? info.firstTeam.logo : 0,
				gameCount, isLastGame);
			worker.Show(gameId, ConvertScoreBoard(info), false, info);
			if (worker.NextButton != null)
			{
				// The Next button is hidden on the last game of the series and shown otherwise.
				NGUITools.SetActive(worker.NextButton.gameObject, !isLastGame);
			}
		}

		/// <summary>In a dream match the side that is not the user's team is the NPB team; kept per game in ExciteNpcCache.</summary>
		static void SetNpc(long gameId, ScoreboardInfo info, bool dreamMatch)
		{
			List<bool> npc;
			// The first call for a game fixes its flags; later calls for the same game only read
			// them back.
			if (!cacheCollection.ExciteNpcCache.TryGetValue(gameId, out npc))
			{
				// With no team info, own is 0, so any team with a non-zero id counts as non-user.
				// For example, own 10, first team 10 and second team 20 in a dream match gives
				// visitor false and home true.
				long own = ApplicationModel.Instance.teamInfo != null ? ApplicationModel.Instance.teamInfo.teamId : 0;
				bool visitor = dreamMatch && info != null && info.firstTeam != null && info.firstTeam.teamId != own;
				bool home = dreamMatch && info != null && info.secondTeam != null && info.secondTeam.teamId != own;
				npc = new List<bool>() { visitor, home };
				cacheCollection.ExciteNpcCache[gameId] = npc;
			}
			NpcVisitor = npc[0];
			NpcHome = npc[1];
		}

		static IEnumerator CoLoadScoreBoard(long gameId, Action<GetScoreboardInfo.Response> onLoaded)
		{
			GetScoreboardInfo.Response response;
			if (!cacheCollection.ScoreBoardCache.TryGetValue(gameId, out response))
			{
				var service = new GetScoreboardInfo();
				service.request.gameId = gameId;
				service.request.teamId = ApplicationModel.Instance.teamInfo != null ? ApplicationModel.Instance.teamInfo.teamId : 0;
				// The team id sent is the user's own team, or 0 without team info.
				yield return ProtocolManager.Request(service);
				response = service.response;
				// A failed or refused answer reports null and is not cached, so the next open asks
				// the server again.
				if (response == null || response.status != 0)
				{
					onLoaded(null);
					yield break;
				}
				cacheCollection.ScoreBoardCache[gameId] = response;
			}
			onLoaded(response);
		}

		/// <summary>Fills ScoreBoardValues with both teams and plays the score animation.</summary>
		void Show(long gameId, GetScoreboardInfo.Response response, bool gameScene, ScoreboardInfo info)
		{
			// OpenGameId and the team ids are set before the null check, so advice and record
			// requests follow this game even without ScoreBoardValues.
			OpenGameId = gameId;
			visitorTeamId = response.visitorTeamId;
			homeTeamId = response.homeTeamId;
			var values = ScoreBoardValue;
			if (values == null) return;

			// Season is empty for a Season below 0; PennantDay and GameCount are used as stored,
			// so an unset day shows "0".
			string season = Receiver != null && Receiver.Season >= 0 ? Receiver.Season.ToString() : string.Empty;
			string day = Receiver != null ? Receiver.PennantDay.ToString() : string.Empty;
			string count = Receiver != null ? Receiver.GameCount : string.Empty;
			var visitor = new ScoreBoardTeamInfo(season, day, count, gameId);
			visitor.SetVisitorData(response);
			var home = new ScoreBoardTeamInfo(season, day, count, gameId);
			home.SetHomeData(response);

			long own = ApplicationModel.Instance.teamInfo != null ? ApplicationModel.Instance.teamInfo.teamId : 0;
			values.GameSceneFlag = gameScene;
			// The game counts as the user's own when either side is the user's team.
			values.UserGame = visitor.teamId == own || home.teamId == own;
			values.CreateTeamInfo(response);
			// Visitor is set before home, each with its rank from the answer and the board's
			// battle type.
			values.SetViewData(visitor, visitor.teamId, cacheCollection.BaseballSceneCache, response.visitorTeamRank, BattleType);
			values.SetViewData(home, home.teamId, cacheCollection.BaseballSceneCache, response.homeTeamRank, BattleType);
			values.EnableAdviceButton(response.enableAdvice != 0);
			// Show does not clear CutEffect, so it also holds for later boards until it is
			// changed.
			if (!CutEffect)
			{
				StartScoreBoardAnimation();
			}
		}

		public void StartScoreBoardAnimation()
		{
			if (ScoreBoardValue != null)
			{
				ScoreBoardValue.ShowScores();
			}
		}

		public void EnableAdviceButton(bool enable)
		{
			if (ScoreBoardValue != null)
			{
				ScoreBoardValue.EnableAdviceButton(enable);
			}
		}

		// ScoreBoardValues.SetViewData binds each side's record button by name to the one of these for the board's
		// battle type, with the side. Each asks the record of that side in the game shown, the side (1 first, 2 second)
		// as the request's type (GetFirstLastResults: its inning, the half) and as the second key of its cache in
		// cacheCollection, and shows the answer in the record window (RecordValues below the board).
		public void RequestGetFirstLastResults(BattingType side)
		{
			// Only this request sends the side as inning and a team id; the other record requests
			// send the side as type.
			var service = new GetFirstLastResults();
			service.request.gameId = OpenGameId;
			service.request.inning = (int)side;
			service.request.teamId = side == BattingType.First ? visitorTeamId : homeTeamId;
			RequestRecord(service, cacheCollection.FirstLastResultCache, side, r => r.status, r => {
				var record = CreateRecordInfo(side, r.logo, r.name, r.blowResults, r.pitcherResults, r.defenseResults);
				record.TeamColorInfoSet(r);
				return record;
			});
		}

		public void RequestGetExciteMatchRecord(BattingType side)
		{
			var service = new GetExciteMatchRecord();
			service.request.gameId = OpenGameId;
			service.request.type = (int)side;
			RequestRecord(service, cacheCollection.ExciteMatchRecordCache, side, r => r.status, r => {
				var record = CreateRecordInfo(side, r.logo, r.name, r.battingRecords, r.pitcherRecords, r.defenseRecords);
				record.TeamColorInfoSet(r);
				return record;
			});
		}

		public void RequestGetDreamMatchRecord(BattingType side)
		{
			var service = new GetExciteMatchSeriesRecord();
			service.request.gameId = OpenGameId;
			service.request.type = (int)side;
			// RecordInfo has no TeamColorInfoSet for GetExciteMatchSeriesRecord: its team colours and manager are not set.
			RequestRecord(service, cacheCollection.DreamMatchRecordCache, side, r => r.status, r => {
				var record = CreateRecordInfo(side, r.logo, r.name, r.battingRecords, r.pitcherRecords, r.defenseRecords);
				// Read from the static flags, which were set by the last SetNpc call.
				record.isDreamMatchNpb = side == BattingType.First ? NpcVisitor : NpcHome;
				return record;
			});
		}

		public void RequestGetTournamentRecord(BattingType side)
		{
			var service = new GetTournamentRecord();
			service.request.tournamentId = tournamentId;
			service.request.gameId = OpenGameId;
			service.request.type = (int)side;
			RequestRecord(service, cacheCollection.TournamentRecordCache, side, r => r.status, r => {
				var record = CreateRecordInfo(side, r.logo, r.name, r.battingRecords, r.pitcherRecords, r.defenseRecords);
				record.TeamColorInfoSet(r);
				return record;
			});
		}

		public void RequestGetGvgGameRecord(BattingType side)
		{
			var service = new GetGvgGameRecord();
			service.request.gameId = OpenGameId;
			service.request.type = (int)side;
			RequestRecord(service, cacheCollection.GvgRecordCache, side, r => r.status, r => {
				var record = CreateRecordInfo(side, r.logo, r.name, r.battingRecords, r.pitcherRecords, r.defenseRecords);
				record.TeamColorInfoSet(r);
				return record;
			});
		}

		/// <summary>The side's record, from the cache or the server; an answer refused shows the server's error.</summary>
		void RequestRecord<T>(ProtocolServiceBase service, MultipleDictionary<long, int, T> cache, BattingType side, Func<T, int> status, Func<T, RecordInfo> toRecord) where T : ProtocolResponse
		{
			// The game id is captured now, so the answer is cached under the game asked for even
			// if another board changes OpenGameId before it arrives.
			long gameId = OpenGameId;
			// The handler is added before the cache check, so a cached answer goes through the
			// same path that caches it and fills the window.
			service.onReceiveResponse += s => {
				var response = s.responseObject as T;
				if (status(response) != 0)
				{
					SystemDialogManager.Instance.ShowServerError(status(response));
					return;
				}
				// Keyed by game and side, so each side's record is cached separately.
				cache[gameId, (int)side] = response;
				// The window is looked up when the answer arrives, including inactive ones;
				// without one, the answer is still cached but nothing is shown.
				var window = GetComponentInChildren<RecordValues>(true);
				if (window != null) window.SetViewData(toRecord(response));
			};
			T cached;
			if (cache.TryGetValue(gameId, (int)side, out cached))
			{
				service.responseObject = cached;
				service.ReceiveResponse();
			}
			else
			{
				ProtocolManager.Request(service);
			}
		}

		/// <summary>The record window's data of a side: its team (id from the board, logo and name from the answer) and its players' lines.</summary>
		RecordInfo CreateRecordInfo(BattingType side, int logo, string name, List<BlowResult> batting, List<PitcherResult> pitching, List<DefenseResult> defense)
		{
			// The team id comes from this board's stored ids, not from the answer; the three
			// player lists are converted element by element.
			return new RecordInfo() {
				battinType = side,
				TeamId = side == BattingType.First ? visitorTeamId : homeTeamId,
				teamLogo = logo,
				teamName = name,
				blowResults = batting.ConvertAll<RecordInfoBattingPlayer>(r => r),
				pitcherResults = pitching.ConvertAll<RecordInfoPitchingPlayer>(r => r),
				defenseResults = defense.ConvertAll<RecordInfoDefensePlayer>(r => r),
			};
		}

		/// <summary>Plays the chosen part of the game (from the inning detail of the board).</summary>
		public void ViewInningScene(GetBaseballSceneInfo.Response response, UIBaseballHelper.Inning inning)
		{
			// The event is raised even when response is null, before that check returns.
			if (onOpenInningScene != null)
			{
				onOpenInningScene(this, inning);
			}
			if (response == null) return;
			// A given inning plays just that part; a null inning plays the whole game as a Normal
			// scene.
			UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(response, Receiver,
				inning != null ? UIBaseballHelper.SceneType.Inning : UIBaseballHelper.SceneType.Normal, 0, inning));
		}

		/// <summary>GvG: plays the whole game at once, without showing the board.</summary>
		public void OpenGvgViewGameOnly(long gameId)
		{
			// No board is shown here, so visitorTeamId, homeTeamId and Receiver keep their
			// previous values.
			OpenGameId = gameId;
			BattleType = CommonDefine.GameBattleType.Gvg;
			StartCoroutine(CoOpenGvgViewGameOnly(gameId));
		}

		IEnumerator CoOpenGvgViewGameOnly(long gameId)
		{
			GetGvgGameSceneData.Response data;
			// A failed load ends silently, with no playback and nothing cached.
			if (!cacheCollection.GvgSceneDataCache.TryGetValue(gameId, out data))
			{
				var service = new GetGvgGameSceneData();
				service.request.gameId = gameId;
				yield return ProtocolManager.Request(service);
				data = service.response;
				if (data == null || data.status != 0) yield break;
				cacheCollection.GvgSceneDataCache[gameId] = data;
			}
			ViewInningScene(EventAllStarsSceneManager.ConvertSceneData(data, gameId), null);
		}

		/// <summary>Closes this board.</summary>
		public void EndScoreBoardCurrent()
		{
			// Handlers run while the board still exists; Unity removes the object at the end of
			// the frame.
			if (onCloseScoreBoard != null)
			{
				onCloseScoreBoard(this, null);
			}
			Destroy(gameObject);
		}
	}
}
