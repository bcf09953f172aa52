/*
 * PlayFinish destroys this object's grandparent and everything under it.
 */
using UnityEngine;

public class Boss2Effect : MonoBehaviour {

	void Start () {
	
	}

	public void  PlayFinish ()
	{
		Destroy(gameObject.transform.parent.parent.gameObject); 
	}
}
