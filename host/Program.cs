// The start: plays Unity's part. It boots the game from the boot scene to Title (then to the
// scene named on the command line), and reads one command a line until quit or the end of input.
// A GAME_SERVER_URL the user has set is kept; else the game asks the server stand-in.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			using (var host = new GameHost(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
			{
				host.Boot(args.Length > 0 ? args[0] : null);
				string line;
				while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
				{
					string output = host.Run(line);
					if (output != string.Empty)
					{
						Console.WriteLine(output);
					}
				}
			}
			return 0;
		}
	}
}
