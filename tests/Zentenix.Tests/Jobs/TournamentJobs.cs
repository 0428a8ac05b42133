// Tests of the tournament: the list's rows and the results screen read the server's tournament
// status (0-10) and game results (0 unplayed, 1 left won, 2 right won, 3 decided) through the first commit's enum members.
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Tests.Rules;

namespace Zentenix.Tests.Jobs
{
	public class TournamentListJob
	{
		/// <summary>The list's row prefab (TournamentListPanel with its buttons, panels and banner) on the top panel.</summary>
		static void Row()
		{
			var row = new GameObject("TournamentList");
			row.SetActive(false);
			var rowPanel = row.AddComponent<TournamentListPanel>();
			Prefab.Widgets(rowPanel, "Buttons", "Panels");
			Prefab.Field(rowPanel, "Banner", Prefab.Add<UITexture>(row, "Banner"));
			Prefab.Field(TournamentJob.top, "tournamentListPanel", row);
		}

		/// <summary>
		/// The tournament scene's list (TournamentPanel, one TournamentListPanel row per tournament from its prefab): a
		/// tournament open for entry (status 2) offers Entry, one in its qualifying (status 4) does not; Entry's tap
		/// passes the entry checks (TournamentCautionWindow.CheckEntry) and opens the team order for that tournament,
		/// whose entry confirmation TournamentJob drives.
		/// </summary>
		[Fact]
		public void OnlyATournamentOpenForEntryOffersEntryAndItsTapOpensTheTeamOrder()
		{
			using (var game = new Game())
			{
				// Each row loads its banner (a miss on the server here).
				var open = new TournamentInfo { tournamentId = 11, tournamentStatus = 2, bannerUrl = game.Server.AssetUrl + "banner11.png" };
				foreach (var f in typeof(TournamentInfo).GetFields())
				{
					if (f.Name.EndsWith("CanClear")) f.SetValue(open, 1);
				}
				game.Server.SetAnswer("GetTournamentList", new GetTournamentList.Response { status = 0, tournamentInfoList = new List<TournamentInfo>
				{
					new TournamentInfo { tournamentId = 12, tournamentStatus = 4, bannerUrl = game.Server.AssetUrl + "banner12.png" }, open,
				} });
				Session.Open<TournamentSceneWorker>(game, ScenePattern.Tournament, worker =>
				{
					TournamentJob.Scene(worker);
					new GameObject("BannerManager").AddComponent<BannerManager>();
					var caution = new GameObject("Caution").AddComponent<TournamentCautionWindow>();
					Prefab.Widgets(caution, "Buttons", "Labels");
					TournamentJob.top.Panels.Caution = caution;
					Row();
				}, null, Zentenix.Define.CommonDefine.Transition.TOURNAMENT, new object[] { 0 });

				Assert.True(game.Run(() => Object.FindObjectsOfType<TournamentListPanel>().Length == 2));
				var rows = Object.FindObjectsOfType<TournamentListPanel>();
				var entry = System.Array.Find(rows, r => r.tournamentInfo.tournamentId == 11);
				Assert.True(entry.Buttons.Entry.gameObject.activeSelf);
				Assert.False(System.Array.Find(rows, r => r.tournamentInfo.tournamentId == 12).Buttons.Entry.gameObject.activeSelf);
				game.Run(() => false, 0.1);
				entry.Buttons.Entry.SendMessage("OnClick");

				var order = SceneManager.GetParameter(ScenePattern.TeamOrganization);
				Assert.Equal(Zentenix.Define.CommonDefine.GameBattleType.Tournament_schedule, order[0]);
				Assert.Equal(11, ((TournamentInfo)order[2]).tournamentId);
			}
		}

		/// <summary>
		/// Re-entry (TournamentReEntry hands the caution window the tournament) of an entered tournament that belongs to a
		/// tournament group asks for the re-entry confirmation, whose OK opens the team order for that tournament.
		/// </summary>
		[Fact]
		public void ReEntryOfAnEnteredGroupedTournamentOpensItsTeamOrder()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetTournamentList", new GetTournamentList.Response { status = 0, tournamentInfoList = new List<TournamentInfo>
				{
					new TournamentInfo { tournamentId = 11, tournamentStatus = 2, entryStatus = 1, tournamentGroup = 3 },
				} });
				Session.Open<TournamentSceneWorker>(game, ScenePattern.Tournament, TournamentJob.Scene, null, Zentenix.Define.CommonDefine.Transition.TOURNAMENT, new object[] { 0 });
				Assert.True(game.Run(() => MonoBehaviourSingleton<ApplicationModel>.Instance.tournamentStatusList.Count == 1));
				var caution = new GameObject("Caution").AddComponent<TournamentCautionWindow>();
				Prefab.Widgets(caution, "Buttons", "Labels");
				Prefab.Field(caution, "BackGround", new GameObject("BackGround"));
				game.Run(() => false, 0.1);

				var info = TournamentSceneWorker.currentTournamentInfoList[0];
				TournamentSceneWorker.currentTournamentInfo = info;
				caution.CheckEntry(info);
				Assert.True(game.Run(() => caution.Buttons.OC_OK.gameObject.activeSelf, 5));
				caution.Buttons.OC_OK.SendMessage("OnClick");

				var order = SceneManager.GetParameter(ScenePattern.TeamOrganization);
				Assert.Equal(11, ((TournamentInfo)order[2]).tournamentId);
			}
		}

		/// <summary>
		/// The re-entry view (TournamentReEntry) shows the entry order GetTournamentEntryOrder answers; opened again for
		/// another tournament whose order is answered with an error status, it shows the error and does not come up with
		/// the first tournament's order.
		/// </summary>
		[Fact]
		public void AReEntryViewWhoseOrderIsRefusedDoesNotOpenWithTheLastOrder()
		{
			using (var game = new Game())
			{
				Menu.LogIn(game);
				Prefab.DialogRoot();
				Setup.Master("managerSpecDictionary", new Dictionary<int, ManagerSpec> { { 5, new ManagerSpec { CardId = 5, LastName = "Boss" } } });
				game.Server.SetAnswer("GetTournamentEntryOrder", new GetTournamentEntryOrder.Response { status = 0, managerCardId = 5, teamPower = 1234,
					starterFielders = new List<TournamentPlayerOrder>(), benchFielders = new List<TournamentPlayerOrder>(), starterPitchers = new List<TournamentPlayerOrder>(),
					relayPitchers = new List<TournamentPlayerOrder>(), setupPitcher = new TournamentPlayerOrder(), closingPitcher = new TournamentPlayerOrder() });
				var view = new GameObject("Tournament_ReEntry").AddComponent<TournamentReEntry>();
				Prefab.Widgets(view, "Buttons", "Labels");
				view.Labels.MemberListFielder = new List<GameObject>();
				view.Labels.MemberListBench = new List<GameObject>();
				view.Labels.MemberListPitcher = new List<GameObject>();
				view.Labels.MemberListReliever = new List<GameObject>();
				game.Run(() => false, 0.1);
				view.Open(new TournamentInfo { tournamentId = 11 });
				Assert.True(game.Run(() => view.AllowInput));
				Assert.Equal("1234", view.Labels.TeamPower.text);
				view.Close();
				Assert.True(game.Run(() => !view.AllowInput));

				game.Server.SetAnswer("GetTournamentEntryOrder", new GetTournamentEntryOrder.Response { status = (int)Zentenix.Define.ErrorCode.StatusCode.TournamentNotOpen });
				view.Open(new TournamentInfo { tournamentId = 12 });

				Assert.True(game.Run(() => Prefab.OpenDialog() != null));
				Assert.Equal(12, Harness.Field(game.Server.Received("GetTournamentEntryOrder")[1], "tournamentId"));
				game.Run(() => false, 0.3);
				Assert.False(view.AllowInput);
			}
		}

		/// <summary>
		/// Opened from Top with no tournament banner (the single 0), the list of held tournaments comes up without the
		/// "tournament not found" dialog and then takes taps.
		/// </summary>
		[Fact]
		public void WithNoBannerTheListOpensWithoutTheNotFoundDialog()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetTournamentList", new GetTournamentList.Response { status = 0, tournamentInfoList = new List<TournamentInfo>
				{
					new TournamentInfo { tournamentId = 11, tournamentStatus = 2, bannerUrl = game.Server.AssetUrl + "banner11.png" },
				} });
				Session.Open<TournamentSceneWorker>(game, ScenePattern.Tournament, worker =>
				{
					TournamentJob.Scene(worker);
					Prefab.DialogRoot();
					new GameObject("BannerManager").AddComponent<BannerManager>();
					Row();
				}, null, Zentenix.Define.CommonDefine.Transition.TOURNAMENT, new object[] { 0 });

				Assert.True(game.Run(() => Object.FindObjectsOfType<TournamentListPanel>().Length == 1 && TournamentJob.top.isEnabled, 5));
				Assert.Null(Prefab.OpenDialog());
			}
		}

		/// <summary>
		/// A tournament's stage panel (TournamentGamePanel) for a tournament open for entry (status 2) that the team has
		/// not entered offers Entry under the entry-open caption, as the list's row does.
		/// </summary>
		[Fact]
		public void TheStagePanelOfAnOpenTournamentNotEnteredSaysEntryIsOpen()
		{
			using (new FirstTexts(TextId.TOURNAMENT_ENTRY_ENDED, "Entry done", TextId.TOURNAMENT_ENTRY_NOW, "Entry open"))
			using (var game = new Game())
			{
				game.Core();
				var go = new GameObject("Tournament_Game");
				var panel = go.AddComponent<TournamentGamePanel>();
				Prefab.Widgets(panel, "Buttons", "Panels");
				var caption = Prefab.Add<UILabel>(go, "Label_Caption");

				panel.SetTournamentData(new TournamentInfo { tournamentId = 11, tournamentStatus = 2, entryStatus = 0 }, null);

				Assert.True(panel.Buttons.Entry.gameObject.activeSelf);
				Assert.Equal("Entry open", caption.text);
			}
		}
	}

	public class TournamentResultRules
	{
		/// <summary>
		/// The results screen (TournamentResultPanel) of tournament 7 in its final (status 8, FinalStart), opened by a
		/// non-entrant at the final (browse status NotEntryFinal): it asks for the best-16 tree and the final, whose one
		/// game 501 against 502 the tree gives to 501. Given an own round, the user has entered and that round is the
		/// own schedule (GetTournamentScResult).
		/// </summary>
		static TournamentResultPanel OpenAtFinal(Game game, TournamentGameResult own = null)
		{
			Menu.LogIn(game);
			var teams = new List<TournamentTreeTeam> { new TournamentTreeTeam { id = 501, name = "Left", logo = -1 }, new TournamentTreeTeam { id = 502, name = "Right", logo = -1 } };
			var final = new List<TournamentTreeGame> { new TournamentTreeGame { round = 4, leftTeamId = 501, rightTeamId = 502, winTeamId = 501, tournamentGamePartResults = new List<TournamentGamePartResult>() } };
			game.Server.SetAnswer("GetTournamentTreeResult", new GetTournamentTreeResult.Response { status = 0, tournamentTreeGames = final, tournamentTreeTeams = teams });
			game.Server.SetAnswer("GetTournamentFinalResult", new GetTournamentFinalResult.Response { status = 0, tournamentTreeGames = final, tournamentTreeTeams = teams });
			// a non-entrant browsing at the final (first-commit NotEntryFinal, 13)
			game.Server.SetAnswer("GetTournamentBrowseInfo", new GetTournamentBrowseInfo.Response { status = 0, browseStatus = 13 });
			if (own != null)
			{
				game.Server.SetAnswer("GetTournamentScResult", new GetTournamentScResult.Response { status = 0, block = 1, tournamentGameResults = new List<TournamentGameResult> { own } });
			}

			var go = new GameObject("Tournament_Result");
			go.SetActive(false);
			var panel = go.AddComponent<TournamentResultPanel>();
			// the prefab's parts: the common parts' sidebar holds Skip; the block sprite sits in a frame a non-entrant's
			// screen hides; the schedule clones the final's game panel into its scroll view
			var sidebar = new GameObject("Sidebar_Left");
			sidebar.transform.parent = Prefab.Add<TournamentResultCommonParts>(go, "CommonParts").transform;
			panel.Buttons = new TournamentResultPanel.ButtonGroup();
			foreach (var f in typeof(TournamentResultPanel.ButtonGroup).GetFields())
			{
				f.SetValue(panel.Buttons, Prefab.Add<UIButtonCustom>(f.Name == "Skip" ? sidebar : go, "Button_" + f.Name));
			}
			Prefab.Widgets(panel, "resultObjects", "Panels");
			panel.resultObjects.TournamentBlock.transform.parent = Prefab.Add<UIWidget>(go, "Block").transform;
			panel.Panels.GameBrowse = Prefab.Add<UIElement>(go, "GameBrowse");
			var schedule = panel.Panels.Schedule = Prefab.Add<TournamentSchedule>(go, "Schedule");
			Prefab.Field(schedule, "scrollView", Prefab.Add<UIScrollView>(schedule.gameObject, "ScrollView").gameObject);
			var prefab = new GameObject("GameResult_Final");
			prefab.SetActive(false);
			var result = prefab.AddComponent<TournamentGameResultPanel>();
			Prefab.Widgets(result, "objects");
			result.objects.teamObject = new List<TournamentGameResultPanel.TeamObject> { Team(prefab, "Left"), Team(prefab, "Right") };
			Prefab.Field(schedule, "gameResultPanelFinal", prefab);
			go.SetActive(true);
			var info = new TournamentInfo { tournamentId = 7, tournamentStatus = 8, entryStatus = own != null ? 1 : 0 };
			TournamentSceneWorker.currentTournamentInfo = info;
			panel.Open(info);

			Assert.True(game.Run(() => game.Server.Received("GetTournamentFinalResult").Count == 1 && game.Server.Received("GetTournamentTreeResult").Count == 1));
			game.Run(() => false, 0.2);
			return panel;
		}

		/// <summary>
		/// At FinalStart the results screen asks for the best-16 tree and the final; a non-entrant's browse status at the
		/// final opens it on the final's tab, which shows the final game in the schedule, where the tree's winner becomes
		/// game result 1 (TournamentSchedule) and that marks the left team's win (TournamentGameResultPanel).
		/// </summary>
		[Fact]
		public void AtFinalStartTheTreeIsLoadedAndTheFinalMarksItsLeftWinner()
		{
			using (var game = new Game())
			{
				var panel = OpenAtFinal(game);
				Assert.Equal(7, Harness.Field(game.Server.Received("GetTournamentTreeResult")[0], "tournamentId"));

				var shown = panel.Panels.Schedule.GetComponentInChildren<TournamentGameResultPanel>();
				Assert.Equal(1, shown.gameResult.result);
				Assert.True(shown.objects.teamObject[0].Winner.activeSelf);
				Assert.False(shown.objects.teamObject[1].Winner.activeSelf);
			}
		}

		/// <summary>
		/// The result pop-up (TournamentResultPopupPanel) over the results screen: its score board button asks the server
		/// for the score board of the chosen game of the tournament, as the results screen's own score board button does.
		/// </summary>
		[Fact]
		public void ThePopupsScoreBoardButtonAsksForTheChosenGamesScoreBoard()
		{
			using (var game = new Game())
			{
				var panel = OpenAtFinal(game);
				var popup = new GameObject("Tournament_Result_Popup").AddComponent<TournamentResultPopupPanel>();
				Prefab.Widgets(popup, "Buttons", "Panels");
				popup.Panels.resultPanel = panel;
				game.Run(() => false, 0.1);
				TournamentSceneWorker.currentRoundResult = new TournamentGameResult { tournamentGamePartResults = new List<TournamentGamePartResult> { new TournamentGamePartResult { gameId = 9001 } } };
				TournamentSceneWorker.currentGameId = 9001;

				popup.Buttons.ScoreBoard.SendMessage("OnClick");

				Assert.True(game.Run(() => game.Server.Received("GetTournamentScoreboard").Count == 1, 5));
				Assert.Equal(9001, Harness.Field(game.Server.Received("GetTournamentScoreboard")[0], "gameId"));
				Assert.Equal(7, Harness.Field(game.Server.Received("GetTournamentScoreboard")[0], "tournamentId"));
			}
		}

		/// <summary>
		/// An entrant who watched the one part of an own round not yet confirmed in the game scene comes back
		/// (UIBaseballHelper's onFinishGameScene) to the results screen with Back enabled and Next hidden, so the
		/// screen can be left.
		/// </summary>
		[Fact]
		public void BackFromTheGameSceneAfterTheLastPartOfAnUnconfirmedRoundIsEnabled()
		{
			using (var game = new Game())
			{
				var round = new TournamentGameResult { round = 1, result = 1, confirmed = 0, tournamentGamePartResults = new List<TournamentGamePartResult> { new TournamentGamePartResult { gameId = 9001 } } };
				var panel = OpenAtFinal(game, round);
				TournamentSceneWorker.currentRoundResult = round;
				TournamentSceneWorker.currentGameId = 9001;

				UIBaseballHelper.onFinishGameScene();
				game.Run(() => false, 0.1);

				Assert.True(panel.Buttons.Back.isEnabled);
				Assert.False(panel.Buttons.Next.isVisibled);
			}
		}

		static TournamentGameResultPanel.TeamObject Team(GameObject prefab, string side)
		{
			return new TournamentGameResultPanel.TeamObject
			{
				Winner = Prefab.Add<UISprite>(prefab, side + "_Winner").gameObject,
				BlockRepresentative = Prefab.Add<UISprite>(prefab, side + "_Representative").gameObject,
				teamLogo = Prefab.Add<UITexture>(prefab, side + "_Logo"),
				TeamName = Prefab.Add<UILabel>(prefab, side + "_Name"),
				teamPower = Prefab.Add<UILabel>(prefab, side + "_Power"),
			};
		}
	}
}
