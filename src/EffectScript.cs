/*
 * Collects hooks for effect objects. Several methods destroy this object or its parent. DestroyMe
 * instead hides the object after a delay and calls finishDelegate first.
 */
using UnityEngine;
using System.Collections;

public class EffectScript : MonoBehaviour
{
	
	public delegate void AnimationFinishAction();
	
	public AnimationFinishAction finishDelegate;
	
	private float needDelay;
	
	// Use this for initialization
	void Start ()
	{
	}

	public void FinishEffect ()
	{
		Destroy (gameObject);
	}
	
	/// <summary>
	/// DestroyMe acts only while the object is active. A second call restarts the countdown with
	/// the new delay, because the coroutine is stopped by name before it starts again. The iTween
	/// component is removed first so no tween moves the object during the wait.
	/// </summary>
	public void DestroyMe (float delay)
	{
		if (gameObject.activeSelf) {
			needDelay = delay;
			Destroy (GetComponent<iTween> ());
		
			StopCoroutine ("CountDestroyTime");
			StartCoroutine ("CountDestroyTime");
		}
	}
	
	IEnumerator CountDestroyTime ()
	{
		float countTime = 0;
		while (countTime < needDelay) {
			countTime += Time.deltaTime;
			yield return null;
		}
		
		if (finishDelegate != null) {
			finishDelegate ();
		}

		// The object is deactivated, not destroyed, so it can be activated again later.
		gameObject.SetActive (false);
		Destroy (GetComponent<iTween> ());
		
		yield return null;
	}
	
	public void FireEffectDestroy ()
	{
		Destroy (gameObject);
	}
	
	public void FireEffectFinishAction ()
	{
		// Has this object or an ancestor run FireEffectDestroy, which in this class destroys
		// whichever object receives it.
		SendMessageUpwards ("FireEffectDestroy");
	}
	
	public void DestroyBingdongXiaoguoPerfab ()
	{
		Destroy (transform.parent.gameObject);
	}
	
	public void DestroyPaopaoZhadan ()
	{
		Destroy (transform.parent.gameObject);
	}
	
	public	void AirEffectHidden ()
	{
		gameObject.SetActive (false);
	}

}
