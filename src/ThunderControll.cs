/*
 * MoveThunder slides the object sideways in the chosen direction at 3 world units per second until
 * x leaves -5 to 5. It then asks BubbleGenerate to check for bubbles that need to drop and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class ThunderControll : MonoBehaviour
{
	
	private Transform myTransform;
	
	private bool isLeft = true;
	
	private float moveSpeed = 3f;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	
	
	void Awake ()
	{
		myTransform = transform;
	}
	
	public void MoveThunder (bool isLeftTmp)
	{
		isLeft = isLeftTmp;
		StartCoroutine (MoveThunderContinue ());
	}
	
	IEnumerator MoveThunderContinue ()
	{
		bool isMove = true;
		while (isMove) {
			float addDis = moveSpeed * Time.deltaTime;
			
			Vector3 myPos = myTransform.position;
			
			Vector3 newPos = Vector3.zero;
			
			if (!isLeft) {
				newPos = new Vector3 (myPos.x + addDis, myPos.y, myPos.z);
			} else {
				newPos = new Vector3 (myPos.x - addDis, myPos.y, myPos.z);
			}
			myTransform.position = newPos;
			
			// The check uses the new position, so an object that starts outside the range stops
			// after one step.
			if (newPos.x < -5f || newPos.x > 5f) {
				isMove = false;
			}
			
			yield return null;
		}
		
		BubbleGenerate.Instance.CheckAllNeedDropBubble ();
		Destroy (gameObject);
	}
}
