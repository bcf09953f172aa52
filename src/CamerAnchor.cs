/*
 * Moves this object's y to the top edge, the bottom edge or the centre of the orthographic camera
 * named PlayCamera, once at Start, and keeps x and z. Awake finds the camera first.
 * orthographicSize is half the visible height, so with size 6.4 a bottom anchor lands at y = -6.4.
 */
using UnityEngine;

/*
 *用来锚定摄像机位置
 */
public class CamerAnchor : MonoBehaviour {
	
	private GameObject TargetGameObject ;
	public TargetAnchorType anchorType ;
	
	// Use this for initialization
	void Awake(){
		TargetGameObject = GameObject.Find ( "PlayCamera" )  ;
	}

	void Start () {
		this.ResetPosition () ;
	}
	//重新摆正锚点
	void ResetPosition(){
		
		Vector3 currentPos = this.gameObject.transform.position ;
		float designHeight = TargetGameObject.GetComponent<Camera>().orthographicSize ;

		if ( anchorType == TargetAnchorType.UI_BOTTOM_TYPE ){
			
			Vector3 newPos = new Vector3( currentPos.x , - designHeight , currentPos.z );
	
			this.gameObject.transform.position = newPos ;
			
			
			
		}else if ( anchorType == TargetAnchorType.UI_TOP_TYPE ){
			
			Vector3 newPos = new Vector3( currentPos.x , designHeight , currentPos.z );
			this.gameObject.transform.position = newPos ;
			
		}else{
			Vector3 newPos = new Vector3( currentPos.x , 0 , currentPos.z );
			this.gameObject.transform.position = newPos ;
		}
		
	}
	
}
