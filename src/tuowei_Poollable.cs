/*
 * A pool entry that reports the fixed type key tuowei_effect and does nothing on reset.
 */
using UnityEngine;

public class tuowei_Poollable : PoollableObject
{

	public override void resetObject ()
	{
	}
	
	public override string getPoolObjectType ()
	{
		return "tuowei_effect";
	}
}
