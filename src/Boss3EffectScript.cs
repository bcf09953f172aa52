/*
 * Destroys the parent object of this effect when PlayFinishAction is called, taking the effect
 * with it.
 */
using UnityEngine;

public class Boss3EffectScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void PlayFinishAction ()
	{
		if( this.gameObject != null )
		{
			Transform dongTran = this.transform.parent;
			
			UnityEngine.Object.Destroy(dongTran.gameObject);
			
		}
	}
}
