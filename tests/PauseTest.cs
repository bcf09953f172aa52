/*
 * Drives the in-level pause panel through the shared GameTest player. Pause credits gold, presses
 * the pause button and returns the panel one frame later. Tap fires a button's click handler and
 * advances a frame. The three cases cover buying steps on a step level, buying time on a time
 * level, and a purchase the gold can't cover.
 */
using UnityEngine;
using Xunit;

public class PauseTest : GameTest
{
	static UILabel SurpLabel { get { return GameObject.Find("SurpStepLabel").GetComponent<UILabel>(); } }

	/// <summary>The level's gold, then the pause button.</summary>
	static GamePausePanel Pause(int gold)
	{
		UserInstanse.GetInstance().AddPlayerMoney(gold);
		PlayUIScript.Instance.PauseButtonAction();
		Player.RunFrame();
		return GameObject.Find("GamePausePerfab(Clone)").GetComponent<GamePausePanel>();
	}

	static void Tap(GameObject button)
	{
		UIEventListener.Get(button).onClick(button);
		Player.RunFrame();
	}

	[Fact]
	public void BuyingStepsInThePauseAddsStepsAndContinueResumesThePlay()
	{
		PlayScene scene = PlayScene.Load(0);
		GamePausePanel pause = Pause(200);
		Assert.False(SlidePlayPanel.Instance.IsCanShootBubbleState());
		Assert.False(pause.BuyTimeBtn.activeSelf);

		// Buying steps costs 120 gold here: 200 was credited and 80 is left, and the label goes
		// from the level's 5 steps (as the third case shows) to 10.
		pause.BuyStepBtnAction();
		Assert.Equal("10", SurpLabel.text);
		Assert.Equal(80, UserInstanse.GetInstance().GetPlayerMoney());

		Tap(pause.continueBtn);
		Assert.Null(GameObject.Find("GamePausePerfab(Clone)"));
		scene.Shoot(new Vector3(-3.5f, -2f, 0));
		Assert.Equal("9", SurpLabel.text);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void BuyingTimeInThePauseAddsSecondsAndHomeGoesToTheMap()
	{
		PlayScene.Load(1);
		GamePausePanel pause = Pause(200);
		Assert.False(pause.BuyStepBtn.activeSelf);
		string time = SurpLabel.text;
		Player.RunSeconds(2f);
		Assert.Equal(time, SurpLabel.text);					// the clock stands while paused

		pause.BuyTimeBtnAction();
		Assert.Equal("01:14", SurpLabel.text);
		Assert.Equal(0, PlayModelLogic.Instance.step_SurplusStepNum);
		Assert.Equal(80, UserInstanse.GetInstance().GetPlayerMoney());

		Tap(pause.homeBtn);
		Player.RunSeconds(1f);
		Assert.Equal("LevelScene", Player.RequestedScene);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void WithoutEnoughGoldThePauseOpensTheMoneyShop()
	{
		PlayScene.Load(0);
		// 119 gold is one short of the 120 a step purchase costs, so nothing is spent, the steps
		// stay at 5 and the money shop opens instead.
		GamePausePanel pause = Pause(119);
		pause.BuyStepBtnAction();
		Player.RunFrame();
		Assert.Equal("5", SurpLabel.text);
		Assert.Equal(119, UserInstanse.GetInstance().GetPlayerMoney());
		Assert.NotNull(GameObject.Find("ShopPerfab(Clone)"));
		Assert.Empty(Player.Exceptions);
	}
}
