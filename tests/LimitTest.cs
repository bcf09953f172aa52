using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class LimitTest : GameTest
{
	public LimitTest()
	{
		PlayerPrefs.SetInt("tuitionIndex", 3);				// the tutorial is behind the player
	}

	// the map's limit button, the limit start panel's start, the PlayScene loaded and the round started
	static PlayScene Start()
	{
		LevelUI map = LevelScene.Enter();
		map.LimitButtonAction();
		Player.RunFrame();
		StartPanelBtn panel = GameObject.Find("StartPanel_Limit(Clone)").GetComponent<StartPanelBtn>();
		return PlayScene.Enter(() => UIEventListener.Get(panel.startBtn).onClick(panel.startBtn));
	}

	// a shot at the nearest bubbles of the colour in hand
	static void ShootMatch(PlayScene scene)
	{
		PubbleColorType hand = StrikeManager.Instance.GetCurrentBubbleType();
		scene.Shoot(PlayScene.Bubbles.Where(b => b.baseBubbleType == hand).OrderBy(b => b.transform.position.y).ThenBy(b => Mathf.Abs(b.transform.position.x)).First().transform.position);
	}

	[Fact]
	public void TheStageTargetReachedLoadsTheNextStageWithItsTarget()
	{
		PlayScene scene = Start();
		Assert.Equal(50, SlidePlayPanel.Instance.LimitGold);
		Assert.Equal(1, PlayerPrefs.GetInt(TaskDayInstance.TaskPlayLimitKey));
		ShootMatch(scene);
		Player.RunSeconds(3f);

		Assert.Equal(1, LimitManager.Instance.getCurrentBarrIndex());
		Assert.Equal(300, SlidePlayPanel.Instance.LimitGold);
		Assert.Equal(300, PlayUIScript.Instance.LimitScore);
		Assert.True(LimitManager.Instance.CountGetGold >= 50);
		Assert.Contains(PlayScene.Bubbles, b => b.baseBubbleType == PubbleColorType.PUBBLE_CYAN_TYPE);	// barr01's colours
		Assert.True(BubbleGenerate.Instance.transform.position.y <= 0);						// the new board has come down to the bottom of the field
		Player.RunSeconds(2f);
		scene.Shoot(new Vector3(-3.5f, -2f, 0));										// off the wall, at the depth the second stage plays at
		Assert.False(StrikeManager.Instance.GetStrikeState());
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void APhoneWithACommaDecimalReadsTheStagesSpeedAlike()
	{
		CultureInfo phone = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			PlayScene scene = Start();
			ShootMatch(scene);
			Player.RunSeconds(3f);
			Assert.Equal(1, LimitManager.Instance.getCurrentBarrIndex());
			Assert.Equal(1.2f, LimitManager.Instance.GetSpeedScale());				// limitprofile's "1.2"
			Assert.Empty(Player.Exceptions);
		}
		finally { CultureInfo.CurrentCulture = phone; }
	}

	[Fact]
	public void TheRoundEndsAtTheDeadLineAndKeepsTheBestGold()
	{
		PlayerPrefs.SetInt("LimitMostGoldKey", 20);
		PlayerPrefs.SetInt("limitBarrGoalKey", 5000);
		PlayScene scene = Start();
		ShootMatch(scene);
		Assert.True(Player.RunUntil(() => scene.RoleAction == 4, 120f));		// the sliding board has reached the dead line
		scene.Role.gameObject.SendMessage("FailFinishAction");
		Player.RunFrame();
		FailTipDlg tip = GameObject.Find("FailTipPerfab_jixian(Clone)").GetComponent<FailTipDlg>();
		tip.CloseTipDialog();
		tip.gameObject.SendMessage("PlayCloseEffectEnd");
		Player.RunFrame();

		LosePanel lose = GameObject.Find("FailDlg(Clone)").GetComponent<LosePanel>();
		int gold = LimitManager.Instance.CountGetGold;
		Assert.True(gold >= 50);
		Assert.Equal(gold.ToString(), lose.CurrentGoldLabel.text);
		Assert.Equal("20", lose.MostGoldLabel.text);
		Assert.Equal(gold, PlayerPrefs.GetInt("LimitMostGoldKey"));
		Assert.Equal(5000, PlayerPrefs.GetInt("limitBarrGoalKey"));
		lose.ReBackBtnClick();
		lose.gameObject.SendMessage("CloseDlgEnd");
		Assert.False(LimitManager.Instance.IsLimitModel);
		Assert.Equal(50, LimitManager.Instance.GetLimitGold());						// the next round starts at stage 0's target
		Assert.Equal("LevelScene", Player.RequestedScene);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ALossAtTheDeadLineAfterALandingKeepsTheStagesGold()
	{
		PlayScene scene = Start();
		ShootMatch(scene);
		Player.RunSeconds(3f);
		ShootMatch(scene);																// the second stage's first gold
		int gold = LimitManager.Instance.CountGetGold;
		for (int i = 0; i < 20 && scene.RoleAction != 4; i++) scene.Shoot(Vector3.zero);	// straight up until a bubble lands under the dead line
		Assert.Equal(4, scene.RoleAction);
		Assert.Equal(gold + PlayUIScript.Instance.GetPlayerScore(), LimitManager.Instance.CountGetGold);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void TheLastStagesTargetWinsTheRound()
	{
		PlayScene scene = Start();
		for (int i = 0; i < 20 && LimitManager.Instance.getCurrentBarrIndex() < 2; i++) { ShootMatch(scene); Player.RunSeconds(3f); }
		int earlier = LimitManager.Instance.CountGetGold;
		for (int i = 0; i < 20 && scene.RoleAction != 5; i++) { ShootMatch(scene); Player.RunSeconds(1f); }
		Assert.Equal(2, LimitManager.Instance.getCurrentBarrIndex());
		Assert.Equal(5, scene.RoleAction);												// won: the last stage's target (limitprofile) reached
		scene.Role.gameObject.SendMessage("WinFinishAction");
		Player.RunFrame();
		int summary = int.Parse(GameObject.Find("FailDlg(Clone)").GetComponent<LosePanel>().CurrentGoldLabel.text);
		Assert.True(summary - earlier >= SlidePlayPanel.Instance.LimitGold);			// the last stage's own gold, played to its target
		Assert.Empty(Player.Exceptions);
	}
}
