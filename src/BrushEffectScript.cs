/*
 * Plays a one-second effect. The left and right objects move apart at 4 world units per second
 * each, the glow object is hidden after half a second, and the effect object is destroyed after
 * one second.
 */
using UnityEngine;
using System.Collections;

public class BrushEffectScript : MonoBehaviour
{
	
	public GameObject leftObject;
	public GameObject rightObject;
	public GameObject guangObject;

	
	// Use this for initialization
	void Start ()
	{
	
		StartCoroutine(DestroyBrushEffect());
		
	}
	
	IEnumerator DestroyBrushEffect(){
		
		float countTime = 0;
		
		Transform leftTran = leftObject.transform;
		Transform rightTran = rightObject.transform;
		
		
		bool isHidden = false;
		
		while(true){
			
			countTime += Time.deltaTime;
			
			if(countTime>0.5 && !isHidden){
				
				isHidden = true;
				guangObject.SetActive(false);
				
				
			}
			
			// Destroying the object also ends this coroutine, so the endless loop stops here.
			if(countTime > 1){
				Destroy(gameObject);
			}else{
				
				leftTran.position  = new Vector3(leftTran.position.x -4 * Time.deltaTime,leftTran.position.y,leftTran.position.z);
				rightTran.position  = new Vector3(rightTran.position.x + 4 * Time.deltaTime,rightTran.position.y,rightTran.position.z);
			}
			
			yield return null;
		}
		
	}
	
}
