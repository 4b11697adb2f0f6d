// The start: runs the game in a console. Options: --server URL (default the data files' 127.0.0.1:18080), --data FOLDER
// (the Resources data files), --work FOLDER (preferences and saved files), --log (a development build, which logs). Commands are read from standard input, one a
// line (see Player.Command); with none it runs the boot until an alert, answers OK and runs on a second.
using System;
using System.IO;

namespace GameHost
{
	static class Program
	{
		static int Main(string[] args)
		{
			string server = null, data = null, work = null;
			bool log = false;
			for (int k = 0; k < args.Length; k++)
				switch (k + 1 < args.Length || args[k] == "--log" ? args[k] : "")
				{
					case "--log": log = true; break;
					case "--server": server = args[++k]; break;
					case "--data": data = args[++k]; break;
					case "--work": work = args[++k]; break;
					default: Console.Error.WriteLine("options: --server URL --data FOLDER --work FOLDER --log"); return 2;
				}
			var p = Player.Setup(server, data, work, log);
			bool any = false;
			if (Console.IsInputRedirected)
				for (string line; !p.Quit && (line = Console.In.ReadLine()) != null;)
				{
					any |= line.Trim().Length > 0;
					Console.WriteLine("> " + line.Trim() + "\n" + p.Command(line));
				}
			// no commands: the boot, a person answering OK to what it says
			if (!any)
				foreach (string c in new[] { "until alert 3000", "ok", "frames 30" })
				{
					if (p.Quit || p.InGame) break;
					Console.WriteLine("> " + c + "\n" + p.Command(c));
				}
			return 0;
		}
	}
}
