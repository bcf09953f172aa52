/*
 * A pool entry whose type key is the PoolVaildString set on the instance, empty by default.
 */
using UnityEngine;

public class ScoreLabelPoolableObject : PoollableObject
{

	public string PoolVaildString = string.Empty;

	public override string getPoolObjectType ()
	{
		return PoolVaildString;
	}
	

}
