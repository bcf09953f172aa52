/*
 * Sets the CannonAnimationKey integer on the first Animator in this object or its children: 1 for
 * prepare, 2 for shoot. Start must run before either call.
 */
using UnityEngine;

public class CannonScript : MonoBehaviour
{
	
	private const string animationKey = "CannonAnimationKey";
	
	private Animator myAnimator;
	
	// Use this for initialization
	void Start ()
	{
		myAnimator = GetComponentInChildren<Animator> ();
	}

	public void PlayPrepareAnimation ()
	{
		myAnimator.SetInteger (animationKey, 1);
	}
	
	public void PlayShootAnimation ()
	{
		myAnimator.SetInteger (animationKey, 2);
	}
}
