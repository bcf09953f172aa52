// The start screen's menu: settings kept across a restart, the channel-flag buttons, exit.
using System.IO;
using UnityEngine;
using Xunit;

public class StartMenuTest : GameTest
{
	[Fact]
	public void TheVolumesSetInSettingsAreKeptAcrossARestart()
	{
		PlayerPrefs.File = Path.GetTempFileName();
		StartPanel start = StartScene.Start();
		Player.RunSeconds(0.5f);
		start.SetButtonAction();
		Player.RunFrame();
		Commands.Run(new StringReader("set SettingDialog(Clone)/music 0.25\nset SettingDialog(Clone)/audio 0.5"), new StringWriter());	// the sliders dragged
		SettingScript setting = GameObject.Find("SettingDialog(Clone)").GetComponent<SettingScript>();
		AudioSource music = GameObject.FindGameObjectWithTag("Manager").GetComponent<AudioSource>();
		Assert.Equal(0.25f, music.volume);
		setting.CloseDialog();
		PlayerPrefs.SetInt("tuitionIndex", 3);				// the tutorial is behind the player
		start.StartBtnClick(start.gameObject);
		LevelScene.Reached();								// the map saves the player's state

		Restart();
		start = StartScene.Start();
		Player.RunSeconds(0.5f);
		Assert.Equal(0.25f, GameObject.FindGameObjectWithTag("Manager").GetComponent<AudioSource>().volume);
		start.SetButtonAction();
		Player.RunFrame();
		setting = GameObject.Find("SettingDialog(Clone)").GetComponent<SettingScript>();
		Assert.Equal(0.25f, setting.musicSlider.value);
		Assert.Equal(0.5f, setting.audioSlider.value);
		Assert.Empty(Player.Exceptions);
		File.Delete(PlayerPrefs.File);
	}

	[Fact]
	public void WithoutTheChannelFlagsAboutAndMoreGamesAreHidden()
	{
		StartPanel start = StartScene.Start();
		Player.RunSeconds(0.5f);
		Assert.False(start.aboutButton.activeSelf);
		Assert.False(start.moveGameButton.activeSelf);
	}

	[Fact]
	public void TheConfirmedExitQuitsTheGame()
	{
		StartScene.Start();
		Player.RunSeconds(0.5f);
		// The pay SDK's exit panel answers as UnitySendMessage does.
		GameObject.FindGameObjectWithTag("Manager").SendMessage("EGameExitConfirmedCall", "");
		Assert.True(Player.QuitRequested);
	}
}
