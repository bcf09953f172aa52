/*
 * AnimFinishAction returns the parent object to ObjectPoolManager instead of destroying it.
 */
using UnityEngine;

public class ScoreLabelEffect : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	public void AnimFinishAction ()
	{
		ObjectPoolManager.getInstance ().freeGameObject (transform.parent.gameObject);
	}
	

}
