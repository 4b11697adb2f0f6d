// Stand-in of the game's server, run on its own: Server [port [data folder]]; without a port, the one the data files
// name (xml/constants debug_local_server).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Server
{
	static class Program
	{
		static void Main(string[] args)
		{
			var data = new DataFiles(args.Length > 1 ? args[1] : DataFiles.FindFolder());
			Uri named;
			int port = args.Length > 0 ? int.Parse(args[0]) : Uri.TryCreate(data.Constants.GetValueOrDefault("debug_local_server", ""), UriKind.Absolute, out named) ? named.Port : 0;
			using (var server = new GameServer(port))
			{
				server.DataFolder = data.Folder;
				server.Start();
				Console.WriteLine("serving " + server.Url);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
