using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Zentenix.GameServer;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Start;

namespace Zentenix.Tests
{
	/// <summary>The boot (engine objects, settings, account key, version check, asset step) up to Top.</summary>
	public class BootJob
	{
		[Fact]
		public void BootsANewDeviceThroughTheVersionCheckToTop()
		{
			using (var game = new Game())
			{
				game.BootToTop();

				var version = game.Server.Received("service").Single();
				Assert.Equal(SystemSetting.ClientVersion, version["ver"]);
				AccountInfo account = ApplicationModel.Instance.AccountInfo;
				Assert.True(System.IO.File.Exists(System.IO.Path.Combine(game.DataFolder, "uuid.dat")));
				var login = game.Server.Received("LoginService").Single();
				Assert.Equal(account.Key, login["key"]);
				// The first boot of a new device registers, so create is 1.
				Assert.Equal(1L, login["create"]);
				Assert.Equal(SceneName.GetName(ScenePattern.Top), Application.loadedLevelName);
			}
		}
	}

	/// <summary>The title's login: a registered device logs in with its key, an unknown one registers.</summary>
	public class TitleLoginJob
	{
		[Fact]
		public void LogsInWithTheKeyOfThisDeviceAndImportsTheAnswer()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				string key = ApplicationModel.Instance.AccountInfo.Key;
				string userId = game.Server.UserIdOf(key);

				var answer = new LoginService.Response
				{
					userInfo = new UserInfo { ownerName = "Owner Sato", ownerLevel = 12 },
					teamInfo = new TeamInfo { teamName = "Harbor Gulls" },
					pointInfo = new PointInfo(),
					tutorialInfo = new TutorialInfo(),
				};
				game.Server.SetAnswer("LoginService", answer);
				// The data folder, with its uuid.dat, stays across the reset, so the second boot
				// reads the same key and must log in rather than register.
				EngineLoop.Reset();
				game.BootToTop();

				var second = game.Server.Received("LoginService").Last();
				Assert.Equal(key, second["key"]);
				Assert.Equal(0L, second["create"]);
				Assert.Equal(userId, game.Server.UserIdOf(key));
				Assert.Equal("Owner Sato", ApplicationModel.Instance.userInfo.ownerName);
				Assert.Equal("Harbor Gulls", ApplicationModel.Instance.teamInfo.teamName);
			}
		}

		[Fact]
		public void AKeyTheServerDoesNotKnowIsRegistered()
		{
			using (var game = new Game())
			using (var other = new StandInServer(0))
			{
				game.BootToTop();
				string key = ApplicationModel.Instance.AccountInfo.Key;

				other.Start();
				EngineLoop.Reset();
				var boot = new Boot();
				// The callback points the service URL at the other server; if the boot stops
				// early, its stop reason is the failure message.
				Assert.True(boot.Run(60f, b => MonoBehaviourSingleton<SystemSetting>.Instance.DebugServiceServerUrl = other.ServiceUrl), boot.StopReason);

				var sent = other.Received("LoginService");
				Assert.Equal(new[] { 0L, 1L }, sent.Select(r => (long)r["create"]).ToArray());
				Assert.All(sent, r => Assert.Equal(key, r["key"]));
				Assert.NotNull(other.UserIdOf(key));
			}
		}
	}
}
