// Daily tasks and the seven-day login award: their dialogs at DialogManager's Resources paths, opened
// from the level map's handlers (LevelUI disabled: its Start belongs to the level map).
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DailyTest : GameTest
{
	LevelUI map;
	GameObject badge;

	// What the dialogs look up: the Manager and tips (Dialogs) and LevelSceneUI with its "Complete" badge.
	void BuildMap()
	{
		Dialogs.Build();
		map = GameObject.Find("LevelSceneUI").GetComponent<LevelUI>();
		map.TaskAlert = badge = new GameObject("Complete");
		Player.Prefab("Animal_FunctionDialogue/new_meirirenwu/meirirenwu", root =>
		{
			root.AddComponent<TaskDlg>();
			root.AddComponent<TweenPosition>();
			for (int i = 0; i < 7; i++)
			{
				TaskCell cell = Dialogs.Child(root, "task" + i).AddComponent<TaskCell>();
				cell.AwardSprite = Dialogs.Child(cell.gameObject, "Icon").AddComponent<UISprite>();
				cell.AwardNumLabel = Dialogs.Child(cell.gameObject, "Num").AddComponent<UILabel>();
				cell.TaskDescLabel = Dialogs.Child(cell.gameObject, "Desc").AddComponent<UILabel>();
				cell.TaskFinishNumLabel = Dialogs.Child(cell.gameObject, "Finish").AddComponent<UILabel>();
				cell.GoButtonObject = Dialogs.Child(cell.gameObject, "Go");
				cell.GetButtonObject = Dialogs.Child(cell.gameObject, "Get");
				cell.GotMarkObject = Dialogs.Child(cell.gameObject, "Got");
			}
		});
		Player.Prefab("Animal_FunctionDialogue/LoginAwardDialog/keepResource/LoginAwardDialog", root =>
		{
			LoginDialog dialog = root.AddComponent<LoginDialog>();
			dialog.awardEffect = Dialogs.Child(root, "Effect");
			dialog.awardSprite = dialog.awardEffect.AddComponent<UISprite>();
			for (int i = 0; i < 7; i++)
			{
				LoginItem item = Dialogs.Child(root, "item" + i).AddComponent<LoginItem>();
				item.iconSprite = Dialogs.Child(item.gameObject, "Icon").AddComponent<UISprite>();
				item.awardNumLabel = Dialogs.Child(item.gameObject, "Num").AddComponent<UILabel>();
				item.DayObject = Dialogs.Child(item.gameObject, "Day");
				item.ButtonObject = Dialogs.Child(item.gameObject, "Button");
				item.markObject = Dialogs.Child(item.gameObject, "Mark");
				item.DayObject.SetActive(false);
				item.ButtonObject.SetActive(false);
				item.markObject.SetActive(false);
			}
		});
	}

	// The game started again: the day checks run on first access.
	static void Relaunch()
	{
		typeof(TaskDayInstance).GetField("taskInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(LoginInstance).GetField("loginInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	TaskCell OpenTask(int index)
	{
		map.TaskButtonAction();
		Player.RunFrame();
		return GameObject.Find("meirirenwu(Clone)/task" + index).GetComponent<TaskCell>();
	}

	void CloseTasks()
	{
		TaskDlg dialog = GameObject.Find("meirirenwu(Clone)").GetComponent<TaskDlg>();
		dialog.CloseButton();
		dialog.gameObject.SendMessage("PlayCloseEffectEnd");
		Player.RunFrame();
	}

	[Fact]
	public void ATaskCountedToItsTargetIsPaidOnceAndResetTheNextDay()
	{
		BuildMap();
		TASK_TYPE type = TASK_TYPE.TASK_OPEN_BARR_NUM_TYPE;
		TaskDayInstance.Instance.CountTaskNum(type);
		TaskCell cell = OpenTask(3);
		Assert.Equal("1/2", cell.TaskFinishNumLabel.text);
		Assert.False(cell.GetButtonObject.activeSelf);
		CloseTasks();

		TaskDayInstance.Instance.CountTaskNum(type);
		cell = OpenTask(3);
		Assert.True(cell.GetButtonObject.activeSelf);
		Assert.True(badge.activeSelf);
		int money = UserInstanse.GetInstance().GetPlayerMoney();
		cell.GetButtonAction();
		Assert.Equal(money + 100, UserInstanse.GetInstance().GetPlayerMoney());
		Assert.False(cell.GetButtonObject.activeSelf);
		CloseTasks();

		Relaunch();
		cell = OpenTask(3);
		Assert.True(cell.GotMarkObject.activeSelf);
		Assert.False(cell.GetButtonObject.activeSelf);
		CloseTasks();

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
		map.LoginAwardButton();
		Player.RunFrame();
		LoginItem day = GameObject.Find("LoginAwardDialog(Clone)/item0").GetComponent<LoginItem>();
		Assert.True(day.ButtonObject.activeSelf);
		day.ChangeGetState();
		day.ChangeGetState();
		Assert.Equal(money + 100, UserInstanse.GetInstance().GetPlayerMoney());
		Assert.True(day.markObject.activeSelf);
		Assert.False(LoginInstance.Instance().CheckCanGetAward());

		Relaunch();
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
		PlayerPrefs.SetInt("oneDayState", 1);
		PlayerPrefs.SetString("oneLoginTime", yesterday);
		Assert.Equal(0, LoginInstance.Instance().GetIndexDayState(1));

		foreach (string day in new[] { "one", "two", "thr", "fou", "fiv", "six", "sev" }) PlayerPrefs.SetInt(day + "DayState", 2);
		PlayerPrefs.SetString("sevLoginTime", yesterday);
		Relaunch();
		Assert.Equal(1, LoginInstance.Instance().GetIndexDayState(0));
		Assert.Equal(0, PlayerPrefs.GetInt("sevDayState"));
	}
}
