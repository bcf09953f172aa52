/*
 * After a normal bubble collides, plays its collide effect and fires the drop behaviour of each
 * neighbour whose type lies between PUBBLE_CROSS_TYPE and PUBBLE_FIRE_TYPE inclusive. It then asks
 * BubbleGenerate to resolve falls and bursts.
 */
using UnityEngine;

public class BubbleNomalScript : BubbleBaseScript {
	public void NormalPubbleCollideOther(){
		PlayCollideEffect();
		
		foreach (BubbleBaseScript baseScript in adjacentPlayObjects) {
			if (baseScript != null && baseScript.baseBubbleType>=PubbleColorType.PUBBLE_CROSS_TYPE && baseScript.baseBubbleType<=PubbleColorType.PUBBLE_FIRE_TYPE) {
				BubbleDropScript dropScript = baseScript.gameObject.GetComponent<BubbleDropScript>();
				dropScript.ExefunctionDropProp();
			}
		}
		BubbleGenerate.Instance.CheckAllBubbleFallOrBurst();
	}
}
