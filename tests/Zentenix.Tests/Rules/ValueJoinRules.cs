// Names added for the build to the enums of server and master values, joined to the first-commit
// members the code reads the same value as; each test drives a job whose visible behaviour rests on such a join.
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.Define.Player;
using Zentenix.EntrustedTeamOrganizationDefines;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Start;
using Zentenix.Tests.Jobs;

namespace Zentenix.Tests.Rules
{
	public class TitleLoginValues
	{
		/// <summary>
		/// A login the server refuses for a blocked account (1123) shows the dialog the error table (loaded by the
		/// asset step before the title) gives that code.
		/// </summary>
		[Fact]
		public void ABlockedAccountsLoginShowsTheTablesDialogForItsCode()
		{
			using (new FirstTexts(TextId.COMMON_ERROR_CAPTION, "Error", "ERR_BAN", "This account is blocked (%%3%%)",
				TextId.ERROR_SERVER_WITH_CODE, "Server error %%3%%", TextId.COMM_OK, "OK"))
			using (var game = new Game())
			{
				var table = new TextAsset("ステータスID\tテキストID\tダイアログ種別\t専用操作\n1123\tERR_BAN\t1\t0\n") { name = "errorcode" };
				game.Server.SetAsset("operation/spec/errorcode", AssetBundle.Build(table));
				game.Server.SetAnswer("LoginService", new LoginService.Response { status = (int)ProtocolStatusCode.ErrorLoginUserBlocked });
				var boot = new Boot();

				Assert.False(boot.Run(15f, b => { MonoBehaviourSingleton<SystemSetting>.Instance.DebugServiceServerUrl = game.Server.ServiceUrl; Prefab.DialogRoot(); }));
				Assert.NotNull(Prefab.OpenDialog());
				Assert.Equal("This account is blocked (1123)", Prefab.OpenDialog().Explanation);
			}
		}
	}

	public class DreamScoutValues
	{
		/// <summary>The top's GetDreamScoutInfo answered "not held" (3402): after the error dialog the scene leaves for main.</summary>
		[Fact]
		public void AnEventThatIsNoLongerHeldSendsTheOwnerBackToMain()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				Prefab.DialogRoot();
				var root = new GameObject("Root : EventDreamScout");
				Setup.Ui(root, "Panel_Set_DreamScout_Top/Panel_DreamScout_Top/Button/Toggle_Max");
				Setup.Master("NPBSortingOrder", new List<TeamNo> { TeamNo.Seibu });
				game.Server.SetAnswer("GetDreamScoutInfo", new GetDreamScoutInfo.Response { status = 3402 });
				var scene = new DreamScoutSceneManager(root);
				bool toMain = false;
				scene.onBackToMain += (s, a) => toMain = true;
				Setup.UISystem.AddUIScene(scene);
				scene.Start();

				Assert.True(game.Run(() => Prefab.OpenDialog() != null));
				Prefab.OpenDialog().Buttons.OneRed.SendMessage("OnClick");
				Assert.True(game.Run(() => toMain));
			}
		}
	}

	public class TournamentLineupValues
	{
		/// <summary>
		/// The automatic lineup's restriction for a tournament limited to one league (leagueRestriction 1 Central, 2
		/// Pacific) and for an excite match condition on a league (teamScope 1, 2) keeps the players of that league's teams.
		/// </summary>
		[Fact]
		public void ALeagueRestrictionKeepsThePlayersOfThatLeaguesTeams()
		{
			using (var game = new Game())
			{
				game.Core();
				Setup.Master("playerSpecDictionary", new Dictionary<int, PlayerSpec>
				{
					{ 1, new PlayerSpec { CardId = 1, TeamNumber = TeamNo.Chunichi } },
					{ 2, new PlayerSpec { CardId = 2, TeamNumber = TeamNo.Seibu } },
				});
				var central = new PlayerInfo { cardId = 1 };
				var pacific = new PlayerInfo { cardId = 2 };
				foreach (int league in new[] { 1, 2 })
				{
					var tournament = Filter.CreateInstance(new TournamentInfo { legendFrom = -1, legendTo = -1, originalPlayerFrom = -1, originalPlayerTo = -1, leagueRestriction = league });
					var excite = Filter.CreateInstance(new List<ExciteMatchCondition> { new ExciteMatchCondition { level = 2, type = 4, teamScope = league } });
					foreach (var filter in new[] { tournament, excite })
					{
						Assert.Equal(league == 1, filter.AnyMatch(central));
						Assert.Equal(league == 2, filter.AnyMatch(pacific));
					}
				}
			}
		}
	}

	public class MiniCardValues
	{
		/// <summary>
		/// A mini card of a pitcher whose main position is the set-up man (2) is drawn with the badge its position table
		/// holds for the fourth pitcher role.
		/// </summary>
		[Fact]
		public void ASetUpPitchersMiniCardShowsItsPositionBadge()
		{
			using (var game = new Game())
			{
				game.Core();
				MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo = new UserInfo();
				var card = Prefab.Add<MiniCardDrawer>(new GameObject("holder"), "MiniCard");
				Prefab.Widgets(card, "Widgets");

				card.SetPlayerInfo(new PlayerSpec { CardId = 1, MainPosition = MainPositionType.SetUpper, LastName = "P", FirstName = "" }, Rarity.B, 5, 0, true, 0);

				Assert.Equal("UIParts_mini_card_position_CL", card.Widgets.Position.spriteName);
			}
		}
	}
}
