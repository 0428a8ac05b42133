// Not part of the game: the start program. It does the engine's part of the boot and no more: it creates the
// objects the engine's "ApplicationCore" and "Login" scenes hold (the project's own classes, with their inspector
// values), drives the engine stand-in's frame loop, taps the title's buttons as a user would, and starts the
// server stand-in (in-process, on the port Resources/Config/config.txt names). It ends with exit code 0 once
// SceneManager.ChangeScene(Top) has loaded "Top", and 1 if the boot stops first.
//   dotnet run --project start [-- --timeout <seconds>]
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Zentenix.GameServer;

namespace Zentenix.Start
{
	public static class Program
	{
		/// <summary>The port Resources/Config/config.txt points the client at.</summary>
		public const int ServerPort = 8790;

		public static int Main(string[] args)
		{
			float timeout = 60f;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--timeout" && i + 1 < args.Length)
				{
					timeout = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					Console.Error.WriteLine("usage: Start [--timeout seconds]");
					return 2;
				}
			}

			// uuid.dat, PlayerPrefs and the stand-in's registered keys live in start/data, so a second run logs in
			// with the key the first one registered.
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ZENTENIX_DATA")))
			{
				Environment.SetEnvironmentVariable("ZENTENIX_DATA", Path.Combine(SourceFolder(), "data"));
			}
			string data = Application.persistentDataPath;
			Console.WriteLine("[start] data folder: " + data);

			using (var server = new StandInServer(ServerPort, Path.Combine(data, "users.json")))
			{
				server.Log = line =>
				{
					Console.WriteLine("[server] " + line);
					if (line.StartsWith("POST api/LoginService/", StringComparison.Ordinal))
					{
						// What the client sent: create 1 registers a new device key, 0 logs in with a known one.
						var sent = server.Received("LoginService");
						var last = sent[sent.Count - 1];
						Console.WriteLine("[server]   LoginService request: key " + last["key"] + ", create " + last["create"]);
					}
				};
				server.Start();
				Console.WriteLine("[start] server stand-in on " + server.BaseUrl);

				var boot = new Boot();
				bool reached = boot.Run(timeout);
				Console.WriteLine(reached
					? "[start] reached Top"
					: "[start] the boot stopped before Top (" + boot.StopReason + ")");
				return reached ? 0 : 1;
			}
		}

		static string SourceFolder([CallerFilePath] string path = "")
		{
			return Path.GetDirectoryName(path);
		}
	}
}
