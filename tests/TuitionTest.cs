// The tutorial (document/tuitiontxt, PlayerPrefs "tuitionIndex"): its map, play-begin and win steps as the
// game runs them.
using System.Linq;
using UnityEngine;
using Xunit;

public class TuitionTest : GameTest
{
	static TuitionInfo Step(int index) { return new TuitionInfo(ResourceManager.LoadTxtFile("document/tuitiontxt")[index]); }
	static GameObject Panel() { return GameObject.Find("TuitionPanel(Clone)"); }

	static void Win(PlayScene scene)
	{
		scene.Shoot(PlayScene.Bubbles.OrderBy(b => b.transform.position.x).Last().transform.position);
		Assert.True(Player.RunUntil(() => scene.RoleAction == 5, 6f));
		scene.Role.gameObject.SendMessage("WinFinishAction");
		Player.RunFrame();
	}

	[Fact]
	public void TheFirstLevelsStepsGiveTheirColoursInOrderThenUnlockAndGrantTheProp()
	{
		PlayerPrefs.SetInt("tuitionIndex", 1);				// the map step is done: play begins with the colour step
		TuitionInfo colours = Step(1), prop = Step(2);
		PlayScene scene = PlayScene.Load(0);
		BottomPropItem button = GameObject.Find("UILayer/BottomSprite/BottomProps/FireButton").GetComponent<BottomPropItem>();
		Assert.True(SlidePlayPanel.Instance.IsCurrentTuitonSlideType());
		Assert.Equal(colours.tuitionBubbleTypes[0], StrikeManager.Instance.GetCurrentBubbleType());
		scene.SwapButton.SendMessage("OnMouseUp");
		Assert.Equal(colours.tuitionBubbleTypes[1], StrikeManager.Instance.GetCurrentBubbleType());
		scene.SwapButton.SendMessage("OnMouseUp");

		// the girl's pages, a tap each; the tap after the last ends the step and the round goes on
		Panel().SendMessage("ShowGirlFinish");
		for (int i = 0; i < colours.tuitionShowDescs.Length; i++)
		{
			Input.mouseButtonUp = true;
			Player.RunFrame();
			Input.mouseButtonUp = false;
		}
		Assert.Equal(2, TuitionManager.GetTuitionIndex());
		Assert.True(Player.RunUntil(() => SlidePlayPanel.Instance.IsCanShootBubbleState(), 5f));

		// the win shows the prop step: the prop is unlocked and granted, then the win dialog
		Assert.False(TuitionManager.Instance.PropIsUnlock(prop.tuitionPropType));
		int owned = UserInstanse.GetInstance().GetKindPropNum(prop.tuitionPropType);
		Win(scene);
		Player.RunFrame();
		Assert.Equal(3, TuitionManager.GetTuitionIndex());
		Assert.True(TuitionManager.Instance.PropIsUnlock(prop.tuitionPropType));
		Assert.Equal(owned + prop.tuitionPropNum, UserInstanse.GetInstance().GetKindPropNum(prop.tuitionPropType));
		Assert.True(Player.RunUntil(() => GameObject.Find("WinDlg(Clone)") != null, 5f));
		Assert.Equal((owned + prop.tuitionPropNum).ToString(), button.numberLabel.text);
		Assert.Null(Panel());
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void AFreshStartsMapPointsAtTheFirstLevelAndItsTapEndsTheStep()
	{
		LevelScene.Enter();
		Camera ui = GameObject.Find("UICamera").GetComponent<Camera>();
		Player.RunFrame();
		Assert.NotNull(Panel());
		Assert.Null(GameObject.Find("LoginAwardDialog(Clone)"));			// the day's login award waits while a map step shows
		GameObject level1 = GameObject.Find(Step(0).tuitionOrderNames[0]);
		Input.mousePosition = ui.WorldToScreenPoint(level1.transform.position);
		Input.mouseButtonUp = true;
		Player.RunFrame();
		Input.mouseButtonUp = false;
		Player.RunFrame();
		Assert.Equal(1, TuitionManager.GetTuitionIndex());
		Assert.Null(Panel());
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void AFinishedTutorialStartsNoStep()
	{
		PlayerPrefs.SetString("barrInfo1", "1,0,0");			// level 1 open from a save older than the tutorial's index
		PlayScene scene = PlayScene.Load(0);
		Assert.Equal(3, TuitionManager.GetTuitionIndex());			// Validate: the index is behind level 0, the props unlocked
		Assert.True(TuitionManager.Instance.PropIsUnlock(Step(2).tuitionPropType));
		Assert.True(SlidePlayPanel.Instance.IsCanShootBubbleState());
		Assert.Null(Panel());

		Win(scene);
		Assert.True(Player.RunUntil(() => GameObject.Find("WinDlg(Clone)") != null, 1f));
		Assert.Null(Panel());
		Assert.Equal(3, TuitionManager.GetTuitionIndex());
		Assert.Empty(Player.Exceptions);
	}
}
