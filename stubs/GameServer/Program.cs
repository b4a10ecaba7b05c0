// Stand-in for the game's server: the console start of GameServerStandIn. Usage: GameServer [port]
// [rank] (default 30319; a rank ends the tournament at a submit, see TournamentEndRank); runs until
// Ctrl+C.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = GameServerStandIn.DefaultPort;
			int rank = 0;
			if (args.Length > 0 && !int.TryParse(args[0], out port) || args.Length > 1 && !int.TryParse(args[1], out rank))
			{
				Console.Error.WriteLine("usage: GameServer [port] [rank]");
				return 2;
			}
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			using (GameServerStandIn server = GameServerStandIn.Start(port))
			{
				server.TournamentEndRank = rank;
				Console.WriteLine("game server stand-in listening on http://127.0.0.1:" + port + "/ (Ctrl+C stops)");
				stop.WaitOne();
			}
			return 0;
		}
	}
}
