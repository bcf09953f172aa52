/*
 * Runs one tutorial step taken from TuitionManager. A win-check step flies a copy of the unlocked
 * prop's icon to the matching prop button, updates that button's count, marks the level reward and
 * opens the win tip. Other steps may show a guide whose description lines advance on taps, and a
 * sequence of named objects the player must tap, marked by a hand and a collider. girlIndex and
 * orderIndex track progress through those two lists. Once both are used up, the step is saved once
 * and the overlay is destroyed, or the guide's second position tween is enabled first.
 */
using UnityEngine;
using System.Collections;

public class TuitionScript : MonoBehaviour {

	public GameObject girlObject;
	
	public UILabel girlDescLabel;
	
	public GameObject handleObject;
	
	public GameObject unLockPropObject;
	
	public UISprite unLockPropIcon;
	
	private TuitionInfo tuitionInfo;
	
	private int girlIndex = 0;
	
	private int orderIndex = 0;
	
	private Vector3 collideWorldPos = Vector3.zero;
	
	private const float marginRadius = 1.0f;
	
	public GameObject playTouchObject;
	
	public UILabel propDescLabel;
	
	public UILabel propNumLabel;
	
	public GameObject chuyinObject;
	
	private TweenPosition[] girlPositionScripts;
	
	private GameObject boxCollider;
	
	public GameObject BoradGameObject;
	
	public Animator GirlAnimator;
	
	private bool isSave = false;
	
	private bool GirlIsShowEnd = false;

	// Use this for initialization
	void Awake () {
			
		this.chuyinObject.transform.localPosition = new Vector3(407, -676, 0);
		
		this.chuyinObject.SetActive(false);
	}
	
	void Start ()
	{
		this.tuitionInfo = TuitionManager.Instance.GetCurrentTuitionInfo();
		
		// With no current step the overlay removes itself, and Update also returns early while
		// tuitionInfo is null.
		if( this.tuitionInfo == null )
		{
			UnityEngine.Object.Destroy(this.gameObject);
			
			return;
		}
		
		
		
		if( this.tuitionInfo.tuitionSituate == SHOW_SITUATE_TYPE.SHOW_CHECK_WIN_TYPE )
		{
			UnityEngine.Object.Destroy(this.girlObject);
			
			UnityEngine.Object.Destroy(this.handleObject);
			
			StartCoroutine(this.ShowUnLockProp());
		}
		else
		{
			
			
			this.girlObject.SetActive(false);
		
			// The guide's second TweenPosition is held back here and enabled in ShowOrderGirlView
			// once the last line and target are done.
			this.girlPositionScripts = this.chuyinObject.GetComponents<TweenPosition>();
			
			if(girlPositionScripts.Length > 1 )
			{
				this.girlPositionScripts[1].enabled = false;
			}
		
			this.handleObject.SetActive(false);
		
			UnityEngine.Object.Destroy(this.unLockPropObject);
		
			this.ShowTuitionView();
		}
		
	}
	
	IEnumerator ShowUnLockProp ()
	{
		this.unLockPropIcon.spriteName = this.tuitionInfo.tuitionPropIcon;
		
		// The step is saved before any animation runs, so it counts as shown no matter how the
		// coroutine ends.
		TuitionManager.Instance.SaveTuitionInfo();
		
		ShopItemInfo shopInfo = Configuration.Instance.GetCorrectPropInfo(this.tuitionInfo.tuitionPropType);
	
		this.propDescLabel.text = shopInfo.itemDesc;
		
		this.propNumLabel.text = "x" + this.tuitionInfo.tuitionPropNum;
		
		yield return new WaitForSeconds(2.0f);
		
		
		GameObject clonePropObject = Instantiate(this.unLockPropIcon.gameObject) as GameObject;
		
		Transform cloneTran = clonePropObject.transform;
			
		cloneTran.parent = this.transform;
		
		cloneTran.localPosition = Vector3.zero;
		
		cloneTran.localScale = Vector3.one;
		
		
		string targetName = string.Empty;
		
		// Only these six prop types map to a button path; any other type leaves targetName empty.
		switch( this.tuitionInfo.tuitionPropType )
		{
			case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:
				
				targetName = "UILayer/BottomSprite/BottomProps/ShootButton";
	
				break;
			
			case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:
				
				targetName = "UILayer/BottomSprite/BottomProps/HammarButton";
			
				break;
			
			case SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE:
				
				targetName = "UILayer/BottomSprite/BottomProps/FireButton";
		
				break;
			
			case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
				
				targetName = "UILayer/BottomSprite/BottomProps/BrushButton";
			
				break;
				
			case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:
				
				targetName = "UILayer/BottomSprite/BottomProps/LockLineButton";
			
				break;
			case SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE:
				
				targetName = "UILayer/BottomSprite/BottomProps/CrossButton";
			
				break;
		}
		
		if( targetName == string.Empty )
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		
		UnityEngine.Object.Destroy(this.unLockPropObject);
		
		GameObject targetObj = GameObject.Find(targetName);
		
		if( targetObj != null )
		{
			
			
			Vector3 targetPos = targetObj.transform.position;
		
			float countTime = 0;
		
			float spendTime = 0.4f;
		
			Vector3 originVec = cloneTran.position;
		
			// Velocity and shrink rate are per second over 0.4 s, so the copy covers the full
			// distance while its scale falls from 1 toward 0.2; at 0.2 s it is halfway there at
			// scale 0.6.
			Vector3 moveSpVec = (targetPos - originVec)/spendTime;
		
			float scaleMargin = 0.8f/spendTime;
		
			while( countTime < spendTime )
			{
				cloneTran.position = originVec + moveSpVec * countTime;
			
				cloneTran.localScale = new Vector3(1 - scaleMargin * countTime, 1 - scaleMargin * countTime, 1);
			
				countTime = countTime + Time.deltaTime;
			
				yield return null;
			}
		
			// This runs after the flight, so the button's count changes when the icon arrives.
			PlayUIScript.Instance.ChangePropLabelNum(this.tuitionInfo.tuitionPropType, false);
		
			UnityEngine.Object.Destroy(clonePropObject);
			
			yield return new WaitForSeconds(0.2f);
			
		}
		
		// When the target button is not found, the flight is skipped but the reward flag and the
		// win tip still follow.
		UserInstanse.GetInstance().LevelData[UserInstanse.GetInstance().GetChooseBarrIndex()].getReward = 2;
		
		DialogManager.PopWinTipDialog();
		
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	private void ShowTuitionView ()
	{
		bool haveGirl = true;
		
		bool haveOrder = true;
		
		// A null description list means no guide, so the guide object is destroyed and haveGirl
		// turns false.
		if( this.tuitionInfo.tuitionShowDescs != null )
		{
			this.girlObject.SetActive(true);
			
			this.chuyinObject.SetActive(true);
			
			this.BoradGameObject.SetActive(false);
		}
		else
		{
			haveGirl = false;
			
			UnityEngine.Object.Destroy(this.girlObject);
		}
		
		if( this.tuitionInfo.tuitionOrderNames != null )
		{
			BoxCollider girlCollider = this.girlObject.GetComponent<BoxCollider>();
			
			UnityEngine.Object.Destroy(girlCollider);
			
			BoxCollider playCollider = this.playTouchObject.GetComponent<BoxCollider>();
			
			UnityEngine.Object.Destroy(playCollider);
			
			this.handleObject.SetActive(true);
			
			this.ShowOrderView();
		}
		else
		{
			haveOrder = false;
			
			UnityEngine.Object.Destroy(this.handleObject);
		}
		
		// A step with neither list has nothing to show and closes at once.
		if( !haveGirl && !haveOrder )
		{
			this.HiddenGirlFinish();
		}
		
	}
	
	
	private void ShowOrderGirlView ()
	{
		if( this.tuitionInfo.tuitionShowDescs == null )
		{
			return;
		}
		
		// Each call shows the next line; after the last line, the step finishes only when no order
		// targets remain.
		if( this.girlIndex < this.tuitionInfo.tuitionShowDescs.Length )
		{
			this.girlDescLabel.text = this.tuitionInfo.tuitionShowDescs[this.girlIndex];
			
			this.girlIndex += 1;
		}
		else
		{
			

			if( this.tuitionInfo.tuitionOrderNames == null ||
			    orderIndex >= this.tuitionInfo.tuitionOrderNames.Length )
			{
				// isSave keeps the save and close from running more than once if later taps reach
				// this point again.
				if( !this.isSave )
				{
					this.isSave = true;
					
					TuitionManager.Instance.SaveTuitionInfo();
					
					// With a second position tween, the board hides and that tween moves the
					// guide; without one, the overlay closes at once.
					if( this.girlPositionScripts.Length > 1 )
					{
						this.BoradGameObject.SetActive(false);
						
						this.girlPositionScripts[1].enabled = true;
					}
					else
					{
						this.HiddenGirlFinish();
					}
					
					
				}
				
				
				
			}
		}
	}
	
	public void HiddenGirlFinish ()
	{
		UnityEngine.Object.Destroy(this.gameObject);
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Sets GirlIsShowEnd so that Update lets taps advance the text when there is no order list,
	/// and shows the first line right away.
	/// </summary>
	public void ShowGirlFinish ()
	{
		this.GirlAnimator.SetBool("DefaltAction", false);
		
		this.BoradGameObject.SetActive(true);
		
		this.GirlIsShowEnd = true;
		
		this.ShowOrderGirlView();
	}
	
	private void ShowOrderView ()
	{
		if( this.tuitionInfo.tuitionOrderNames == null )
		{
			UnityEngine.Object.Destroy(this.boxCollider);
			
			UnityEngine.Object.Destroy(this.handleObject);
			
			return;
		}
		
		// Each call moves the hand and a shared collider to the next named object and advances
		// orderIndex; past the last object, the collider is destroyed and the step is saved and
		// closed.
		if( this.orderIndex < this.tuitionInfo.tuitionOrderNames.Length)
		{
			this.handleObject.SetActive(true);
			
			string orderObjName = tuitionInfo.tuitionOrderNames[this.orderIndex];
			
			GameObject orderObj = GameObject.Find(orderObjName);
			
			
			
			if( orderObj != null )
			{
				this.collideWorldPos = orderObj.transform.position;
				
				// The world position is scaled into the hand's local units: 640 when LevelSceneUI
				// exists, else 100, so world x 0.5 puts the hand at 320 or 50.
				float targetScale = 100;
				
				GameObject uiObj = GameObject.Find("LevelSceneUI");
				
				if( uiObj != null )
				{
					targetScale = 640;
				}
				
				Vector3 localPos = new Vector3(this.collideWorldPos.x * targetScale, this.collideWorldPos.y * targetScale, this.collideWorldPos.z);
				
				this.handleObject.transform.localPosition = localPos;
				
				this.orderIndex += 1;
				
				//生成BoxCollider。
				
				if( this.boxCollider == null )
				{
					// The collider prefab is loaded and instantiated only once, and later targets
					// reuse the same instance.
					GameObject colliderObject = Resources.Load("Animal_FunctionDialogue/new_xinshou/keepResourece/BoxColliderParent") as GameObject;
					
					this.boxCollider = Instantiate(colliderObject) as GameObject;
				}
				
				this.boxCollider.transform.position = new Vector3(this.collideWorldPos.x, this.collideWorldPos.y, -7);
			}
			
		}
		else
		{
			
			UnityEngine.Object.Destroy(this.boxCollider);
			
			if( !this.isSave )
			{
				this.isSave = true;
			
				TuitionManager.Instance.SaveTuitionInfo();
			
				UnityEngine.Object.Destroy(this.gameObject);
				
				Resources.UnloadUnusedAssets();
			}
			
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if( this.tuitionInfo == null )
		{
			return;
		}
		
		if( this.tuitionInfo.tuitionSituate == SHOW_SITUATE_TYPE.SHOW_CHECK_WIN_TYPE )
		{
			return;
		}
		
		// Releasing the first touch or the left mouse button counts as a tap.
		if( ( Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended ) || Input.GetMouseButtonUp(0) )
		{
			// Without an order list, a tap anywhere advances the guide text, but only after the
			// guide's entrance has finished.
			if( this.tuitionInfo.tuitionOrderNames == null )
			{
				
				if( this.GirlIsShowEnd )
				{
					this.ShowOrderGirlView();
				}
				
				return;
			}
			
			//获取MainCamera。
			
			Camera cameraObj = Camera.main;
			
			// When no camera is tagged main, the first camera that Camera.GetAllCameras puts into
			// a three-slot array is used instead.
			if( cameraObj == null )
			{
				int numCameras = 0;
			
				Camera[] cameras = new Camera[3];
			
				numCameras = Camera.GetAllCameras(cameras);
			
				if( numCameras > 0)
				{
					cameraObj = cameras[0];
				}
			}
	
			
			if( Input.touchCount > 0 )
			{
				Touch touch = Input.GetTouch(0);
				
				Vector2 screenTouchPos = touch.position;
				
				Vector3 touchScreenPos = new Vector3(screenTouchPos.x, screenTouchPos.y, 0);
				
				Vector3 touchWorldPos = cameraObj.ScreenToWorldPoint(touchScreenPos);
				
				// Taps outside a square of half-width marginRadius around the current target are
				// ignored, so a target at (2, 3) accepts x from 1 to 3 and y from 2 to 4.
				if(touchWorldPos.x < this.collideWorldPos.x - marginRadius || touchWorldPos.x > this.collideWorldPos.x + marginRadius ||
			   	   touchWorldPos.y < this.collideWorldPos.y - marginRadius || touchWorldPos.y > this.collideWorldPos.y + marginRadius )
				{
					return;
				}
				
			}
			else
			{
				Vector2 screenTouchPos = Input.mousePosition;
				
				Vector3 touchScreenPos = new Vector3(screenTouchPos.x, screenTouchPos.y, 0);
				
				Vector3 touchWorldPos = cameraObj.ScreenToWorldPoint(touchScreenPos);
				
				if(touchWorldPos.x < this.collideWorldPos.x - marginRadius || touchWorldPos.x > this.collideWorldPos.x + marginRadius ||
			   	   touchWorldPos.y < this.collideWorldPos.y - marginRadius || touchWorldPos.y > this.collideWorldPos.y + marginRadius )
				{
					return;
				}
			}
			
			// A hit hides the hand, advances the guide text, then moves to the next target or
			// finishes the step.
			this.handleObject.SetActive(false);
			
			this.ShowOrderGirlView();
			
			this.ShowOrderView();
		}
		
	}
}
