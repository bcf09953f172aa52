/*
 * Works the start panel's role list. PopStartPanel opens the panel a frame later, Drag moves its
 * scroll view by an offset and lets it settle, and Cell finds a role's cell by index. The cases
 * cover opening a role for gold, the tap pose and skill upgrades, reading the results from
 * RoleManager, PlayerPrefs and the gold count.
 */
using UnityEngine;
using Xunit;

public class RoleTest : GameTest
{
	static int Money { get { return UserInstanse.GetInstance().GetPlayerMoney(); } }

	static RoleCellInfo Cell(int index) { return GameObject.Find("RoleCell" + index).GetComponent<RoleCellInfo>(); }

	static StartPanelBtn PopStartPanel()
	{
		DialogManager.PopStartPanelDialog();
		Player.RunFrame();
		return GameObject.Find("StartPanel(Clone)").GetComponent<StartPanelBtn>();
	}

	// The player chooses a role by dragging the list one role along; it settles on the nearest one.
	static void Drag(StartPanelBtn start, float x)
	{
		UIScrollView scroll = start.GetComponentInChildren<UIScrollView>();
		scroll.onDragStarted();
		scroll.MoveRelative(new Vector3(x, 0, 0));
		scroll.onStoppedMoving();
		Player.RunSeconds(0.2f);
	}

	[Fact]
	public void ARoleOpensForGoldOnceItsLevelIsPassedAndOnlyAnOwnedRoleStarts()
	{
		PlayerPrefs.SetInt("playerMoneyNum", 250);
		LevelScene.Enter();
		UserInstanse.GetInstance().SuccessSaveCurrentLevel(3, 0);
		StartPanelBtn start = PopStartPanel();
		Assert.Equal(1, RoleManager.Instance.RoleIndex);

		// Dragging 700 units left moves the choice from role 1 to role 2. Opening it fails,
		// leaving its flag at 0 and the gold at 250, and starting with it shows the
		// HandleGameObject.
		Drag(start, -700);
		Assert.Equal(2, RoleManager.Instance.RoleIndex);
		Cell(2).OpenRole();
		Assert.Equal(0, PlayerPrefs.GetInt("playrole2"));
		Assert.Equal(250, Money);
		UIEventListener.Get(start.startBtn).onClick(start.startBtn);
		Assert.True(start.HandleGameObject.activeSelf);

		Drag(start, 700);
		// Back on role 1, opening it costs 100 of the 250 gold and counts once for the day's role
		// task. Half a second later the map scene is requested.
		Cell(1).OpenRole();
		Assert.Equal(1, PlayerPrefs.GetInt("playrole1"));
		Assert.Equal(150, Money);
		Assert.Equal(1, PlayerPrefs.GetInt(TaskDayInstance.TaskRoleOpenOrGradeKey));
		Assert.True(start.GetComponentInChildren<RoleScrollView>().JudgeRoleUnLockState());
		Player.RunSeconds(0.5f);
		Assert.Equal("LevelScene", Player.RequestedScene);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ATapOnTheRolePlaysItsWinOrLosePose()
	{
		LevelScene.Enter();
		PopStartPanel();
		Player.RunSeconds(0.2f);
		Input.mousePosition = new Vector3(Screen.width / 4, Screen.height / 2, 0);	// where the role stands
		Cell(0).gameObject.SendMessage("OnClick");
		Player.RunFrame();
		Assert.Contains(Cell(0).actionObject.GetComponent<Animator>().GetInteger("Girl_Idl_State"), new[] { 4, 5 });
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ASkillIsUpgradedForGoldUpToLevelFive()
	{
		PlayerPrefs.SetInt("playerMoneyNum", 1000);
		LevelScene.Enter();
		PopStartPanel();
		RoleCellInfo role = Cell(0);

		// Five upgrades on 1000 gold reach level 4 and spend all of it, with four upgrades counted
		// for the task. The fifth call, short of gold, opens the shop.
		for (int i = 0; i < 5; i++) role.UpgradeLevel();
		Assert.Equal(4, PlayerPrefs.GetInt("playrole0level0"));
		Assert.Equal(0, Money);
		Assert.Equal(4, PlayerPrefs.GetInt(TaskDayInstance.TaskRoleOpenOrGradeKey));

		Player.RunSeconds(0.2f);
		GameObject.Find("ShopPerfab(Clone)").GetComponent<ShopPanel>().deleteBtnClick();
		GiftScript gift = GameObject.Find("SmallGiftPanelMM(Clone)").GetComponent<GiftScript>();	// the shop's gift offer, closed too
		gift.CloseButton();
		gift.PlayCloseEffectEnd();
		UserInstanse.GetInstance().AddPlayerMoney(1000);
		// With 1000 more, one upgrade takes level 4 to 5 for 500 gold, and the next changes
		// nothing because 5 is the top.
		role.UpgradeLevel();
		role.UpgradeLevel();
		Assert.Equal(5, PlayerPrefs.GetInt("playrole0level0"));
		Assert.Equal(500, Money);
		Assert.Empty(Player.Exceptions);
	}
}
