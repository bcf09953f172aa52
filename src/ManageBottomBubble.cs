/*
 * Indexes bubbles by a row bucket taken from local y, so the lowest occupied row can be found
 * without scanning every bubble. insert and remove keep four things in step: a row-to-set
 * dictionary, a set of all indexed bubbles, each bubble's stored row, and the lowest (lestY) and
 * highest rows seen. The two queries read only the lestY bucket. When that bucket is missing or
 * has no usable bubble, getMinBubblePosition rebuilds the index from its own members once and
 * retries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maintain every bottom bubble.
/// </summary>
public class ManageBottomBubble : MonoBehaviour
{
	private static ManageBottomBubble m_Instance = null;
	public  static ManageBottomBubble Instance
	{
		get{ return m_Instance;}
		// The setter discards any assigned value; only Awake sets the instance.
		set{}
	}
	void Awake()
	{
		m_Instance = this;
	}
	void Start(){}

	public BubbleBaseScript theBottomScript = null;

	private float bufferedResult = 0;
	private Dictionary<int, HashSet<BubbleBaseScript>> orderedBubbles 
		= new Dictionary<int, HashSet<BubbleBaseScript>>();

	private HashSet<BubbleBaseScript> insertedBubbles
		= new HashSet<BubbleBaseScript>();

	/// <summary>
	/// maxY only grows between rebuilds; remove uses it to bound the upward search for the next
	/// lowest row.
	/// </summary>
	private int lestY = int.MaxValue, maxY = int.MinValue;
	
	public void insert(BubbleBaseScript bubbleBase)
	{
		if (bubbleBase == null)
			return;

		var pos = bubbleBase.gameObject.transform.localPosition.y;
		// Buckets are two-thirds of a unit tall: y -10 gives row 0, y -8 gives 3, and y -9.5 gives
		// (int)0.75 = 0. The cast truncates toward zero, so y from about -10.67 up to -10 also
		// lands in row 0.
		int row = (int) (3 * (pos + 10) / 2);
		if (insertedBubbles.Contains(bubbleBase))
		{
			// A bubble already in the same row needs nothing. A bubble in another row is removed
			// first, so it never sits in two buckets.
			if (bubbleBase.bubbleBottomMgr_Row == row)
				return;
			remove (bubbleBase);
		}

		HashSet<BubbleBaseScript> bubbles = null;
		if (!orderedBubbles.ContainsKey(row)) 
		{
			bubbles = new HashSet<BubbleBaseScript>();
			orderedBubbles.Add(row, bubbles);
		}
		else
			bubbles = orderedBubbles[row];
		
		bubbles.Add(bubbleBase);
		insertedBubbles.Add(bubbleBase);
		bubbleBase.bubbleBottomMgr_Row = row;
		// lestY only moves down on insert; only remove moves it up.
		if (row < lestY)
			lestY = row;
		if (maxY < row)
			maxY = row;
	}

	public void remove(BubbleBaseScript bubbleBase)
	{
		if (bubbleBase == null)
			return;
		if (!insertedBubbles.Contains(bubbleBase))
			return;
		insertedBubbles.Remove(bubbleBase);

		var row = bubbleBase.bubbleBottomMgr_Row;
		// -1 marks the bubble as no longer indexed.
		bubbleBase.bubbleBottomMgr_Row = -1;
		HashSet<BubbleBaseScript> bubbles = null;
		if (!orderedBubbles.ContainsKey(row))
			Debug.LogError("Missing index of bubble in row [" + row + "], object : [" +
			               bubbleBase.gameObject.name + "]");
		else
			bubbles = orderedBubbles[row];
		bubbles.Remove(bubbleBase);

		// find next lestY
		if (bubbles.Count <= 0 && row == lestY)
			row += 1;
		else return;

		while (row <= maxY)
		{
			if (!orderedBubbles.ContainsKey(row))
			{
				row += 1;
				continue;
			}
			bubbles = orderedBubbles[row];
			if (bubbles.Count <= 0)
			{
				row += 1;
				continue;
			}
			lestY = row;
			break;
		}
	}

	public bool checkMinBubblePositionHit(float deadLineWorldY)
	{
		// Returns true when any active bubble in the lowest row is below the given world y. A
		// missing or empty bucket returns false without rebuilding.
		if (!orderedBubbles.ContainsKey(lestY))
			return false;
		var set = orderedBubbles[lestY];

		if (set.Count <= 0)
			return false;
		foreach (var item in set)
		{
			if (item.gameObject.activeSelf)
			{
				var pos = item.gameObject.transform.position;
				if (pos.y < deadLineWorldY)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Rebuilds both collections from the old member set. It skips destroyed or disabled scripts
	/// and any bubble whose local y now maps to a different row than the one stored, so those drop
	/// out until inserted again.
	/// </summary>
	private void HotFix()
	{
		Debug.LogWarning("Hot fix ManageBottomBubbles");
		var tmpSet = insertedBubbles;

		orderedBubbles = new Dictionary<int, HashSet<BubbleBaseScript>>();
		insertedBubbles = new HashSet<BubbleBaseScript>();
		lestY = int.MaxValue;
		maxY = int.MinValue;
		foreach (var item in tmpSet)
		{
			if (item == null) continue;
			if (!item.enabled) continue;
			var pos = item.gameObject.transform.localPosition.y;
			int row = (int) (3 * (pos + 10) / 2);
			if (row != item.bubbleBottomMgr_Row)
				continue;
			insert(item);
		}
	}

	/// <summary>
	/// The flag allows one rebuild and retry; the retry passes false, so recursion goes at most one
	/// level deep. When nothing usable is found, the last result in bufferedResult is returned
	/// again, which is 0 before any success.
	/// </summary>
	public float getMinBubblePosition(bool fix = true)
	{
		if (!orderedBubbles.ContainsKey(lestY))
		{
			Debug.LogError("找不到LestY : " + lestY);
			if (fix)
			{
				HotFix();
				return getMinBubblePosition(false);
			}
			Debug.LogError("放弃fix");
			return bufferedResult;		
		}
		var set = orderedBubbles[lestY];
		if (set.Count <= 0)
		{
			Debug.LogError ("LestY ： " + lestY + " 上没有球");
			if (fix)
			{
				HotFix();
				return getMinBubblePosition(false);
			}
			Debug.LogError("放弃fix");
			return bufferedResult;
		}
		// Set order is unspecified, so any active bubble in the row may supply the answer.
		foreach (var item in set)
		{
			if (item == null)
				Debug.LogError("PooledObject is Destroied!");
			if (item != null && item.gameObject.activeSelf)
			{
				var pos = item.gameObject.transform.localPosition.y;
				int row = (int) (3 * (pos + 10) / 2);
				if (row != lestY)
				{
					Debug.LogError("球的位置被偷偷修改");
					// When the bubble has moved rows, returns the bottom edge of its current
					// bucket converted to world y. For example, local -8.2 gives row 2, edge
					// -8.667, and with a world offset of +1 the result is -7.667.
					bufferedResult = row * 2f / 3 - 10f + item.gameObject.transform.position.y - pos;
					return bufferedResult; 
				}
				bufferedResult = item.gameObject.transform.position.y;
				return bufferedResult;
			}
		}
		Debug.LogError("LestY上没有合适的球做为结果");
		if (fix)
		{
			HotFix();
			return getMinBubblePosition(false);
		}
		Debug.LogError("放弃fix");
		return bufferedResult;
	}

	
	/// <summary>
	/// Clears the static reference, so Instance returns null afterwards.
	/// </summary>
	public static void DestroyInstance() {
		m_Instance = null;
	}
}
