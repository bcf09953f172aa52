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

		Assert.Equal(1, UserInstanse.GetInstance().LevelData[0].open);
		Assert.Equal(0, UserInstanse.GetInstance().LevelData[1].open);
		Assert.True(DialogManager.NeedCheckLoginAward());
		start.StartBtnClick(start.gameObject);
		Player.RunSeconds(0.5f);

		Assert.Equal("LevelScene", Application.loadedLevelName);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Manager"));
		Assert.Empty(Player.Exceptions);
	}
}
