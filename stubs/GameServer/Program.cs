// Stand-in for the game's server, run on its own: serves StandInServer on 127.0.0.1 until stopped (Ctrl+C).
//   dotnet run --project stubs/GameServer -- --port 8790 [--users users.json]
// Without --port it takes a free port; --users keeps the registered device keys in that file across runs.
using System;
using System.Threading;

namespace Zentenix.GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 0;
			string usersFile = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length)
				{
					port = int.Parse(args[++i]);
				}
				else if (args[i] == "--users" && i + 1 < args.Length)
				{
					usersFile = args[++i];
				}
				else
				{
					Console.Error.WriteLine("usage: GameServer [--port N] [--users file.json]");
					return 2;
				}
			}

			using (var server = new StandInServer(port, usersFile))
			{
				server.Log = Console.WriteLine;
				server.Start();
				Console.WriteLine(server.BaseUrl);
				Console.WriteLine("version check: " + server.ServiceUrl + "?ver=<client version>");

				var stop = new ManualResetEventSlim();
				Console.CancelKeyPress += (sender, e) =>
				{
					e.Cancel = true;
					stop.Set();
				};
				stop.Wait();
			}
			return 0;
		}
	}
}
