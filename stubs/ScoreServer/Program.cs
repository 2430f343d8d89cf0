// Stands in for the game's scoreboard backend: runs the stand-in Server until killed.
// dotnet run --project stubs/ScoreServer -- --port 5080 [--data FILE] [--week N]
using System;
using System.Threading;

namespace ScoreServer
{
	static class Program
	{
		static void Main(string[] args)
		{
			int port = 5080;
			string data = null;
			int? week = null;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port")
					port = int.Parse(args[++i]);
				else if (args[i] == "--data")
					data = args[++i];
				else if (args[i] == "--week")
					week = int.Parse(args[++i]);
			}
			Server server = new Server(port, data, week);
			server.Start();
			Console.WriteLine(server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
