// A stand-in for the realm server: the command line that starts it.
using System;
using System.Threading;

namespace stubs.RealmServer
{
	/// <summary>
	/// dotnet run --project stubs/RealmServer -- &lt;realmName&gt; &lt;port&gt;: serves the realm on
	/// 127.0.0.1:port (0: any free port), prints its address and runs until stopped (Ctrl+C).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port;
			if (args.Length != 2 || !int.TryParse(args[1], out port) || port < 0 || port > 65535)
			{
				Console.Error.WriteLine("usage: RealmServer <realmName> <port>");
				return 2;
			}
			RealmServer server = new RealmServer(args[0], port);
			server.start();
			Console.WriteLine(server.getAddress());
			ManualResetEvent stopped = new ManualResetEvent(false);
			Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs e)
			{
				e.Cancel = true;
				stopped.Set();
			};
			stopped.WaitOne();
			server.stop();
			return 0;
		}
	}
}
