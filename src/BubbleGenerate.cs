/*
 * Builds the bubble grid from per-row level data, keeps every live bubble script in one list, and
 * runs bursting, dropping and combo scoring after each shot. Awake publishes the static Instance
 * and looks up scene positions. Start computes the row layout and starts GenerateAllBubble, which
 * lays rows upward and then reverses the list so its tail holds the bottom rows. Later scans
 * (GetRemainObjectPerfabs, GetBottomValidType, the win bursts) read from that tail. After a shot,
 * CheckAllBubbleFallOrBurst bursts the marked bubbles once enough are counted, resets their state
 * and drops whatever no longer reaches the top row or a ribbon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BubbleGenerate : MonoBehaviour {


	/// <summary>
	/// Half of this width (0.365) is the sideways offset between alternating rows and the half-step
	/// used in neighbour and panel placement. A quarter (0.1825) is the ray offset in
	/// GetBottomValidType.
	/// </summary>
	public const float bubble_width = 0.73f;

	[HideInInspector]
	public static int rowPubbleNum = 10;//一行的泡泡数
	[HideInInspector]
	public const	int limitBurstCount = 3;//超过触发的下限
	//爆炸时的分数图样制作---start
	public GameObject ComboExtraScoreObject;
	/// <summary>
	/// Maps combo count minus one to a tier that indexes the four arrays below. Combo 3 reads entry
	/// 2, which is tier 1. Start requires each array to have max tier + 1 entries, which is 4 with
	/// these defaults.
	/// </summary>
	public int[] ComboPerformIndex = new int[]{0,1,1,2,2,3};

	/// <summary>
	/// Extra score per tier. A combo of 3 lands on tier 1 and adds 25.
	/// </summary>
	public int[] ComboPerformExtraGolds = new int[]{0,25,50,100};
	/// <summary>
	/// Start logs an error unless this, the next array and ComboSoundType all have as many entries
	/// as ComboPerformExtraGolds.
	/// </summary>
	public GameObject[] BubbleSelfScoreLabels = new GameObject[0];
	public GameObject[] ComboRewardScoreLabels = new GameObject[0];
	public AUDIO_TYPE[] ComboSoundType = new AUDIO_TYPE[0];

	/// <summary>
	/// Score passed for each bursting bubble by GenerateDragTailEffect.
	/// </summary>
	public int OneGold = 10;
	public int SurpBubbleScore = 100;
	//爆炸时的分数图样制作---end

	public Material DefalutSpriteMaterial ;//统一替换默认地material

	/// <summary>
	/// Set in Awake and cleared by DestroyInstance. Other scripts reach this component only through
	/// Instance.
	/// </summary>
	private static BubbleGenerate m_Instance; //公共静态对象，用于访问类内变量
	public PubbleColorType markCollidedPubbleType;//刚刚撞击的那个泡泡颜色
	private Transform myTransform;                    //自身的transform
	/// <summary>
	/// Filled by GetVaildTopArr from raycast hits, at most rowPubbleNum entries.
	/// CheckAllNeedDropBubble traces connectivity from these.
	/// </summary>
	public BubbleBaseScript[] markTopRowPubble;          //本面板最上面一排的所有泡泡列表
	[HideInInspector]
	public float markMoveUnit;                           //泡泡之间的距离
	public GameObject[] pubbleKindPrefabs;                    //泡泡的材质
	public GameObject[] specialKindPerfabs;               //碰到特殊状况产生的泡泡种类（和材质同方式）
	public GameObject ribandSilkObject; //隔离带的丝带及阴影
	public float LeftMargionX;
	public float RightMargionX;
	//隔离带限制光接受的图片坐标点


	public ArrayList allBubbleScriptsArr;       //本面板所有的泡泡数组（仅在游戏运行时生成）
	/// <summary>
	/// Local positions of the most recently built row, one per column, including empty slots. Each
	/// new row overwrites it.
	/// </summary>
	private Vector3[] markTopPubblePostion;
	[HideInInspector]
	public int markBurstAccount;  //记录执行爆炸过程中需要爆炸的泡泡数量
	[HideInInspector]
	public PubbleColorType markShootType;
	public Texture2D[] cryTextures;

	/// <summary>
	/// Rows built so far. CreateInPageOnwRow compares it with allBubbleRowNum to choose each row's
	/// offset.
	/// </summary>
	private int markGenerateRowNum=0;     //预先产生泡泡轮数计数
	private int allBubbleRowNum = 0;      //本出场泡泡列数记数
	private float markCurrentPointX=0F;     //开始摆放泡泡位置点
	private float markCurrentPointY=0F;
	private float leftStartMargin = 0F;


	/// <summary>
	/// Offset of the last row. CreateBossOneRow flips it so boss rows keep alternating.
	/// </summary>
	private bool isLimitLeft = false;    //左右标示（准备新建泡泡行时用）

	public GameObject FlickerGameObject;
	[HideInInspector]
	public Vector3 targetPosition = Vector3.zero;
	public bool IsNeedShowLight;
	/*
	 * bubbleGenerate 预制件所挂载的对象
	 * */
	public GameObject markTopPanel;          //包含顶角的对象
	public LayerMask bubbleLayer;        //泡泡所在层的值

	private bool isPlayLockLine = false;
	
	
	
	private Vector3 burstOriginPos = Vector3.zero;//bonus时的位置记录；
	/// <summary>
	/// Zero means not fetched yet. GetPrepareLimitNum fills it lazily from StrikeManager.
	/// </summary>
	private int prepareBubbleNum = 0;
	private Vector3 targetPos;    
	/// <summary>
	/// Target of the line-of-sight rays in GetBottomValidType.
	/// </summary>
	private Vector3 shootPosition = Vector3.zero; 
	/// <summary>
	/// Built from the "PlayObject" layer in Awake. It is separate from the inspector-set
	/// bubbleLayer used by GetVaildTopArr.
	/// </summary>
	private LayerMask bubbleLayerMask ;
	private PubbleColorType lastBubbleType;
	/// <summary>
	/// Combo counter. DisCountTimes raises it and ResetBurstCount clears it.
	/// </summary>
	private int markBurstTimes;

	/// <summary>
	/// Rotating-wheel bubbles created here, turned by RotateWheelInScene.
	/// </summary>
	private List<BubbleRollScript> exitWheelScripts = new List<BubbleRollScript>();
	/// <summary>
	/// Ribbon objects in creation order. The head is the active ribbon for the drop and
	/// colour-range checks.
	/// </summary>
	private Queue<GameObject> ribandQueue = new Queue<GameObject>();
	/// <summary>
	/// Snapshots of a row's positions taken before building a row that holds a ribbon.
	/// RibandDequeue pops this together with ribandQueue.
	/// </summary>
	private Queue<Vector3[]> positionQueue = new Queue<Vector3[]>();
	public float LightningInterval = 0.03f;
	public float lockLineDis = 5.43f;

	#region 最佳列数
	/*
	 * 传入工具，生成一个游戏对象。如果当前池没有那么就生成一个，然后返回
	 * */
	public static GameObject createBubbleWithPool(GameObject prefab){
		// Asks the pool for a free instance. When it returns null, load adds 10 instances and its
		// result is used instead.
		GameObject one = ObjectPoolManager.getInstance().getGameObject(prefab);
		if(one == null){
			one = ObjectPoolManager.getInstance().load(prefab,10);
		}
		return one;
	}

	public static BubbleGenerate Instance {
		get{
			return m_Instance;
		}
	}

	public static void DestroyInstance(){
		m_Instance = null;
	}
	
	private void Awake(){
		SoundManager.Instance.SwitchGroundMusic();
		m_Instance = this; //赋值，不写这一句 m_instance 里什么都没有,是null
		// Both lookups use exact scene paths and throw if the objects are missing.
		targetPos = GameObject.Find("DragScorePosition").transform.position;
		shootPosition = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/FirstPosition").transform.position;
		// Bit mask holding only the "PlayObject" layer.
		bubbleLayerMask = 1 << LayerMask.NameToLayer("PlayObject");
		//初始化所有对象
		myTransform = transform; 
	}
	private void Start() {
		// Frees unused assets and runs a collection before the level is built.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		// Preloading runs as its own coroutine, in parallel with the generation started below.
		StartCoroutine(prepareBubblePool());

		// Must run before GenerateAllBubble, which needs the list, the arrays and leftStartMargin.
		PrepareAllInfo();
		StartCoroutine(GenerateAllBubble());

		DataEyeManager.CountDataEyeEvent(Data_Count_Type.BARR_ENTER_TYPE);

		// Finds the highest tier in ComboPerformIndex. With the defaults that is 3, so each score
		// array needs 4 entries. A mismatch is only logged.
		int maxIndex =-1;
		foreach (int i in ComboPerformIndex) {
			if(i<0){
				Debug.LogError("comboIndex < 0");
			}
			if(i>maxIndex){
				maxIndex = i;
			}
		}
		maxIndex++;
		if(ComboPerformExtraGolds.Length!=maxIndex || BubbleSelfScoreLabels.Length != maxIndex
		   || ComboRewardScoreLabels.Length != maxIndex || ComboSoundType.Length !=maxIndex){
			Debug.LogError("分数显示所用数组信息不完善");
		}
	}
	//预先加载泡泡池里的对象
	private IEnumerator prepareBubblePool(){
		Debug.Log("prepare bubble pool...");
		// Preloading happens only in limit mode.
		if(LimitManager.Instance.IsLimitModel){
			PubbleColorType[] types = new PubbleColorType[]{PubbleColorType.PUBBLE_YELLOW_TYPE,PubbleColorType.PUBBLE_ORANGE_TYPE,PubbleColorType.PUBBLE_CYAN_TYPE,
				PubbleColorType.PUBBLE_PURPLE_TYPE,PubbleColorType.PUBBLE_BLUE_TYPE,PubbleColorType.PUBBLE_GREEN_TYPE,PubbleColorType.PUBBLE_RED_TYPE};
			int iterateTimes = 10;
			float loadInterval = 0.1f;
			for (int i = 0; i < types.Length; i++) {
				//预加载每种泡泡一定数量对象
				int totalNum = 30;
				// Loads 30 of each of the 7 colours in batches of 30/10 = 3. Each batch waits 0.1
				// s, so about 7 s in all.
				int numOnce = totalNum / iterateTimes;
				if(numOnce<=0){
					numOnce = 1;
				}
				while(totalNum >0){
					// Prefab arrays are indexed by enum value minus one, so prefab order must
					// follow the enum order.
					GameObject obj = ObjectPoolManager.getInstance().load(pubbleKindPrefabs[(int)types[i]-1],numOnce);
					// Returns the freshly loaded instance to the pool, leaving it there for later
					// createBubbleWithPool calls.
					ObjectPoolManager.getInstance().freeGameObject(obj);
					totalNum-=numOnce;
					yield return new WaitForSeconds(loadInterval);
				}
			}
		}
	}


	private void PrepareAllInfo(){
		markCurrentPointY = 0;                       //产生泡泡的位置归零（y值）
		markGenerateRowNum = 0;                      //产生泡泡的轮数目（已经创建的行数）归零
		allBubbleScriptsArr = new ArrayList(); //所有泡泡脚本队列归零
		markTopPubblePostion = new Vector3[rowPubbleNum];
		
		markMoveUnit = Mathf.Sqrt(3f)*bubble_width/2f;
		markTopRowPubble = new BubbleBaseScript[rowPubbleNum];
		// Centres the row. With 10 columns the margin is -(10.5/2)*0.73 + 0.365 = -3.4675. With 9
		// columns it is -(9.5/2)*0.73, which is the same -3.4675.
		if(rowPubbleNum % 2 == 0){//偶数 
			leftStartMargin = -(rowPubbleNum+0.5f)/2*bubble_width+0.365f;
		}else{//奇数
			leftStartMargin = -(rowPubbleNum+0.5f)/2*bubble_width;
		}
	}


	

	private IEnumerator GenerateAllBubble(){
		Debug.Log("start GenerateAllBubble...");
		// Rows are keyed 0..Count-1. Row 0 is built first at y = 0, and later rows sit higher.
		Dictionary<int,PubbleRowInfo> barrInfo = UserInstanse.GetInstance().PubbleAllRowInfo;
		//得到预生成的泡泡排列信息
		allBubbleRowNum = barrInfo.Count;//获得关卡存储的关卡行数目
		for (int i = 0; i < allBubbleRowNum; i++) {
			CreateInPageOnwRow(barrInfo[i]);
			
		}
		// Row 0 is the lowest row. After reversing, its bubbles end the list, which the
		// bottom-first scans rely on.
		allBubbleScriptsArr.Reverse();//反过来方便以后判断是否为底部碰撞
		// Runs after every row is built, so markCurrentPointY holds the full grid height.
		SetTopPanelPosition();
		Debug.Log("End GenerateAllBubble!");
		// Waits one frame before starting the panel slide.
		yield return null;

		//产生可能需要的下一色泡泡集
		StartCoroutine( SlidePlayPanel.Instance.SlidePanelShowAllPubble());
	}
	private void CreateInPageOnwRow(PubbleRowInfo rowInfo){
		// The parity of rows still to build sets the offset, so the last-built, topmost row always
		// starts flush left. With 4 rows, row 0 has 4 left and is shifted, while row 3 has 1 left
		// and is flush.
		if((allBubbleRowNum - markGenerateRowNum) % 2 == 1){
			markCurrentPointX = leftStartMargin;          //从最左侧开始摆放
			isLimitLeft = false;
			
		}else{//偶数行
			markCurrentPointX = leftStartMargin + 0.365f; //中间一行，横坐标值加上0.36f
			isLimitLeft = true;
		}
		GenerateOneRowBublle(rowInfo);
	}
	private void CreateBossOneRow(PubbleRowInfo rowInfo){
		// Boss rows ignore the row count and take the opposite offset of the previous row.
		if(isLimitLeft){
			markCurrentPointX = leftStartMargin;          //从最左侧开始摆放
			isLimitLeft = false;
			
		}else{//偶数行
			markCurrentPointX = leftStartMargin + 0.365f; //中间一行，横坐标值加上0.36f
			isLimitLeft = true;
		}
		GenerateOneRowBublle(rowInfo,true);
	}

	/// <summary>
	/// Generates the one rowBublle.
	/// </summary>
	/// <param name="rowInfo">Row info.</param>
	private void GenerateOneRowBublle(PubbleRowInfo rowInfo,bool isInsert = false){
		bool isExitDyePubble = false;
		//判定这一行是否有染色泡泡
		for (int i = 0; i < rowPubbleNum; i++) {
			if(i < rowInfo.PubbleRowDic.Count){
				PubbleInfo info = rowInfo.PubbleRowDic[i];
				if(info.ColorType<=PubbleColorType.PUBBLE_RED_TYPE && info.dyeColorIndex == 1){
					isExitDyePubble = true;
				}
			}
		}
		if(isExitDyePubble){
			// At this point markTopPubblePostion still holds the previous row's positions, and
			// those are what get queued.
			positionQueue.Enqueue(markTopPubblePostion.Clone() as Vector3[]);
		}
		for (int i = 0; i < rowPubbleNum; i++){
			Vector3 position = new Vector3(markCurrentPointX,markCurrentPointY,0);//存入产生泡泡所在的位点
			PubbleInfo bubbleInfo = rowInfo.PubbleRowDic[i];
			// Empty slots create nothing, but the X position still advances and the slot's
			// position is still recorded.
			if(bubbleInfo.ColorType != PubbleColorType.PUBBLE_NULL_TYPE){
				int index = (int)bubbleInfo.ColorType-1;

				// Accepts types that have a prefab, plus the wheel and frozen types.
				if(index<pubbleKindPrefabs.Length||bubbleInfo.ColorType == PubbleColorType.PUBBLE_ROTATE_WHEEL_TYPE
				   ||bubbleInfo.ColorType == PubbleColorType.PUBBLE_DROP_FROZE_TYPE){
					//如果数值在正确范围内
					GameObject one = null;
					// Ordinary types use their own prefab. Frozen bubbles use the prefab of
					// dyeColorIndex - 1 and are then made frozen. Any other accepted type takes
					// specialKindPerfabs[0] and is tracked as a wheel.
					if(bubbleInfo.ColorType < PubbleColorType.PUBBLE_ROTATE_WHEEL_TYPE){
						GameObject prefab = pubbleKindPrefabs[index];
						one = createBubbleWithPool(prefab);
						
					}else if(bubbleInfo.ColorType == PubbleColorType.PUBBLE_DROP_FROZE_TYPE){
						//当然这里做颜色判断
						int colorIndex = bubbleInfo.dyeColorIndex-1;
						GameObject prefab = pubbleKindPrefabs[colorIndex];
						one = createBubbleWithPool(prefab);
						BubbleNomalScript script = one.GetComponent<BubbleNomalScript>();
						script.BecomeFrozenBubble();
					}else{
						GameObject prefab = specialKindPerfabs[0];
						one = createBubbleWithPool(prefab);
						BubbleRollScript script = one.GetComponent<BubbleRollScript>();
						exitWheelScripts.Add(script);
					}
					
					
					one.transform.parent = myTransform;           
					one.transform.localPosition = position;     
					BubbleBaseScript nomalScript = one.GetComponent<BubbleBaseScript>();
					nomalScript.BubbleInfo = bubbleInfo;
					// BubbleInfo must be assigned before neighbours are calculated.
					nomalScript.CalculateAdjacentObjects();
					// Insert mode puts boss rows at the head, which matches their position above
					// the existing grid.
					if(isInsert){
						allBubbleScriptsArr.Insert(0, nomalScript);
					}else{
						allBubbleScriptsArr.Add(nomalScript);//将泡泡加入列表里
					}
					//这里添加染色泡泡的处理
					if(bubbleInfo.ColorType == PubbleColorType.PUBBLE_DROP_DYE_TYPE){
						// Clamps the dye index to 1..7, so 0 becomes 1 and 9 becomes 7. The
						// texture for name index - 1 must exist under Resources/DyeColorImage, or
						// reading its width throws.
						int colorIndex = bubbleInfo.dyeColorIndex;
						if(colorIndex == 0){
							colorIndex = 1;
						}
						if(colorIndex>7){
							colorIndex = 7;//这是彩虹泡泡，代表颜色最大代表值（从1开始记数）
						}
						
						nomalScript.dyeColorIndex = colorIndex;
						Texture2D dyeTexture = Resources.Load("DyeColorImage/"+ConstantValue.DyeColorNames[colorIndex-1]) as Texture2D;
						Sprite newSp = Sprite.Create(dyeTexture,new Rect(0,0,dyeTexture.width,dyeTexture.height), new Vector2(0.5f,0.5f));
						one.GetComponentInChildren<SpriteRenderer>().sprite = newSp;
					}
					// Colour bubbles with dyeColorIndex 1 get a ribbon at their slot. The bubble
					// is nudged 0.01 up and 0.1 along -z so it sits apart from the ribbon.
					if(bubbleInfo.ColorType <= PubbleColorType.PUBBLE_RED_TYPE && bubbleInfo.dyeColorIndex == 1){
						GameObject ribandLayer = Instantiate(ribandSilkObject) as GameObject;
						Transform trans = ribandLayer.transform;
						trans.parent = myTransform;
						trans.localPosition = position;
						
						one.transform.localPosition = new Vector3(position.x,position.y+0.01f,position.z-0.1f);
						ribandQueue.Enqueue(ribandLayer);
					}
					// Also registers the bubble with ManageBottomBubble.
					ManageBottomBubble.Instance.insert(one.GetComponent<BubbleBaseScript>());
				}
			}
			markTopPubblePostion[i] = position;
			
			markCurrentPointX+=bubble_width;                               //更新下一个泡泡摆放的位置
		}
		// The next row goes one pitch higher, and the count feeds the parity test in
		// CreateInPageOnwRow.
		markCurrentPointY += markMoveUnit;                   //每一行加1个移动单元高度
		markGenerateRowNum ++;                                       //计数+1
	}
	//上升补充丢入真正生成的泡泡
	public void CreateOneBubble(PubbleColorType colorType,Vector3 originalPos,int index){
		float posX = 0;
		float posY = 0;
		// Index picks the neighbour slot: 0 right, 1 up-right, 2 up-left, 3 left, 4 down-left, 5
		// down-right. From (1,2), index 1 gives (1.365, 2.632). Any other index leaves x and y at
		// 0.
		if(index == 0){
			posX = originalPos.x + bubble_width;
			posY = originalPos.y;
		}else if(index == 1){
			posX = originalPos.x + 0.365f;
			posY = originalPos.y + markMoveUnit;
		}else if(index == 2){
			posX = originalPos.x - 0.365f;
			posY = originalPos.y + markMoveUnit;
		}else if(index == 3){
			posX = originalPos.x - bubble_width;
			posY = originalPos.y;
		}else if(index == 4){
			posX = originalPos.x - 0.365f;
			posY = originalPos.y - markMoveUnit;
		}else if(index == 5){
			posX = originalPos.x + 0.365f;
			posY = originalPos.y - markMoveUnit;
		}
		Vector3 position = new Vector3(posX,posY,originalPos.z);
		
		// Only ordinary colour types map to a prefab here.
		GameObject prefab = pubbleKindPrefabs[(int)colorType-1];
		GameObject one = createBubbleWithPool(prefab);
		one.transform.parent = myTransform;           
		one.transform.localPosition = position;     
		BubbleBaseScript nomalScript = one.GetComponent<BubbleBaseScript>();
		// Refill bubbles are appended at the tail, which is the bottom end of the list.
		ManageBottomBubble.Instance.insert(nomalScript);
		nomalScript.CalculateAdjacentObjects();
		allBubbleScriptsArr.Add(nomalScript);
		
	}
	//创建关卡到一定程度再生成新行的方法
	public void GenreateLimitBubble(Dictionary<int,PubbleRowInfo> infos){
		// Raising the total first keeps the parity rule working, so the newest row still starts
		// flush left.
		allBubbleRowNum += infos.Count;
		// The top panel collider is off while the rows are built and turned back on afterwards.
		SetTopPanelCollideDisabble();
		for (int i = 0; i < infos.Count; i++) {
			CreateInPageOnwRow(infos[i]);
		}
		
		SetTopPanelCollideActive();
	}
	//现在改成统一做个下移动的效果
	public void Boss2GenerateOneRowBubble(PubbleRowInfo info){

		// A null row is ignored.
		if(info == null){
			return;
		}
		allBubbleRowNum ++;
		SetTopPanelCollideDisabble();
		CreateBossOneRow(info);
		SlidePlayPanel.Instance.SlideBoss2SlideType();
	}
	//设置面板的初始位置
	private void SetTopPanelPosition(){
		Transform panelTransform = markTopPanel.transform; //markTopPanel表示面板或游戏物体本身
		// markCurrentPointY is one pitch past the last row. With 10 rows the last row is at
		// 9*0.632 ≈ 5.69 and the panel at about 6.05.
		float posy = markCurrentPointY -markMoveUnit + 0.365f;
		panelTransform.localPosition = new Vector3(panelTransform.position.x,posy,panelTransform.localPosition.z);

		markTopPanel.SetActive(true);
		// Moves the whole grid root to CollideParam's starting height.
		myTransform.position = new Vector3(myTransform.position.x,CollideParam.Instance.originHeight,myTransform.position.z);

		
	}
	public void SetTopPanelCollideDisabble(){
		markTopPanel.GetComponentInChildren<BoxCollider>().enabled = false;
	}
	public void SetTopPanelCollideActive(){
		markTopPanel.GetComponentInChildren<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Shifts the panel vertically by upMove.
	/// </summary>
	public void SetTopPanelPositon(float upMove){
		Vector3 bandPosition = markTopPanel.transform.localPosition;
		float startMoveY = bandPosition.y + upMove;
		markTopPanel.transform.localPosition = new Vector3(bandPosition.x,startMoveY,bandPosition.z);
	}
 #endregion

	/// <summary>
	/// Checks all need drop bubble.
	/// </summary>
	public  void CheckAllNeedDropBubble(){
		//1.重置所有泡泡脚本的状态
		for (int i = 0; i < allBubbleScriptsArr.Count; i++) {
			// Clears the connection and burst flags before tracing.
			GetBaseScriptByIndex(i).ResetBubbleState();
		}
		GetVaildTopArr();
		for (int i = 0; i < rowPubbleNum; i++) {
			// The Unity bool test also skips destroyed bubbles.
			if(markTopRowPubble[i]){
				markTopRowPubble[i].TracePubbleIsConnection();
			}
		}
		for (int i = 0; i < allBubbleScriptsArr.Count; i++) {
			BubbleBaseScript bubbleScript = GetBaseScriptByIndex(i);
			// Drops bubbles that are unconnected, not bursting, and more than 0.2 below the active
			// ribbon, or any bubble when there is no ribbon.
			if(bubbleScript != null && !bubbleScript.GetConnectedState()
			   && !bubbleScript.GetBurstState() && CheckIsLowerRiband(bubbleScript.GetPosition())){
				allBubbleScriptsArr.Remove(bubbleScript);
				bubbleScript.DropBubble();
				// Steps back after Remove so the bubble that shifted into this slot is not
				// skipped.
				i--;
			}
		}
	}

	/// <summary>
	/// Gets the vaild top arr.
	/// </summary>
	private void GetVaildTopArr(){
		for (int i = 0; i < markTopRowPubble.Length; i++) {
			// Clears last turn's entries so stale bubbles are not traced.
			markTopRowPubble[i] = null;
		}
		Vector3 bandPosition = markTopPanel.transform.position;
		float valheight = 0.5f;

		// Destroyed ribbons at the head are discarded until a live one is found. Only ribandQueue
		// is dequeued here.
		if(ribandQueue.Count>0){
			bool isAlreadyFind = false;
			while(!isAlreadyFind){
				if(ribandQueue.Count>0){
					GameObject peekGameObject = ribandQueue.Peek();
					if(peekGameObject == null){
						ribandQueue.Dequeue();
					}else{
						bandPosition = peekGameObject.transform.position;
						isAlreadyFind = true;
						valheight = 1.0f;
					}
				}
				else{
					isAlreadyFind = true;
				}

			}
		}
		// Casts a 7.68-long ray from x = -3.84, half a width below the panel or a full width below
		// the ribbon.
		Vector3 originPosition = new Vector3(-3.84f,bandPosition.y - bubble_width*valheight,bandPosition.z);
		Vector3 originalDirection = new Vector3(1,0,0);
		float length = 7.68f;
		//投射光线
		RaycastHit[] map = Physics.RaycastAll(originPosition,originalDirection,length,bubbleLayer);
		for (int i = 0; i < map.Length; i++) {
			GameObject bubbleObject = map[i].collider.gameObject;
			if(bubbleObject.tag == "Play Object"){
				BubbleBaseScript script = bubbleObject.GetComponent<BubbleBaseScript>();
				// Hits are stored in the order RaycastAll returns them, not by column. Only the
				// first rowPubbleNum fit.
				if(markTopRowPubble.Length > i ){
					markTopRowPubble[i] = script;
				}
			}
		}
		//检测不到泡泡，那么向上偏移半个格子进行再次检测
		bool isExitOneBubble = false;
		foreach(BubbleBaseScript script in markTopRowPubble){
			if(script != null){
				isExitOneBubble = true;
				break;
			}
		}
		// If the ray found nothing, it is retried 0.365 higher.
		if(!isExitOneBubble){
			originPosition = new Vector3(originPosition.x,originPosition.y + 0.365f,originPosition.z);
			RaycastHit[] topMap = Physics.RaycastAll(originPosition,originalDirection,length,bubbleLayer);
			for (int i = 0; i < topMap.Length; i++) {
				GameObject bubbleObject = topMap[i].collider.gameObject;
				if(bubbleObject.tag == "Play Object"){
					BubbleBaseScript script = bubbleObject.GetComponent<BubbleBaseScript>();
					if(markTopRowPubble.Length > i ){
						markTopRowPubble[i] = script;
					}
				}
			}
		}
	}
	//Bomb过程产生的掉落效果
	public void DropAllBubble(){
		// The i--,i++ step keeps i at 0, so each pass takes the current head until the list is
		// empty.
		for (int i = 0; i < allBubbleScriptsArr.Count; i--,i++) {
			BubbleBaseScript bubbleScript = GetBaseScriptByIndex(i);
			bubbleScript.DropBubble();
			allBubbleScriptsArr.Remove(bubbleScript);//移除
		}
	}
	/// <summary>
	/// 所有泡泡的出入处理中心。
	/// 处理指定颜色的泡泡，传入颜色
	/// 标记是否为要爆炸的泡泡
	/// 返回一个该色所有的泡泡脚本
	/// </summary>
	/// <returns>The scree color bubble.</returns>
	/// <param name="isMarkBurst">If set to <c>true</c> is mark burst.</param>
	public ArrayList GetScreenColorBubbleArr(PubbleColorType colorType, bool isMarkBurst = false){
		ArrayList arr = new ArrayList();
		foreach (BubbleBaseScript script in allBubbleScriptsArr) {
			if(script.baseBubbleType == colorType){
				Vector3 position = script.transform.position;
				// Takes only bubbles of the colour that are below world y 6 and within the ribbon
				// range.
				if(position.y<6 && CheckIsLowerOrEqualRiband(script.GetPosition())){
					if(isMarkBurst){
						script.isMarkBurst = isMarkBurst;
					}
					arr.Add(script);
				}
			}
		}
		if(isMarkBurst){
			// 10 is at least limitBurstCount, so the next CheckAllBubbleFallOrBurst bursts. The
			// lock-line flag switches the burst order and adds the lightning effect.
			markBurstAccount = 10;
			isPlayLockLine = true;
		}
		return arr;
	}
	/// <summary>
	/// Burst the marked pubble object.
	/// </summary>
	private void BurstMarkedPubbleObject(){
		if(allBubbleScriptsArr.Count == 0){
			return;
		}
		ArrayList burstArr = new ArrayList();
		for(int i=0;i<allBubbleScriptsArr.Count;i++){
			BubbleBaseScript script = allBubbleScriptsArr[i] as BubbleBaseScript;
			if(script.GetBurstState()){
				burstArr.Add(script);
			}
		}
		// The tail entry is a bottom bubble, and distance sorting starts from it.
		BubbleBaseScript baseBubble = allBubbleScriptsArr[allBubbleScriptsArr.Count-1] as BubbleBaseScript;
		Vector3 originPos = baseBubble.transform.position;
		if(isPlayLockLine){
			// Lock-line order runs bottom to top, then left to right. Otherwise bubbles are
			// ordered nearest first from the bottom bubble.
			burstArr.Sort(new SortLockLineParer());
		}else{
			burstArr.Sort(new SortDisCompare(originPos));
		}
		for (int i = 0; i < allBubbleScriptsArr.Count ; i++) {
			BubbleBaseScript script = GetBaseScriptByIndex(i);
			if(script!=null && script.GetBurstState() ){
				script.SwitchCrySprite();
				script.BurstCollideEvent();
				// Burst bubbles leave the list at once. The staged visuals run later from
				// burstArr.
				allBubbleScriptsArr.Remove(script);
				i--;
			}
		}
		BossController.Instance.ShowBossHeartEffect();//心形效果显示
		
		if(isPlayLockLine){
			// The lightning follows the sorted order, parented to the first bubble's parent.
			Vector3[] points = new Vector3[burstArr.Count];
			Transform parent = null;
			for (int i = 0; i < burstArr.Count; i++) {
				BubbleBaseScript script = burstArr[i] as BubbleBaseScript;
				points[i] = script.transform.position;
				if(parent == null){
					parent = script.transform.parent;
				}
			}
			StartCoroutine(OrderShowLockLineEffect(points,parent));
			
		}
		StartCoroutine(OrderBurstPubbles(burstArr));
		
	}
	public float LightingPlayDelay = 0.1f;
	public float LightingStayDurRate = 1.0f;
	private IEnumerator OrderShowLockLineEffect(Vector3[] movePos,Transform parent){
		yield return new WaitForSeconds(LightingPlayDelay);
		// Clears the flag so later bursts go back to distance order.
		isPlayLockLine = false;
		Object lockLineObject = Resources.Load("Animal_Effects/liansuoEffect/liansuoguangxiao") as GameObject;
		int index = 0;
		while(index < movePos.Length - 1){
			Vector3 onePos = movePos[index] ;
			Vector3 twoPos = movePos[index+1];
			float distance = Vector3.Distance(onePos,twoPos);
			GameObject cloneObject = Instantiate(lockLineObject) as GameObject;
			// Angle comes from asin of the vertical rise and is mirrored when the segment runs
			// right to left. The x scale stretches the effect by distance over lockLineDis, so a
			// 0.73 step scales by about 0.134.
			float angle = Mathf.Asin((twoPos.y-onePos.y)/distance);
			float scaleX = distance / lockLineDis;
			cloneObject.transform.localScale = new Vector3(scaleX,1,1);
			cloneObject.transform.parent = parent;

				if(onePos.x>twoPos.x){
					angle = -angle;
				}
				cloneObject.transform.eulerAngles = new Vector3(0,0,angle*Mathf.Rad2Deg);
			cloneObject.transform.position = new Vector3(onePos.x/2 + twoPos.x/2,onePos.y/2+twoPos.y/2,-3f);
			// Each segment lives for LightningInterval*(1+LightingStayDurRate), which is 0.06 s
			// with the defaults.
			Destroy(cloneObject,LightningInterval + LightingStayDurRate*LightningInterval);
			index ++;
			yield return new WaitForSeconds(LightningInterval);//爆炸销毁下一个
		}
	}

	/// <summary>
	/// Orders the burst pubbles.
	/// </summary>
	/// <returns>The burst pubbles.</returns>
	/// <param name="arr">Arr.</param>
	private IEnumerator OrderBurstPubbles(ArrayList arr){
		yield return new WaitForSeconds(0.05f);
		float interval = 0.03f;
		// Caps the whole sequence at 0.5 s. 20 bubbles give 0.025 s each, and an empty list skips
		// the division.
		if(interval*arr.Count > 0.5f){
			interval = 0.5f / arr.Count;
		}
		for (int i = 0 ; i <arr.Count ; i++) {
			yield return new WaitForSeconds(interval);
			BubbleBaseScript script = arr[i] as BubbleBaseScript;
			if(script!=null){
				script.CheckAdjactSpecialBubbles();
				script.BurstBubble();
			}
		}
		yield return null;
	}


	/// <summary>
	/// bonus胜利后销毁所有泡泡
	/// </summary>
	public void BurstAllSurpBubble(){
		StartCoroutine(WinOrderBurstBubble());
	}
	/// <summary>
	/// 胜利的情况下销毁场景内剩余的所有泡泡
	/// </summary>
	/// <returns>The order burst bubble.</returns>
	private IEnumerator WinOrderBurstBubble(){
		int limitCount = 0;
		if(allBubbleScriptsArr.Count>80){
			limitCount = allBubbleScriptsArr.Count - 80;//减小限制数值，来判断
		}
		
		// Bursts from the tail, at most the last 80. With 100 bubbles that covers indices 99 down
		// to 20. The count check handles a list that shrinks during the waits.
		for (int i = allBubbleScriptsArr.Count - 1 ; i>= limitCount ; i--) {
			if(allBubbleScriptsArr.Count>i){
				BubbleBaseScript baseScript = allBubbleScriptsArr[i] as BubbleBaseScript;
				baseScript.BurstBubble();
			}
			yield return new WaitForSeconds(0.02f);
		}
	}

	/// <summary>
	/// 通过下标获取脚本（避免了列表为null的声明问题）
	/// </summary>
	/// <returns>The base script by index.</returns>
	/// <param name="index">Index.</param>
	private BubbleBaseScript GetBaseScriptByIndex(int index){
		// Returns null past the end instead of throwing.
		if(index<allBubbleScriptsArr.Count){
			return allBubbleScriptsArr[index] as BubbleBaseScript;
		}
		return null;
	}
	/// <summary>
	/// 检测爆炸与否和爆炸结束时需要进行的操作
	/// </summary>
	public void CheckAllBubbleFallOrBurst(){
		// Bursts on a fire shot, a thunder hit, or at least limitBurstCount marked bubbles.
		// Otherwise the combo counter resets.
		if(markShootType == PubbleColorType.PUBBLE_FIRE_TYPE || markCollidedPubbleType == PubbleColorType.PUBBLE_THUNDER_TYPE || markBurstAccount >=limitBurstCount){
			Vector3 worldPos = Vector3.zero;
			// The score label is placed at the bottom bubble, or at the origin when the list is
			// empty.
			if(allBubbleScriptsArr.Count > 0){
				BubbleBaseScript script = allBubbleScriptsArr[allBubbleScriptsArr.Count -1] as BubbleBaseScript;
				worldPos = script.transform.position;
			}
			DisCountTimes(worldPos);

			BurstMarkedPubbleObject ();
			IsNeedShowLight = false;
		}else{
			ResetBurstCount();
			IsNeedShowLight = true;
		}
		// Runs on both branches, so the burst counter is always zero before the drop check.
		ResetAllObjects ();
		CheckAllNeedDropBubble ();
	}
	/// <summary>
	/// 重置所有对象的状态
	/// </summary>
	private  void ResetAllObjects(){
		markBurstAccount = 0;
		for (int i = 0 ; i < allBubbleScriptsArr.Count ; i++){
			GetBaseScriptByIndex(i).ResetBubbleState();
		}
	}
	/// <summary>
	/// 判断该面板内的泡泡是否已经全部获取
	/// </summary>
	/// <returns>true:全部获得 false:还有泡泡未获得</returns>
	public bool IsNullOfScriptArr(){
		//1.获得脚本列数的个数
		if(allBubbleScriptsArr.Count==0){
			return true;
		}
		//2.对于所有添加进来的脚本，遍历需要消除的颜色
		//3.(无，其实任意颜色皆为bonus目标)
		//4.遍历
		foreach(BubbleBaseScript script in allBubbleScriptsArr){
			// Any colour bubble not yet marked, or any help type, means the board is not finished.
			if(script!= null && (script.baseBubbleType <= PubbleColorType.PUBBLE_RED_TYPE) && !script.isMarkBurst){
				//如果此泡泡为可爆炸，且为爆炸标识为false的状况
				//5.判断有爆炸泡泡且未标记返回false
				return false;
			}else if(script != null){
				//添加其他情况
				if(script.baseBubbleType == PubbleColorType.PUBBLE_HELP_1_TYPE || 
				   script.baseBubbleType == PubbleColorType.PUBBLE_HELP_2_TYPE || 
				   script.baseBubbleType == PubbleColorType.PUBBLE_HELP_3_TYPE){
					return false;
				}
			}
		}
		//6.否则返回true
		return true;
	}
	/// <summary>
	/// Gets the type of the shoot bubble.
	/// </summary>
	/// <returns>The shoot bubble type.</returns>
	public PubbleColorType GetShootBubbleType(){
		return markShootType;
	}
	/// <summary>
	/// 添加爆炸标记数目
	/// </summary>
	public void AddBurstCount(){
		markBurstAccount++;
	}
	/// <summary>
	/// 显示泡泡自身的积分
	/// </summary>
	public void GenerateDragTailEffect(Vector3 pos){
		PlayUIScript.Instance.AddBubbleSelfScoreWhenBust(Instance.OneGold,pos);
	}

	public void AddToArrScript(BubbleBaseScript script){
		allBubbleScriptsArr.Add(script);
		// Adding a bubble records its type as the shot type used in the next burst check.
		markShootType = script.baseBubbleType;
	}

	public void RemoveScript(BubbleBaseScript script){
		allBubbleScriptsArr.Remove(script);
	}
	//获得所有的泡泡脚本
	public ArrayList GetAllBubbleScriptArr(){
		return allBubbleScriptsArr;
	}
	public void ReplaceBaseScript(BubbleBaseScript oldscript,BubbleBaseScript newscript){
		int index = allBubbleScriptsArr.IndexOf(oldscript);
		// The new script keeps the old one's list slot. If the old one is absent, it is appended.
		if(index < allBubbleScriptsArr.Count  && index >= 0){

			allBubbleScriptsArr[index] = newscript;
		}else{
			allBubbleScriptsArr.Add(newscript);
		}
	}
	public int GetScriptIndex(BubbleBaseScript script){
		return allBubbleScriptsArr.IndexOf(script);
	}
	public BubbleBaseScript GetScriptByIndex(int index){
		if(index < 0 ||index >= allBubbleScriptsArr.Count){
			return null;
		}
		return allBubbleScriptsArr[index] as BubbleBaseScript;
	}
	public IEnumerator CalculateBubbleAdjactObject(int[] indexArr,int length){
		// Indices are resolved after the 0.2 s wait, so they refer to list positions at that
		// moment.
		yield return new WaitForSeconds(0.2f);
		for (int i = 0; i < length; i++) {
			BubbleBaseScript bubbleScript = Instance.GetScriptByIndex(indexArr[i]);
			bubbleScript.CalculateAdjacentObjects();
		}
	}
	/// <summary>
	/// Checks the collided bubble.
	/// 检查碰撞的泡泡
	/// </summary>
	public void CheckCollidedBubble(PubbleColorType collideType){
		markCollidedPubbleType = collideType;	
	}

	/// <summary>
	/// 获得准备区域可以参考的泡泡个数
	/// </summary>
	private void GetPrepareLimitNum(){
		if(prepareBubbleNum == 0){
			// Queried again on later calls while the result stays zero.
			prepareBubbleNum = StrikeManager.Instance.GetPrepareBubbleNum();
		}
	}

	/// <summary>
	/// Gets the remain object perfabs.
	/// </summary>
	/// <returns>The remain object perfabs.</returns>
	public ArrayList GetRemainObjectPerfabs(){
		ArrayList typeArr = new ArrayList();
		//指定范围的泡泡
		if(prepareBubbleNum == 0){
			GetPrepareLimitNum();
		}
		int totalNum = allBubbleScriptsArr.Count;
		int checkNum = prepareBubbleNum;
		// Scans the last prepareBubbleNum scripts, the bottom of the grid, and collects distinct
		// colour types. If the bottom 5 hold red, red, blue, the result is red and blue.
		if(totalNum < checkNum){
			checkNum = totalNum;
		}
		for (int i = 0; i < checkNum; i++) {
			BubbleBaseScript script = allBubbleScriptsArr[totalNum - 1 - i] as BubbleBaseScript;
			if(script!=null){
				PubbleColorType colorType = script.baseBubbleType;
				if(colorType <= PubbleColorType.PUBBLE_RED_TYPE && colorType>PubbleColorType.PUBBLE_NULL_TYPE){
					bool isAlreadyExist = false;
					foreach(PubbleColorType type in typeArr){
						if (colorType == type) {
							isAlreadyExist = true;
							break;
						}
					}
					if (!isAlreadyExist) {
						typeArr.Add(colorType);
					}
				}
			}
		}
		return typeArr;
	}

	/// <summary>
	/// Gets the bottom valid type.
	/// </summary>
	/// <returns>The bottom valid type.</returns>
	public PubbleColorType GetBottomValidType(){
		
		int bottomRowCount = 0;
		int totalNum = allBubbleScriptsArr.Count;
		int limitNum = 30;
		if(totalNum<limitNum){
			limitNum = totalNum;
		}
		// Seeds lastBubbleType with the current shot colour so the first two passes look for a
		// different one.
		PubbleColorType allowShootType = StrikeManager.Instance.GetCurrentBubbleType();
		if(allowShootType <= PubbleColorType.PUBBLE_RED_TYPE){
			lastBubbleType = allowShootType;
		}
		// Pass one scans up to 30 bottom bubbles for one with a different colour for which
		// IsExitSameColor is true. Rays from 0.1825 left and right of its centre toward the
		// shooter must both hit nothing within 10 units.
		for (; bottomRowCount < limitNum; bottomRowCount++) {
			int index = totalNum - 1 - bottomRowCount;
			BubbleBaseScript script = allBubbleScriptsArr[index] as BubbleBaseScript;
			if(script != null && script.baseBubbleType != lastBubbleType && script.IsExitSameColor()){
				Vector3 bubblePosition = script.transform.position;
				Vector3 orginGridPosition = new Vector3(bubblePosition.x - 0.1825f,bubblePosition.y,bubblePosition.z);
				Vector3 orginDirection = shootPosition - orginGridPosition;
				float dis = 10;
				bool hasCollide = false;

				RaycastHit[] collideArr =  Physics.RaycastAll(orginGridPosition,orginDirection.normalized,dis,bubbleLayerMask);
				foreach(RaycastHit hit in collideArr){
					if(hit.collider != null){
						hasCollide = true;
						break;
					}
				}
				if(!hasCollide){
					Vector3 halfGridPosition = new Vector3(bubblePosition.x + 0.1825f,bubblePosition.y,bubblePosition.z);
					Vector3 halfDirection = shootPosition - halfGridPosition;

					RaycastHit[] collideArrHalf =  Physics.RaycastAll(halfGridPosition,halfDirection.normalized,dis,bubbleLayerMask);
					foreach(RaycastHit hit in collideArrHalf){
						if(hit.collider != null){
							hasCollide = true;
							break;
						}
					}
				}

				if(!hasCollide){
					lastBubbleType = script.baseBubbleType;
					return lastBubbleType;

				}
			}	
			
		}
		// Pass two drops the line-of-sight test.
		bottomRowCount = 0;
		for (; bottomRowCount < limitNum; bottomRowCount++) {
			int index = totalNum - 1 - bottomRowCount;
			BubbleBaseScript script = allBubbleScriptsArr[index] as BubbleBaseScript;
			if(script != null && script.IsExitSameColor() && script.baseBubbleType != lastBubbleType){
				lastBubbleType = script.baseBubbleType;
				return lastBubbleType;
			}
		}
		// Pass three takes any colour bubble. With an empty list, all passes are skipped and
		// yellow is returned.
		bottomRowCount = 0;
		for (; bottomRowCount < limitNum; bottomRowCount++) {
			int index = totalNum - 1 - bottomRowCount;
			BubbleBaseScript script = allBubbleScriptsArr[index] as BubbleBaseScript;
			if(script != null && script.baseBubbleType <= PubbleColorType.PUBBLE_RED_TYPE){
				lastBubbleType = script.baseBubbleType;
				return lastBubbleType;
			}	
			
		}

		lastBubbleType = PubbleColorType.PUBBLE_YELLOW_TYPE;
		return  lastBubbleType;
	}
	public bool CheckIsInTheArr(BubbleBaseScript script){
		if(allBubbleScriptsArr.IndexOf(script)>=0){
			return true;
		}
		return false;
	}
	/// <summary>
	/// 爆炸中的处理
	/// </summary>
	/// <param name="worldPos">World position.</param>
	private void DisCountTimes(Vector3 worldPos){
		markBurstTimes ++;
		// Each counted burst raises the combo before scoring, so the first burst scores as combo
		// 1.
		ComboPerfromScoreReward(worldPos);
	}
	/// <summary>
	/// 进行连击分数奖励显示
	/// </summary>
	/// <param name="worldPos">World position.</param>
	private void ComboPerfromScoreReward(Vector3 worldPos){
		//1.额外分数奖励
		int extraGold = GetComboExtraGold();
		// Combo 1 maps to tier 0 and adds 0. Combo 2 maps to tier 1 and adds 25.
		PlayUIScript.Instance.AddScore(extraGold);
		//2.perform的移动飞行部分
		int countTimes = Instance.GetBurstTimes();
		int comboIndex = GetComboPerformIndexByComboNum(countTimes);

		// The extra-score display starts from the second combo and receives combo minus one.
		if(countTimes>1){
			PlayUIScript.Instance.ShowExtraScorePerfab(countTimes - 1,extraGold);
		}
		//3.连击的分数展示
		GameObject comboRewardScorePrefab = GetComboRewardScorePrefab(comboIndex);
		// A tier with no label prefab skips both the sound and the label.
		if(comboRewardScorePrefab == null){
			return;
		}
		AUDIO_TYPE soundType = GetComboSoundType(comboIndex);
		if(soundType != AUDIO_TYPE.NO_SOUND){
			SoundManager.Instance.PlayKindAudio(soundType);
		}
		GameObject comboRewardScore = Instantiate(comboRewardScorePrefab) as GameObject;
		comboRewardScore.transform.parent = myTransform.parent;
		// The label is parented next to the grid root, at z = -2.
		comboRewardScore.transform.position = new Vector3(worldPos.x,worldPos.y ,-2);
		
	}
	/// <summary>
	/// 获取爆炸次数
	/// </summary>
	/// <returns>The burst times.</returns>
	public int GetBurstTimes(){
		return markBurstTimes;
	}
	/// <summary>
	/// Gets the bubble self score prefab.
	/// </summary>
	/// <returns>The bubble self score prefab.</returns>
	/// <param name="comboIndex">Combo index.</param>
	public GameObject GetBubbleSelfScorePrefab(int comboIndex){

		// The index must be a valid tier from GetComboPerformIndexByComboNum.
		return BubbleSelfScoreLabels[comboIndex];
	}
	/// <summary>
	/// Gets the combo reward score prefab.
	/// </summary>
	/// <returns>The combo reward score prefab.</returns>
	/// <param name="comboIndex">Combo index.</param>
	public GameObject GetComboRewardScorePrefab(int comboIndex){
		return ComboRewardScoreLabels[comboIndex];
	}
	private AUDIO_TYPE GetComboSoundType(int comboIndex){
		return ComboSoundType[comboIndex];
	}
	/// <summary>
	/// Gets the index by combo number.
	/// </summary>
	/// <returns>The combo perform index by combo number.</returns>
	/// <param name="comboNum">Combo number.</param>
	public int GetComboPerformIndexByComboNum(int comboNum){
		// Counts of zero or below read entry 0. Counts past the table use its last entry, so combo
		// 9 gives ComboPerformIndex[5] = 3.
		int index = comboNum - 1;
		if(index <0 ){
			index = 0;
		}
		if(index >= ComboPerformIndex.Length){
			index = ComboPerformIndex[ComboPerformIndex.Length-1];
		}else{
			index = ComboPerformIndex[index];
		}
		return index;
	}
	/// <summary>
	/// Gets the combo extra gold.
	/// </summary>
	/// <returns>The combo extra gold.</returns>
	private int GetComboExtraGold(){
		//1.获取爆炸次数,并用定死的值进行计算（这个地方可以写死）
		int countTimes = Instance.GetBurstTimes();
		//2.依据爆炸数标示进行计算
		int index = Instance.GetComboPerformIndexByComboNum(countTimes);
		//3.将次索引与实际预设分数对应上
		return ComboPerformExtraGolds[index];
	}
	/// <summary>
	/// Checks the extra function burst time.
	/// </summary>
	/// <param name="worldPos">World position.</param>
	public void CrossCheckBurstTimes(Vector3 worldPos){
		// Counts a combo step and shows its reward without bursting anything.
		DisCountTimes(worldPos);
	}


	/// <summary>
	/// 重置爆炸个数标示
	/// </summary>
	public void ResetBurstCount(){
		markBurstTimes = 0;
	}
	/// <summary>
	/// 检查所有泡泡是否需要呼吸效果
	/// </summary>
	/// <returns>The breathe.</returns>
	public IEnumerator CheckBreathe(){
		// Loops every 2 s until the coroutine is stopped.
		while(true){
			for (int i = 0; i < allBubbleScriptsArr.Count; i++) {
				BubbleBaseScript baseScript = allBubbleScriptsArr[i] as BubbleBaseScript;
				if(baseScript!= null){
					baseScript.ShowBreathe();
				}
			}
			yield return new WaitForSeconds(2.0f);
		}
	}
	/// <summary>
	/// Sorts higher y first.
	/// </summary>
	public class SortYCompare : IComparer<BubbleBaseScript>{//类似c++中函数对象类的使用
		
		public int Compare(BubbleBaseScript one,BubbleBaseScript two){
			Vector3 onePos = one.transform.position;
			Vector3 twoPos = two.transform.position;
			if(onePos.y<twoPos.y){
				return 1;
			}else if(onePos.y == twoPos.y){
				return 0;
			}
			return -1;
		}
	}
	
	/// <summary>
	/// Sorts by ascending distance from the given origin.
	/// </summary>
	private class SortDisCompare : IComparer{
		private Vector3 oririnPos = Vector3.zero;
		public SortDisCompare(Vector3 origin){
			oririnPos = origin;
		}
		public int Compare(object one ,object two){
			BubbleBaseScript oneScript = one as BubbleBaseScript;
			BubbleBaseScript twoScript = two as BubbleBaseScript;
			Vector3 onePos = oneScript.transform.position;
			Vector3 twoPos = twoScript.transform.position;
			float oneDis = Vector3.Distance(onePos,oririnPos);
			float twoDis = Vector3.Distance(twoPos,oririnPos);
			if(oneDis<twoDis){
				return -1;
			}else if(oneDis == twoDis){
				return 0;
			}
			return 1;
		}
	}
	
	/// <summary>
	/// Lower y first, and left to right within the same y.
	/// </summary>
	private class SortLockLineParer : IComparer{
		public int Compare(object one,object two){
			BubbleBaseScript oneScript = one as BubbleBaseScript;
			BubbleBaseScript twoScript = two as BubbleBaseScript;
			Vector3 onePos = oneScript.transform.position;
			Vector3 twoPos = twoScript.transform.position;
			if(onePos.y<twoPos.y){
				return -1;
			}else if(onePos.y == twoPos.y){
				if(onePos.x<twoPos.x){
					return -1;
				}else if(onePos.x == twoPos.x){
					return 0;
				}
				return 1;
			}
			return 1;
		}
	}

	#region 旋转轮控制

	public void RotateWheelInScene(){
		foreach (BubbleRollScript iter in exitWheelScripts) {
			
			if(iter != null && iter.gameObject.activeSelf){
				// Only active wheels below world y 5 turn.
				if(iter.myTransform.position.y < 5){
					iter.RotateWheelBubble(0.5f);
				}
			}
		}
	}

	/// <summary>
	/// With no live ribbon, every position counts as below. Otherwise the position must be more
	/// than 0.2 below it. For a ribbon at y 3, a position at 2.7 passes and one at 2.9 does not.
	/// </summary>
	public bool CheckIsLowerRiband(Vector3 position){
		if(ribandQueue.Count>0){
			GameObject ribandGameObject = ribandQueue.Peek();
			if(ribandGameObject != null){
				Vector3 ribandPostion = ribandGameObject.transform.position;
				if(ribandPostion.y > position.y && Mathf.Abs(ribandPostion.y-position.y)>0.2f){
				
					return true;
				}else{
					return false;
				}
			}
		}
		return true;
	}

	public bool CheckIsLowerOrEqualRiband(Vector3 position){
		if(ribandQueue.Count>0){
			GameObject ribandGameObject = ribandQueue.Peek();
			if(ribandGameObject != null){
				Vector3 ribandPostion = ribandGameObject.transform.position;
				// The limit sits one width above the ribbon. For a ribbon at 3, a bubble at 3.5 is
				// 0.23 under 3.73 and passes.
				float bubbleAttachY = ribandPostion.y + bubble_width;
				if(bubbleAttachY > position.y && Mathf.Abs(bubbleAttachY-position.y)>0.2f){
					
					return true;
				}else{
					return false;
				}
			}
		}
		return true;
	}

	public void RibandDequeue(){
		// Pops both queues together. Dequeue on an empty queue throws, so both must have entries.
		ribandQueue.Dequeue();
		positionQueue.Dequeue();

	}
	public Vector3 GetCorrectPosition(int index){
		// Reads the oldest snapshot, returning zero when the index is out of range. With no
		// snapshot it reads the latest row, where the index must be below rowPubbleNum.
		if(positionQueue.Count >0 ){
			Vector3[] arr = positionQueue.Peek();
			if(arr.Length > index){
				return arr[index];
			}
		}else{
			return markTopPubblePostion[index];
		}
		return Vector3.zero;
	}
	#endregion

	#region ExFunction Model

	public void ExFunctionRabindEffect(){
		if(ribandQueue != null && ribandQueue.Count > 0){
			GameObject rabindGameObject = ribandQueue.Peek();
			// Plays the silk effect on the active ribbon only.
			RibandSilk script = rabindGameObject.GetComponent<RibandSilk>();
			script.ShowSilkEffect();
		}
	}

	#endregion

	#region Limit Model Method
	public void OrderBurstLimitBubble(){
		StartCoroutine(OrderBurstLimit());
	}
	//因为原有指定的排序顺承和场景上的顺承相反，所以此处需要重新倒置一下
	private IEnumerator OrderBurstLimit(){
		int limitCount = 0;
		if(allBubbleScriptsArr.Count>80){
			limitCount = allBubbleScriptsArr.Count - 80;//减小限制数值，来判断
		}

		// Bursts at most the last 80 bubbles, one per frame.
		for (int i = allBubbleScriptsArr.Count - 1 ; i>= limitCount ; i--) {
			if(allBubbleScriptsArr.Count>i){
				BubbleBaseScript baseScript = allBubbleScriptsArr[i] as BubbleBaseScript;
				if(baseScript != null){
					baseScript.BurstLimitBubble();
				}
				yield return null;
			}
		}

		//1.首先销毁剩余的所有泡泡
		int counttimes = 0;
		if(allBubbleScriptsArr.Count > 0){
			for (int i = allBubbleScriptsArr.Count - 1 ; i >=0 ; i--) {
				counttimes ++;
				BubbleBaseScript script = allBubbleScriptsArr[i] as BubbleBaseScript;
				if(script !=null){
					// Removes every remaining bubble and returns it to the pool, yielding every 10
					// removals.
					allBubbleScriptsArr.RemoveAt(i);
					script.DestroyBubbleWithPool(script.gameObject,0);
				}
				if(counttimes%10==0){
					yield return null;
				}
			}
			
			//2.boss slide等上移一定距离（这样句可以出来下一个泡泡提示的格子）
		}
		// Lifts the grid root above view before the next level is built.
		myTransform.localPosition = new Vector3(0,12.8f,-1);

		yield return null;//至少保证比shootManager中的一些对象和函数反应慢一次，这样子传递的数值都是正确的
		//1.读取关卡数据和数值信息
		CreateNextLimitBubble();
		
		
		StartCoroutine(QuickShowDown());//相当于直接生成一个坡度动画（延时时间会有产生）
		SlidePlayPanel.Instance.ChangeLimitShowWait();
	}
	private void CreateNextLimitBubble(){
		Debug.Log("Start CreateNextLimitBubble...");
		UserInstanse.GetInstance().ReadBarrInfo();//读取下一关的情况
		markCurrentPointY = 0;                       //产生泡泡的位置归零（y值）
		markGenerateRowNum = 0;                      //产生泡泡的轮数目（已经创建的行数）归零
		// Rebuilds from fresh level data with the same row, parity and reversal steps as
		// GenerateAllBubble.
		allBubbleRowNum = UserInstanse.GetInstance().PubbleAllRowInfo.Count;//获得关卡存储的关卡行数目
		Dictionary<int,PubbleRowInfo> barrInfo = UserInstanse.GetInstance().PubbleAllRowInfo;
		for (int i = 0; i < allBubbleRowNum; i++) {
			CreateInPageOnwRow(barrInfo[i]);
		}
		allBubbleScriptsArr.Reverse();
		
		SetTopPanelPosition();
		Debug.Log("End CreateNextLimitBubble!");
	}
	private IEnumerator QuickShowDown(){

		float quickSpeed = 6F;
		Vector3 originPos = myTransform.position;
		// Starts no higher than y 15 and descends at 6 units per second until y reaches 0. From 15
		// that takes 2.5 s.
		if(originPos.y>15){
			originPos.y = 15;
		}
		myTransform.position = originPos;
		Vector3 currentPos = originPos;
		float spendTime = 0f;
		while(currentPos.y>0){
			spendTime += Time.deltaTime;
			float yPos = originPos.y - quickSpeed * spendTime;
			if(yPos<0){
				yPos = 0;
			}
			currentPos = new Vector3(originPos.x,yPos,originPos.z);
			myTransform.position = currentPos;
			yield return null;
		}
	}
	
	#endregion



}
