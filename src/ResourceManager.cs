using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public static class ResourceManager
{
	//the level list: one LevelInfo line a level
	private const string LevelListPath = "document/levelinfo";
	//saved progress of level i: "open,star,getReward"
	private const string BarrInfoKey = "barrInfo";

	private static ArrayList allLevelLines = new ArrayList();

	//the non-empty lines of a text resource; none when it is missing
	public static string[] LoadTxtFile(string path)
	{
		TextAsset textAsset = Resources.Load(path) as TextAsset;
		if (textAsset == null)
		{
			Debug.LogWarning("Read error text file: " + path);
			return new string[0];
		}
		return textAsset.text.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
	}

	public static string[] LoadTxtFileSpiltByComma(string path)
	{
		return string.Join(",", LoadTxtFile(path)).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
	}

	//the level list with the saved progress in it, read by ReSaveAllBarrInfo
	public static ArrayList LoadAllLevelFile()
	{
		return allLevelLines;
	}

	//puts the saved open, star and getReward of each level into the level list; level 0 is always open
	public static void ReSaveAllBarrInfo()
	{
		allLevelLines = new ArrayList();
		string[] lines = LoadTxtFile(LevelListPath);
		for (int i = 0; i < lines.Length; i++)
		{
			string[] items = lines[i].Split(',');
			string saved = PlayerPrefs.GetString(BarrInfoKey + i, string.Empty);
			if (saved != string.Empty)
			{
				Array.Copy(saved.Split(','), items, 3);
			}
			if (i == 0)
			{
				items[0] = "1";
			}
			allLevelLines.Add(string.Join(",", items));
		}
	}

	public static void SaveChangeBarrInfo(Dictionary<int, LevelInfo> levelData)
	{
		foreach (KeyValuePair<int, LevelInfo> pair in levelData)
		{
			LevelInfo info = pair.Value;
			PlayerPrefs.SetString(BarrInfoKey + pair.Key, info.open + "," + info.star + "," + info.getReward);
		}
	}
}
