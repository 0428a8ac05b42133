using System;
using Xunit;
using Zentenix.ProtocolService;

namespace Zentenix.Tests
{
	/// <summary>The transport every job's server call goes through (ProtocolManager and the protocol base classes).</summary>
	public class ProtocolTests
	{
		[Fact]
		public void AServiceReachesTheServerAndItsHandlerGetsTheDecodedResponse()
		{
			using (var game = new Game())
			{
				game.Core();
				// The scene's setting: bodies go gzipped both ways (Ionic.Zlib), packed with ObjectPacker.
				MonoBehaviourSingleton<SystemSetting>.Instance.AcceptGZip = true;
				game.Server.SetAnswer("GetGameDateTime", new GetGameDateTime.Response { status = 0, gameDateTime = "2031/04/05 06:07:08" });
				GetGameDateTime.Response got = null;
				ProtocolCommon.RequestGetGameDateTime(r => got = r);

				Assert.True(game.Run(() => got != null));
				Assert.Equal("2031/04/05 06:07:08", got.gameDateTime);
				Assert.Single(game.Server.Received("GetGameDateTime"));
			}
		}

		[Fact]
		public void AResultCodeThatIsNotOkReachesTheErrorHandler()
		{
			using (var game = new Game())
			{
				game.Core();
				game.Server.SetResult("GetGameDateTime", 9);
				var service = new GetGameDateTime();
				bool ok = false;
				ProtocolServiceBase failed = null;
				service.onReceiveResponse += s => ok = true;
				service.onReceiveResponseError += s => failed = s;
				ProtocolManager.Request(service);

				Assert.True(game.Run(() => failed != null));
				Assert.False(ok);
				Assert.Equal(9, failed.resultCode);
				Assert.False(failed.isSuccess);
			}
		}

		[Fact]
		public void AHostKeepsTheSchemeItNamesAndABareHostTakesHttps()
		{
			using (var game = new Game())
			{
				game.Core();
				// As the version check sets the server's match_api_url, and a host given without its scheme.
				var manager = MonoBehaviourSingleton<ProtocolManager>.Instance;
				manager.SetHostPattern(ProtocolManager.HostPattern.ExciteMatch, "https://match.example/");
				Assert.Equal("https://match.example/", manager.GetHostPattern(ProtocolManager.HostPattern.ExciteMatch));
				manager.SetHostPattern(ProtocolManager.HostPattern.ExciteMatch, "match.example/");
				Assert.Equal("https://match.example/", manager.GetHostPattern(ProtocolManager.HostPattern.ExciteMatch));
			}
		}
	}
}
