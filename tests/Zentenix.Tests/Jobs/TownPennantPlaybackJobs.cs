using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.Baseball;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Tests
{
	/// <summary>Job 40: the match recording GetBaseballSceneInfo brings is decoded as the match scene opens (UIBaseballHelper) and asked about (BaseballSceneQuery).</summary>
	public class MatchPlaybackJob
	{
		static uint Tag(string s)
		{
			return (uint)(s[0] | (s[1] << 8) | (s[2] << 16) | (s[3] << 24));
		}

		static void Chunk(List<uint> words, string tag, List<uint> body)
		{
			words.Add(Tag(tag));
			words.Add((uint)(body.Count * 4));
			words.AddRange(body);
		}

		static List<uint> Team(int side, int playerId)
		{
			var body = new List<uint> { (uint)side, 1 };
			var record = new uint[27];
			record[0] = 1; // roster type (catcher slot)
			record[1] = 1; // batting order
			record[2] = (uint)playerId;
			body.AddRange(record);
			return body;
		}

		/// <summary>A pitching scene: 64 words; the batter's result in slot 0, bases 1 to 3 empty.</summary>
		static List<uint> Pitch(ConstBaseballScene.PitBatType result, ConstBaseballScene.RunnerResultType batter, int batterGoal)
		{
			var w = new uint[64];
			w[9] = (uint)result;
			w[14] = (uint)batterGoal;
			w[18] = (uint)(int)batter;
			for (int i = 19; i < 22; i++)
			{
				w[i] = unchecked((uint)-1);
			}
			w[23] = batter == ConstBaseballScene.RunnerResultType.Homein ? 1u : 0u;
			w[27] = batter == ConstBaseballScene.RunnerResultType.Homein ? (uint)ConstBaseballCommon.BaseId.Num : 0u;
			return new List<uint>(w);
		}

		static byte[] Recording(int version)
		{
			var body = new List<uint>();
			Chunk(body, "MTMD", Team(0, 501));
			Chunk(body, "MTMD", Team(1, 601));
			// top of the 1st: a home run (pitch + batted scene + item chunk), then three strikeouts
			Chunk(body, "MSPB", Pitch(ConstBaseballScene.PitBatType.Batted, ConstBaseballScene.RunnerResultType.Homein, 4));
			var batted = new uint[14];
			batted[0] = 1;
			batted[1] = (uint)ConstBaseballCommon.BattedResultType.Hit;
			batted[5] = 4;
			Chunk(body, "MSBT", new List<uint>(batted));
			Chunk(body, "MITM", new List<uint> { 0 });
			for (int i = 0; i < 6; i++)
			{
				// three outs for the visitor, then three for the home side
				Chunk(body, "MSPB", Pitch(ConstBaseballScene.PitBatType.StrikeOut, ConstBaseballScene.RunnerResultType.Fout, 0));
			}
			body.Add(Tag("MEND"));
			body.Add(0);
			var words = new List<uint> { Tag("MBIN"), 8, (uint)version, (uint)(body.Count * 4) };
			words.AddRange(body);
			var bytes = new byte[words.Count * 4];
			for (int i = 0; i < words.Count; i++)
			{
				BitConverter.GetBytes(words[i]).CopyTo(bytes, i * 4);
			}
			return bytes;
		}

		/// <summary>The recording comes with GetBaseballSceneInfo and goes to UIBaseballHelper.ChangeScene, which decodes it before the match scene.</summary>
		static BaseballSceneData Play(byte[] recording)
		{
			using (var game = new Game())
			{
				game.BootToTop();
				game.Server.SetAnswer("GetBaseballSceneInfo", new GetBaseballSceneInfo.Response
				{
					status = 0, staduimType = 2, sceneData = recording,
					visitorPlayerList = new List<ViewMatchPlayer>(), homePlayerList = new List<ViewMatchPlayer>(),
				});
				var service = new GetBaseballSceneInfo();
				service.request.gameId = 77;
				GetBaseballSceneInfo.Response got = null;
				service.onReceiveResponse += s => got = s.responseObject as GetBaseballSceneInfo.Response;
				ProtocolManager.Request(service);
				Assert.True(game.Run(() => got != null));
				bool played = UIBaseballHelper.ChangeScene(new UIBaseballHelper.Param { data = got, gameId = service.request.gameId, type = UIBaseballHelper.SceneType.Normal });
				Assert.Equal(played, UIBaseballHelper.sceneInfo.sceneData != null);
				return UIBaseballHelper.sceneInfo.sceneData;
			}
		}

		[Fact]
		public void DecodesTheRecordingAndAnswersInningsScoreAndAtBats()
		{
			BaseballSceneData scene = Play(Recording(1200));

			Assert.Equal(BaseballSceneDataSerializer.ErrorType.Success, BaseballSceneDataUtility.LastErrorType);
			Assert.Equal(7, scene.AtBatDataNum); // the batted and item chunks belong to the home run's pitch
			Assert.Equal(2, scene.InningDataNum);
			Assert.Equal(4, scene.GetInningData(0).AtBatData.Count);
			Assert.Equal(ConstBaseballCommon.InningSide.Bottom, scene.GetInningData(1).InningSide);
			Assert.Equal(1, scene.GetTotalScore(ConstBaseballCommon.TeamSide.Visitor));
			Assert.Equal(0, scene.GetTotalScore(ConstBaseballCommon.TeamSide.Home));
			Assert.Equal(1, scene.GetTeamHitCount(ConstBaseballCommon.TeamSide.Visitor));
			// the players of the team chunks fill the empty rosters
			Assert.Equal(501, scene.GetTeamData(ConstBaseballCommon.TeamSide.Visitor).getPlayerDataFromRosterIndex(1).PlayerId);
			Assert.Equal(601, scene.GetTeamData(ConstBaseballCommon.TeamSide.Home).getPlayerDataFromRosterIndex(1).PlayerId);
			BaseballSceneAtBatData homeRun = scene.GetAtBatData(0);
			Assert.True(BaseballSceneQuery.IsHR(homeRun.BattedResultInfo));
			Assert.True(BaseballSceneQuery.IsHomeIn(homeRun));
			Assert.False(BaseballSceneQuery.IsHR(scene.GetAtBatData(1).BattedResultInfo));
			scene.SetAtBatIndex(4);
			Assert.True(BaseballSceneQuery.IsFirstPitchToInning(scene));
		}

		[Fact]
		public void ADamagedRecordingTakesTheErrorPath()
		{
			Assert.Null(Play(Recording(1100)));
			Assert.Equal(BaseballSceneDataSerializer.ErrorType.IllegalVersion, BaseballSceneDataUtility.LastErrorType);

			byte[] cut = Recording(1200);
			Array.Resize(ref cut, cut.Length - 12); // MEND and the last word of the last pitch chunk lost
			Assert.Null(Play(cut));
			Assert.Equal(BaseballSceneDataSerializer.ErrorType.IllegalBinSize, BaseballSceneDataUtility.LastErrorType);

			byte[] packed = Recording(1200);
			BitConverter.GetBytes(Tag("MBZP")).CopyTo(packed, 0); // says zlib, but the body is not
			Assert.Null(Play(packed));
			Assert.Equal(BaseballSceneDataSerializer.ErrorType.UnCompressFailed, BaseballSceneDataUtility.LastErrorType);
		}
	}

	/// <summary>Job 36: the event log scene asks GetEventLog and lists the rows it can show; a tab shows one category.</summary>
	public class EventLogJob
	{
		static EventLog Log(Event.EventLogType category, string date, int eventId)
		{
			return new EventLog { category = (int)category, date = date, eventId = eventId, textValues = new List<TextValue> { new TextValue { type = 0, value = 3 } } };
		}

		static T Child<T>(GameObject parent, string name) where T : Component
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go.AddComponent<T>();
		}

		static List<string> Rows(EventLogPanel panel)
		{
			var rows = new List<string>();
			foreach (Transform row in panel.ScrollView.transform)
			{
				var value = row.GetComponent<EventLogValue>();
				rows.Add(value.DateLabel.text + " " + value.EventIcon.spriteName);
			}
			return rows;
		}

		[Fact]
		public void ListsTheLogAndFiltersByTab()
		{
			using (var game = new Game())
			{
				game.Core();
				SceneManager.AddScene(ScenePattern.EventLog);
				game.Run(() => false, 0.2);
				game.Server.SetAnswer("GetEventLog", new GetEventLog.Response
				{
					status = 0,
					eventLogs = new List<EventLog>
					{
						Log(Event.EventLogType.Season, "04/01", 10039),
						Log(Event.EventLogType.Team, "04/02", 10002),
						Log(Event.EventLogType.Hometown, "04/03", 424242), // no template: a town row takes the facility one
						Log(Event.EventLogType.Team, "04/04", 424243),     // no template and not a town row: left out
					},
				});

				// The scene's objects: the panel, its scroll view and the row prefab.
				var row = new GameObject("EventLogValue");
				row.AddComponent<BoxCollider>().size = new Vector3(600, 100, 1);
				var value = row.AddComponent<EventLogValue>();
				value.EventIcon = Child<UISprite>(row, "Icon");
				value.DateLabel = Child<UILabel>(row, "Date");
				value.ExplainLabel = Child<UILabel>(row, "Explain");
				var panel = new GameObject("EventLogPanel").AddComponent<EventLogPanel>();
				panel.EventLogPrefab = row;
				panel.ScrollView = Child<UIPanel>(panel.gameObject, "ScrollView").gameObject.AddComponent<UIScrollViewCustom>();
				panel.ScrollView.verticalScrollBar = Child<UIScrollBar>(panel.gameObject, "ScrollBar");
				panel.Buttons = new EventLogPanel.ButtonCollection
				{
					AllButton = Child<UIButtonCustom>(panel.gameObject, "All"), SeasonButton = Child<UIButtonCustom>(panel.gameObject, "Season"),
					TeamButton = Child<UIButtonCustom>(panel.gameObject, "Team"), TownButton = Child<UIButtonCustom>(panel.gameObject, "Town"),
					CloseButton = Child<UIButtonCustom>(panel.gameObject, "Close"),
				};
				var worker = new GameObject("EventLogSceneWorker").AddComponent<EventLogSceneWorker>();
				worker.Panel = panel;

				Assert.True(game.Run(() => panel.ScrollView.transform.childCount == 3));
				Assert.Equal(new[] { "04/01 UIparts_icon_season", "04/02 UIparts_icon_team", "04/03 UIparts_icon_hometown" }, Rows(panel));
				Assert.Single(game.Server.Received("GetEventLog"));

				panel.Buttons.TeamButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Assert.True(game.Run(() => panel.ScrollView.transform.childCount == 1));
				Assert.Equal(new[] { "04/02 UIparts_icon_team" }, Rows(panel));
			}
		}
	}

	/// <summary>Job 6: a pennant game's score board, loaded by ScoreBoardWorker from GetScoreboardInfo and split by side.</summary>
	public class PennantScoreBoardJob
	{
		static GetScoreboardInfo.Response Board(int status)
		{
			var none = new List<InningInfo>();
			var names = new List<PlayerNames>();
			return new GetScoreboardInfo.Response
			{
				status = status, visitorTeamId = 55, homeTeamId = 66, visitorOwnerId = 505, homeOwnerId = 606, stadiumLevel = 3, medal = 4, medalPlatinum = 1,
				// per inning: num1 the visitor, num2 the home side
				scores = new List<Scores> { new Scores { inningNo = 1, num1 = 1, num2 = 0 }, new Scores { inningNo = 2, num1 = 0, num2 = 2 }, new Scores { inningNo = 3, num1 = 0, num2 = 1 } },
				results = new List<ResultInfo> { new ResultInfo { no = 1, num1 = 1, num2 = 3 }, new ResultInfo { no = 2, num1 = 4, num2 = 7 } },
				visitorHits = none, visitorErrors = none, homeHits = none, homeErrors = none,
				visitorHomerunPlayers = names, homeHomerunPlayers = names, visitorPitcherRelay = names, homePitcherRelay = names,
				winPitcherName = "W", losePitcherName = "L", savePitcherName = "S",
			};
		}

		[Fact]
		public void LoadsTheBoardAndSplitsItBySide()
		{
			using (var game = new Game())
			{
				game.Core();
				// the user's owner and team are the visitor (what LoginSceneWorker.ImportLoginServiceResponce stores)
				ApplicationModel.Instance.userInfo = new UserInfo { ownerId = 505 };
				ApplicationModel.Instance.teamInfo = new TeamInfo { teamId = 55 };
				game.Server.SetAnswer("GetScoreboardInfo", Board(0));
				var worker = new GameObject("ScoreBoard").AddComponent<ScoreBoardWorker>();
				bool shown = false;
				worker.StartCoroutine(ScoreBoardWorker.SetScoreBoard(new ScoreBoardWorker.ScoreBoardReceiver { GameId = 7001 }, worker.gameObject, false, () => shown = true));

				Assert.True(game.Run(() => shown));
				Assert.Equal(7001, ScoreBoardWorker.OpenGameId);
				GetScoreboardInfo.Response board = ScoreBoardWorker.cacheCollection.ScoreBoardCache[7001];
				var visitor = new ScoreBoardTeamInfo("1", "2", "", 7001);
				visitor.SetVisitorData(board);
				var home = new ScoreBoardTeamInfo("1", "2", "", 7001);
				home.SetHomeData(board);
				Assert.Equal(new[] { 1, 0, 0 }, visitor.scores);
				Assert.Equal(new[] { 0, 2, 1 }, home.scores);
				Assert.Equal(3, home.runsScore);
				Assert.Equal(7, home.allHits);
				Assert.Equal(Zentenix.Result.GameResultMessageType.Win, home.message);
				Assert.Equal(Zentenix.Result.GameResultMessageType.Lose, visitor.message);
				// medals go to the user's own side only
				Assert.Equal(4, visitor.pennantMedalNum);
				Assert.Equal(0, home.pennantMedalNum);
				Assert.Equal(Zentenix.Result.ResultMatchType.Visitor, home.commonData.matchType);
				Assert.NotEqual("3", home.commonData.stadiumLevel); // the stadium is shown to its home owner only

				// a board the server refuses is neither kept nor shown
				game.Server.SetAnswer("GetScoreboardInfo", Board(1));
				bool shownAgain = false;
				worker.StartCoroutine(ScoreBoardWorker.SetScoreBoard(new ScoreBoardWorker.ScoreBoardReceiver { GameId = 7002 }, worker.gameObject, false, () => shownAgain = true));
				game.Run(() => false, 1);
				Assert.False(shownAgain);
				Assert.False(ScoreBoardWorker.cacheCollection.ScoreBoardCache.ContainsKey(7002));
				Assert.Equal(7001, ScoreBoardWorker.OpenGameId);
			}
		}
	}
}
