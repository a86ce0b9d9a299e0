// The start: stands in for the Unity player. Boots the stand-in servers and the game's first scene,
// then runs frames in real time and the typed commands of the README, one a line from standard input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using StandIn;

public static class Program
{
	public static int Main(string[] args)
	{
		// [persistentDataPath] [--scene NAME] [--join URL]: NAME starts another scene of the table, e.g. the developer
		// tool's "Tool"; URL is the address another Player printed at its start, whose stand-in servers this one shares.
		string scene = Option(args, "--scene"), join = Option(args, "--join");
		string[] paths = Array.FindAll(args, a => !a.StartsWith("--") && a != scene && a != join);
		Player.Boot(paths.Length > 0 ? paths[0] : null, scene, join);
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				lines.Add(line);
			}
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();
		while (!Host.QuitRequested && !lines.IsCompleted)
		{
			string line;
			if (lines.TryTake(out line))
			{
				string output = Player.Execute(line);
				if (output.Length > 0)
				{
					Console.Write(output);
				}
			}
			else
			{
				Host.Run(1f / 30, true);
			}
		}
		Player.Stop();
		return 0;
	}

	static string Option(string[] args, string name)
	{
		int at = Array.IndexOf(args, name);
		return at < 0 || at + 1 >= args.Length ? null : args[at + 1];
	}
}
