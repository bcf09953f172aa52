using System.Linq;
using UnityEngine;
using Xunit;

public class PropTest : GameTest
{
	static UserInstanse User { get { return UserInstanse.GetInstance(); } }

	static BottomPropItem BottomProp(string name)
	{
		return GameObject.Find("UILayer/BottomSprite/BottomProps/" + name).GetComponent<BottomPropItem>();
	}

	static Vector3 Rightmost { get { return PlayScene.Bubbles.OrderBy(b => b.transform.position.x).Last().transform.position; } }

	[Fact]
	public void AFireBubbleBoughtWithGoldIsFiredAndCountedAndBurnsItsNeighbours()
	{
		PlayerPrefs.SetInt("playerMoneyNum", 200);
		PlayerPrefs.SetInt("UnLockFire", 1);
		PlayScene scene = PlayScene.Load(0);
		Player.RunSeconds(2f);

		BottomProp("FireButton").BottomPropAction();
		Assert.Equal(50, User.GetPlayerMoney());
		Assert.Equal(3, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE));
		Assert.Equal(PubbleColorType.PUBBLE_FIRE_TYPE, StrikeManager.Instance.GetCurrentBubbleType());

		scene.Shoot(Rightmost);
		Assert.Equal(2, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE));
		Assert.Equal("2", BottomProp("FireButton").numberLabel.text);
		Assert.Empty(PlayScene.Bubbles);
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
		scene.Tap(new Vector3(3f, 0, 0));
		Assert.Equal(1, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE));
		Assert.False(User.IsUseTouchProp());
		Assert.Equal(2, PlayScene.Bubbles.Count());

		hammer.BottomPropAction();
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
		scene.Tap(PlayScene.Bubbles.First(b => b.baseBubbleType == PubbleColorType.PUBBLE_ORANGE_TYPE).transform.position);
		Player.RunSeconds(1f);
		Assert.Equal(0, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE));
		Assert.All(PlayScene.Bubbles, b => Assert.Equal(PubbleColorType.PUBBLE_YELLOW_TYPE, b.baseBubbleType));
		Assert.Empty(Player.Exceptions);
	}
}
