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
		// [persistentDataPath] [--scene NAME]: NAME starts another scene of the table, e.g. the developer tool's "Tool".
		int scene = Array.IndexOf(args, "--scene");
		string[] paths = Array.FindAll(args, a => scene < 0 || (a != "--scene" && a != args[scene + 1]));
		Player.Boot(paths.Length > 0 ? paths[0] : null, scene < 0 ? null : args[scene + 1]);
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
}
