// Daily tasks and the seven-day login award, opened from the level map: the task button, and the login
// award that the map pops by itself on the first visit of a day.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DailyTest : GameTest
{
	LevelUI map;
	GameObject badge;

	public DailyTest()
	{
		PlayerPrefs.SetInt("tuitionIndex", 3);				// the tutorial is behind the player
	}

	/// <summary>
	/// Enters the level map and keeps its task alert badge; the short run lets the map pop its
	/// first dialogs, among them the login award that the login test finds right after.
	/// </summary>
	void BuildMap()
	{
		map = LevelScene.Enter();
		badge = map.TaskAlert;
		Player.RunSeconds(0.1f);					// the map's first dialogs
	}

	// The game started again: the day checks run on first access.
	static void Relaunch()
	{
		// Only the two singleton fields are cleared, and PlayerPrefs keep what the test has
		// counted and claimed, so the following checks see those values as saved ones.
		typeof(TaskDayInstance).GetField("taskInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(LoginInstance).GetField("loginInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	TaskCell OpenTask(int index)
	{
		map.TaskButtonAction();
		Player.RunFrame();
		// Cells are found by path under the dialog's clone; task3 is the cell these checks read
		// after counting TASK_OPEN_BARR_NUM_TYPE.
		return GameObject.Find("meirirenwu(Clone)/task" + index).GetComponent<TaskCell>();
	}

	void CloseTasks()
	{
		TaskDlg dialog = GameObject.Find("meirirenwu(Clone)").GetComponent<TaskDlg>();
		dialog.CloseButton();
		// The end of the close effect is sent by hand after CloseButton, and a frame is run, so
		// the next OpenTask finds a new dialog and not this one.
		dialog.gameObject.SendMessage("PlayCloseEffectEnd");
		Player.RunFrame();
	}

	[Fact]
	public void ATaskCountedToItsTargetIsPaidOnceAndResetTheNextDay()
	{
		BuildMap();
		TASK_TYPE type = TASK_TYPE.TASK_OPEN_BARR_NUM_TYPE;
		// One count of a target of two: the cell shows 1/2 and no get button yet.
		TaskDayInstance.Instance.CountTaskNum(type);
		TaskCell cell = OpenTask(3);
		Assert.Equal("1/2", cell.TaskFinishNumLabel.text);
		Assert.False(cell.GetButtonObject.activeSelf);
		CloseTasks();

		// The second count reaches the target, so both the get button and the map's task badge
		// show.
		TaskDayInstance.Instance.CountTaskNum(type);
		cell = OpenTask(3);
		Assert.True(cell.GetButtonObject.activeSelf);
		Assert.True(badge.activeSelf);
		int money = UserInstanse.GetInstance().GetPlayerMoney();
		cell.GetButtonAction();
		// Claiming pays 100 and hides the get button, which keeps the task from being paid twice.
		Assert.Equal(money + 100, UserInstanse.GetInstance().GetPlayerMoney());
		Assert.False(cell.GetButtonObject.activeSelf);
		CloseTasks();

		// A relaunch on the same day keeps the claim: the got mark shows and the get button stays
		// hidden.
		Relaunch();
		cell = OpenTask(3);
		Assert.True(cell.GotMarkObject.activeSelf);
		Assert.False(cell.GetButtonObject.activeSelf);
		CloseTasks();

		// The stored task time set a day back makes the relaunch see a new day: the count is back
		// to 0/2, the go button shows and the award state is 0 again.
		PlayerPrefs.SetString(TaskDayInstance.TaskRememberTime, DateTime.Now.AddDays(-1).ToString());
		Relaunch();
		cell = OpenTask(3);
		Assert.Equal("0/2", cell.TaskFinishNumLabel.text);
		Assert.True(cell.GoButtonObject.activeSelf);
		Assert.Equal(0, TaskDayInstance.Instance.GetGotAwardState(type));
		Player.RunSeconds(3);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ALoginDayIsPaidOnceAndTheNextUnlocksOnlyOnALaterDate()
	{
		BuildMap();
		int money = UserInstanse.GetInstance().GetPlayerMoney();
		LoginItem day = GameObject.Find("LoginAwardDialog(Clone)/item0").GetComponent<LoginItem>();
		Assert.True(day.ButtonObject.activeSelf);
		// Two calls still pay 100 only once.
		day.ChangeGetState();
		day.ChangeGetState();
		Assert.Equal(money + 100, UserInstanse.GetInstance().GetPlayerMoney());
		Assert.True(day.markObject.activeSelf);
		Assert.False(LoginInstance.Instance().CheckCanGetAward());

		Relaunch();
		// On the same day the second day stays at 0; with the stored login time a day back, the
		// next relaunch sets it to 1.
		Assert.Equal(0, LoginInstance.Instance().GetIndexDayState(1));
		PlayerPrefs.SetString("oneLoginTime", DateTime.Now.AddDays(-1).ToString());
		Relaunch();
		Assert.Equal(1, LoginInstance.Instance().GetIndexDayState(1));
		Player.RunSeconds(3);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void AnUnclaimedDayBlocksTheNextAndAClaimedWeekStartsAgain()
	{
		string yesterday = DateTime.Now.AddDays(-1).ToString();
		// Day one at state 1 means it was never claimed, so even with yesterday's login the second
		// day stays at 0.
		PlayerPrefs.SetInt("oneDayState", 1);
		PlayerPrefs.SetString("oneLoginTime", yesterday);
		Assert.Equal(0, LoginInstance.Instance().GetIndexDayState(1));

		// All seven days at state 2 with the last login yesterday: the week starts again, day one
		// gets state 1 and day seven goes back to 0.
		foreach (string day in new[] { "one", "two", "thr", "fou", "fiv", "six", "sev" }) PlayerPrefs.SetInt(day + "DayState", 2);
		PlayerPrefs.SetString("sevLoginTime", yesterday);
		Relaunch();
		Assert.Equal(1, LoginInstance.Instance().GetIndexDayState(0));
		Assert.Equal(0, PlayerPrefs.GetInt("sevDayState"));
	}
}
