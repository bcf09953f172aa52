/*
 * Spins a wheel bubble together with its neighbours. The spin coroutine reparents the neighbours
 * under the wheel and turns it -60 degrees per accepted call over the given time, keeping the
 * neighbours unrotated. It then recomputes adjacency, restores parents, reinserts the bubbles into
 * the bottom-row index and checks for drops. StopRoateSpinWheel cancels a spin midway.
 * AdjustShootBubblePosition places a shot bubble in the grid slot next to the wheel, chosen from
 * the wheel's current angle.
 */
using UnityEngine;
using System.Collections;

public class BubbleRollScript : BubbleBaseScript {
	private float constant_degre = -60f;
	private float roll_limitAllTime;
	private float roll_countTime;
	private bool roll_markRotateState = false;
	
	public void RotateWheelBubble(float time){
		if (isMarkBurst) {
			Debug.Log("AAAAAAAAAAAAAAAA");
		}
		
		// Calls made while a spin runs are ignored, their time included. The limit accumulates, so
		// with time 0.5 per call the first spin ends at -60 degrees and the second at -120,
		// because roll_countTime carries on from where it stopped.
		if (roll_markRotateState == false) {
			roll_limitAllTime += time;
			roll_markRotateState = true;
			StartCoroutine("RotateSpinWheel",time);
		}
	}
	
	
	IEnumerator RotateSpinWheel(float time){
		foreach (BubbleBaseScript baseScript in adjacentPlayObjects) {
			if (baseScript != null) {
				// Neighbours become children so they are carried round with the wheel.
				baseScript.myTransform.parent = myTransform;
			}
		}
		
		float rotateSpeed = constant_degre/time;
		while (roll_countTime < roll_limitAllTime) {
			// Clamping to the limit makes the last frame land exactly on the target angle.
			roll_countTime = Mathf.Min(roll_countTime + Time.deltaTime, roll_limitAllTime);
			myTransform.localEulerAngles = new Vector3(0,0,rotateSpeed*roll_countTime);
			foreach (BubbleBaseScript baseScript in adjacentPlayObjects) {
				if (baseScript != null) {
					// Resetting world rotation each frame keeps the neighbours unrotated while
					// their positions orbit the wheel.
					baseScript.myTransform.eulerAngles = Vector3.zero;
				}
			}

			yield return null;
		}
		
		// Adjacency is recomputed before parents are restored. RestoreAroundBubbleParent then
		// walks this recomputed list, so it reparents and reinserts the bubbles now next to the
		// wheel.
		CalculateAdjacentObjects();
		CheckAdjacentBubble();

		RestoreAroundBubbleParent();
		BubbleGenerate.Instance.CheckAllNeedDropBubble();
		roll_markRotateState = false;
	}
	
	private void CheckAdjacentBubble(){
		float quanterAngle = 30.0f;
		float deg_to_rad = Mathf.PI/180;
		
		for (int i = 0; i < adjacentObjectsAngles.Length; i++) {
			for (int j = 0; j < 2; j++) {
				float checkAngle = (adjacentObjectsAngles[i] + quanterAngle*j)*deg_to_rad;
				Vector3 direct = new Vector3(Mathf.Cos(checkAngle),Mathf.Sin(checkAngle),0);
				// Same two-rays-per-angle sweep, 1.46 long, as the fire prop; every play object
				// hit recomputes its own adjacency.
				RaycastHit[] hitsInfo = Physics.RaycastAll(transform.position,direct,1.46f,(int)pubbleLayerMask);
				for (int k = 0; k < hitsInfo.Length; k++) {
					GameObject collideObj = hitsInfo[k].collider.gameObject;
					if (collideObj.tag == "Play Object") {
						BubbleBaseScript combubbleScript = collideObj.GetComponent<BubbleBaseScript>();
						if (combubbleScript != null) {
							combubbleScript.CalculateAdjacentObjects();
						}
					}
				}
			}
		}
	}

	public void StopRoateSpinWheel(){
		// Stops the coroutine by name, matching the string used to start it. roll_countTime and
		// roll_limitAllTime keep their values.
		this.StopCoroutine("RotateSpinWheel");
		roll_markRotateState = false;
		RestoreAroundBubbleParent();
	}
	
	private void RestoreAroundBubbleParent(){
		foreach (BubbleBaseScript baseScript in adjacentPlayObjects) {
			if (baseScript != null) {
				baseScript.myTransform.parent = myTransform.parent;
				// Reinserting updates each bubble's row in ManageBottomBubble, since the rotation
				// moved it.
				ManageBottomBubble.Instance.insert(baseScript);
			}
		}
	}
	
	public void AdjustShootBubblePosition(GameObject collidedObt,GameObject shootObject, Vector3 contactPos){
		Vector3 collderPos = myTransform.position;
		Vector3 shootPos = shootObject.transform.position;
		
		float angle = collidedObt.transform.eulerAngles.z;
		float newAngle = 0;
		
		// The wheel's z angle, within 1 degree of a multiple of 60, selects two candidate slots; x
		// or contact y against the shot picks one. For example, angle 60 with contact above the
		// shot gives 90, one width plus margin to the left at the same y. Any other angle leaves 0
		// and reaches the final branch.
		if (Mathf.Abs(angle-0) < 1.0f) {
			if (collderPos.x>shootPos.x) {
				newAngle = 30.0f;
			}else {
				newAngle = 330.0f;
			}
		}else if(Mathf.Abs(angle-60) < 1.0f){
			if (contactPos.y>shootPos.y) {
				newAngle = 90.0f;
			}else {
				newAngle = 30.0f;
			}
		}else if(Mathf.Abs(angle-120) < 1.0f){
			if (contactPos.y>shootPos.y) {
				newAngle = 150.0f;
			}else {
				newAngle = 90.0f;
			}
		}else if(Mathf.Abs(angle-180) < 1.0f){
			if (collderPos.x>shootPos.x) {
				newAngle = 150.0f;
			}else {
				newAngle = 210.0f;
			}
		}else if(Mathf.Abs(angle-240) < 1.0f){
			if (contactPos.y>shootPos.y) {
				newAngle = 270.0f;
			}else {
				newAngle = 210.0f;
			}
		}else if(Mathf.Abs(angle-300) < 1.0f){
			if (contactPos.y>shootPos.y) {
				newAngle = 330.0f;
			}else {
				newAngle = 270.0f;
			}
		}
		
		// Side slots sit one width plus margin away in x; diagonal slots sit half that in x and
		// bubble_unit in y.
		float newXPos;
	 	float newYPos = 0;
		if (newAngle == 30.0f) {
			newXPos = collderPos.x-bubble_width/2-bubble_margin/2;
			newYPos = collderPos.y+bubble_unit;
		}else if (newAngle == 90.0f){
			newXPos = collderPos.x-bubble_width-bubble_margin;
			newYPos = collderPos.y;
		}else if (newAngle == 150.0f){
			newXPos = collderPos.x-bubble_width/2- bubble_margin/2;
			newYPos = collderPos.y-bubble_unit;
		}else if (newAngle == 210.0f){
			newXPos = collderPos.x+bubble_width/2 + bubble_margin/2;
			newYPos = collderPos.y-bubble_unit;
		}else if (newAngle == 270.0f){
			newXPos = collderPos.x+bubble_width + bubble_margin;
			newYPos = collderPos.y;
		}else {
			newXPos = collderPos.x+bubble_width/2 + bubble_margin/2;
			newYPos = collderPos.y+bubble_unit;
		}
		
		// x and y come from the wheel's world position but are written to the shot's
		// localPosition, with z taken from the wheel parent's world position.
		Vector3 worldPos = this.myTransform.parent.position;
		shootObject.transform.localPosition = new Vector3(newXPos,newYPos,worldPos.z);
	}
}
