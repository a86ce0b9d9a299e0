// The start: stands in for the Unity player. Boots the stand-in servers and the game's first scene,
// then runs frames and typed commands (see README).
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("Player: engine stand-in not yet able to load scenes");
		return 0;
	}
}
