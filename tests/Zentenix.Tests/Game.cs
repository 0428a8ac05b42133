// Test harness, not part of the game: a fresh engine stand-in and data folder for each test, the server stand-in on a
// free loopback port, and the start's boot (start/Boot.cs) pointed at it, so a job test begins where a user does.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Zentenix.GameServer;
using Zentenix.Start;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Zentenix.Tests
{
	public sealed class Game : IDisposable
	{
		public readonly StandInServer Server;
		public readonly string DataFolder;
		public Boot Boot { get; private set; }

		public Game()
		{
			EngineLoop.Reset();
			DataFolder = Path.Combine(Path.GetTempPath(), "zentenix-test-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("ZENTENIX_DATA", DataFolder);
			Server = new StandInServer(0);
			Server.Start();
		}

		/// <summary>Runs the program's own boot (version check, asset step, title, login, master data) to Top.</summary>
		public void BootToTop(float seconds = 60f)
		{
			Boot = new Boot();
			bool reached = Boot.Run(seconds, boot => MonoBehaviourSingleton<SystemSetting>.Instance.DebugServiceServerUrl = Server.ServiceUrl);
			if (!reached)
			{
				throw new Exception("the boot stopped before Top: " + Boot.StopReason);
			}
		}

		/// <summary>
		/// Only the objects of the "ApplicationCore" scene (start/Boot.cs), pointed at the server as the version check
		/// would point them (SystemSetting.domain = api_url); no login. For a test that needs no logged-in user.
		/// </summary>
		public Boot Core()
		{
			Boot = new Boot();
			Boot.CreateApplicationCoreScene();
			var setting = MonoBehaviourSingleton<SystemSetting>.Instance;
			setting.DebugServiceServerUrl = Server.ServiceUrl;
			setting.domain = Server.BaseUrl;
			setting.AssetBundleDomain = Server.AssetUrl;
			EngineLoop.Frame();
			return Boot;
		}

		/// <summary>Runs frames on real time until the condition holds; false when the time runs out first.</summary>
		public bool Run(Func<bool> until, double seconds = 20)
		{
			var clock = Stopwatch.StartNew();
			double last = 0;
			while (!until())
			{
				if (clock.Elapsed.TotalSeconds > seconds)
				{
					return false;
				}
				double now = clock.Elapsed.TotalSeconds;
				EngineLoop.Frame((float)Math.Min(0.1, Math.Max(1.0 / 60.0, now - last)));
				last = now;
				Thread.Sleep(2);
			}
			return true;
		}

		public void Dispose()
		{
			Server.Dispose();
			EngineLoop.Reset();
			try { Directory.Delete(DataFolder, true); } catch (IOException) { }
		}
	}
}
