// Tests of the match recording decoded for the playback, the event log, and the pennant season
// (a game's score board, the team record page), each through its own code as the program joins it. The scenes' prefabs
// are not in the tree, so each test makes the objects the path touches. The hometown is in HomeTownJobs.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Zentenix.Baseball;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Tests.Jobs;

namespace Zentenix.Tests
{
	/// <summary>The match recording GetBaseballSceneInfo brings is decoded as the match scene opens (UIBaseballHelper) and asked about (BaseballSceneQuery).</summary>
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
			w[18] = (uint)batter;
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

		/// <summary>
		/// A play sheet as the tutorial's (its title and header rows, then one row per line, each line naming its
		/// cells as column=value), imported as CreateTutorialSceneData imports the shipped one.
		/// </summary>
		static BaseballSceneData Import(params string[] lines)
		{
			using (var game = new Game())
			{
				game.Core();
				string[] shipped = Resources.Load<TextAsset>("Tutorial/baseball_scenedata").text.Split('\n');
				List<string> header = shipped[1].Split('\t').ToList();
				string tsv = shipped[0] + "\n" + shipped[1] + "\n";
				foreach (string line in lines)
				{
					string[] cells = Enumerable.Repeat(string.Empty, header.Count).ToArray();
					foreach (string cell in line.Split(' '))
					{
						cells[header.IndexOf(cell.Split('=')[0])] = cell.Split('=')[1];
					}
					tsv += string.Join("\t", cells) + "\n";
				}
				var importer = new BaseballSceneExcelDataImporter();
				BaseballSceneData scene = importer.createBaseballSceneDataFromBaseballTSVText(tsv, 12345, new BaseballSceneTeamData(), new BaseballSceneTeamData());
				Assert.Equal(BaseballSceneExcelDataImporter.ErrorType.Success, importer.getErrorType());
				return scene;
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

		[Fact]
		public void TheTutorialDigestShowsTheWinnersLastAtBat()
		{
			BaseballSceneData scene = Play(Recording(1200));
			using (var game = new Game())
			{
				game.Core();
				ApplicationModel.Instance.tutorialInfo = new TutorialInfo { checkPoint = 1 };
				// the visitor won 1-0: the digest is its last at-bat (the third out of the top) and the game's last play
				Assert.Equal(new List<int> { scene.GetAtBatData(3).SceneId, scene.GetAtBatData(6).SceneId }, BaseballDigestQuery.SelectDigest(scene));
			}
		}

		[Fact]
		public void ABuntWithThirdBaseEmptyIsNoSqueeze()
		{
			// The first strikeout (after the header, the two team chunks and the home run's three chunks) becomes a
			// bunt on the third strike; its third-base runner slot is empty (-1), the bases being empty after the home run.
			byte[] recording = Recording(1200);
			int at = (4 + 2 * 31 + 66 + 16 + 3 + 2) * 4;
			BitConverter.GetBytes((uint)ConstBaseballScene.SwingType.Bunt).CopyTo(recording, at + 8 * 4);
			BitConverter.GetBytes((uint)ConstBaseballCommon.PlusResult.BuntAfter2strikes).CopyTo(recording, at + 10 * 4);
			for (int i = 36; i < 39; i++)
			{
				BitConverter.GetBytes(uint.MaxValue).CopyTo(recording, at + i * 4);
			}

			BaseballSceneAtBatData bunt = Play(recording).GetAtBatData(1);

			Assert.True(bunt.IsBatterBunt());
			Assert.False(bunt.IsSqueezePlay);
			Assert.Equal(ConstBaseballCommon.BuntType.Safety, bunt.GetBuntType());
		}

		[Fact]
		public void APitchersWalksInTheRosterAreItsBasesOnBalls()
		{
			using (var game = new Game())
			{
				game.Core();
				// Master data of the asset step: the card's spec, a starting pitcher.
				Setup.Master("playerSpecDictionary", new Dictionary<int, PlayerSpec> { { 1001, new PlayerSpec { CardId = 1001, MainPosition = Zentenix.Define.Player.MainPositionType.StartupPitcher } } });
				var pitcher = new ViewMatchPlayer { playerId = 501, cardId = 1001, hitsAllowed = 9, basesOnBalls = 4 };

				BaseballSceneTeamData team = UIBaseballHelper.GetTeamData(new List<ViewMatchPlayer> { pitcher }, ConstBaseballCommon.TeamSide.Visitor);

				Assert.Equal(4, team.getPlayerDataFromRosterIndex(0).getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WALK));
			}
		}

		[Fact]
		public void ASwitchSceneOfTheSheetIsImported()
		{
			// a change before the first pitch: a Switch row has no runner rows
			BaseballSceneData scene = Import(
				"イニング=1 裏表=Top シーンの種類=Switch 打席結果=Ball",
				"打席結果=StrikeOut 現在の塁=Home", "現在の塁=First", "現在の塁=Second", "現在の塁=Third");

			Assert.Equal(2, scene.AtBatDataNum);
			Assert.Equal(ConstBaseballScene.SceneType.Switch, scene.GetAtBatData(0).SceneType);
		}

		[Fact]
		public void ARunnerTaggedOutAtHomeScoresNoRun()
		{
			// a grounder out; the runner on third is sent home and tagged out there
			BaseballSceneData scene = Import(
				"イニング=1 裏表=Top 打席結果=Batted 打撃結果=Out 打球の種類=Grounder 現在の塁=Home", "現在の塁=First", "現在の塁=Second",
				"現在の塁=Third 目標の塁=Home 走者行動=Go 走者結果=TouchOut");

			Assert.Equal(0, scene.GetAtBatData(0).Run);
			Assert.Equal(0, scene.GetTotalScore(ConstBaseballCommon.TeamSide.Visitor));
		}

		[Fact]
		public void ABatterWhoSinglesReachesFirstAndScoresNoRun()
		{
			BaseballSceneData scene = Import(
				"イニング=1 裏表=Top 打席結果=Batted 打撃結果=Hit 打球の種類=Grounder 塁打=1 現在の塁=Home 目標の塁=First 走者行動=Go 走者結果=Safe",
				"現在の塁=First", "現在の塁=Second", "現在の塁=Third");

			Assert.Equal(0, scene.GetAtBatData(0).Run);
			Assert.Equal(0, scene.GetTotalScore(ConstBaseballCommon.TeamSide.Visitor));
		}
	}

	/// <summary>The event log scene asks GetEventLog and lists the rows it can show; a tab shows one category.</summary>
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

	/// <summary>A pennant game's score board, loaded by ScoreBoardWorker from GetScoreboardInfo and shown on its ScoreBoardValues.</summary>
	public class PennantScoreBoardJob
	{
		/// <summary>
		/// The score board prefab: the worker and below it ScoreBoardValues with its widgets (every text a label); the
		/// nine-inning layout's inning labels fade in one after another (children of ScoresParent, the visitor's first
		/// inning first), each row with its end mark. The winner's total takes winColor, the loser's nomalColor.
		/// </summary>
		internal static ScoreBoardValues Board(out ScoreBoardWorker worker)
		{
			var go = new GameObject("ScoreBoard");
			go.SetActive(false);
			worker = go.AddComponent<ScoreBoardWorker>();
			var values = Prefab.Add<ScoreBoardValues>(go, "ScoreBoardValues");
			Serialized.Widgets(values);
			values.commonTargetValues.InningDetails = Prefab.Add<InningDetailsValues>(values.gameObject, "InningDetails");
			Serialized.Widgets(values.commonTargetValues.InningDetails);
			Texts(values, values);
			var nine = values.scoreboardPatternOne;
			foreach (var row in new[] { nine.FirstScoreValues, nine.SecondScoreValues })
			{
				row.Scores = new List<PropertyReference>();
				for (int i = 1; i <= 9; i++)
				{
					row.Scores.Add(new PropertyReference(Prefab.Add<UILabel>(nine.ScoresParent, "Inning" + i), "text"));
					row.Scores[i - 1].target.gameObject.AddComponent<TweenAlpha>().enabled = false;
				}
				row.EndMark.AddComponent<TweenAlpha>().enabled = false;
			}
			values.winColor = new Color(1f, 0.8f, 0f);
			values.nomalColor = new Color(0.5f, 0.5f, 0.5f);
			go.SetActive(true);
			return values;
		}

		static void Texts(Component panel, object owner)
		{
			foreach (var f in owner.GetType().GetFields())
			{
				if (f.FieldType == typeof(PropertyReference)) f.SetValue(owner, new PropertyReference(Prefab.Add<UILabel>(panel.gameObject, f.Name), "text"));
				else if (f.FieldType.DeclaringType == panel.GetType() && f.GetValue(owner) != null) Texts(panel, f.GetValue(owner));
			}
		}

		/// <summary>The innings a row of the board shows.</summary>
		internal static string[] Innings(ScoreBoardValues.ScoreValues row)
		{
			return row.Scores.ConvertAll(s => (string)s.Get()).ToArray();
		}

		static GetScoreboardInfo.Response Answer(int status)
		{
			var none = new List<InningInfo>();
			var names = new List<PlayerNames>();
			return new GetScoreboardInfo.Response
			{
				status = status, visitorTeamId = 55, homeTeamId = 66, visitorOwnerId = 505, homeOwnerId = 606, visitorTeamName = "Harbour Gulls", homeTeamName = "Mountain Hawks",
				// per inning: num1 the visitor, num2 the home side; results: 1 the runs, 2 the hits
				scores = new List<Scores>(),
				results = new List<ResultInfo> { new ResultInfo { no = 1, num1 = 4, num2 = 3 }, new ResultInfo { no = 2, num1 = 9, num2 = 7 } },
				visitorHits = none, visitorErrors = none, homeHits = none, homeErrors = none,
				visitorHomerunPlayers = names, homeHomerunPlayers = names, visitorPitcherRelay = names, homePitcherRelay = names,
				winPitcherName = "W", losePitcherName = "L", savePitcherName = "S",
			};
		}

		[Fact]
		public void LoadsTheBoardAndShowsEachSideOnItsRow()
		{
			using (var game = new Game())
			{
				game.Core();
				// the user's owner and team are the visitor, past the tutorial (what LoginSceneWorker.ImportLoginServiceResponce stores)
				ApplicationModel.Instance.userInfo = new UserInfo { ownerId = 505, teamId = 55 };
				ApplicationModel.Instance.teamInfo = new TeamInfo { teamId = 55 };
				ApplicationModel.Instance.tutorialInfo = new TutorialInfo();
				GetScoreboardInfo.Response answer = Answer(0);
				int[] visitorRuns = { 1, 0, 0, 0, 2, 0, 0, 0, 1 }, homeRuns = { 0, 0, 3, 0, 0, 0, 0, 0, 0 };
				for (int i = 0; i < 9; i++) answer.scores.Add(new Scores { inningNo = i + 1, num1 = visitorRuns[i], num2 = homeRuns[i] });
				game.Server.SetAnswer("GetScoreboardInfo", answer);
				ScoreBoardValues board = Board(out ScoreBoardWorker worker);
				bool shown = false;
				worker.StartCoroutine(ScoreBoardWorker.SetScoreBoard(new ScoreBoardWorker.ScoreBoardReceiver { GameId = 7001, PennantDay = 5 }, worker.gameObject, false, () => shown = true));

				Assert.True(game.Run(() => shown));
				var nine = board.scoreboardPatternOne;
				Assert.Equal(new[] { "1", "0", "0", "0", "2", "0", "0", "0", "1" }, Innings(nine.FirstScoreValues));
				Assert.Equal(new[] { "0", "0", "3", "0", "0", "0", "0", "0", "0" }, Innings(nine.SecondScoreValues));
				Assert.Equal("4", nine.FirstScoreValues.ResultScore.Get());
				Assert.Equal("3", nine.SecondScoreValues.ResultScore.Get());
				Assert.Equal("Harbour Gulls", board.firstTargetValues.TeamName.Get());
				Assert.Equal("Mountain Hawks", board.secondTargetValues.TeamName.Get());
				Assert.Equal("5", nine.Pennant.Get());
				// the user's side is lit and has won; the innings fade in one after another, the last colours the winner's total
				Assert.True(nine.FirstScoreValues.TeamLogoHighlight.target.gameObject.activeSelf);
				Assert.False(nine.SecondScoreValues.TeamLogoHighlight.target.gameObject.activeSelf);
				Assert.True(nine.FirstScoreValues.ResultMessageWin.activeSelf);
				Assert.True(game.Run(() => nine.FirstScoreValues.RunsScore.color == board.winColor));
				Assert.Equal(board.nomalColor, nine.SecondScoreValues.RunsScore.color);

				// a board the server refuses is neither kept nor shown
				game.Server.SetAnswer("GetScoreboardInfo", Answer(1));
				bool shownAgain = false;
				worker.StartCoroutine(ScoreBoardWorker.SetScoreBoard(new ScoreBoardWorker.ScoreBoardReceiver { GameId = 7002 }, worker.gameObject, false, () => shownAgain = true));
				game.Run(() => false, 1);
				Assert.False(shownAgain);
				Assert.False(ScoreBoardWorker.cacheCollection.ScoreBoardCache.ContainsKey(7002));
				Assert.Equal(7001, ScoreBoardWorker.OpenGameId);
			}
		}

		/// <summary>
		/// A side's record button on the board asks the record of that side in the game shown (GetFirstLastResults: the
		/// game, the half as inning, the side's team) and the record window below the board shows what the answer carried:
		/// the side's title, the team's name, a row per batter (the prefab's row cloned) and the totals of their lines. An
		/// answer refused shows the server's error and leaves the window as it was.
		/// </summary>
		[Fact]
		public void ARecordButtonShowsThatSidesRecordOfTheGame()
		{
			using (new Rules.FirstTexts(TextId.PENNANT_SECOND_RESULT, "Home batting"))
			using (var game = new Game())
			{
				game.Core();
				Prefab.DialogRoot();
				ApplicationModel.Instance.userInfo = new UserInfo { ownerId = 505, teamId = 55 };
				ApplicationModel.Instance.teamInfo = new TeamInfo { teamId = 55 };
				ApplicationModel.Instance.tutorialInfo = new TutorialInfo();
				Setup.Master("managerSpecDictionary", new Dictionary<int, ManagerSpec>());
				game.Server.SetAnswer("GetScoreboardInfo", Answer(0));
				ScoreBoardValues board = Board(out ScoreBoardWorker worker);
				var window = Prefab.Add<RecordValues>(worker.gameObject, "Record");
				Serialized.Widgets(window);
				Texts(window, window);
				window.topLabel = new List<PropertyReference>();
				window.changeRecordTypeToggle.ForEach(tab => tab.gameObject.AddComponent<UIButton>());
				var row = window.recordListPrefab.AddComponent<RecordList>();
				Texts(row, row);
				window.recordListParent.AddComponent<UIScrollView>();
				window.recordListParent.AddComponent<UIScrollContent>();
				bool shown = false;
				worker.StartCoroutine(ScoreBoardWorker.SetScoreBoard(new ScoreBoardWorker.ScoreBoardReceiver { GameId = 7003 }, worker.gameObject, false, () => shown = true));
				Assert.True(game.Run(() => shown));

				game.Server.SetAnswer("GetFirstLastResults", new GetFirstLastResults.Response
				{
					status = 0, logo = 6, name = "Mountain Hawks",
					blowResults = new List<BlowResult>
					{
						new BlowResult { position = 2, name = "Ueda", bats = 4, atBats = 4, hit = 2, homerun = 1 },
						new BlowResult { position = 6, name = "Kondo", bats = 4, atBats = 3, hit = 1, walk = 1 },
					},
					pitcherResults = new List<PitcherResult>(), defenseResults = new List<DefenseResult>(),
				});
				board.secondTargetValues.FirstLastResultButton.SendMessage("OnClick");
				Assert.True(game.Run(() => window.recordListParent.transform.childCount == 2));
				var asked = game.Server.Received("GetFirstLastResults")[0];
				Assert.Equal(7003L, Convert.ToInt64(asked["gameId"]));
				Assert.Equal(2L, Convert.ToInt64(asked["inning"]));
				Assert.Equal(66L, Convert.ToInt64(asked["teamId"]));
				Assert.Equal("Home batting", window.title.Get());
				Assert.Equal("Mountain Hawks", window.teamName.Get());
				Func<int, string, string> cell = (i, param) => window.recordListParent.transform.GetChild(i).Find(param).GetComponent<UILabel>().text;
				Assert.Equal(new[] { "Ueda", "2" }, new[] { cell(0, "param11"), cell(0, "param8") });
				Assert.Equal(new[] { "Kondo", "1" }, new[] { cell(1, "param11"), cell(1, "param8") });
				Assert.Equal(new[] { "8", "3", "1", "1" }, new[] { window.totalLabel.Param10.Get(), window.totalLabel.Param8.Get(), window.totalLabel.Param6.Get(), window.totalLabel.Param3.Get() });

				game.Server.SetAnswer("GetFirstLastResults", new GetFirstLastResults.Response { status = 1 });
				board.firstTargetValues.FirstLastResultButton.SendMessage("OnClick");
				Assert.True(game.Run(() => Prefab.OpenDialog() != null));
				Assert.Equal(55L, Convert.ToInt64(game.Server.Received("GetFirstLastResults")[1]["teamId"]));
				Assert.Equal("Mountain Hawks", window.teamName.Get());
				Assert.False(ScoreBoardWorker.cacheCollection.FirstLastResultCache.ContainsKey(7003, 1));
			}
		}

		/// <summary>
		/// Before a game's replay opens from the board, the original players of both sides are fetched
		/// (ApplicationModel.SetOriginalPlayerInfo, GetOriginalPlayerInfo): each player goes with his own side's team.
		/// </summary>
		[Fact]
		public void TheReplayFetchesEachSidesOriginalPlayersWithThatSidesTeam()
		{
			using (var game = new Game())
			{
				game.Core();
				game.Server.SetAnswer("GetOriginalPlayerInfo", new GetOriginalPlayerInfo.Response { status = 0, players = new List<OriginalPlayerInfo>() });
				bool fetched = false;
				ApplicationModel.Instance.SetOriginalPlayerInfo(55, 66,
					new List<ViewMatchPlayer> { new ViewMatchPlayer { originalPlayerId = 501 }, new ViewMatchPlayer { playerId = 9 } },
					new List<ViewMatchPlayer> { new ViewMatchPlayer { originalPlayerId = 601 }, new ViewMatchPlayer { originalPlayerId = 602 } },
					() => fetched = true);
				Assert.True(game.Run(() => fetched));
				var asked = (System.Collections.IList)game.Server.Received("GetOriginalPlayerInfo")[0]["getPlayers"];
				var pairs = asked.Cast<System.Collections.IDictionary>().Select(p => Convert.ToInt64(p["playerId"]) + ":" + Convert.ToInt64(p["teamId"]));
				Assert.Equal(new[] { "501:55", "601:66", "602:66" }, pairs.OrderBy(p => p));
			}
		}
	}

	/// <summary>The pennant scene's team record page (PennantSceneWorker, TeamResult), filled from GetTeamResult.</summary>
	public class PennantTeamRecordJob
	{
		static TeamResultInfo Team(long teamId, string name, int rank, params double[] figures)
		{
			return new TeamResultInfo { teamId = teamId, teamName = name, rank = rank, leagueId = 3, resultList = new List<double>(figures) };
		}

		/// <summary>
		/// Opened on its team record page as Top opens it (OpenPennantScene): the page's menu toggle asks the league's
		/// team records (GetTeamResult, batting, all splits) with the team list (GetPennantTeam), and the page lists the
		/// teams in the server's order, each figure formatted (whole numbers as they are, rates to three places, -1 as a
		/// hyphen), the user's team marked.
		/// </summary>
		[Fact]
		public void TheTeamRecordPageListsTheLeaguesTeamsWithTheirFigures()
		{
			using (new Rules.FirstTexts(TextId.COMM_HYPHEN, "-"))
			using (var game = new Game())
			{
				game.Core();
				var model = ApplicationModel.Instance;
				model.userInfo = new UserInfo { ownerId = 505, teamId = 55 };
				model.teamInfo = new TeamInfo { teamId = 55, teamName = "Harbour Gulls", leagueId = 3, leagueName = "Central", pennantCnt = 4, pennantDay = 2, beginnerSeason = -1 };
				model.tutorialInfo = new TutorialInfo();
				TutorialJob.Logos();
				game.Server.SetAnswer("GetPennantTeam", new GetPennantTeam.Response
				{
					status = 0,
					pennantTeam = new List<PennantTeam>
					{
						new PennantTeam { teamId = 55, teamName = "Harbour Gulls", leagueId = 3, leagueName = "Central" },
						new PennantTeam { teamId = 66, teamName = "Mountain Hawks", leagueId = 3, leagueName = "Central" },
					},
				});
				game.Server.SetAnswer("GetTeamResult", new GetTeamResult.Response
				{
					status = 0,
					teamResultList = new List<TeamResultInfo> { Team(66, "Mountain Hawks", 1, 0.2857, 12, -1), Team(55, "Harbour Gulls", 4, 0.25, 9, 3) },
				});

				// The scene as its prefab holds it: the worker, its widgets, the header labels, the menu toggle of the
				// page (calling OnChangeMenuToggle) and the team record page with its row; prefabs are held apart, inactive.
				var assets = new GameObject("Assets");
				assets.SetActive(false);
				var go = new GameObject("PennantSceneWorker");
				go.SetActive(false);
				var worker = go.AddComponent<PennantSceneWorker>();
				Serialized.Widgets(worker);
				worker.PennantUIroot.AddComponent<UIRoot>();
				worker.ScrollViewNew.gameObject.AddComponent<UIPanel>();
				worker.MenuButton.AddComponent<UIButton>();
				worker.PlayTweenPrefab.AddComponent<UIPlayTween>();
				worker.scoreBoardCollection.ScoreBoardButton.AddComponent<UIButton>();
				worker.scoreBoardCollection.GameWatchButton.AddComponent<UIButton>();
				foreach (var f in typeof(PennantSceneWorker.HeaderCollection).GetFields())
				{
					if (f.FieldType != typeof(GameObject)) continue;
					((GameObject)f.GetValue(worker.headerCollection)).AddComponent<UILabel>();
					((GameObject)f.GetValue(worker.headerCollection)).AddComponent<UIElementID>();
				}
				var rank = Prefab.Add<BoxCollider>(assets, "RankingData").gameObject;
				worker.UnknownCollection.PennantRank = Prefab.Add<UnknownGamePennantRank>(go, "PennantRank");
				worker.UnknownCollection.InterLeagueRank = Prefab.Add<UnknownGamePennantRank>(go, "InterLeagueRank");
				foreach (var r in new[] { worker.UnknownCollection.PennantRank, worker.UnknownCollection.InterLeagueRank })
				{
					r.RankingDataPrefab = rank;
					Serialized.Widgets(r);
				}
				worker.menuToggleCollection.teamToggle.name = "Toggle_Team_Record";
				worker.menuToggleCollection.teamToggle.onChange.Add(new EventDelegate(worker, "OnChangeMenuToggle"));
				worker.teamScore = Prefab.Add<TeamScore>(go, "TeamScore");
				Serialized.Widgets(worker.teamScore);
				worker.teamScore.gameObject.AddComponent<TweenAlpha>().tweenGroup = 1;
				var value = Prefab.Add<TeamScoreValue>(assets, "TeamScoreValue");
				GameObject row = value.gameObject;
				Serialized.Widgets(value);
				value.teamLogoPlace.AddComponent<UISprite>();
				value.scoreLabels = new List<UILabel> { Prefab.Add<UILabel>(row, "Score1"), Prefab.Add<UILabel>(row, "Score2"), Prefab.Add<UILabel>(row, "Score3") };
				worker.teamScore.ScorePrefab = row;
				go.SetActive(true);
				game.Run(() => false, 0.1);

				worker.StartCoroutine(worker.OpenPennantScene(Zentenix.Pennant.PennantSceneType.TeamResult));

				Transform rows = worker.teamScore.ScoreParent.transform;
				Assert.True(game.Run(() => game.Server.Received("GetTeamResult").Count == 1 && rows.childCount == 2));
				game.Run(() => false, 0.2);
				Assert.Equal(2, rows.childCount);
				var shown = new List<string>();
				foreach (Transform r in rows)
				{
					var v = r.GetComponent<TeamScoreValue>();
					shown.Add(v.teamNameLabel.text + " " + v.rankingLabel.text + " " + string.Join("/", v.scoreLabels.ConvertAll(l => l.text)) + (v.UserColor.activeSelf ? " (own)" : ""));
				}
				Assert.Equal(new[] { "Mountain Hawks 1 0.286/12/-", "Harbour Gulls 4 0.25/9/3 (own)" }, shown);
				var asked = game.Server.Received("GetTeamResult")[0];
				Assert.Equal(4, Convert.ToInt32(asked["season"]));
				Assert.Equal(3, Convert.ToInt32(asked["leagueId"]));
			}
		}

		/// <summary>
		/// The rank movement page (MovementRanking, filled by PennantSceneWorker with GetConfrontationResults' confResultList):
		/// a day on which a team has no rank yet (0, which the sort and the team row read as unranked) adds no point to that
		/// team's line; every team still gets its row and line, and the user's team is highlighted on the days it has a rank.
		/// </summary>
		[Fact]
		public void TheRankMovementPageLeavesADayWithoutRankOutOfTheTeamsLine()
		{
			using (var game = new Game())
			{
				game.Core();
				ApplicationModel.Instance.teamInfo = new TeamInfo { teamId = 55 };
				TutorialJob.Logos();
				// The page as its prefab holds it; the day caption, day column, team row and line cover prefabs held apart, inactive.
				var assets = new GameObject("Assets");
				assets.SetActive(false);
				var day = Prefab.Add<MovementRankingDay>(assets, "Day");
				day.CaptionLabel = Prefab.Add<UILabel>(day.gameObject, "Label");
				day.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 30, 0);
				var column = Prefab.Add<MovementRankingValue>(assets, "Column");
				column.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 40, 0);
				column.SelectedColor = Color.red;
				column.GraphBoxList = new List<MovementRankingValue.GraphBox>();
				for (int i = 0; i < 3; i++)
				{
					var box = Prefab.Add<UISprite>(column.gameObject, "Box" + i);
					box.transform.localPosition = new Vector3(0, -20 * i, 0);
					column.GraphBoxList.Add(new MovementRankingValue.GraphBox { BoxObject = box.gameObject, Point = Prefab.Add<UISprite>(box.gameObject, "Point") });
				}
				var team = Prefab.Add<MovementRankingTeam>(assets, "Team");
				team.gameObject.AddComponent<UIButton>();
				team.gameObject.AddComponent<BoxCollider>().size = new Vector3(200, 40, 0);
				team.TeamNameLabel = Prefab.Add<UILabel>(team.gameObject, "Label_Name");
				team.RankLabel = Prefab.Add<UILabel>(team.gameObject, "Label_Rank");
				team.RankIcon = Prefab.Add<UISprite>(team.gameObject, "RankIcon");
				team.TeamLogoPlace = Prefab.Add<UIWidget>(team.gameObject, "Logo").gameObject;
				team.UserColor = new GameObject("UserColor");
				team.UserColor.transform.parent = team.transform;
				var go = new GameObject("MovementRanking");
				go.SetActive(false);
				var page = go.AddComponent<MovementRanking>();
				page.RankingCaptionPrefab = day.gameObject;
				page.RankingTeamScorePrefab = column.gameObject;
				page.RankingTeamValuePrefab = team.gameObject;
				page.LineCoverPrefab = Prefab.Add<UISprite>(assets, "LineCover").gameObject;
				page.NoGameCaption = new GameObject("NoGame");
				page.SelectedColor = Color.yellow;
				page.RankingCaptionParent = PanelParts.Scroll(page, "Captions").gameObject;
				page.RankingTeamValueParent = PanelParts.Scroll(page, "Teams").gameObject;
				page.RankingTeamValueParent.AddComponent<UIScrollContent>();
				var scores = PanelParts.Scroll(page, "Scores");
				scores.horizontalScrollBar = Prefab.Add<UIScrollBar>(go, "ScrollBar_Horizontal");
				page.RankingTeamScoreParent = scores.gameObject;
				go.SetActive(true);
				game.Run(() => false, 0.1);

				page.SetMovement(new List<ConfResultInfo>
				{
					new ConfResultInfo { teamId = 55, teamName = "Harbour Gulls", rankInfo = new List<int> { 0, 2 } },
					new ConfResultInfo { teamId = 66, teamName = "Mountain Hawks", rankInfo = new List<int> { 1, 1 } },
				}, 0, true);

				Assert.Equal(2, page.RankingTeamValueParent.transform.childCount);
				var lines = page.RankingTeamScoreParent.GetComponentsInChildren<UILineDrawer>();
				Assert.Equal(new[] { 2, 1 }, lines.Select(l => l.Positions.Count).ToArray());
				Assert.Equal(Color.yellow, lines[1].LineColor);
				var columns = page.RankingTeamScoreParent.GetComponentsInChildren<MovementRankingValue>();
				Assert.Equal(Color.red, columns[1].GraphBoxList[1].Point.color);
			}
		}
	}
}
