/*
 * Drives the level map through its buttons: saved progress, starting a level and spending power,
 * power coming back with time, chapters that open at a star count, and the chest of star awards.
 * Progress is set up either as the PlayerPrefs records the game reads (Saved) or along the path
 * the win panel takes (Won). BackToMap loads the map scene again, so it shows the new state. Taps
 * go through LevelScene.Tap, or through a start button's click listener, and panels and dialogs
 * are then found by the path of their clones.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelMapTest : GameTest
{
	public LevelMapTest()
	{
		PlayerPrefs.SetInt("tuitionIndex", 3);				// tuitiontxt's last line: the tutorial is behind the player
	}

	/// <summary>
	/// Buttons are numbered from 1. The checks below show it: Button(1) opens level index 0 with
	/// three stars, Button(2) shows level index 1's two stars, and Button(4), level index 3, is
	/// locked.
	/// </summary>
	static GameObject Button(int level) { return GameObject.Find("UI Root/Scroll View/guanka/" + level); }

	static StartPanelBtn TapLevel(int level)
	{
		// A frame lets the start panel appear; null means no panel opened, as for a locked level.
		LevelScene.Tap(Button(level), Button(level).GetComponent<BarrButton>().BarrButtonAction);
		Player.RunFrame();
		GameObject panel = GameObject.Find("StartPanel(Clone)");
		return panel == null ? null : panel.GetComponent<StartPanelBtn>();
	}

	static void TapStart(StartPanelBtn panel)
	{
		// Calls the start button's click handler directly, as a tap would.
		UIEventListener.Get(panel.startBtn).onClick(panel.startBtn);
	}

	// levels won before, as the game saves them: stars of levels 0.., the next one open
	static void Saved(params int[] stars)
	{
		// Each record is "1,stars,0", and the level after the last gets "1,0,0". For example,
		// Saved(3, 2) writes barrInfo0 "1,3,0", barrInfo1 "1,2,0" and barrInfo2 "1,0,0", so level
		// index 2 is open with no stars.
		for (int i = 0; i < stars.Length; i++) PlayerPrefs.SetString("barrInfo" + i, "1," + stars[i] + ",0");
		PlayerPrefs.SetString("barrInfo" + stars.Length, "1,0,0");
	}

	// a level won, as the win panel records it, and the way back to the map
	static LevelUI Won(int level, int stars)
	{
		// The level is chosen first, so the stars are saved to it, and then the map is loaded
		// again to show them.
		UserInstanse.GetInstance().SetChooseIndex(level);
		UserInstanse.GetInstance().SuccessSaveCurrentLevel(stars, 0);
		return BackToMap();
	}

	static LevelUI BackToMap()
	{
		// LoadNextScene asks for the map scene, and Reached returns its LevelUI once it has
		// loaded.
		DialogManager.LoadNextScene("LevelScene");
		return LevelScene.Reached();
	}

	[Fact]
	public void ProgressIsKeptAcrossARestart()
	{
		// Naming a file lets Restart read PlayerPrefs back from it; GameTest sets File to null for
		// every other test, and the finally removes the file.
		PlayerPrefs.File = Path.GetTempFileName();
		try
		{
			LevelScene.Enter();
			Won(0, 3);
			Won(1, 2);
			Restart();
			LevelScene.Enter();

			UserInstanse user = UserInstanse.GetInstance();
			// The wins of three and two stars leave levels 0 and 1 with those stars, level 2 open
			// and level 3 locked.
			Assert.Equal(new[] { 3, 2, 0, 0 }, new[] { user.LevelData[0].star, user.LevelData[1].star, user.LevelData[2].star, user.LevelData[3].star });
			Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { user.LevelData[0].open, user.LevelData[1].open, user.LevelData[2].open, user.LevelData[3].open });
			BarrButton second = Button(2).GetComponent<BarrButton>();
			Assert.True(second.hight2Sp.activeSelf && !second.hight3Sp.activeSelf);

			// Level index 3 is still locked, so no panel opens.
			Assert.Null(TapLevel(4));
			StartPanelBtn panel = TapLevel(1);
			Assert.Equal("1", panel.title2.GetComponent<UILabel>().text);
			Assert.Equal("消除所有泡泡", panel.targetLabel.text);
			Assert.True(panel.star3.activeSelf);
			Assert.Empty(Player.Exceptions);
		}
		finally
		{
			File.Delete(PlayerPrefs.File);
		}
	}

	[Fact]
	public void StartSpendsOnePowerAndAsksForThePlayScene()
	{
		LevelScene.Enter();
		Assert.Equal(5, UserInstanse.GetInstance().GetPlayerPower());
		StartPanelBtn panel = TapLevel(1);
		// The second tap must not spend again: power goes from 5 to 4 only.
		TapStart(panel);
		TapStart(panel);
		Player.RunUntil(() => Player.RequestedScene == "PlayScene", 2f);

		Assert.Equal("PlayScene", Player.RequestedScene);
		Assert.Equal(4, UserInstanse.GetInstance().GetPlayerPower());
		// The spend stores the time that power restoring counts from.
		Assert.NotEqual("", PlayerPrefs.GetString("lastUsePowerTime"));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void StartWithoutPowerOpensTheBuyPowerDialog()
	{
		// Only a use time is stored, with no power count, so the test expects the map to show 0
		// power; start then opens the buy dialog and the requested scene stays LevelScene.
		PlayerPrefs.SetString("lastUsePowerTime", DateTime.Now.ToString());
		LevelScene.Enter();
		TapStart(TapLevel(1));
		Player.RunSeconds(1f);

		Assert.Equal("LevelScene", Player.RequestedScene);
		Assert.NotNull(GameObject.Find("tishikuang_tili(Clone)"));
		Assert.Equal(0, UserInstanse.GetInstance().GetPlayerPower());
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void PowerComesBackEveryTwentyMinutesUpToTheCap()
	{
		// Three power used just now: the clock shows 00:19:5x, the first seconds of a
		// twenty-minute wait.
		PlayerPrefs.SetInt("playerPowerNum", 3);
		PlayerPrefs.SetString("lastUsePowerTime", DateTime.Now.ToString());
		LevelUI map = LevelScene.Enter();
		Assert.Equal("3", map.heartNumberLabel.text);
		Assert.StartsWith("00:19:5", map.restoreHeartLabel.text);

		// Twenty minutes back gives one power and a new twenty-minute wait.
		MoveStoredTimeBack(20);
		map = BackToMap();
		Assert.Equal("4", map.heartNumberLabel.text);
		Assert.StartsWith("00:19:5", map.restoreHeartLabel.text);

		// Forty minutes would give two more, which would make six, but the count stops at the cap
		// of 5 and the clock reads full.
		MoveStoredTimeBack(40);
		map = BackToMap();
		Assert.Equal("5", map.heartNumberLabel.text);
		Assert.Equal("体力已满", map.restoreHeartLabel.text);
		Assert.Empty(Player.Exceptions);
	}

	static void MoveStoredTimeBack(int minutes)
	{
		// Parse and ToString both use the current culture, so the stored time reads back in
		// whatever culture the test runs under.
		DateTime stored = DateTime.Parse(PlayerPrefs.GetString("lastUsePowerTime"));
		PlayerPrefs.SetString("lastUsePowerTime", stored.AddMinutes(-minutes).ToString());
	}

	[Fact]
	public void ChapterOpensOnceItsStarsAreReached()
	{
		// Stars 3+2+0+0 make 5 of the 6 needed: the lock button is hidden, the gray lock shows the
		// word tip, and level 5 does not open.
		Saved(3, 2, 0, 0);
		LevelScene.Enter();
		BarrAreaScript chapter = GameObject.Find("BarrOpenIndex0").GetComponent<BarrAreaScript>();
		Assert.Equal("5/6", chapter.CountNumLabel.text);
		Assert.False(chapter.LockButtonGameObject.activeSelf);
		LevelScene.Tap(chapter.LockGrayGameObject, chapter.UnOpenLockAction);
		Assert.Equal("星数不足", GameObject.Find("WordTipDlg(Clone)").GetComponent<WordTipDlg>().titleLabel.text);
		Assert.Null(TapLevel(5));

		// One more star makes 6, and the lock button can now be tapped.
		Won(2, 1);
		chapter = GameObject.Find("BarrOpenIndex0").GetComponent<BarrAreaScript>();
		Assert.True(LevelScene.Tap(chapter.LockButtonGameObject, chapter.UnLockButtonAction));
		chapter.gameObject.SendMessage("OpenEndEffect");				// the lock's animation ends
		chapter.gameObject.SendMessage("CloudEffect");					// the silk's tween ends
		// After the two effect ends, the open is saved as BarrOpenKey0, the chapter's lock object
		// is gone, the cloud moves above button 8, and level 5 opens.
		Player.RunSeconds(2f);

		Assert.Equal(1, PlayerPrefs.GetInt("BarrOpenKey0"));
		Assert.Null(GameObject.Find("BarrOpenIndex0"));
		Assert.True(GameObject.Find("Cloud/CloudObject").transform.localPosition.y > Button(8).transform.localPosition.y);
		Assert.Equal("5", TapLevel(5).title2.GetComponent<UILabel>().text);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void TheLastChapterOpens()
	{
		// Eight levels at three stars and the first chapter already open let the second chapter's
		// lock open the same way.
		Saved(3, 3, 3, 3, 3, 3, 3, 3);
		PlayerPrefs.SetInt("BarrOpenKey0", 1);
		LevelScene.Enter();
		BarrAreaScript chapter = GameObject.Find("BarrOpenIndex1").GetComponent<BarrAreaScript>();
		Assert.True(LevelScene.Tap(chapter.LockButtonGameObject, chapter.UnLockButtonAction));
		chapter.gameObject.SendMessage("OpenEndEffect");
		chapter.gameObject.SendMessage("CloudEffect");
		Player.RunSeconds(2f);

		Assert.Equal(1, PlayerPrefs.GetInt("BarrOpenKey1"));
		Assert.Null(GameObject.Find("BarrOpenIndex1"));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ChestCellIsPaidOnce()
	{
		// Two levels at three stars make 6 of 24. Only the first cell can be taken and it pays
		// 100; after that the chest's touch object hides.
		Saved(3, 3);
		LevelScene.Enter();
		GiftBox chest = GameObject.Find("UI Root/Scroll View/baoxiang0").GetComponent<GiftBox>();
		Assert.True(LevelScene.Tap(chest.giftBoxTouch, chest.TouchBoxAction));
		Player.RunFrame();
		PassBarrDlg dlg = GameObject.Find("LevelSceneUI/baoxiang_UI(Clone)").GetComponent<PassBarrDlg>();
		Assert.Equal("6/24", dlg.starNumLabel.text);
		Assert.True(dlg.cellList[1].grayGetObject.activeSelf);
		Assert.True(LevelScene.Tap(dlg.cellList[0].getButtonObject, dlg.cellList[0].GetButtonAction));
		Assert.Equal(100, UserInstanse.GetInstance().GetPlayerMoney());
		Assert.False(chest.giftBoxTouch.activeSelf);

		Won(2, 3);
		Won(3, 3);
		chest = GameObject.Find("UI Root/Scroll View/baoxiang0").GetComponent<GiftBox>();
		Assert.True(LevelScene.Tap(chest.giftBoxTouch, chest.TouchBoxAction));
		Player.RunFrame();
		dlg = GameObject.Find("LevelSceneUI/baoxiang_UI(Clone)").GetComponent<PassBarrDlg>();
		// Tap returns false for the first cell, which was already paid. The second pays two fire
		// props, and the money stays at 100.
		Assert.False(LevelScene.Tap(dlg.cellList[0].getButtonObject, dlg.cellList[0].GetButtonAction));
		Assert.True(LevelScene.Tap(dlg.cellList[1].getButtonObject, dlg.cellList[1].GetButtonAction));
		Assert.Equal(100, UserInstanse.GetInstance().GetPlayerMoney());
		Assert.Equal(2, UserInstanse.GetInstance().GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE));
		Assert.Empty(Player.Exceptions);
	}
}
