/*
 * Exercises the bottom-bar props, the start-panel props, the purchases offered after a loss and
 * the role skill. PlayerPrefs are seeded before the scene loads, so prop counts, unlocks and gold
 * are in place. A prop is armed through its BottomPropItem and then used by a shot or by a tap on
 * the board. Lost waits for the loss, finishes the role's fail action and returns the revive
 * dialog, which the revive cases confirm to buy with gold.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTest : GameTest
{
	static UserInstanse User { get { return UserInstanse.GetInstance(); } }

	/// <summary>
	/// Finds a bottom-bar prop button by its child name under UILayer/BottomSprite/BottomProps.
	/// </summary>
	static BottomPropItem BottomProp(string name)
	{
		return GameObject.Find("UILayer/BottomSprite/BottomProps/" + name).GetComponent<BottomPropItem>();
	}

	/// <summary>
	/// Returns the position of the bubble with the greatest x; LINQ's Last throws when the board is
	/// empty.
	/// </summary>
	static Vector3 Rightmost { get { return PlayScene.Bubbles.OrderBy(b => b.transform.position.x).Last().transform.position; } }

	[Fact]
	public void AFireBubbleBoughtWithGoldIsFiredAndCountedAndBurnsItsNeighbours()
	{
		PlayerPrefs.SetInt("playerMoneyNum", 200);
		PlayerPrefs.SetInt("UnLockFire", 1);
		PlayScene scene = PlayScene.Load(0);
		Player.RunSeconds(2f);

		BottomProp("FireButton").BottomPropAction();
		// Arming with no fire bubbles owned buys them: 200 gold becomes 50, so the pack costs 150
		// and gives 3. The strike bubble turns to fire while the count stays at 3.
		Assert.Equal(50, User.GetPlayerMoney());
		Assert.Equal(3, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE));
		Assert.Equal(PubbleColorType.PUBBLE_FIRE_TYPE, StrikeManager.Instance.GetCurrentBubbleType());

		scene.Shoot(Rightmost);
		// Only the shot spends the fire bubble, dropping the count to 2 and updating the button's
		// label.
		Assert.Equal(2, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE));
		Assert.Equal("2", BottomProp("FireButton").numberLabel.text);
		Assert.Empty(PlayScene.Bubbles);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ACrossBurstsTheBubblesOnItsWayAndWhatItCutsLooseDropsThenPlayGoesOn()
	{
		PlayerPrefs.SetInt("crossNum", 1);
		PlayerPrefs.SetInt("UnLockCross", 1);
		PlayScene scene = PlayScene.Load(1);											// at the right two orange in the second row, the outer one held by the top corner only
		Player.RunSeconds(2f);

		BottomProp("CrossButton").BottomPropAction();
		scene.Shoot(new Vector3(2.8f, 3.2f, 0));										// the top corner, through the inner one below it, touching the top one beside it
		Assert.Equal(0, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE));
		Assert.DoesNotContain(PlayScene.Bubbles, b => b.transform.position.x > 2.5f);
		Assert.Equal(10, PlayScene.Bubbles.Count());
		Assert.Equal(3, BubbleGenerate.Instance.GetBurstTimes());					// each burst a combo
		// With 10 bubbles left and none right of x = 2.5, this further shot checks that the strike
		// state has ended and play goes on.
		scene.Shoot(new Vector3(2.4f, 3.2f, 0));
		Assert.False(StrikeManager.Instance.GetStrikeState());
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void AHammerActsOnTheNextTouchOfABubbleAndATouchBesideTheBubblesGivesItBack()
	{
		PlayerPrefs.SetInt("hammerNum", 1);
		PlayerPrefs.SetInt("UnLockHammar", 1);
		PlayScene scene = PlayScene.Load(0);
		Player.RunSeconds(2f);
		BottomPropItem hammer = BottomProp("HammarButton");

		hammer.BottomPropAction();
		Assert.Equal(0, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE));
		// A tap at (3, 0) meets no bubble, so the armed hammer is given back: the count returns
		// from 0 to 1 and no touch prop stays active.
		scene.Tap(new Vector3(3f, 0, 0));
		Assert.Equal(1, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE));
		Assert.False(User.IsUseTouchProp());
		Assert.Equal(2, PlayScene.Bubbles.Count());

		hammer.BottomPropAction();
		// The second use lands on the rightmost bubble, removing one of the two and spending the
		// hammer for good.
		scene.Tap(Rightmost);
		Player.RunSeconds(1f);
		Assert.Equal(0, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE));
		Assert.False(User.IsUseTouchProp());
		Assert.Single(PlayScene.Bubbles);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void TheLockLineTakesABubbleOfAnyColourAndBurstsAllOfThatColour()
	{
		PlayerPrefs.SetInt("lockLineNum", 1);
		PlayerPrefs.SetInt("UnLockLockLine", 1);
		PlayScene scene = PlayScene.Load(1);
		Player.RunSeconds(2f);

		BottomProp("LockLineButton").BottomPropAction();
		// Tapping an orange with the lock line armed bursts every orange, leaving only yellow.
		scene.Tap(PlayScene.Bubbles.First(b => b.baseBubbleType == PubbleColorType.PUBBLE_ORANGE_TYPE).transform.position);
		Player.RunSeconds(1f);
		Assert.Equal(0, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE));
		Assert.All(PlayScene.Bubbles, b => Assert.Equal(PubbleColorType.PUBBLE_YELLOW_TYPE, b.baseBubbleType));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void AnAddStepsPropBoughtAndChosenOnTheStartPanelGivesTheLevelItsExtraSteps()
	{
		PlayerPrefs.SetInt("tuitionIndex", 3);
		PlayerPrefs.SetInt("playerMoneyNum", 200);
		PlayerPrefs.SetString("barrInfo0", "1,3,0");
		PlayerPrefs.SetString("barrInfo1", "1,3,0");
		PlayerPrefs.SetString("barrInfo2", "1,0,0");
		for (int i = 1; i < 5; i++) PlayerPrefs.SetInt("playrole" + i + "show", 1);	// the roles these levels open were shown before
		LevelScene.Enter();
		GameObject button = GameObject.Find("UI Root/Scroll View/guanka/3");				// a step level with help bubbles: 10 steps
		button.GetComponent<BarrButton>().BarrButtonAction();
		Player.RunFrame();
		StartPanelBtn panel = GameObject.Find("StartPanel(Clone)").GetComponent<StartPanelBtn>();

		GameObject.Find("StartPanel(Clone)/Prop0").GetComponent<PropItem>().PropButtonAction();
		// The add-steps prop on the start panel costs 100 of the 200 gold and is used at once. The
		// owned count therefore stays at 0, while the level starts with 10 + 5 = 15 steps.
		Assert.Equal(100, User.GetPlayerMoney());
		Assert.Equal(0, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE));
		PlayScene.Enter(() => UIEventListener.Get(panel.startBtn).onClick(panel.startBtn));
		Assert.Equal("15", GameObject.Find("SurpStepLabel").GetComponent<UILabel>().text);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ABrushChosenOnTheStartPanelCountsTheDaysUsePropTask()
	{
		PlayerPrefs.SetInt("tuitionIndex", 3);
		LevelScene.Enter();
		DialogManager.PopStartPanelDialog();
		Player.RunFrame();
		StartPanelBtn panel = GameObject.Find("StartPanel(Clone)").GetComponent<StartPanelBtn>();
		// The array pairs the brush's prop type with 1, and starting the level then counts one
		// prop use for the day's task.
		panel.gameObject.SendMessage("ReceiveChooseInfo", new[] { (int)SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE, 1 });	// what a chosen prop item sends
		PlayScene.Enter(() => UIEventListener.Get(panel.startBtn).onClick(panel.startBtn));
		Assert.Equal(1, PlayerPrefs.GetInt(TaskDayInstance.TaskUsePropKey));
		Assert.Empty(Player.Exceptions);
	}

	static FailTipDlg Lost(PlayScene scene, float seconds)
	{
		// Fails the case when RoleAction 4 does not arrive within the given seconds.
		// FailFinishAction then pops the revive dialog after one frame.
		Assert.True(Player.RunUntil(() => scene.RoleAction == 4, seconds));
		scene.Role.gameObject.SendMessage("FailFinishAction");
		Player.RunFrame();
		return GameObject.Find("FailTipPerfab(Clone)").GetComponent<FailTipDlg>();
	}

	[Theory]
	[InlineData(0.02f)]
	[InlineData(0.08f)]		// a slow phone: the wave moves further than its reach in one frame
	public void ACrushWaveBoughtWithGoldAfterALossPushesTheBubblesBackAndIsSpent(float frame)
	{
		PlayerPrefs.SetInt("playerMoneyNum", 200);
		PlayScene scene = PlayScene.Load(8);											// the old-mode level: its bubbles slide down to the dead line
		FailTipDlg revive = Lost(scene, 100f);
		Assert.Equal("wenzi_chongjibo", revive.tipLabel.spriteName);
		float lowest = ManageBottomBubble.Instance.getMinBubblePosition();

		// The frame time is fixed before confirming, so the crush wave is stepped at this rate. At
		// 0.08 it must still push the bubbles back.
		Time.deltaTime = frame;
		revive.SureButtonAction();
		// The crush wave is bought for 100 gold and held as one until it has run. It is spent once
		// shooting is allowed again.
		Assert.Equal(100, User.GetPlayerMoney());
		Assert.Equal(1, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_CRUSH_TYPE));
		Assert.True(Player.RunUntil(() => SlidePlayPanel.Instance.IsCanShootBubbleState(), 5f));
		Assert.Equal(0, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_CRUSH_TYPE));
		// The lowest bubble ends more than 4 units higher than it was at the loss.
		Assert.True(ManageBottomBubble.Instance.getMinBubblePosition() > lowest + 4f);
		Assert.Null(GameObject.Find("FailTipPerfab(Clone)"));
		Assert.NotEqual(PubbleColorType.PUBBLE_NULL_TYPE, StrikeManager.Instance.GetCurrentBubbleType());
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void StepsBoughtAfterALossOnAStepLevelPlayOn()
	{
		PlayerPrefs.SetInt("playerMoneyNum", 200);
		PlayScene scene = PlayScene.Load(0);
		for (int i = 0; i < 5; i++) scene.Shoot(new Vector3(-3.5f, -2f, 0));			// off the left wall, away from the yellow pair

		// Five wall shots spend the five steps. The revive buys five more for 100 gold, and the
		// next shot takes one of them.
		Lost(scene, 1f).SureButtonAction();
		Assert.Equal(100, User.GetPlayerMoney());
		Assert.Equal("5", GameObject.Find("SurpStepLabel").GetComponent<UILabel>().text);
		scene.Shoot(new Vector3(-3.5f, -2f, 0));
		Assert.Equal("4", GameObject.Find("SurpStepLabel").GetComponent<UILabel>().text);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void TheSkillChargesAsBubblesGoAndFiresTheRolesBubbleWithoutSpendingABoughtOne()
	{
		RoleManager.Instance.RoleIndex = 2;												// the role whose skill fires a fire bubble, chosen on the start panel
		PlayerPrefs.SetInt("playrole2level2", 5);										// its skill at the top level: full after 10 bubbles
		PlayerPrefs.SetInt("fireNum", 1);
		PlayScene scene = PlayScene.Load(1);											// seven yellow and seven orange
		SkillButton skill = GameObject.Find("JiNeng").GetComponent<SkillButton>();
		PubbleColorType first = StrikeManager.Instance.GetCurrentBubbleType();
		PubbleColorType other = first == PubbleColorType.PUBBLE_YELLOW_TYPE ? PubbleColorType.PUBBLE_ORANGE_TYPE : PubbleColorType.PUBBLE_YELLOW_TYPE;
		System.Func<PubbleColorType, Vector3> lowest = c => PlayScene.Bubbles.Where(b => b.baseBubbleType == c).OrderBy(b => b.transform.position.y).First().transform.position;

		scene.Shoot(lowest(first));
		Player.RunSeconds(1f);
		// A full charge is 10 bubbles, so a fill of 0.8 means 8 bubbles counted from the first
		// colour's shot. Pressing the skill before it is full leaves the strike bubble unchanged.
		Assert.Equal(0.8f, skill.cullingSprite.fillAmount, 3);
		skill.SkillButtonAction();
		Assert.NotEqual(PubbleColorType.PUBBLE_FIRE_TYPE, StrikeManager.Instance.GetCurrentBubbleType());
		scene.Shoot(new Vector3(first == PubbleColorType.PUBBLE_YELLOW_TYPE ? -3.5f : 3.5f, 5f, 0));	// up where that colour was: one bubble stays
		// The swap button is pressed only when the next bubble is not yet the other colour, so the
		// following shot matches that colour's lowest bubble.
		if (StrikeManager.Instance.GetCurrentBubbleType() != other) scene.SwapButton.SendMessage("OnMouseUp");
		scene.Shoot(lowest(other));
		Player.RunSeconds(1f);
		Assert.Equal(1f, skill.cullingSprite.fillAmount);

		skill.SkillButtonAction();
		Assert.Equal(PubbleColorType.PUBBLE_FIRE_TYPE, StrikeManager.Instance.GetCurrentBubbleType());
		scene.Shoot(PlayScene.Bubbles.First().transform.position);
		Player.RunSeconds(1f);
		Assert.Empty(PlayScene.Bubbles);
		// The skill's fire bubble clears the board without spending the one fire bubble seeded
		// through fireNum.
		Assert.Equal(1, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE));
		Assert.Empty(Player.Exceptions);
	}
}
