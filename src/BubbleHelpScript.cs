/*
 * Handles a help bubble being burst or dropped. Both entry points first update the help counter,
 * label and sound through ChangeHelpCount, then run a coroutine. The coroutine takes the bubble
 * out of the bottom-row index, hides it and destroys its sprite renderers. For the three help
 * types it spawns a matching effect prefab, holds it, flies it to a fixed point and fades it
 * before the bubble goes back to the pool. Any other type goes to the pool at once.
 */
using UnityEngine;
using System.Collections;

public class BubbleHelpScript : BubbleBaseScript {

	public void BurstHelpBubble(){
		ChangeHelpCount();
		StartCoroutine(BurstAirBubble());
	}
	
	public void DropHelpBubble(){
		ChangeHelpCount();
		StartCoroutine(BurstAirBubble());
	}
	
	IEnumerator BurstAirBubble(){		
		// Removed from ManageBottomBubble first, so lowest-row queries stop counting this bubble
		// while its effect plays.
		ManageBottomBubble.Instance.remove(this.GetComponent<BubbleBaseScript>());
		HiddenMe();
		SpriteRenderer[] spriteRenders = GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer render in spriteRenders) {
			Destroy(render);
		}
		
		GameObject seaObj = null;
		switch (this.baseBubbleType) {
		case PubbleColorType.PUBBLE_HELP_1_TYPE:
			seaObj = Resources.Load ("Animal_Effects/haixingEffect/haixing_huangde") as GameObject;
			break;
		case PubbleColorType.PUBBLE_HELP_2_TYPE:
			seaObj = Resources.Load ("Animal_Effects/haixingEffect/haixing_lande") as GameObject;
			break;
		case PubbleColorType.PUBBLE_HELP_3_TYPE:
			seaObj = Resources.Load ("Animal_Effects/haixingEffect/haixing_hongde") as GameObject;
			break;
		default:
			break;
		}
		
		if (seaObj != null) {
			GameObject cloneObj = Instantiate(seaObj) as GameObject;
			cloneObj.transform.parent = this.transform;
			cloneObj.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,-3);
			
			// Timeline: a 0.8 s hold, then a 3 s move. After 1 s of the move a 1 s fade to 0.2
			// starts, then 1 s more passes. So about 2.8 s elapse before pooling, while the move
			// is still running.
			yield return new WaitForSeconds(0.8f);
			Vector3 targetPos = new Vector3(-1.6f,4.6f,-3);
			iTween.MoveTo(cloneObj,targetPos,3f);
			yield return new WaitForSeconds(1f);
			iTween.FadeTo(cloneObj,0.2f,1f);
			
			yield return new WaitForSeconds(1f);
		}
		DestroyBubbleWithPool(gameObject,0f);
	}

	
	
	private void ChangeHelpCount(){
		HelpController.Instance.HelpStarNum(baseBubbleType);
		HelpController.Instance.HelpAStar(baseBubbleType);
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.HELP_TYPE);
	}
}
