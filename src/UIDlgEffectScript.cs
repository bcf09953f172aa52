/*
 * Starts a dialog's close movement by enabling a TweenPosition on this object, or else the first
 * one found in its children.
 */
using UnityEngine;

public class UIDlgEffectScript : MonoBehaviour
{
	public void PlayUICloseEffect ()
	{
		TweenPosition tp = this.GetComponent<TweenPosition> ();
		if (tp != null) {
			tp.enabled = true;
		} else {
			// If no TweenPosition exists anywhere, tp is null and the next line throws.
			tp = this.GetComponentInChildren<TweenPosition> ();
			tp.enabled = true;
		}
	}
}
