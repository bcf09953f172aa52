/*
 * Plays levels with special pieces, namely a boss casting snow, two other bosses, a rescue level,
 * the turtle and a drop-fire bubble, and checks each through the list of bubbles on the board and
 * the boss animator's state. ShootMatches is the aiming helper for levels that must be played to
 * their end. It looks for a free place under two same-coloured bubbles of one row and aims there
 * straight or off the left wall, with Clear telling whether a way is free. The second test calls
 * Restart between its two levels, so level 7 starts in a new game.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelKindsTest : GameTest
{
	/// <summary>Shots until done: the colour in hand into the free place under two bubbles of its colour (a match), straight or off the left wall where
	/// the way there touches no other bubble, else off the left wall.</summary>
	static void ShootMatches(PlayScene scene, Func<bool> done)
	{
		Vector3 from = GameObject.Find("PositionParent/StrikeObject").transform.position;
		const float turnX = -4.34f + 0.5f + 0.3f;		// the shot turns 0.3 short of the left wall
		// At most twelve shots, so a level whose condition never comes ends the loop instead of
		// hanging the test; the asserts after it then fail.
		for (int i = 0; i < 12 && !done(); i++)
		{
			PubbleColorType colour = StrikeManager.Instance.GetCurrentBubbleType();
			// The fallback aim, kept when no pair of the colour in hand has a free place that can
			// be reached.
			Vector3 aim = new Vector3(-3.5f, -2f, 0);
			foreach (BubbleBaseScript b in PlayScene.Bubbles.Where(b => b.baseBubbleType == colour))
			{
				// A pair is two neighbours of the colour whose heights differ by less than 0.1,
				// that is, two bubbles in one row.
				foreach (BubbleBaseScript n in b.adjacentPlayObjects.Where(n => n != null && n.baseBubbleType == colour && Mathf.Abs(n.transform.position.y - b.transform.position.y) < 0.1f))
				{
					// The place is halfway between the pair and 0.63 lower; a pair at (-1, 2) and
					// (0, 2) gives (-0.5, 1.37). It is skipped when any bubble lies within 0.3 of
					// it.
					Vector3 place = (b.transform.position + n.transform.position) / 2 - new Vector3(0, 0.63f, 0);
					if (PlayScene.Bubbles.Any(o => Vector3.Distance(o.transform.position, place) < 0.3f)) continue;
					// The mirror is the place reflected across x = turnX, and the turn is where
					// the line from the shooter to the mirror crosses that x. With turnX -3.54,
					// from at x 0 and a place at x -1, the mirror is at x -6.08 and the turn lies
					// 3.54/6.08 ≈ 0.58 of the way to it.
					Vector3 mirror = new Vector3(2 * turnX - place.x, place.y, 0), turn = from + (mirror - from) * ((turnX - from.x) / (mirror.x - from.x));
					// The loop does not stop at a hit, so the last reachable place found wins. A
					// straight way is taken before the bounce for the same place.
					if (Clear(from, place)) aim = place;
					else if (Clear(from, turn) && Clear(turn, place)) aim = mirror;
				}
			}
			scene.Shoot(aim);
			Player.RunSeconds(0.5f);
		}
	}

	/// <summary>No bubble comes nearer than a bubble width to the way from a to b.</summary>
	static bool Clear(Vector3 a, Vector3 b)
	{
		return PlayScene.Bubbles.All(o =>
		{
			Vector3 p = o.transform.position;
			// t is p's projection onto a→b as a fraction of its length, clamped to 0..1, so the
			// segment's nearest point is measured. With a (0,0), b (0,4) and p (1,2), t is 0.5,
			// the nearest point is (0,2) and the distance is 1.
			float t = Math.Clamp(((p.x - a.x) * (b.x - a.x) + (p.y - a.y) * (b.y - a.y)) / ((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y)), 0f, 1f);
			// Subtracting 0.01 means a bubble lying just about one width from the way, as a bubble
			// beside the target place can, does not count as blocking it.
			return Vector3.Distance(a + (b - a) * t, p) > BubbleGenerate.bubble_width - 0.01f;
		});
	}

	/// <summary>
	/// The bosses' cast is read as this animator integer reaching 2.
	/// </summary>
	static int BossState(GameObject boss) { return boss.GetComponent<Animator>().GetInteger("BossAnimState"); }

	[Fact]
	public void TheBossCastsSnowEveryTenSecondsAndTheLevelIsWonWhenItsBloodIsGone()
	{
		PlayScene scene = PlayScene.Load(3);
		GameObject boss = GameObject.Find("GameObject(Clone)");
		Assert.True(PlayUIScript.Instance.bossBloodBk.activeSelf);
		// Not within 9.5 seconds, but within the next second, so the first cast comes at about ten
		// seconds.
		Assert.False(Player.RunUntil(() => BossState(boss) == 2, 9.5f));
		Assert.True(Player.RunUntil(() => BossState(boss) == 2, 1f));
		// The end of the boss's shot is sent by hand; a second later two snow bubbles are on the
		// board.
		boss.SendMessage("FinishShootEvent");
		Player.RunSeconds(1.1f);
		Assert.Equal(2, PlayScene.Bubbles.Count(b => b.baseBubbleType == PubbleColorType.PUBBLE_BOSS1_SNOW_TYPE));

		// Matches until the boss dies; then the score is at least 60, the blood bar is empty and
		// the role reaches action 5 within five seconds.
		ShootMatches(scene, () => !BossController.Instance.isBossLiveState());
		Assert.True(PlayUIScript.Instance.GetPlayerScore() >= 60);
		Assert.Equal(0f, PlayUIScript.Instance.bossBloodHightSp.fillAmount);
		Assert.True(Player.RunUntil(() => scene.RoleAction == 5, 5f));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void Boss2AddsARowFromBarr901AndBoss3WrapsBubblesInCloud()
	{
		PlayScene.Load(6);
		int count = PlayScene.Bubbles.Count();
		GameObject boss = GameObject.Find("BOSS2GameObject(Clone)");
		Assert.True(Player.RunUntil(() => BossState(boss) == 2, 11f));
		boss.SendMessage("FinishShootEvent");
		Player.RunSeconds(1f);
		// After the cast the board holds ten bubbles more than at load.
		Assert.Equal(count + 10, PlayScene.Bubbles.Count());

		// Engine and game statics go back to their first values, so level 7 loads into a new game
		// rather than on level 6's board.
		Restart();
		PlayScene.Load(7);
		boss = GameObject.Find("Boss3Object(Clone)");
		Assert.True(Player.RunUntil(() => BossState(boss) == 2, 11f));
		boss.SendMessage("FinishShootEvent");
		Player.RunSeconds(1f);
		Assert.Equal(2, PlayScene.Bubbles.Count(b => b.baseBubbleType == PubbleColorType.PUBBLE_BOSS3_CLOD_TYPE));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ARescueLevelIsWonWhenItsRescueBubblesAreDropped()
	{
		PlayScene scene = PlayScene.Load(2);
		UILabel count = GameObject.Find("HelpNum").GetComponent<UILabel>();
		Assert.Equal("0/2", count.text);
		ShootMatches(scene, () => HelpController.Instance.IsFinishHelp());
		Assert.Equal("2/2", count.text);
		// The range check covers every type from PUBBLE_HELP_1_TYPE to PUBBLE_HELP_3_TYPE by their
		// enum values.
		Assert.Empty(PlayScene.Bubbles.Where(b => b.baseBubbleType >= PubbleColorType.PUBBLE_HELP_1_TYPE && b.baseBubbleType <= PubbleColorType.PUBBLE_HELP_3_TYPE));
		Assert.True(Player.RunUntil(() => scene.RoleAction == 5, 5f));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void AShotThatMeetsTheTurtleStopsItForFiveSeconds()
	{
		PlayScene scene = PlayScene.Load(4);
		Transform turtle = GameObject.Find("TutoriPerfab(Clone)").transform;
		Assert.True(Player.RunUntil(() => Mathf.Abs(turtle.position.x) < 0.9f, 15f));	//over the way between the bubbles
		int count = PlayScene.Bubbles.Count();
		// The bubble count is the same right after the shot, so the shot did not join the board.
		scene.Shoot(turtle.position);
		Assert.Equal(count, PlayScene.Bubbles.Count());
		Vector3 stopped = turtle.position;
		// The turtle is still in place at 4.5 seconds and has moved by 5.5 seconds.
		Player.RunSeconds(4.5f);
		Assert.Equal(stopped, turtle.position);
		Player.RunSeconds(1f);
		Assert.NotEqual(stopped, turtle.position);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void AHitDropFireBubbleBurstsWithItsNeighbours()
	{
		PlayScene scene = PlayScene.Load(4);
		BubbleBaseScript fire = PlayScene.Bubbles.Single(b => b.baseBubbleType == PubbleColorType.PUBBLE_DROP_FIRE_TYPE);
		// The four neighbours are taken before the shot, so the check after it can tell that all
		// of them left the board with the fire bubble.
		BubbleBaseScript[] near = fire.adjacentPlayObjects.Where(b => b != null).ToArray();
		Assert.Equal(4, near.Length);
		scene.Shoot(fire.transform.position);
		Player.RunSeconds(0.5f);
		Assert.DoesNotContain(fire, PlayScene.Bubbles);
		Assert.Empty(near.Intersect(PlayScene.Bubbles));
		Assert.Empty(Player.Exceptions);
	}
}
