/*
 * Drives the game through its start screen in xUnit tests, advancing time with Player and then
 * checking the scene that loaded and the saved level state. The first test taps the start button
 * directly. The second feeds a typed command script to Commands.Run and reads its echoed output.
 * The third loads a scene asynchronously. Each test ends by checking that Player recorded no
 * exceptions.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
	[Fact]
	public void StartLoadsTheLevelsAndTheStartTapLoadsTheLevelScene()
	{
		StartPanel start = StartScene.Start();
		Player.RunSeconds(0.5f);

		// A fresh save leaves only the first level open.
		Assert.Equal(1, UserInstanse.GetInstance().LevelData[0].open);
		Assert.Equal(0, UserInstanse.GetInstance().LevelData[1].open);
		Assert.True(DialogManager.NeedCheckLoginAward());
		start.StartBtnClick(start.gameObject);
		Player.RunSeconds(0.5f);

		Assert.Equal("LevelScene", Application.loadedLevelName);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Manager"));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void TypedCommandsPlayFromTheStartScreenToAShotOnTheFirstLevel()
	{
		PlayerPrefs.SetInt("tuitionIndex", 3);				// the tutorial is behind the player
		StartScene.Start();
		Player.RunFrame();
		var output = new StringWriter();
		// The output echoes each command after "> ". Because of quit, the trailing show adds
		// nothing, which is why the output ends with the failed guanka/2 send.
		Commands.Run(new StringReader(string.Join("\n", "send StartPanel StartBtnClick", "wait 1", "# the map",
			"send UI Root/Scroll View/guanka/1 BarrButtonAction", "send StartPanel(Clone)/StartButton OnClick", "wait 5", "touch 0 0", "wait 1",
			"touch -3.5 -2", "send qiqiObject(Clone) ShootFinishAction", "wait 1", "show", "send guanka/2 BarrButtonAction", "quit", "show")), output);

		Assert.Equal("PlayScene", Application.loadedLevelName);
		Assert.Equal(4, UserInstanse.GetInstance().GetPlayerPower());
		Assert.Equal("4", GameObject.Find("SurpStepLabel").GetComponent<UILabel>().text);
		Assert.Equal(3, PlayScene.Bubbles.Count());
		Assert.Contains("PUBBLE_YELLOW_TYPE x3: ", output.ToString());
		// Removing "\r" keeps the comparison independent of the platform's line endings.
		Assert.EndsWith("> send guanka/2 BarrButtonAction\nno active object guanka/2\n", output.ToString().Replace("\r", ""));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void TheAsyncSceneLoaderShowsTheSceneItLoads()
	{
		StartScene.Start();
		Player.RunFrame();
		// Half a second of frames is enough here for the async load to finish.
		LoadSceneTool.LoadSceneAsync("LevelScene");
		Player.RunSeconds(0.5f);

		Assert.Equal("LevelScene", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("UI Root/LevelSceneUI"));
		Assert.Empty(Player.Exceptions);
	}
}
