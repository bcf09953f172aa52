/*
 * Plays levels through PlayScene and the GameTest player, then checks the board, score, stars,
 * dialogs and saved progress that follow. Shots are aimed at world points. Win and loss are waited
 * for by polling RoleAction: the win case waits for 5 and the loss cases for 4. Each is then
 * finished by sending the role its end message, and one frame lets the dialog appear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTest : GameTest
{
	static UILabel StepsLabel { get { return GameObject.Find("SurpStepLabel").GetComponent<UILabel>(); } }

	[Fact]
	public void ThreeOfAColourBurstAndTheClearedBoardWinsTheLevel()
	{
		PlayScene scene = PlayScene.Load(0);
		Assert.Equal(2, PlayScene.Bubbles.Count());

		scene.Shoot(PlayScene.Bubbles.OrderBy(b => b.transform.position.x).Last().transform.position);
		Assert.Empty(PlayScene.Bubbles);
		Assert.True(Player.RunUntil(() => scene.RoleAction == 5, 6f));
		scene.Role.gameObject.SendMessage("WinFinishAction");
		Player.RunFrame();

		int score = PlayUIScript.Instance.GetPlayerScore();
		// The expected total is 3 × 10 + 4 × (100 + 10) = 470. It is read from the live score and
		// then matched against the win dialog, the saved best score and the three stars.
		Assert.Equal(3 * 10 + 4 * (100 + 10), score);
		Assert.Equal("0", StepsLabel.text);
		Assert.Equal(score.ToString(), GameObject.Find("WinDlg(Clone)").GetComponent<WinPanel>().scoreLabel.text);
		Assert.Equal(score, PlayerPrefs.GetInt("barrgoal0"));
		Assert.Equal(3, UserInstanse.GetInstance().LevelData[0].star);
		Assert.Equal(1, UserInstanse.GetInstance().LevelData[1].open);
		Assert.True(GameObject.Find("JiNeng").GetComponent<SkillButton>().cullingSprite.fillAmount > 0);
		Player.RunSeconds(2f);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void AScoreThatReachesAStarsScoreLightsItAndTheStarsBelow()
	{
		PlayScene.Load(0);																// stars at 20, 200 and 400
		// Equality counts: a score of exactly 200 lights the second star and the first below it,
		// but not the third at 400.
		PlayUIScript.Instance.AddBubbleSelfScoreWhenBust(200, Vector3.zero);			// one burst from 0 to the second star's score
		Assert.Equal(2, PlayUIScript.Instance.GetPlayerStarNum());
		Assert.True(PlayUIScript.Instance.star1Sp.enabled && PlayUIScript.Instance.star2Sp.enabled);
		Assert.False(PlayUIScript.Instance.star3Sp.enabled);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void AShotOffTheWallMeetsTheFirstBubbleTheAimingLineTouches()
	{
		PlayerPrefs.SetInt("shootLineNum", 1);
		PlayScene scene = PlayScene.Load(1);
		Player.RunSeconds(2f);
		GameObject.Find("UILayer/BottomSprite/BottomProps/ShootButton").GetComponent<BottomPropItem>().BottomPropAction();	// the line goes on past the wall
		Vector3 aim = new Vector3(-3.7f, -2.2f, 0), screen = Camera.main.WorldToScreenPoint(aim);
		Input.mousePosition = new Vector3(screen.x, screen.y, 0);
		scene.TouchLayer.SendMessage("OnMouseDrag");												// aimed off the left wall, not yet let go
		Vector3[] dots = GameObject.Find("AimLine").GetComponent<DrawLinePoint>().allLinePoints.Where(d => d.activeSelf).Select(d => d.transform.position).ToArray();
		// leg is the unit direction of the aiming line's last segment, taken from its next-to-last
		// active dot to its end and divided by that segment's length.
		Vector3 end = dots[dots.Length - 1], leg = (end - dots[dots.Length - 2]) / Vector3.Distance(end, dots[dots.Length - 2]);
		// along projects a bubble's offset from the line's end onto leg, giving its signed
		// distance along the last leg.
		System.Func<BubbleBaseScript, float> along = b => (b.transform.position.x - end.x) * leg.x + (b.transform.position.y - end.y) * leg.y;
		// A bubble counts as touched when its centre lies within one bubble width of the last
		// leg's line, and the smallest projection picks the one met first.
		BubbleBaseScript met = PlayScene.Bubbles.Where(b => Vector3.Distance(end + leg * along(b), b.transform.position) < BubbleGenerate.bubble_width).OrderBy(along).First();	// the first its last leg comes a bubble width near
		BubbleBaseScript[] board = PlayScene.Bubbles.ToArray();

		scene.Shoot(aim);
		// The shot bubble is found as the only one not in the board snapshot taken before the
		// shot.
		Assert.Contains(met, PlayScene.Bubbles.Except(board).Single().adjacentPlayObjects);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void AShotThatGrazesABubbleLandsBesideItInAFreeCell()
	{
		PlayScene scene = PlayScene.Load(3);
		scene.Shoot(new Vector3(-1.643f, 1.968f, 0));		// an orange under the two cyans, alone in its row
		BubbleBaseScript grazed = PlayScene.Bubbles.Last();
		Vector3 origin = GameObject.Find("PositionParent/StrikeObject").transform.position, to = grazed.transform.position - origin;
		// Subtracting asin(0.4 / d), where d is the grazed bubble's distance from the strike
		// origin, turns the aim clockwise. The line then passes at a perpendicular distance of 0.4
		// from the grazed bubble's centre.
		float angle = Mathf.Atan2(to.y, to.x) - Mathf.Asin(0.4f / Vector3.Distance(grazed.transform.position, origin));
		scene.Shoot(origin + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * 5);	// the shot's centre passes 0.4 right of the orange's, half in it

		BubbleBaseScript landed = PlayScene.Bubbles.Last();
		Assert.Equal(31, PlayScene.Bubbles.Count());
		Assert.Contains(grazed, landed.adjacentPlayObjects);
		// No other bubble lies within 0.7 of the landed one, so it took a free cell rather than
		// overlapping a neighbour.
		Assert.All(PlayScene.Bubbles.Where(b => b != landed), b => Assert.True(Vector3.Distance(b.transform.position, landed.transform.position) > 0.7f));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ARowEmptiedAboveTheLowestLeavesTheLowestRowToTheDeadLineCheck()
	{
		PlayScene.Load(4);
		// Bubbles are grouped by bubbleBottomMgr_Row and sorted by row key, so rows[1] is the
		// second row in key order.
		BubbleBaseScript[][] rows = PlayScene.Bubbles.GroupBy(b => b.bubbleBottomMgr_Row).OrderBy(r => r.Key).Select(r => r.ToArray()).ToArray();
		float lowest = ManageBottomBubble.Instance.getMinBubblePosition();
		foreach (BubbleBaseScript b in rows[1]) ManageBottomBubble.Instance.remove(b);	// the row above the lowest burst
		Assert.Equal(lowest, ManageBottomBubble.Instance.getMinBubblePosition());
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void AStepLevelIsLostWhenTheStepsRunOutAndDecliningTheReviveShowsTheLoseDialog()
	{
		PlayScene scene = PlayScene.Load(0);
		scene.Shoot(new Vector3(-3.5f, -2f, 0));	//off the left wall: it lands on the right, away from the yellow pair
		Assert.True(PlayScene.Bubbles.Last().transform.position.x > 0);
		// Four more shots, five in all, spend the level's five steps and leave the label at 0.
		for (int i = 1; i < 5; i++) scene.Shoot(new Vector3(-3.5f, -2f, 0));

		Assert.Equal("0", StepsLabel.text);
		Assert.True(Player.RunUntil(() => scene.RoleAction == 4, 1f));
		scene.Role.gameObject.SendMessage("FailFinishAction");
		Player.RunFrame();
		FailTipDlg revive = GameObject.Find("FailTipPerfab(Clone)").GetComponent<FailTipDlg>();
		Assert.Equal("wenzi_zengjiangbushu", revive.tipLabel.spriteName);

		revive.CloseTipDialog();								// declined: the dialog's close tween ends in the lose dialog
		revive.gameObject.SendMessage("PlayCloseEffectEnd");
		Player.RunFrame();
		Assert.Null(GameObject.Find("FailTipPerfab(Clone)"));
		Assert.True(GameObject.Find("FailDlg(Clone)").GetComponent<LosePanel>().NormalNodesObject.activeSelf);
		Assert.NotNull(GameObject.Find("FailDlg(Clone)/FailBK/juesexingxiang/qiqiObject(Clone)"));
		Assert.NotNull(GameObject.Find("BigGiftPanelMM(Clone)"));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ATimeLevelIsLostWhenTheTimeRunsOutAndTheReviveDialogOffersTime()
	{
		PlayScene scene = PlayScene.Load(1);
		// The clock runs out within 61 seconds of simulated play, leaving the label at 00:00.
		Assert.True(Player.RunUntil(() => scene.RoleAction == 4, 61f));
		Assert.Equal("00:00", StepsLabel.text);
		scene.Role.gameObject.SendMessage("FailFinishAction");
		Player.RunFrame();
		Assert.Equal("wenzi_zengjiashijian", GameObject.Find("FailTipPerfab(Clone)").GetComponent<FailTipDlg>().tipLabel.spriteName);
		Assert.Empty(Player.Exceptions);
	}
}
