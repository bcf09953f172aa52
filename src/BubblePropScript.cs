/*
 * Runs the special behaviour of prop bubbles once they land or touch another bubble. Landing at
 * the top snaps x to a row slot, refreshes neighbours and dispatches on type. Fire marks nearby
 * bubbles for bursting; crush sends an effect up the screen and registers FinishCrushAction with
 * SlidePlayPanel. The colour entry points look for a neighbour that already has a same-colour
 * partner and burst that group, or else recolour this bubble. isFindResult is set only in
 * CheckIsExitValidBubble and read by both colour entry points. Most paths end with
 * BubbleGenerate.CheckAllBubbleFallOrBurst.
 */
using UnityEngine;
using System.Collections;

public class BubblePropScript : BubbleBaseScript {
	private GameObject crushEffect;
	private bool isFindResult = false;

	public void PropObjectCollidedTopLimit(GameObject collidedObject){
		float xPos = this.gameObject.transform.localPosition.x;
		Vector3 correctPos = Vector3.zero;
		// Takes the first of the rowPubbleNum slot positions within 0.365 of the current local x.
		// If none matches, correctPos stays Vector3.zero and the bubble is moved to the local
		// origin.
		for (int   i = 0; i < BubbleGenerate.rowPubbleNum; i++) {
			Vector3 tmpPos = BubbleGenerate.Instance.GetCorrectPosition(i);
			if (Mathf.Abs( xPos - tmpPos.x) < 0.365f ) {
				correctPos = tmpPos;
				break;
			}
		}
		this.gameObject.transform.localPosition = correctPos;
		// Neighbours are recomputed at the snapped position before the type-specific action runs.
		CalculateAdjacentObjects();
		
		PropExecuteFunction();
	}
	
	public void PropExecuteFunction(){
		// Cross and colour types do nothing here, and neither does any type not listed.
		switch (baseBubbleType)
		{
		case PubbleColorType.PUBBLE_CROSS_TYPE:
			break;
		case PubbleColorType.PUBBLE_FIRE_TYPE:
			SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.FIRE_TYPE);
			PlayFireEffect();
			ExecuteFirePubbleFunction();
			break;
		case PubbleColorType.PUBBLE_CRUSH_PROP_TYPE:
			PlayCrushEffect();
			break;
		case PubbleColorType.PUBBLE_COLOR_TYPE:
			break;

		default: break;
		}
	}
	
	private void PlayFireEffect(){
		GameObject effectPerfab = Resources.Load("Animal_Effects/fireEffect/FireEffect") as GameObject;
		GameObject fireObject = Instantiate(effectPerfab) as GameObject;
		if (fireObject != null) {
			fireObject.transform.parent = this.transform.parent;
			Vector3 myPos = this.transform.position;
			fireObject.transform.position = new Vector3(myPos.x,myPos.y,-3);
		}
	}
	
	private void ExecuteFirePubbleFunction(){
		float quanterAngle = 30.0f;
		float deg_to_rad = Mathf.PI/180;
		
		// Casts two rays per entry of adjacentObjectsAngles, at the angle and 30 degrees past it,
		// each 1.46 long against the bubble layer. For example, an entry of 60 gives rays at 60
		// and 90 degrees.
		for (int i = 0; i < adjacentObjectsAngles.Length; i++) {
			for (int j = 0; j < 2; j++) {
				float checkAngle = (adjacentObjectsAngles[i] + quanterAngle*j)*deg_to_rad;
				Vector3 direct = new Vector3(Mathf.Cos(checkAngle),Mathf.Sin(checkAngle),0);
				RaycastHit[] hitsInfo = Physics.RaycastAll(transform.position,direct,1.46f,(int)pubbleLayerMask);
				for (int k = 0; k < hitsInfo.Length; k++) {
					GameObject collideObj = hitsInfo[k].collider.gameObject;
					// Only play objects that pass CheckIsLowerRiband are marked. Marking alone
					// bursts nothing until CheckAllBubbleFallOrBurst runs.
					if (collideObj.tag == "Play Object" && BubbleGenerate.Instance.CheckIsLowerRiband(collideObj.transform.position)) {
						collideObj.GetComponent<BubbleBaseScript>().isMarkBurst = true;
					}
				}
			}
		}
		// The fire bubble marks itself too, so it is cleared in the same pass as the bubbles it
		// hit.
		isMarkBurst = true;
		BubbleGenerate.Instance.CheckAllBubbleFallOrBurst();
	}
	
	private void PlayCrushEffect(){
		GameObject effectPerfab = Resources.Load("Animal_Effects/ChongjiboEffect/CJ_guangrenPerfab") as GameObject;
		crushEffect = Instantiate(effectPerfab) as GameObject;
		if (crushEffect != null) {
			crushEffect.transform.parent = this.transform.parent;
			// The effect starts at the fixed world point (0, -6.4) and rises from there in
			// UpSlideCrushEffect.
			crushEffect.transform.position = new Vector3(0,-6.4f,0);
		}
		HiddenMe();
		
		GameObject btnObj = GameObject.Find("CJ_guangqiuPerfab(Clone)");
		if (btnObj != null) {
			Destroy(btnObj);
		}
		
		// Sliding is stopped and FinishCrushAction is stored as the delegate before the rise
		// starts. So the callback is already in place when ExeCrushFunction is reached.
		SlidePlayPanel.Instance.StopSlide();
		SlidePlayPanel.Instance.crushFinishDelegate = FinishCrushAction;
		StartCoroutine(UpSlideCrushEffect());
	}
	
	IEnumerator  UpSlideCrushEffect () {
		// The target height is read once, before the loop. Each frame the effect rises by speed
		// times frame time until it is within 0.1 of that height, or past it, since the distance
		// then turns negative. ExeCrushFunction then runs once. For example, a speed of 10 at 60
		// fps moves about 0.167 per frame.
		float crush_speed = SlidePlayPanel.Instance.GetCrushSpeed();
		float bottomPosY = ManageBottomBubble.Instance.getMinBubblePosition(true);
		bool isStep = false;
		while (!isStep)
		{
			Vector3 newPos = new Vector3(0,crushEffect.transform.position.y + crush_speed*Time.deltaTime,0);
			crushEffect.transform.position = newPos;
			float distance = bottomPosY - newPos.y;
			
			if (distance < 0.1f) {
				isStep = true;
				SlidePlayPanel.Instance.ExeCrushFunction();
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Runs the relive step on StrikeManager, then destroys the effect and this bubble directly
	/// rather than pooling it.
	/// </summary>
	public void FinishCrushAction(){
		StrikeManager.Instance.CrushEffectRelive();
		Destroy(crushEffect);
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// A thunder-type target fires its drop behaviour first. The target is then tested, followed by
	/// each other neighbour until one succeeds. If none succeeds, this bubble takes a new colour.
	/// </summary>
	public void ExeColorFunction(GameObject otherObject){
		BubbleBaseScript baseScript = otherObject.GetComponent<BubbleBaseScript>();
		
		if (baseScript != null && baseScript.baseBubbleType == PubbleColorType.PUBBLE_THUNDER_TYPE) {
			BubbleDropScript dropScript = otherObject.GetComponent<BubbleDropScript>();
			dropScript.ExefunctionDropProp();
		}
		
		CheckIsExitValidBubble(baseScript);
		foreach (BubbleBaseScript tmpScript in adjacentPlayObjects) {
			if (isFindResult) {
				break;
			}
			if (tmpScript != null && tmpScript != baseScript) {
				CheckIsExitValidBubble(tmpScript);
			}
		}
		if (!isFindResult) {
			ChangeMyColor();
		}
		BubbleGenerate.Instance.CheckAllBubbleFallOrBurst();
	}
	
	private void CheckIsExitValidBubble(BubbleBaseScript tmpScript){
		// Accepts only types above 0 and below PUBBLE_CROSS_TYPE. The first same-type neighbour of
		// the tested bubble marks this prop for bursting, counts one burst and starts
		// IterationSameBubble from the tested bubble.
		if (tmpScript != null && tmpScript.baseBubbleType > 0  
			&& tmpScript.baseBubbleType<PubbleColorType.PUBBLE_CROSS_TYPE) {
			foreach (BubbleBaseScript validScript in tmpScript.adjacentPlayObjects) {
				if (validScript != null && validScript.baseBubbleType == tmpScript.baseBubbleType) {
					isFindResult = true;
					isMarkBurst = true;
					BubbleGenerate.Instance.AddBurstCount();
					tmpScript.IterationSameBubble(tmpScript.baseBubbleType);
					return;
				}
			}
		}
		return;
	}
	
	private void ChangeMyColor(){
		// Copies the first type below PUBBLE_CROSS_TYPE found in neighbour slots 0 to 5, so
		// adjacentPlayObjects must hold at least six entries. If none is found, picks a random
		// type from GetRemainObjectPerfabs, or PUBBLE_YELLOW_TYPE when that list is empty.
		for (int i = 0; i < 6; i++) {
			BubbleBaseScript tmpPubble = adjacentPlayObjects[i];
			if (tmpPubble != null) {
				PubbleColorType type = tmpPubble.baseBubbleType;
				if (type < PubbleColorType.PUBBLE_CROSS_TYPE) {
					ChangeBubbleToMarkBubble(type, false);
					return;
				}
			}
		}
		ArrayList arrResult = BubbleGenerate.Instance.GetRemainObjectPerfabs();
		if (arrResult.Count > 0) {
			// The int overload of Random.Range excludes its upper bound, so the index is valid for
			// any non-empty list.
			int type = (int)arrResult[Random.Range(0,arrResult.Count)];
			ChangeBubbleToMarkBubble((PubbleColorType)type, false);
		}else {
			ChangeBubbleToMarkBubble(PubbleColorType.PUBBLE_YELLOW_TYPE, false);
		}
	}
	
	/// <summary>
	/// Same search as ExeColorFunction, but over all neighbours and with no target bubble.
	/// </summary>
	public void ExeFunctionCollideTop(){
		foreach (BubbleBaseScript tmpScript in adjacentPlayObjects) {
			if (isFindResult) {
				break;
			}
			if (tmpScript != null) {
				CheckIsExitValidBubble(tmpScript);
			}
		}
		if (!isFindResult) {
			ChangeMyColor();
		}
		BubbleGenerate.Instance.CheckAllBubbleFallOrBurst();
	}
	
	public void ExfunLockLine(GameObject otherBubble){
		BubbleBaseScript otherScript = otherBubble.GetComponent<BubbleBaseScript>();
		// Passes the other bubble's type, with true, to GetScreenColorBubbleArr before resolving
		// falls and bursts.
		BubbleGenerate.Instance.GetScreenColorBubbleArr(otherScript.baseBubbleType,true);
		BubbleGenerate.Instance.CheckAllBubbleFallOrBurst();
	}
	
}
