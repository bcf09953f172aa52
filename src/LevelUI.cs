/*
 * Runs the level-select scene's main UI. Start refreshes the money and power labels, may pop a
 * start panel, and restores the saved list position. PrepareSomeDlg then spreads the scene setup
 * across frames: focus the list and place the cat head, fly collected stars to the box, animate
 * the head to the next level while the camera tracks it, then pop either the one-gift dialog or
 * the login award. Update saves the list position every frame. A one-second coroutine counts down
 * power recovery. The buttons open dialogs.
 */
using UnityEngine;
using System.Collections;
/*
 * 关卡场景主界面相关方法
 */
public class LevelUI : MonoBehaviour {
    /// <summary>
    /// Start overwrites this with the scene object named "Complete".
    /// </summary>
    public GameObject TaskAlert;
	public GameObject Btn_ChangWanGift;
	public GameObject Btn_ChuangGuanGift;
	public UILabel moneyLabel;									//金币数字面板
	public UILabel restoreHeartLabel;							//恢复体力时间
	public UILabel heartNumberLabel;							//当前体力
	/// <summary>
	/// Compared in AutoMoveCameraToCatHead with the head's offset in UI units, where the offset is
	/// zero when the head sits 60 units below center.
	/// </summary>
	public int MaxHeadCenterOffset = 10;						//猫猫头部距离屏幕中心最远时，摄像机开始追踪猫猫头
	public float CameraTraceHeadSpeed = 100f;					//摄像机追踪猫猫头的速度

	/// <summary>
	/// Seconds left until power recovers, set from user data and lowered once a second by
	/// CheckShowHeart.
	/// </summary>
	private int surpTime;										//体力恢复时间
	/// <summary>
	/// World units per second, so a star 1 unit from the box takes 2 seconds.
	/// </summary>
	private float starMoveSp = 0.5f;							//收集星星移动时的速度
	/// <summary>
	/// Set just before the head moves and cleared when the list is dragged or reaches its top;
	/// AutoMoveCameraToCatHead loops only while it is true.
	/// </summary>
	private bool needCheckAutoMoveCameraToCatHead;				//是否需要检测 拖动腿部过程中 是否需要将摄像机自动移动到头部
	
	private float countSpendTime = 0.2f;
	private float dailyTime = 0.5f;
	
	public GameObject headObject;								//猫猫头部预制
	public UISprite CatHeadSprite;								//猫猫头部贴图
	public GameObject oneGiftObject;
	
	private bool isRequestSent = false;
	/// <summary>
	/// ShowBlockDlg shows the blocking dialog only while this is true, and RequestRankList clears
	/// it once the response arrives.
	/// </summary>
	private bool needLoadBlock = true;
	
	void Start () {

		SoundManager.Instance.SwitchGroundMusic();				//初始化背景音乐
		ShowCorrectMoney();										//显示当前金币
		ShowCorrectPower();										//显示当前体力
        CheckThreeGift();
        // Read before PopStartPanelDlg runs, and passed to PrepareSomeDlg to decide whether the
        // one-gift dialog pops.
        int index = UserInstanse.GetInstance().GetChooseBarrIndex() - 1;
        PopStartPanelDlg();										//弹出开始面板

		initStageScrollViewDelegate();							//设置关卡列表框处理函数
		resetScrollView();										//设置关卡列表框位置

		this.isRequestSent = false;								//是否发送过排行榜请求

        // If no object has that name, UpdateTaskAlertDisplay returns without doing anything.
        this.TaskAlert = GameObject.Find("Complete");
        this.UpdateTaskAlertDisplay();

		StartCoroutine(this.PrepareSomeDlg(index));				//主界面预处理

        // Unloads unused assets and collects garbage once the scene is set up.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        UserInstanse.GetInstance().WriteLevelInfoToPersistent();
	}

    public void UpdateTaskAlertDisplay()
    {
        if (this.TaskAlert == null)
            return;
        // The alert shows if any of these six daily tasks has an award state other than 1, and
        // hides only when all six are 1.
        TASK_TYPE[] check_order = new TASK_TYPE[]
        {
            TASK_TYPE.TASK_ROLE_BUY_GRADE_TYPE, 
                TASK_TYPE.TASK_USE_PROP_GOODS_TYPE, 
                TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE, 
                TASK_TYPE.TASK_OPEN_BARR_NUM_TYPE, 
                TASK_TYPE.TASK_FINISH_OPENED_BARR_NUM_TYPE, 
                TASK_TYPE.TASK_PLAY_LIMIT_BARR_TYPE
        };
        for (int i = 0; i < check_order.Length; ++i)
        {
            TASK_TYPE task_id = check_order[i];
            if (TaskDayInstance.Instance.GetGotAwardState(task_id) != 1)
            {
                this.TaskAlert.SetActive(true);
                return;
            }
        }
        this.TaskAlert.SetActive(false);
    }

	private void PopStartPanelDlg()
	{
        // These are the conditions PrepareSomeDlg uses to pop the login award, so the start panel
        // is skipped rather than opened alongside it.
        if (DialogManager.NeedCheckLoginAward() && TuitionManager.Instance.GetCurrentTuitionInfo().tuitionSituate != TuitionSituate.NOT_FINISHED && LoginInstance.Instance().CheckCanGetAward())
        {
            return;
        }
		// Pops only when the open-next mark is set and the chosen level is valid. Clearing the
		// mark afterwards makes it a one-time pop.
		if(UserInstanse.GetInstance().GetOpenNextMark() && Configuration.JudgeBarrIsVaild(UserInstanse.GetInstance().GetChooseBarrIndex()))
		{
			if(UserInstanse.GetInstance().GetOpenNextIsLimit())
			{
				DialogManager.PopLimitStartPanelDialog();
			}
			else
			{
				DialogManager.PopStartPanelDialog();
			}
			UserInstanse.GetInstance().ClosePopNextMark();
		}
	}
	void Update () {

		// Runs every frame so resetScrollView can restore the list position when the scene starts
		// again.
		Manager.saveLevelScrollViewPos(GameObject.Find("Scroll View").transform.localPosition.y);

	}
	
	/**
	 * 	设置关卡列表的位置
	 */
	private void resetScrollView()
	{
		// NGUI keeps the clip offset opposite to the panel position. A saved y of -400 therefore
		// gives a clip offset of (0, 400).
		if(Manager.isLevelScrollViewPosSaved())
		{
			float posY = Manager.getLevelScrollViewSavedPosY();
			GameObject scrollView = GameObject.Find("Scroll View");
			Vector3 scrollViewPos = scrollView.transform.localPosition;
			scrollViewPos.y = posY;
			scrollView.transform.localPosition = scrollViewPos;

			UIPanel uiPanel = scrollView.GetComponent<UIPanel>();
			uiPanel.clipOffset = new Vector2(0, -scrollViewPos.y);
		}
	}
	
	/**
	 * 设置关卡框处理函数
	 */
	private void initStageScrollViewDelegate()
	{
		GameObject scrollView = GameObject.Find("Scroll View");
		UIScrollView scrollScript = scrollView.GetComponent<UIScrollView>();
        // Only drag start is hooked, to stop the automatic camera tracking.
        scrollScript.onDragStarted = onScrollViewDragStarted;
	}
	
	private void onScrollViewDragStarted()
	{
		needCheckAutoMoveCameraToCatHead = false;
		//先关闭自动移动检测，当猫猫继续移动时，再设置为打开状态
	}
	
	/**
	 * 显示金币的方法
	 */
	public void ShowCorrectMoney()
	{
		moneyLabel.text = UserInstanse.GetInstance().GetPlayerMoney().ToString();
	}
	
	/**
	 * 购买商品按钮
	 */
	public void ShopButtonAction()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		DialogManager.PopBuyPropShopDialog(null);
	}
	
	/**
	 * 购买金币按钮
	 */
	public void MoneyButtonAction()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		DialogManager.PopBuyMoneyShopDialog(null);
	}
	
	/**
	 * 购买体力按钮
	 */
	public void PowerButtonAction()
	{
		// Buying power is offered only below powerConstant, which the big gift sets to 10.
		if(UserInstanse.GetInstance().GetPlayerPower() < UserInstanse.GetInstance().powerConstant)
		{
			SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
			DialogManager.PopBuyPowerDlg(null);
		}
		else
		{
			SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
			DialogManager.PopTipWordDlg("体力已满");
		}
	}
	
	/**
	 * 返回游戏主界面
	 */
	public void BackButtonAction()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		//跳转至startmenu
		ObjectPoolManager.getInstance().clearAll();
		DialogManager.LoadNextScene("StartScene");
	}
	
	/**
	 * 畅玩礼包按钮
	 */
	public void BigGiftButtonAction()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		DialogManager.PopBigGiftDialog(null);
		DataEyeManager.CountDataEyeEvent(Data_Count_Type.CHANGWAN_GIFT_TOUCH);
	}
	
	/**
	 * 闯关礼包按钮
	 */
	public void SmallGiftButtonAction()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		DialogManager.PopSmallGiftDialog(0f);
		DataEyeManager.CountDataEyeEvent(Data_Count_Type.CHUANG_GIFT_TOUCH);
	}
	
	/**
	 * 超值礼包按钮
	 */
	public void OneGiftButtonAction()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		DialogManager.PopOneGiftDialog();
		DataEyeManager.CountDataEyeEvent(Data_Count_Type.CHAOZHI_GIFT_TOUCH);
	}
	
	/**
	 * 任务按钮
	 */
	public void TaskButtonAction()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		DialogManager.PopTaskDialog();
	}
	
	/**
	 * 显示恢复体力时间
	 */
	public void ShowCorrectPower()
	{
		heartNumberLabel.text = UserInstanse.GetInstance().GetPlayerPower().ToString();				//先显示当前体力
		surpTime = UserInstanse.GetInstance().GetSurpTime();											//获取当前体力的恢复时间
		// Stops any running countdown first so two never tick at once; the string form matches the
		// string-started coroutine.
		StopCoroutine("CheckShowHeart");
		if(surpTime > 0)
		{
			StartCoroutine("CheckShowHeart");
		}
		else
		{
			restoreHeartLabel.text = "体力已满";																//恢复时间为0
		}
	}
	
	/**
	 * 恢复体力的计时器
	 */
	IEnumerator CheckShowHeart()
	{
		// Lowers the count before showing it, so the first label shows one second less than the
		// fetched time. At zero the loop ends.
		while(true)
		{
			if(surpTime > 0)
			{
				surpTime --;
			}
			else
			{
				break;
			}
			ShowHeartState();
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	
	/**
	 * 显示恢复体力的计时器时间
	 */
	private void ShowHeartState()
	{
		// For 3725 seconds this gives hour 1, min 2, sec 5, so the label reads "1:02:05". Hours
		// are not padded, and zero hours show "00".
		int hour = surpTime / 3600;
		int min = (surpTime % 3600) / 60;
		int sec = surpTime % 60;
		string surpTimeString = string.Empty;
		if(hour > 0)
		{
			surpTimeString += hour;
		}
		else
		{
			surpTimeString += "00";
		}
		surpTimeString += ":";
		if(min > 0)
		{
			if(min >= 10)
			{
				surpTimeString += min;
			}
			else
			{
				surpTimeString = surpTimeString + "0" + min;
			}
		}
		else
		{
			surpTimeString += "00";
		}
		surpTimeString += ":";

		if(sec > 0)
		{
			if(sec >= 10)
			{
				surpTimeString += sec;
			}
			else
			{
				surpTimeString = surpTimeString + "0" + sec;
			}
		}
		else
		{
			surpTimeString += "00";
		}
		restoreHeartLabel.text = surpTimeString;
		
		// At zero, ShowCorrectPower reloads the power and either restarts the countdown or shows
		// the full label.
		if(surpTime == 0)
		{
			//达到恢复时间
			ShowCorrectPower();
		}
	}
	
	/** 
	 * 为弹框预留时间
	 */
	private IEnumerator PrepareSomeDlg(int playedBarrIndex)
	{
		
		// The list focus and head placement happen before the first frame yield, so the stars and
		// the head move from already positioned objects.
		FocusLastPosition();									//调整列表滑动事件
		
		MarkCatHead();											//显示猫猫头
		
		yield return null;
		
		MoveGotStarsObject();
		
		needCheckAutoMoveCameraToCatHead = true;
		StartCoroutine(MoveHeadObject());
		
		yield return null;
		// Dialogs are checked one frame after the head animation starts.
		TuitionManager.Instance.CheckLevelSceneTuition();							//检测是否需要弹出引导

		bool isGiftPop = false;
		
		// The one-gift dialog pops only if popping is not suppressed, tuition is finished, the one
		// gift is not bought, and Configuration asks for it at this level. Configuration then
		// records the pop.
		if(!RechargeInstanse.NoPopGiftThroughGame && TuitionManager.Instance.GetCurrentTuitionInfo().tuitionSituate != TuitionSituate.NOT_FINISHED 
			&& !CheckBigGiftBought.CheckOneGiftIsBought() && Configuration.NeedPopGiftByBarrIndex(playedBarrIndex))
		{
			DialogManager.PopOneGiftDialog();
			Configuration.RecordPopGiftByBarrIndex(playedBarrIndex);
			isGiftPop = true;									//防止弹出礼包和登录奖励的对话框重叠
		}

        // isGiftPop keeps the login award from opening on top of the gift dialog.
        if (!isGiftPop && DialogManager.NeedCheckLoginAward() && TuitionManager.Instance.GetCurrentTuitionInfo().tuitionSituate != TuitionSituate.NOT_FINISHED && LoginInstance.Instance().CheckCanGetAward())
		{
			DialogManager.PopLoginAwardDialog();
		}

        // Once this is cleared, both this method and PopStartPanelDlg skip the login award check.
        DialogManager.SetNeedCheckLoginAward(false);
	}
	
	private void FocusLastPosition()
	{
		// A chosen index of 0 means the player's max level is used. A last passed level overrides
		// it; otherwise the index is lowered by one. With choice 0, max 12 and no last level, the
		// list focuses level 11. Results of 0 or less leave the list unchanged.
		int chooseIndex = UserInstanse.GetInstance().GetChooseBarrIndex();
		int maxBarrIndex = UserInstanse.GetInstance().GetMaxIndex();
		
		int correctIndex = chooseIndex;
		if(chooseIndex == 0)
		{
			correctIndex = maxBarrIndex;
		}
		if(Configuration.lastBarrIndex > 0)//如果刚刚通过第N关，应当选中N关，而不是N+1关
        {
            correctIndex = Configuration.lastBarrIndex;
        }
        else
        {
            correctIndex--;
        }
        
        
		
		if(correctIndex > 0)
		{
			GameObject scrollview = GameObject.Find("Scroll View");
			UIPanel scrollPanel = scrollview.GetComponent<UIPanel>();
			
			Vector2 vec2 = Configuration.GetFocusVect2(correctIndex);
			
			scrollview.transform.localPosition = new Vector3(-vec2.x, -vec2.y, 0);
			scrollPanel.clipOffset = vec2;
		}
	}

	/**
	 *  使当前界面聚焦到玩家进度前一关
	 */
	private IEnumerator FocusScrollView()
	{
		int chooseIndex = UserInstanse.GetInstance().GetChooseBarrIndex();
		int maxBarrIndex = UserInstanse.GetInstance().GetMaxIndex();
		
		int correctIndex = chooseIndex;
		if(chooseIndex == 0)
		{
			correctIndex = maxBarrIndex;
		}
		// Same index rule as FocusLastPosition but without the last-level override. A zero focus
		// vector means no scrolling.
		Vector2 vec2 = Configuration.GetFocusVect2(correctIndex);
		
		if(vec2 != Vector2.zero)
		{
			GameObject scrollview = GameObject.Find("Scroll View");
			UIPanel scrollPanel = scrollview.GetComponent<UIPanel>();
			
			float spendTime = 3.0f;
			if(correctIndex > 0)
			{
				spendTime = 0.5f;
			}
			
			bool isMove = true;
			// The step is fixed from the first frame's deltaTime, so the list moves a set distance
			// per frame. The move takes 0.5 seconds when an index is set, else 3 seconds.
			float speedX = (vec2.x - Mathf.Abs(scrollPanel.clipOffset.x) ) / spendTime * Time.deltaTime;
			float speedY = (vec2.y - Mathf.Abs(scrollPanel.clipOffset.y) ) / spendTime * Time.deltaTime;
			
			float originx = scrollPanel.clipOffset.x;
			float originy = scrollPanel.clipOffset.y;
			
			while(isMove)
			{
				originx += speedX;
				originy += speedY;
				
				// Each axis snaps to the target once it is within two steps plus 5 units, and the
				// loop ends when both have snapped.
				if(Mathf.Abs(originx - vec2.x) <= Mathf.Abs(speedX * 2.0f) + 5.0f)
				{
					originx = vec2.x;
				}
				if(Mathf.Abs(originy - vec2.y) <= Mathf.Abs(speedY * 2.0f) + 5.0f)
				{
					originy = vec2.y;
				}
				scrollview.transform.localPosition = new Vector3(-Mathf.Abs(originx), -Mathf.Abs(originy), 0);
				scrollPanel.clipOffset = new Vector2(Mathf.Abs(originx), Mathf.Abs(originy));
				
				if(Mathf.Abs(originx - vec2.x) <= Mathf.Abs(speedX * 2.0f) + 5.0f && Mathf.Abs(originy - vec2.y) <= Mathf.Abs(speedY * 2.0f) + 5.0f)
				{
					isMove = false;
				}
				
				yield return null;
			}
		}
	}
	
	
	/**
	 * 	移动收集到的星星至宝盒边缘
	 */
	private bool MoveGotStarsObject()
	{
		// Each star moves in its own coroutine. Only the last array entry updates the box state
		// when it lands. Returns false when there are no stars.
		GameObject[] moveObjects = StarGiftManager.Instance.GetMoveStarObjectArr();
		if(moveObjects != null)
		{
			Vector3 targetVec = StarGiftManager.Instance.GetTargetPosition();
			for(int i = 0; i < moveObjects.Length; i ++)
			{
				bool isShowBox = false;
				if(i == moveObjects.Length - 1)
				{
					isShowBox = true;
				}
				StartCoroutine(MoveOneStarObject(moveObjects[i], targetVec, isShowBox));			//开启协程移动星星
			}
			return true;
		}
		return false;
	}
	
	private IEnumerator MoveOneStarObject(GameObject moveObject, Vector3 targetVec, bool isShow = false)
	{
		Transform moveTran = moveObject.transform;
		
		Vector3 originVec = moveTran.position;
		// The duration is distance divided by speed, and the velocity is the displacement divided
		// by that duration.
		float spendtime = Vector3.Distance(originVec, targetVec) / starMoveSp;
		
		countSpendTime = spendtime;
		
		Vector3 spendVec = (targetVec - originVec) / spendtime;
		
		float countTime = 0.0f;
		
		while(countTime < spendtime)
		{
			moveTran.position = originVec + spendVec * countTime;
			countTime += Time.deltaTime;
			yield return null;
		}
		
		// The star object is destroyed once its flight time has passed.
		Destroy(moveObject);
		if(isShow)
		{
			StarGiftManager.Instance.ShowCorrectBoxState();
			
		}
	}
	
	public void RefreshCatHeadSprite()
	{
		CatHeadSprite.spriteName = RoleManager.Instance.GetCorrectCatIcon();
	}
	/**
	 *  显示猫猫头
	 */
	private void MarkCatHead()
	{
		CatHeadSprite.spriteName = RoleManager.Instance.GetCorrectCatIcon();
		
		// Level buttons are found by their number as the object name. With no move pending, the
		// head sits on the next level (index + 1). With a move pending, it starts on the max level
		// (index), and MoveHeadObject then carries it forward.
		int index = UserInstanse.GetInstance().GetMaxIndex();
		GameObject originObj = GameObject.Find((index + 1) + "");
		GameObject targetObj = GameObject.Find((index) + "");
		
		Transform headTran = headObject.transform;
		
		if(!UserInstanse.GetInstance().GetMoveHeadState())
		{
			//不需要移动，直接到目标点
			if(originObj != null)
			{
				headTran.localPosition = originObj.transform.localPosition;
			}
		}
		else
		{
			//停在待移动的位置
			if(targetObj != null)
			{
				headTran.localPosition = targetObj.transform.localPosition;
			}
		}
	}
	
	private IEnumerator MoveHeadObject()
	{
		int index = UserInstanse.GetInstance().GetMaxIndex();
		GameObject targetObj = GameObject.Find((index + 1) + "");
		GameObject originObj = GameObject.Find((index) + "");
		Transform headTran = headObject.transform;
		// The request is closed before animating, so the move plays once.
		if(UserInstanse.GetInstance().GetMoveHeadState())
		{
			UserInstanse.GetInstance().CloseMoveHeadRequest();
		
			if(originObj != null)
			{
				headTran.localPosition = originObj.transform.localPosition;
				if(targetObj != null)
				{
					Vector3 originVec = originObj.transform.localPosition;
					Vector3 targetVec = targetObj.transform.localPosition;
					
					// Midpoints for the path out of the max level are looked up with index - 1.
					Vector3[] midVecs = Configuration.GetMiddleMovePos(index - 1);
					if(midVecs != null)
					{
						// The path is origin, then each midpoint, then the target.
						Vector3[] moveVecs = new Vector3[midVecs.Length + 2];
						moveVecs[0] = originVec;
						for(int i = 0; i < midVecs.Length; i ++)
						{
							moveVecs[i + 1] = midVecs[i];
						}
						moveVecs[moveVecs.Length - 1] = targetVec;
						
						float[] allLengths = new float[moveVecs.Length - 1];
						float totalLength = 0.0f;
						
						for(int i = 0; i < moveVecs.Length - 1; i ++)
						{
							float perLength = Vector3.Distance(moveVecs[i], moveVecs[i + 1]);
							allLengths[i] = perLength;
							totalLength += perLength;
						}
						
						// The one-second total is split by segment length. Segments of 100 and 300
						// get 0.25 s and 0.75 s.
						float totalTime = 1.0f;
						float[] allPerTimes = new float[allLengths.Length];
						
						for(int i = 0; i < allLengths.Length; i ++)
						{
							allPerTimes[i] = totalTime * allLengths[i] / totalLength;
						}
						
						Vector3[] perMoveSpeeds = new Vector3[allLengths.Length];
						for(int i = 0; i < perMoveSpeeds.Length; i ++)
						{
							perMoveSpeeds[i] = (moveVecs[i + 1] - moveVecs[i]) / allPerTimes[i];
						}
						
						int countPerIndex = 0;
						float countPerTine = 0.0f;
						
						// Camera tracking runs alongside the head movement.
						StartCoroutine(AutoMoveCameraToCatHead());
						
						while(countPerIndex < allPerTimes.Length)
						{
							// When a segment's time is used up, the counter resets and the next
							// segment starts on the following frame.
							if(countPerTine < allPerTimes[countPerIndex])
							{
								headTran.localPosition = moveVecs[countPerIndex] + perMoveSpeeds[countPerIndex] * countPerTine;
								countPerTine += Time.deltaTime;
							}
							else
							{
								countPerTine = 0.0f;
								countPerIndex ++;
							}
							yield return null;
						}
					}
					else
					{
						// With no midpoints, the head jumps straight to the target.
						headTran.localPosition = targetVec;
					}
				}
			}
		}
		else
		{
			// With no move pending, the head is placed on the next level, as in MarkCatHead.
			if(targetObj != null)
			{
				headTran.localPosition = targetObj.transform.localPosition;
			}
		}
	}
	
	private IEnumerator AutoMoveCameraToCatHead()
	{
		Transform headTran = headObject.transform;
		
		GameObject scrollview = GameObject.Find("Scroll View");
		UIPanel scrollPanel = scrollview.GetComponent<UIPanel>();
		
		bool startMove = false;
		// Per-frame speed is the configured speed divided by the target frame rate.
		float ySpeed = CameraTraceHeadSpeed / Application.targetFrameRate;
		float scaleY = GameObject.Find("UI Root").transform.localScale.y;
		
		while(needCheckAutoMoveCameraToCatHead)
		{
			// Converts the head's world y to UI units through the UI Root scale.
			float dy = headTran.position.y / scaleY + 60f;
			// Tracking starts only once the offset reaches MaxHeadCenterOffset. After that the
			// list scrolls toward the head by ySpeed times |dy|/30 each frame: a dy of 90 scrolls
			// three times ySpeed.
			if(!startMove && System.Math.Abs(dy) >= MaxHeadCenterOffset)
			{
				Debug.Log("Start Auto Move");
				startMove = true;
			}
			else if(startMove)
			{
				Vector3 scrollViewPos = scrollview.transform.localPosition;
				scrollViewPos.y = scrollViewPos.y + (dy<0 ? 1 : -1) * ySpeed * (Mathf.Abs(dy) / 30);
				// Reaching y 0 or above means the top of the list. The flag is cleared so the loop
				// does not resume.
				if(scrollViewPos.y >= 0)
				{
					needCheckAutoMoveCameraToCatHead = false;
					break;
				}
				scrollview.transform.localPosition = scrollViewPos;
				scrollPanel.clipOffset = new Vector2(0, -scrollViewPos.y);
				
				// The coroutine stops once the head is back within the threshold, so it tracks
				// only once.
				if(System.Math.Abs(headTran.position.y / scaleY + 60f) <= Mathf.Max(MaxHeadCenterOffset, ySpeed))
				{
					Debug.Log("Stop Auto Move");
					startMove = false;
					break;
				}
			}
			yield return null;
		}
		yield return null;
	}
	
	public void CheckThreeGift()
	{
		CheckOneGift();
	}
	
	private void CheckOneGift()
	{
		// Called from Start, and by GiftScript through SendMessage after the one gift is bought.
		if(CheckBigGiftBought.CheckOneGiftIsBought())
		{
			Destroy(oneGiftObject);
		}
	}
	
	public void RankButtonAction()
	{
		DialogManager.PopTipWordDlg("暂未开启");
	}
	
	private IEnumerator ShowBlockDlg()
	{
		// The blocking dialog appears only if no response has arrived within 0.2 seconds.
		yield return new WaitForSeconds(0.2f);
		if(needLoadBlock)
		{
			DialogManager.LoadBlockDlg();
			StartCoroutine(CountRequestTime());
		}
	}
	
	private IEnumerator CountRequestTime()
	{
		float countTime = 0;
		float perTime = 0.2f;
		// Ten waits of 0.2 seconds, so the block is hidden after about 2 seconds even if the
		// request is still running.
		while(countTime < 2)
		{
			countTime += perTime;
			yield return new WaitForSeconds(perTime);
		}
		DialogManager.HiddenBlockDlg();
	}
	
	private IEnumerator RequestRankList()
	{
		//提交当前拥有金币数量
		WWW submitGoalReq = ShowRankList.GetSubmitGoalReq();
		// The money total is submitted first, then the rank list is requested. The stored uid is
		// sent as the "valid" field.
		yield return submitGoalReq;
		
		//请求排行榜
		
		int vaild = PlayerPrefs.GetInt("uid");
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("cate", "total_score_rank");
		wwwForm.AddField("valid", vaild);
		
		string URL = "http://203.0.113.10/paopaolong/global/rank_info.php";
		
		WWW request = new WWW(URL, wwwForm);
		
		yield return request;
		
		isRequestSent = false;
		
		Debug.Log("获取排行榜的数据:" + request.text);
		
		needLoadBlock = false;
		
		DialogManager.HiddenBlockDlg();							//取消遮罩层
		if(request.error == null)
		{
			// The response is trimmed by Configuration before JSON parsing, and a result of 0
			// counts as success.
			string vaildStr = Configuration.GetValidString(request.text);
			ShowRankList.PlayerRankCellList playerCellList = LitJson.JsonMapper.ToObject<ShowRankList.PlayerRankCellList>(vaildStr);
			if(playerCellList != null && playerCellList.result == 0)
			{
				DialogManager.PopRankListDlg(playerCellList);
			}
			else
			{
				DialogManager.PopTipWordDlg("数据请求错误");
			}
		}
		else
		{
			DialogManager.PopTipWordDlg(request.error);
		}
		
	}

	public void LimitButtonAction()
	{
		DialogManager.PopLimitStartPanelDialog();
	}

	public void LoginAwardButton()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		DialogManager.PopLoginAwardDialog();
	}

}
