using UnityEngine;

public class CamreScale : MonoBehaviour {
	
	//设计界面宽度
	private const float DesignWidth = 7.68f ;
	
	//设计界面高度
	private const float DesignHeight = 12.8f ;
	
	// Use this for initialization
	void Awake () {
		
		//获取当前手机界面的宽高
		float iPhoneHeight = Screen.height ;
			
		//获取摄像机
		Camera tempCamera = GetComponent<Camera>() ;
		
		//获取当前设计界面高度
		float currentDesignHeight = tempCamera.orthographicSize ;
		
		//获取当前界面的长宽比
		float aspect = Screen.width * 1.0f / Screen.height ;
		
		//获取当前界面的宽度
		float currentDesignWidth = currentDesignHeight * 2 * aspect ;
		
		//判断宽度与设计宽度的关系，如果当前宽度小于设计宽度，则调整摄像机拉远范围，以包含设计界面
		if ( currentDesignWidth < DesignWidth ){
			
			currentDesignHeight = DesignWidth / aspect / 2 ;
			
			GetComponent<Camera>().orthographicSize = currentDesignHeight ;

		}
		
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
