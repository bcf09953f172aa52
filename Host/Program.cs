// The start: runs the StartScene on the engine stand-in, taps Start and runs until the game asks
// for the LevelScene, then prints the player's state and saves PlayerPrefs to its file (the first
// argument, else PlayerPrefs.txt), from which the next run starts.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		PlayerPrefs.File = args.Length > 0 ? args[0] : "PlayerPrefs.txt";
		PlayerPrefs.Load();
		StartPanel start = StartScene.Build();
		Player.RunSeconds(1f);
		start.StartBtnClick(start.gameObject);
		bool asked = Player.RunUntil(() => Player.RequestedScene == "LevelScene" || Player.QuitRequested, 30f);
		UserInstanse user = UserInstanse.GetInstance();
		Console.WriteLine("scene asked for: " + Player.RequestedScene);
		Console.WriteLine("power: " + user.GetPlayerPower() + ", money: " + user.GetPlayerMoney()
			+ ", levels open: " + user.LevelData.Values.Count(l => l.open == 1) + " of " + user.LevelData.Count);
		PlayerPrefs.Save();
		return asked ? 0 : 1;
	}
}
