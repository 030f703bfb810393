// The start: plays the Unity player's part for the game. Reads an input script (a file, or standard input),
// one host event a line, and prints what `look` shows and what the stand-in services are asked.
//   dotnet run --project example -- [--platform android|ios|desktop] [--prefs FILE] [--seed N] [SCRIPT]
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string platform = "android", prefs = "cavedinorush.playerprefs", script = null;
		int seed = 1;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--platform") platform = args[++i];
			else if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--seed") seed = int.Parse(args[++i]);
			else script = args[i];
		}
		var player = new Player(platform, prefs, seed);
		TextReader input = script == null ? Console.In : new StreamReader(script);
		string line;
		while (!player.quit && (line = input.ReadLine()) != null) Console.Write(player.Run(line));
		player.Run("quit");
		return 0;
	}
}
