/*
 * Awake finds the JiNengParent and JiNeng objects once. startMove reparents this object under
 * JiNengParent and tweens it with iTween to JiNeng's world position, waiting 0.5 s and then taking
 * 1.5 s. When the tween ends, FreeObject hands the object back to the pool.
 */
using UnityEngine;

public class SkillEnergyMove : MonoBehaviour
{

	private Transform container;
	
	private Transform target;
	
	void Awake ()
	{
		container = GameObject.Find ("JiNengParent").transform;
		target = GameObject.Find ("JiNeng").transform;
	}

	public void startMove ()
	{
		gameObject.transform.parent = container;
		iTween.MoveTo (gameObject, iTween.Hash ("delay", 0.5f, "position", target.position, "time", 1.5f, "oncomplete",
			"FreeObject",
			"oncompletetarget", gameObject));
	}
	
	void FreeObject ()
	{
		ObjectPoolManager.getInstance ().freeGameObject (gameObject);
	}
}
