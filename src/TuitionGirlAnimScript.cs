/*
 * Caches this object's Animator on start and sets its DefaltAction bool to true whenever
 * SaidFinish is called.
 */
using UnityEngine;

public class TuitionGirlAnimScript : MonoBehaviour {
	
	public const string DefaltActionKey = "DefaltAction";
	
	private Animator myAnimator;
	
	// Use this for initialization
	void Start () {
	
		myAnimator = this.GetComponent<Animator>();
		
	}
	
	public void SaidFinish ()
	{
		myAnimator.SetBool(DefaltActionKey, true);
	}
	
}
