// Stands in for the game's login, game, chat and battle servers: runs StandInServer until stopped (Ctrl+C).
using System;
using System.Threading;

public static class Program
{
	public static int Main(string[] args)
	{
		StandInServer server = new StandInServer();
		server.Start();
		Console.WriteLine("[server] ready");

		ManualResetEvent stop = new ManualResetEvent(false);
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
		AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
		stop.WaitOne();
		server.Dispose();
		return 0;
	}
}
