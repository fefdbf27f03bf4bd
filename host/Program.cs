// The start: registers the levels and assets, loads the first level and runs the frame loop on
// the commands typed on standard input, until the input ends or the game quits.
// Usage: dotnet run --project host [-- --prefs FILE]
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--prefs") Engine.PlayerPrefsFile = args[i + 1];
		Scenes.Register();
		Engine.Load(Scenes.First);
		string line;
		while (!Engine.Quitted && (line = Console.ReadLine()) != null) Commands.Run(line);
		return 0;
	}
}
