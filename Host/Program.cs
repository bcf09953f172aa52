// The start: builds the StartScene on the engine stand-in (with every prefab in place and each scene
// built whenever the game loads it), then runs the commands read from standard input (Commands), prints
// the player's state and saves PlayerPrefs to its file (the first argument, else PlayerPrefs.txt), from
// which the next run starts. The exit code is 1 when a script of the game threw.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		PlayerPrefs.File = args.Length > 0 ? args[0] : "PlayerPrefs.txt";
		PlayerPrefs.Load();
		StartScene.Start();
		Player.RunFrame();
		Commands.Run(Console.In, Console.Out);
		Commands.ShowPlayer(Console.Out);
		PlayerPrefs.Save();
		return Player.Exceptions.Count == 0 ? 0 : 1;
	}
}
