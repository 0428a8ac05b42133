// Rule tests of a text looked up through TextManager by its TextId key and the enum-driven names a job shows, and
// of the error code table the master data load fills and the error path reads; the asset bundle load operations
// under the add-on text load; the event player's group loop; the result list's view-all; the result's inspired skills;
// the exhibition games' record; Top's tournament notices.
// The text tables are not in the tree, so each test writes its own.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Zentenix.Define;
using SpecificOperation = Zentenix.Define.Event.SpecificOperation;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Tests.Jobs;

namespace Zentenix.Tests.Rules
{
	/// <summary>
	/// The first texts TextManager.OnEnable loads (Resources "Text/TEXT_SYSTEM", DefaultLoadText.FirstText) made from
	/// key/text rows in a temp Resources folder that ZENTENIX_RESOURCES points at while the test runs.
	/// </summary>
	sealed class FirstTexts : IDisposable
	{
		readonly string before = Environment.GetEnvironmentVariable("ZENTENIX_RESOURCES");
		readonly string folder = Path.Combine(Path.GetTempPath(), "zentenix-text-" + Guid.NewGuid().ToString("N"));

		public FirstTexts(params string[] keysAndTexts) : this(Japanese(keysAndTexts))
		{
		}

		/// <summary>The table written out whole, its header naming the languages (e.g. "KEY\tjapanese\tenglish\n...").</summary>
		public FirstTexts(string table)
		{
			string resources = before ?? Path.Combine(FindProject(), "Resources");
			Directory.CreateDirectory(Path.Combine(folder, "Config"));
			File.Copy(Path.Combine(resources, "Config", "config.txt"), Path.Combine(folder, "Config", "config.txt"));
			Directory.CreateDirectory(Path.Combine(folder, "Text"));
			File.WriteAllText(Path.Combine(folder, "Text", DefaultLoadText.FirstText[0] + ".tsv"), table);
			// The text table is static: drop what earlier tests loaded, so only this file's texts are there.
			CustomLocalization.LoadTSV("KEY\tjapanese\n", false);
			Environment.SetEnvironmentVariable("ZENTENIX_RESOURCES", folder);
		}

		static string Japanese(string[] keysAndTexts)
		{
			var tsv = new System.Text.StringBuilder("KEY\tjapanese\n");
			for (int i = 0; i < keysAndTexts.Length; i += 2)
			{
				tsv.Append(keysAndTexts[i]).Append('\t').Append(keysAndTexts[i + 1]).Append('\n');
			}
			return tsv.ToString();
		}

		/// <summary>The repository (the tests build elsewhere, so the way up starts at this source file).</summary>
		static string FindProject([System.Runtime.CompilerServices.CallerFilePath] string source = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", ".."));
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("ZENTENIX_RESOURCES", before);
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}
	}

	/// <summary>A text by its TextId key, and the enum-driven names the match and tournament screens show.</summary>
	public class TextLookupRules
	{
		/// <summary>
		/// The match screens' inning label (BaseballUIScore, BaseballUIDigest): the side picks the top or bottom text,
		/// the inning fills the text's %%36%%, and its colour tag becomes NGUI markup.
		/// </summary>
		[Fact]
		public void TheInningTextOfEachSideHasItsNumberAndTagsFilledIn()
		{
			using (new FirstTexts(TextId.PENNANT_INNING_FIRST_WC, "<C=1>%%36%%</>回表", TextId.PENNANT_INNING_SECOND_WC, "%%36%%回裏"))
			using (var game = new Game())
			{
				game.Core();
				var text = MonoBehaviourSingleton<TextManager>.Instance;

				Assert.Equal("[c][ff2828]7[-][/c]回表", text.GetInningString(7, ConstBaseballCommon.TeamSide.Visitor));
				Assert.Equal("7回裏", text.GetInningString(7, ConstBaseballCommon.TeamSide.Home));
			}
		}

		/// <summary>
		/// A tournament's club limit (TournamentSceneWorker.GetTeamLimitText): the tournament's team type (the server's
		/// team number) names its club in the middle-B size, with the count over or under; a type with no club is "????".
		/// </summary>
		[Fact]
		public void ATournamentsClubLimitNamesTheClubOfItsTeamType()
		{
			string limit = "%%" + (int)TextWildCard.NpbClubTeam + "%%:%%" + (int)TextWildCard.teamCount + "%%";
			using (new FirstTexts(TextId.TOURNAMENT_TEAM, limit, TextId.NPB_NAME_MIDDLE_B_HAWKS, "Hawks", TextId.NPB_NAME_MIDDLE_A_HAWKS, "Fukuoka Hawks",
				TextId.TOURNAMENT_LIMIT_COUNT, " teams", TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER, " or more", TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER, " or fewer"))
			using (var game = new Game())
			{
				game.Core();
				int hawks = (int)Zentenix.Define.Player.TeamNo.Softbank;

				Assert.Equal("Hawks:3 teams or more", TournamentSceneWorker.GetTeamLimitText(new TournamentInfo { teamType = hawks, teamFrom = 3, teamTo = -1 }));
				Assert.Equal("Hawks:5 teams or fewer", TournamentSceneWorker.GetTeamLimitText(new TournamentInfo { teamType = hawks, teamFrom = -1, teamTo = 5 }));
				Assert.Equal("????:5 teams or fewer", TournamentSceneWorker.GetTeamLimitText(new TournamentInfo { teamType = (int)Zentenix.Define.Player.TeamNo.Legend, teamFrom = -1, teamTo = 5 }));
			}
		}
	}

	/// <summary>The master data load and the asset bundle operations it and the add-on texts go through.</summary>
	public class MasterDataLoadRules
	{
		/// <summary>
		/// The boot's master data step loads the error code table (SpecTsv "operation/spec/errorcode"); an error answer
		/// of the login bonus job then shows the dialog the table names for its status: the caption of its dialog
		/// type and the text of its text id, with the status filled in.
		/// </summary>
		[Fact]
		public void TheErrorTableTheBootLoadsChoosesTheDialogOfAnErrorAnswer()
		{
			using (new FirstTexts(TextId.COMMON_ERROR_CAPTION, "Connection error", TextId.NONE_ERROR_CAPTION, "Error",
				"ERR_X", "The bonus is not ready (%%3%%)", TextId.ERROR_SERVER_WITH_CODE, "Server error %%3%%", TextId.COMM_OK, "OK"))
			using (var game = new Game())
			{
				var table = new TextAsset("ステータスID\tテキストID\tダイアログ種別\t専用操作\n9001\tERR_X\t1\t0\n") { name = "errorcode" };
				game.Server.SetAsset("operation/spec/errorcode", AssetBundle.Build(table));
				game.BootToTop();
				Prefab.DialogRoot();
				game.Server.SetAnswer("PresentLoginBonus", new PresentLoginBonus.Response { status = 9001 });
				var go = new GameObject("LoginBonusSceneWorker");
				go.SetActive(false);
				PresentLoginBonus.Response answer = null;
				go.AddComponent<LoginBonusSceneWorker>().RequestPresentLoginBonus(new List<int> { 1 }, r => answer = r);

				Assert.True(game.Run(() => answer != null && Prefab.OpenDialog() != null));
				SystemErrorDialog dialog = Prefab.OpenDialog();
				Assert.Equal("Connection error", dialog.Title);
				Assert.Equal("The bonus is not ready (9001)", dialog.Explanation);
			}
		}

		/// <summary>
		/// The add-on texts the boot loads after the master data (TextManager.LoadAddOnText, one Text bundle each through
		/// AssetLoader and AssetBundleManager's load operation): a bundle the file host lacks ends its operation with
		/// the download error "210404:..." and no asset, and the loader goes on to the next without a dialog; a served
		/// one's texts are then looked up like the first texts.
		/// </summary>
		[Fact]
		public void AnAddOnTextBundleTheHostLacksIsPassedOverAndAServedOneIsLoaded()
		{
			using (new FirstTexts())
			using (var game = new Game())
			{
				// The seventh add-on text; the six before it are not served.
				string served = DefaultLoadText.AddOnText[6];
				var bundle = new TextAsset("KEY\tjapanese\n" + TextId.NPB_NAME_LONG_JP_HAWKS + "\tFukuoka Softbank Hawks\n") { name = served };
				game.Server.SetAsset("operation/text/" + served, AssetBundle.Build(bundle));
				game.BootToTop();

				Assert.True(MonoBehaviourSingleton<TextManager>.Instance.isLoadedAddOn);
				Assert.Equal("Fukuoka Softbank Hawks", TextManager.GetNpbTeamName(CommonDefine.BaseballTeamType.SoftbankHawks, TextManager.NpbTeamNameType.Long));

				AssetBundleLoadAssetOperation missing = AssetBundleManager.LoadAssetAsync("operation/text/" + DefaultLoadText.AddOnText[0].ToLower(), DefaultLoadText.AddOnText[0], typeof(TextAsset));
				Assert.True(game.Run(() => missing.IsDone()));
				Assert.StartsWith("210404:", missing.DownloadingError());
				Assert.Null(missing.GetAsset<TextAsset>());
				AssetBundleLoadAssetOperation found = AssetBundleManager.LoadAssetAsync("operation/text/" + served.ToLower(), served, typeof(TextAsset));
				Assert.True(game.Run(() => found.IsDone()));
				Assert.Null(found.DownloadingError());
				Assert.Equal(bundle.text, found.GetAsset<TextAsset>().text);
			}
		}
	}

	/// <summary>EventPlayerSceneWorker.CoProceedEventGroup, the event player Top starts for the login's event groups.</summary>
	public class EventGroupRules
	{
		static EventInfo Event(long userEventId, SpecificOperation operation)
		{
			return new EventInfo { eventId = 1, userEventId = userEventId, specificOperation = (int)operation, effectSet = new EventEffectSet() };
		}

		/// <summary>
		/// The groups play in order; each played event leaves the model's own group, each group with events is confirmed
		/// to the server in one request with its events' ids (an empty group in none), and the scene closes after the
		/// last. (The pennant-quest events here have no unknown game to show, so they have no slides.)
		/// </summary>
		[Fact]
		public void EachGroupIsConfirmedOnceAndLeavesTheModelEmpty()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				var first = new EventGroup { eventInfoList = new List<EventInfo> { Event(11, SpecificOperation.SPECIFIC_103), Event(12, SpecificOperation.SPECIFIC_104) } };
				var empty = new EventGroup { eventInfoList = new List<EventInfo>() };
				var last = new EventGroup { eventInfoList = new List<EventInfo> { Event(21, SpecificOperation.SPECIFIC_105) } };
				MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo = new List<EventGroup> { first, empty, last };
				game.Server.SetAnswer("GetUnknownGames", new GetUnknownGames.Response { status = 0, gameResults = new List<GameResult>() });
				game.Server.SetAnswer("EventConfirmed", new EventConfirmed.Response { status = 0 });
				// A layered window of the screen the player starts over (WindowManager darkens behind the newest one).
				var screen = new GameObject("Panel_Main");
				screen.transform.parent = MonoBehaviourSingleton<WindowManager>.Instance.Root.transform;
				screen.AddComponent<UIPanel>();
				screen.AddComponent<UILayeredWindow>().EnableLayered();
				SceneManager.AddScene(ScenePattern.EventPlayer);
				game.Run(() => false, 0.2);
				var go = new GameObject("EventPlayerSceneWorker");
				go.SetActive(false);
				var worker = go.AddComponent<EventPlayerSceneWorker>();
				worker.Root = new GameObject("UI Root").AddComponent<UIRoot>();
				go.SetActive(true);

				Assert.True(game.Run(() => worker == null && game.Server.Received("EventConfirmed").Count >= 2), string.Join(",", game.Server.ReceivedNames()));
				game.Run(() => false, 0.3);
				var confirmed = game.Server.Received("EventConfirmed");
				Assert.Single(game.Server.Received("GetUnknownGames"));
				Assert.Equal(2, confirmed.Count);
				Assert.Equal(new[] { 11L, 12L }, EventIds(confirmed[0]));
				Assert.Equal(new[] { 21L }, EventIds(confirmed[1]));
				Assert.Empty(first.eventInfoList);
				Assert.Empty(last.eventInfoList);
			}
		}

		static long[] EventIds(Dictionary<string, object> request)
		{
			var ids = new List<long>();
			foreach (var e in (List<object>)request["userEvent"])
			{
				ids.Add(Convert.ToInt64(((System.Collections.IDictionary)e)["eventId"]));
			}
			return ids.ToArray();
		}
	}

	/// <summary>ResultSceneWorker.CollectiveCheck, the result list's "view all at once" button.</summary>
	public class CollectiveResultRules
	{
		/// <summary>A result list row as the list prefab holds it: the toggle, the schedule/score halves and the marks.</summary>
		static GameObject Row(long gameId)
		{
			var row = new GameObject("GameResultList_" + gameId);
			row.AddComponent<UIToggle>();
			var values = row.AddComponent<ResultListValues>();
			values.gameId = gameId;
			values.resultValues = new ResultListValues.GameResultValues
			{
				GameSchedule = Prefab.Add<UIWidget>(row, "Schedule").gameObject,
				GameScore = Prefab.Add<UIWidget>(row, "Score").gameObject,
				ResultWin = new PropertyReference(Prefab.Add<UISprite>(row, "Win"), "alpha"),
				ResultLose = new PropertyReference(Prefab.Add<UISprite>(row, "Lose"), "alpha"),
				ResultDraw = new PropertyReference(Prefab.Add<UISprite>(row, "Draw"), "alpha"),
				IsChecked = new PropertyReference(Prefab.Add<UISprite>(row, "Checked"), "alpha"),
			};
			values.resultValues.GameScore.SetActive(false);
			values.resultValues.ResultWin.target.gameObject.SetActive(false);
			return row;
		}

		static GameResultList Game(long gameId, int result, long team)
		{
			return new GameResultList(new GameResult { gameId = gameId, result = result, homeTeamId = team, visitorTeamId = 900 + gameId, point = 10 }, team);
		}

		/// <summary>
		/// Every finished game not yet viewed that has a row is shown at once (score shown, its win marked) and counts
		/// as viewed; a game not yet played stays as it is. The list may be closed only when no finished game is left
		/// unviewed, so a finished game without a row keeps the close button off. (The list and its rows are what the
		/// scene's Start builds from GetUnknownGames, the pennant job's path: the worker is left disabled so that Start
		/// does not run, and the test gives it the list and rows.)
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ViewingAllShowsEachFinishedGameWithARowAndAllowsClosingWhenNoneIsLeft(bool aFinishedGameHasNoRow)
		{
			using (var game = new Game())
			{
				game.BootToTop();
				const long team = 55;
				MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId = team;
				var go = new GameObject("ResultSceneWorker");
				go.SetActive(false);
				var worker = go.AddComponent<ResultSceneWorker>();
				worker.ResultUIroot = new GameObject("UI Root").AddComponent<UIRoot>().gameObject;
				var collective = Prefab.Add<UIButton>(go, "Button_Collective");
				var close = Prefab.Add<UIButton>(go, "Button_Close");
				close.isEnabled = false;
				worker.gameResultCollection = new ResultSceneWorker.GameResultCollection { CollectiveGameButton = collective.gameObject, CloseWindowButton = close.gameObject };
				worker.enabled = false;
				go.SetActive(true);

				var won = Game(1, 1, team);
				var notPlayed = Game(2, 0, team);
				var rowless = Game(3, 2, team);
				var list = new List<GameResultList> { won, notPlayed };
				var rows = new List<GameObject> { Row(1), Row(2) };
				if (aFinishedGameHasNoRow) list.Add(rowless);
				Prefab.Field(worker, "gameResultList", list);
				Prefab.Field(worker, "gameResultListObjects", rows);
				UIButton.current = collective;
				worker.OnClickButton();

				Assert.True(game.Run(() => won.IsChecked));
				game.Run(() => false, 0.3);
				var shown = rows[0].GetComponent<ResultListValues>();
				Assert.True(shown.resultValues.GameScore.activeSelf);
				Assert.False(shown.resultValues.GameSchedule.activeSelf);
				Assert.True(shown.resultValues.ResultWin.target.gameObject.activeSelf);
				Assert.True(shown.CheckedFlag);
				Assert.False(notPlayed.IsChecked);
				Assert.False(rows[1].GetComponent<ResultListValues>().resultValues.GameScore.activeSelf);
				Assert.False(rowless.IsChecked);
				Assert.Equal(!aFinishedGameHasNoRow, close.isEnabled);
			}
		}
	}

	/// <summary>Zentenix.Result.SkillInspirationPanel, the result's list of the skills the game inspired.</summary>
	public class SkillInspirationRules
	{
		/// <summary>
		/// Each skill gets a row under the list's grid naming the player and the skill with its level's cost text.
		/// (The panel and its row are parts of the result prefab: the test makes them as the prefab holds them.)
		/// </summary>
		[Fact]
		public void EachSkillRowShowsTheSkillWithItsLevelsCostText()
		{
			using (new FirstTexts(TextId.COMM_COST3, "*3"))
			using (var game = new Game())
			{
				game.BootToTop();
				Setup.Master("playerSpecDictionary", new Dictionary<int, PlayerSpec> { { 12, new PlayerSpec { CardId = 12, LastName = "Sato", FirstName = "" } } });
				Setup.Master("skillInfoSpecDic", new Dictionary<int, SkillInfoSpec> { { 40001, new SkillInfoSpec { SkillId = 40001, Level = 3 } } });
				Setup.Master("itemSpecDic", new Dictionary<int, ItemSpec> { { 40001, new ItemSpec { Id = 40001, Name = "Power Swing" } } });
				var row = new GameObject("SkillInspirationListItem");
				var item = row.AddComponent<Zentenix.Result.SkillInspirationListItem>();
				item.inning = Prefab.Add<UILabel>(row, "Label_Inning");
				item.playerName = Prefab.Add<UILabel>(row, "Label_Player_Name");
				item.skillName = Prefab.Add<UILabel>(row, "Label_Skill_Name");
				var go = new GameObject("SkillInspiration");
				var panel = go.AddComponent<Zentenix.Result.SkillInspirationPanel>();
				panel.skillCount = Prefab.Add<UILabel>(go, "Label_Count");
				panel.scrollView = Prefab.Add<UIScrollView>(go, "Scroll View");
				panel.scrollView.gameObject.AddComponent<UIGrid>();
				panel.skillInspirationListItem = row;
				game.Run(() => false, 0.1);

				panel.SetViewData(new List<Skill> { new Skill { inningNo = 5, inning = 1, playerId = 12, skillId = 40001 } });

				var shown = panel.scrollView.GetComponentInChildren<Zentenix.Result.SkillInspirationListItem>();
				Assert.Equal("Sato", shown.playerName.text);
				Assert.Equal("Power Swing*3", shown.skillName.text);
				Assert.Equal("1", panel.skillCount.text);
			}
		}
	}

	/// <summary>TestMatchInfo, the exhibition games' list the pennant builds from the GetScResultStrengthening answer.</summary>
	public class TestMatchRecordRules
	{
		/// <summary>
		/// Each game carries the team's record up to it: a win or loss of the team's side counts, a game not yet
		/// played (0) or drawn (3) adds neither.
		/// </summary>
		[Fact]
		public void AGameNotYetPlayedOrDrawnAddsNoLoss()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				const long team = 55;
				var answer = new GetScResultStrengthening.Response
				{
					status = 0, gameResults = new List<GameResult>
					{
						new GameResult { gameId = 1, result = 1, homeTeamId = team, visitorTeamId = 901 },
						new GameResult { gameId = 2, result = 3, homeTeamId = 902, visitorTeamId = team },
						new GameResult { gameId = 3, result = 1, homeTeamId = 903, visitorTeamId = team },
						new GameResult { gameId = 4, result = 0, homeTeamId = team, visitorTeamId = 904 },
					},
				};

				var records = new TestMatchInfo(answer, team).gameResultList.ConvertAll(g => g.winNum + "-" + g.loseNum);
				Assert.Equal(new[] { "1-0", "1-0", "1-1", "1-1" }, records);
			}
		}
	}

	/// <summary>TopSceneWorker.SetSecretaryData, the secretary telling Top's tournament notices.</summary>
	public class TournamentNoticeRules
	{
		/// <summary>
		/// After Top's opening (GetTournamentEvent's list), each tournament event whose line set (its eventId) is in the
		/// secretary's line table (TextSecretaryTable: 22100, the tournament announcement) gets a secretary event
		/// player whose lines carry the tournament's name (coloured, as TextManager's list of coloured wildcards says);
		/// an event without a line set is passed over. (Top's opening before this needs the main menu's prefabs: the
		/// worker is left disabled so its Start does not run, and the test gives it the list GetTournamentEvent would.)
		/// </summary>
		[Fact]
		public void EachTournamentEventWithALineSetIsToldWithTheTournamentsName()
		{
			using (new FirstTexts(TextId.Secretary_Tournament_announcement, "%%" + (int)TextWildCard.TournamentEventName + "%% opens"))
			using (var game = new Game())
			{
				game.BootToTop();
				var assets = new GameObject("Assets");
				assets.SetActive(false);
				TutorialJob.ServeSecretary(game, assets);
				var playerPrefab = new GameObject("SimpleEventPlayer");
				playerPrefab.transform.parent = assets.transform;
				var player = playerPrefab.AddComponent<SimpleEventPlayer>();
				player.Widgets = new SimpleEventPlayer.WidgetsGroup { Workspace = Prefab.Add<UIPanel>(playerPrefab, "Workspace") };
				player.SecretaryOpenAnimeDelay = 0f;

				var go = new GameObject("TopSceneWorker");
				go.SetActive(false);
				var top = go.AddComponent<TopSceneWorker>();
				top.Root = new GameObject("UI Root").AddComponent<UIRoot>();
				top.simpleEventPlayer = playerPrefab;
				top.eventPlayerParent = Prefab.Add<UIPanel>(top.Root.gameObject, "EventPlayer").gameObject;
				top.enabled = false;
				go.SetActive(true);
				var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				Prefab.Field(top, "eventInfoList", new List<TournamentEventInfo>
				{
					new TournamentEventInfo { eventId = 99999, tournamentName = "Autumn Cup" },
					new TournamentEventInfo { eventId = 22100, tournamentName = "Spring Cup" },
				});
				top.StartCoroutine((System.Collections.IEnumerator)typeof(TopSceneWorker).GetMethod("SetSecretaryData", flags).Invoke(top, null));

				SecretaryPanel secretary = null;
				Assert.True(game.Run(() => (secretary = top.eventPlayerParent.GetComponentInChildren<SecretaryPanel>()) != null && secretary.State == SecretaryPanel.PanelState.Playing));
				Assert.Equal("[b][c][fea53c]Spring Cup[-][/c][/b] opens", secretary.MessageLabel.text);
				Assert.Single(top.eventPlayerParent.GetComponentsInChildren<SimpleEventPlayer>());
			}
		}
	}
}
