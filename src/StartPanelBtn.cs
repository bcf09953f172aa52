/*
 * Runs the pre-level panel. Start shows either the normal level's number, stars and target or the
 * limit mode's saved goal, and moves the role scroll list to the matching marker. Pressing start
 * checks that the chosen role is unlocked and that the player has power, flies a heart effect into
 * the panel, then StartGame spends power and loads the play scene. ReceiveChooseInfo records which
 * props were selected, and StartGame counts one daily prop-use task for each of them.
 */
using UnityEngine;
using System.Collections;

public class StartPanelBtn : UIDlgEffectScript {
	public GameObject title2;
	public UILabel targetLabel;
	public UILabel targetLabelLimit;
	public GameObject  star1;
	public GameObject  star2;
	public GameObject  star3;
	public GameObject NormalNodesObject;
	public GameObject HandleGameObject;
	public GameObject scrollPanelPosition;
	public GameObject scrollPanelPosition_Limit;
	/// <summary>
	/// Time since the locked-role hint appeared; Update closes the hint only after 0.5 s, so the
	/// press that opened it does not also close it.
	/// </summary>
	private float CountTime = 0f;
	public UILabel MostLimitGoldLabel;
	private bool IsCanTouch = false;

	/// <summary>
	/// Set on the first valid start press so that repeated presses cannot start the heart flight or
	/// load the scene twice.
	/// </summary>
	private bool isTouchStartButton = false;
	public GameObject LimitNodesObject;
	public GameObject deleteBtn;
	public GameObject startBtn;
	public GameObject hearTargetObj;
	private float hearSlideTime = 1.0f;
	private GameObject levelSceneUIObj;
	public GameObject heartObject;
	
	private bool isSelectShootLine = false;
	private bool isSelectExChange = false;
	private bool isSelectKillToroise = false;
	private bool isSelectAddStep = false;
	private bool isSelectAddTime = false;

	public UIButtonScale buttonScale;

	void Awake()
	{
		UIEventListener.Get(deleteBtn).onClick = deleteBtnClick;
		UIEventListener.Get(startBtn).onClick = startBtnClick;
	}

	void Start () {
		/* normal barr*/
		if (!LimitManager.Instance.IsLimitModel) {
			ShowNormalBarrInfo ();
		} else {
			ShowLimitBarrInfo ();
		}

		/*position the horizontal scroll*/
		if (!LimitManager.Instance.IsLimitModel) {
			/*normal*/
			RepositionScrollPanel (scrollPanelPosition);
		} else {
			/*limit*/
			RepositionScrollPanel (scrollPanelPosition_Limit);		
		}
	}

	private void ShowNormalBarrInfo()
	{
		NormalNodesObject.SetActive(true);

		int barrIndex = UserInstanse.GetInstance().GetChooseBarrIndex();
		// The shown number is 1-based: barr index 0 displays "1".
		title2.GetComponent<UILabel>().text = (barrIndex + 1) + "";
		LevelInfo levelInfo = UserInstanse.GetInstance().LevelData[barrIndex];
		star1.SetActive (false);
		star2.SetActive (false);
		star3.SetActive (false);
		// Stars appear cumulatively: star value 2 shows star1 and star2 but leaves star3 hidden.
		if (levelInfo.star > 0) {
			star1.SetActive (true);
		}
		if (levelInfo.star > 1) {
			star2.SetActive (true);
		}
		if (levelInfo.star > 2) {
			star3.SetActive (true);
		}
		heartObject.SetActive (false);
		// Each time the normal panel opens, the before-level prop choices kept in UserInstanse are
		// cleared.
		UserInstanse.GetInstance ().ResetBeforePropState ();

		ExtraInfo extraInfo = Configuration.GetExtraInfoByBarrIndex (UserInstanse.GetInstance ().GetChooseBarrIndex ());
		if (extraInfo != null)
		{
			targetLabel.text = extraInfo.barrTarget;
		}
	}



	private void ShowLimitBarrInfo()
	{
		LimitNodesObject.SetActive (true);
		string goalKey = "limitBarrGoalKey";
		// Shows the saved limit goal, or "0" when none has been stored.
		string limitTxt = string.Empty + PlayerPrefs.GetInt(goalKey, 0);
		targetLabelLimit.text = limitTxt;
	}

	private void RepositionScrollPanel(GameObject obj)
	{
		if(obj == null)
		{
			return;
		}
		
		float positionY = obj.transform.localPosition.y;
		GameObject scrollObj = GameObject.Find("RoleScrollPerfab");
		if(scrollObj != null)
		{
			// Only the y of the marker is copied; x and z become 0.
			scrollObj.transform.localPosition = new Vector3(0, positionY, 0);
		}
	}

	private void deleteBtnClick(GameObject button)
	{
		LimitManager.Instance.RestoreLimitBarr();
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);

		GameObject tiliObj = GameObject.Find ("tili_xin(Clone)");
		if (tiliObj != null) {
			Destroy(tiliObj);		
		}
		/*back to level scene*/
		if (isTouchStartButton) {
			if(levelSceneUIObj != null)
			{
				LevelUI levelUIScr = levelSceneUIObj.GetComponent<LevelUI>();
			}		
		}
		PlayUICloseEffect();
	}

	public void PlayCloseEffectEnd()
	{
		GameObject.Destroy(gameObject);
	}

	void Update () 
	{
		if(IsCanTouch)
		{
			CountTime += Time.deltaTime;
			if(CountTime > 0.5f)
			{
				// Closes the hint on a touch ending or a left mouse button release.
				if((Input.touchCount > 0) && (Input.GetTouch (0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp (0))
				{
					CountTime = 0;
					HandleGameObject.SetActive(false);
					IsCanTouch = false;
				}
			}
		}
	}

	private void startBtnClick(GameObject button)
	{
		RoleScrollView roleScrollView = GetComponentInChildren<RoleScrollView> ();
		if (roleScrollView != null) {
			// A locked role shows the hint and stops here, so no power check and no analytics
			// event happen.
			if (!roleScrollView.JudgeRoleUnLockState()) {
				HandleGameObject.SetActive (true);
				IsCanTouch = true;
				return;
			}		
		}


		Configuration.lastBarrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex ();
		//loading barr scene
		if (UserInstanse.GetInstance ().GetPlayerPower() > 0) {
			/*sound effect*/
			if(!isTouchStartButton)
			{
				buttonScale.enabled = false;
				isTouchStartButton = true;
				SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);		
				StartCoroutine(MoveHeartToButton());
			}
		} else {
			DialogManager.PopBuyPowerDlg(null);
		}
		DataEyeManager.CountDataEyeEvent (Data_Count_Type.BARR_BUTTON_TOUCH);	
	}

	public void ShopTipButtonAction()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		DialogManager.PopExplainDialog();
	}

	IEnumerator MoveHeartToButton()
	{
		levelSceneUIObj = GameObject.Find("LevelSceneUI");
		LevelUI levelUIScrip = levelSceneUIObj.GetComponent<LevelUI>();		
		GameObject originHeartObject = GameObject.Find("PowerSp");
		Vector3 originPos = originHeartObject.transform.position;				
		Vector3 tarPos = hearTargetObj.transform.position;
		GameObject heartObj = Resources.Load("Animal_Effects/SlideEffect/PowerPanel") as GameObject;
		GameObject cloneObj = GameObject.Instantiate(heartObj) as GameObject;
		cloneObj.transform.position = originPos;
		cloneObj.transform.parent = transform;
		float middleX = -0.4f;
		float middleY = 0f;
		float middleZ = originPos.z;
		Vector3 middleVec = new Vector3(middleX, middleY, middleZ);
		float spendTime = 0.5f;
		// Constant speed covers the path in about 0.5 s: a 2-unit distance gives 4 units per
		// second. Because movement is stepped by frame time, the last frame can go slightly past
		// the target.
		Vector3 speedVec = (tarPos - originPos) / spendTime;
		float countTime = 0.0f;
		Transform moveTran = cloneObj.transform;		
		while(countTime < spendTime)
		{
			moveTran.position += speedVec * Time.deltaTime;
			countTime += Time.deltaTime;
			yield return null;		
		}
		Destroy(cloneObj);		
		heartObject.SetActive(true);

		// Waits one frame after showing the heart before the scene switch begins.
		yield return null;
		StartGame();
	}

	private void StartGame()
	{	
		CountUsePropTask();
		StarGiftManager.Instance.RecordCurrentInfo();
		UserInstanse.GetInstance().UsePlayerPower ();/* use power to count down*/
		UserInstanse.GetInstance ().ReadBarrInfo ();
		// Clears the object pool before loading PlayScene so pooled objects from this scene are
		// not reused there.
		ObjectPoolManager.getInstance ().clearAll ();
		DialogManager.LoadNextScene ("PlayScene");

		if (LimitManager.Instance.IsLimitModel) {
			TaskDayInstance.Instance.CountTaskNum (TASK_TYPE.TASK_PLAY_LIMIT_BARR_TYPE);	
		}
	}

	public void ReceiveChooseInfo(int[] arr)
	{
		// arr[0] is a SHOP_PROP_TYPE value and arr[1] is 0 for deselect or any other value for
		// select; for example {shoot-line value, 1} sets isSelectShootLine. Brush maps to
		// isSelectExChange, and any type not listed is ignored.
		int index = arr [0];
		SHOP_PROP_TYPE type = (SHOP_PROP_TYPE)index;
		bool isSelectValue = true;
		int selectValue = arr [1];
		if (selectValue == 0) {
			isSelectValue = false;
		}
		switch (type) {
		case SHOP_PROP_TYPE.SHOP_PROP_EMPTY_TYPE:
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:
			isSelectShootLine = isSelectValue;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
			isSelectExChange = isSelectValue;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE:
			isSelectAddStep = isSelectValue;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE:
			isSelectAddTime = isSelectValue;
			break;
		default:
			break;
		}	
	}







	private void CountUsePropTask()
	{
		// Each selected prop adds one use-prop task count, so three selected props add three.
		if( isSelectAddStep)
		{
			TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_USE_PROP_GOODS_TYPE);
		}
		if( isSelectAddTime)
		{
			TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_USE_PROP_GOODS_TYPE);
		}
		if(isSelectShootLine)
		{
			TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_USE_PROP_GOODS_TYPE);
		}
		if(isSelectExChange)
		{
			TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_USE_PROP_GOODS_TYPE);
		}
	}
}
