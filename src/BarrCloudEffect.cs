/*
 * Places and sizes a cloud that covers the level map above the first unopened barrier. Start
 * counts the opened barriers in a row from index 0, using the PlayerPrefs keys that BarrAreaScript
 * writes. It then puts the cloud at that barrier's marker and stretches its texture up to the top
 * limit object. Each MoveCloudEffect message advances countIndex by one and resizes the texture
 * without moving the cloud, and a coroutine then slides the cloud up to the next barrier.
 */
using UnityEngine;
using System.Collections;

public class BarrCloudEffect : MonoBehaviour
{
	
	public GameObject CloudObject;
	private Transform cloudTransform;
	public UITexture CloudTexture;
	
	public GameObject CloudPosObject;
	
	/// <summary>
	/// Index of the barrier the cloud currently sits at. The first placement, MoveCloudEffect and
	/// GetMoveTargetLocalPos all share it.
	/// </summary>
	private int countIndex = 0;
	
    // Use this for initialization
    void Start ()
    {
		
		cloudTransform = CloudObject.transform;
		
		ShowCorrectCloudPosition ();
    }
	
	
	private void ShowCorrectCloudPosition ()
	{
		
		int allInfoLength = Configuration.GetOpenBarrInfoLenght ();
		
		countIndex = 0;
		for (int i = 0; i < allInfoLength; i++) {
			int openState = PlayerPrefs.GetInt (BarrAreaScript.BarrOpenKey + i, 0);
			
			// Counting stops at the first unopened index. With flags 1,1,0,1, countIndex is 2 even
			// though index 3 is open.
			if (openState == 0) {
				break;
			} else {
				countIndex++;
			}
		}
		
		// If every barrier is open, countIndex equals the length and the cloud keeps its scene
		// layout.
		if (countIndex < allInfoLength) {
			ChangeTextureSize (countIndex);
		}
		
	}
	
	private void ChangeTextureSize (int index, bool setPos = true)
	{
		BarrOpenInfo openInfo = Configuration.GetCorrectOpenBarrInfo (index);
		
		string posIndexStr = openInfo.BarrLimitPosIndex.ToString ();
		
		GameObject limitPosObject = GameObject.Find ("UI Root/Scroll View/guanka/" + posIndexStr);
		Transform limitTran = limitPosObject.transform;
		
		if (setPos) {
			cloudTransform.position = new Vector3 (0, limitTran.position.y, limitTran.position.z);
			cloudTransform.localPosition = new Vector3 (cloudTransform.localPosition.x,
                cloudTransform.localPosition.y + openInfo.BarrPositionY,
				cloudTransform.localPosition.z);
		}
		
		
		GameObject topObj = GameObject.Find ("UI Root/Scroll View/top_limit_position");
		
		// The height runs from the marker up to the top limit, with the marker's local y scaled by
		// 0.6. For example, a top at 2000 and a marker at 1000 give 2000 - 600 = 1400, and the
		// texture is centred at half of that, 700.
		float tmpHeight = topObj.transform.localPosition.y - limitTran.localPosition.y * 0.6f;
		
		CloudTexture.height = (int)tmpHeight;
		
		Transform textTran = CloudTexture.transform;
		textTran.localPosition = new Vector3 (0, tmpHeight / 2, 0);
		
	}
	
	private void MoveCloudEffect ()
	{
		
		// There is no move past the last configured barrier. The check runs before the increment,
		// so countIndex never grows beyond length - 1 here.
		if (countIndex + 1 >= Configuration.GetOpenBarrInfoLenght ()) {
			return;
		}
		// With setPos false the cloud stays put so the coroutine can animate the move; only the
		// texture height changes at once.
		ChangeTextureSize (++countIndex, false);
		
		Vector3 targetPos = GetMoveTargetLocalPos ();
		
		StartCoroutine (MoveCloud (targetPos));
	}
	
	
	
	private Vector3 GetMoveTargetLocalPos ()
	{
		BarrOpenInfo openInfo = Configuration.GetCorrectOpenBarrInfo (countIndex);
		
		string posIndexStr = openInfo.BarrLimitPosIndex.ToString ();
		
		GameObject limitPosObject = GameObject.Find ("UI Root/Scroll View/guanka/" + posIndexStr);
		Transform limitTran = limitPosObject.transform;
		
		// CloudPosObject serves as a scratch transform. The same world-then-local placement used
		// for the cloud then yields a local target.
		Transform posTran = CloudPosObject.transform;
		
		posTran.position = new Vector3 (0, limitTran.position.y, limitTran.position.z);
		posTran.localPosition = new Vector3 (posTran.localPosition.x,
            posTran.localPosition.y + openInfo.BarrPositionY,
            posTran.localPosition.z);
		
		return posTran.localPosition;
	} 
	
	IEnumerator MoveCloud (Vector3 targetPos)
	{
		
		float speend = 1000;
		
		// The cloud moves only upward, at 1000 local units per second, and x and z are forced to
		// 0. If the target is not above it, the loop ends at once. The last step can overshoot by
		// up to one frame's movement.
		while (cloudTransform.localPosition.y < targetPos.y) {
			
			cloudTransform.localPosition = new Vector3 (0,
                cloudTransform.localPosition.y + speend * Time.deltaTime, 0);
			
			yield return null;
			
		}
		
		
	}
	
	
}
