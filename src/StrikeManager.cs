using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// The shooter: the bubble in hand (FirstPosition) and the next one (SecondPosition). A shot flies
// from StrikeObject in the bubble plane, bounces off LeftBorder/RightBorder where the aiming line of
// DrawLinePoint turns, and lands on the first bubble it touches or the top margin; a cross bursts
// the colour bubbles on its way and leaves where it meets anything else.
public class StrikeManager : MonoBehaviour {

	private static StrikeManager m_Instance;

	[HideInInspector]
	public bool isInitFinish = false;
	[HideInInspector]
	public bool IsSkillProp = false;      //the prop in hand came from the skill: firing it spends no bought prop
	public float shootSpeed = 15f;

	private Transform strikeTransform;    //where a shot starts, as the aiming line
	private Transform firstTransform;     //the bubble in hand
	private Transform secondTransform;    //the next bubble
	private TouchManager touchManager;
	private SkillButton skillButton;

	private BubbleBaseScript firstScript;
	private BubbleBaseScript secondScript;
	private BubbleBaseScript shootScript;  //the bubble in flight
	private Vector3 shootDir = Vector3.zero;
	private bool isShooting = false;
	private bool isHiddenFirst = false;    //the round is over: no reload
	private bool isOpenCollide = false;
	private Queue<PubbleColorType> tuitionQueue = new Queue<PubbleColorType>();

	public static StrikeManager Instance {
		get{
			return m_Instance;
		}
	}

	void Awake(){
		m_Instance = this;
		strikeTransform = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/StrikeObject").transform;
		firstTransform = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/FirstPosition").transform;
		secondTransform = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/SecondPosition").transform;
	}

	void Start(){
		touchManager = GameObject.Find("TouchLayer").GetComponent<TouchManager>();
	}

	void Update(){
		if(isShooting){
			MoveShootBubble(shootSpeed * Time.deltaTime);
		}
	}

	#region bubbles in hand
	public void CreateShootBubbleAfterGenerate(){
		firstScript = CreateBubble(NextBubbleType(), firstTransform);
		secondScript = CreateBubble(NextBubbleType(), secondTransform);
		isInitFinish = true;
	}

	public void PrepareTuitionInfo(){
		PubbleColorType tuitionType = TuitionManager.Instance.GetTuitionPrepareBubble();
		while(tuitionType != PubbleColorType.PUBBLE_EMPTY_TYPE){
			tuitionQueue.Enqueue(tuitionType);
			tuitionType = TuitionManager.Instance.GetTuitionPrepareBubble();
		}
		if(tuitionQueue.Count > 0){
			ClearPrevShootState();
			CreateShootBubbleAfterGenerate();
		}
	}

	public int GetPrepareBubbleNum(){
		return Configuration.Instance.GetCorrectPushRuleInfo().chooseBubbleNum;
	}

	public PubbleColorType GetCurrentBubbleType(){
		if(null == firstScript){
			return PubbleColorType.PUBBLE_NULL_TYPE;
		}
		return firstScript.baseBubbleType;
	}

	//sent when the shoot animation ends: the next bubble goes to the hand and a new next is made
	public void ShowInitFirstBubbleAction(){
		if(!isInitFinish || isHiddenFirst || null != firstScript){
			return;
		}
		ReloadBubble();
	}

	public void FillBubbleInHandIfAbsent(){
		if(isInitFinish && null == firstScript){
			ReloadBubble();
		}
	}

	public void ExChangeTwoPubbles(){
		if(isHiddenFirst || null == firstScript || null == secondScript){
			return;
		}
		BubbleBaseScript tmpScript = firstScript;
		firstScript = secondScript;
		secondScript = tmpScript;
		firstScript.transform.position = firstTransform.position;
		secondScript.transform.position = secondTransform.position;
	}

	public void ExecuteEmissionPropPubble(PubbleColorType propType){
		if(propType == PubbleColorType.PUBBLE_EMPTY_TYPE){
			return;
		}
		if(propType == PubbleColorType.PUBBLE_CRUSH_PROP_TYPE){
			//the crush wave runs at once
			BubbleBaseScript crushScript = CreateBubble(propType, firstTransform);
			crushScript.GetComponent<BubblePropScript>().PropExecuteFunction();
			return;
		}
		if(null != firstScript){
			ObjectPoolManager.getInstance().freeGameObject(firstScript.gameObject);
		}
		firstScript = CreateBubble(propType, firstTransform);
		IsSkillProp = false;
	}

	public void CrushEffectRelive(){
		UserInstanse.GetInstance().CutKindPropNum(SHOP_PROP_TYPE.SHOP_CRUSH_TYPE, 1);
		ClearPrevShootState();
		CreateShootBubbleAfterGenerate();
		ShootReady();
	}

	public void ClearPrevShootState(){
		if(null != firstScript){
			ObjectPoolManager.getInstance().freeGameObject(firstScript.gameObject);
		}
		if(null != secondScript){
			ObjectPoolManager.getInstance().freeGameObject(secondScript.gameObject);
		}
		firstScript = null;
		secondScript = null;
		isInitFinish = false;
		IsSkillProp = false;
	}

	public void ShootReady(){
		isHiddenFirst = false;
	}

	public void OpenCollide(){
		isOpenCollide = true;
	}

	public void HiddenFirstBubble(){
		isHiddenFirst = true;
		if(null != firstScript){
			firstScript.gameObject.SetActive(false);
		}
	}

	public void ShowFirstBubble(){
		isHiddenFirst = false;
		if(null == firstScript){
			ReloadBubble();
		}else{
			firstScript.gameObject.SetActive(true);
		}
	}

	private void ReloadBubble(){
		if(null == secondScript){
			secondScript = CreateBubble(NextBubbleType(), secondTransform);
		}
		firstScript = secondScript;
		firstScript.transform.position = firstTransform.position;
		secondScript = CreateBubble(NextBubbleType(), secondTransform);
	}

	//the tutorial queue first, then a colour left among the bottom bubbles
	private PubbleColorType NextBubbleType(){
		if(tuitionQueue.Count > 0){
			return tuitionQueue.Dequeue();
		}
		ArrayList remainTypes = BubbleGenerate.Instance.GetRemainObjectPerfabs();
		if(remainTypes.Count > 0){
			return (PubbleColorType)remainTypes[Random.Range(0, remainTypes.Count)];
		}
		return BubbleGenerate.Instance.GetBottomValidType();
	}

	//bubbles in hand take no hits; the collider is opened when the shot lands
	private BubbleBaseScript CreateBubble(PubbleColorType type, Transform place){
		GameObject one = BubbleGenerate.createBubbleWithPool(BubbleGenerate.Instance.pubbleKindPrefabs[(int)type - 1]);
		one.transform.parent = place.parent;
		one.transform.position = place.position;
		one.GetComponent<SphereCollider>().enabled = false;
		return one.GetComponent<BubbleBaseScript>();
	}
	#endregion

	#region shot and flight
	public bool GetStrikeState(){
		return isShooting || null == firstScript;
	}

	public void ShootPubble(Vector3 touchWorPos){
		if(!isInitFinish || isShooting || isHiddenFirst || null == firstScript){
			return;
		}
		//as the aiming line: past the cannon limit the limit angle is used
		Vector3 originPos = strikeTransform.position;
		Vector3 dir = new Vector3(touchWorPos.x - originPos.x, touchWorPos.y - originPos.y, 0).normalized;
		int xSign = dir.x < 0 ? -1 : 1;
		float angle = Vector3.Angle(Vector3.up, dir);
		if(angle > touchManager.MaxCannonAngle){
			dir = new Vector3(xSign * Mathf.Sin(Mathf.Deg2Rad * touchManager.MaxCannonAngle), Mathf.Cos(Mathf.Deg2Rad * touchManager.MaxCannonAngle), 0);
		}
		shootDir = dir;
		shootScript = firstScript;
		firstScript = null;
		shootScript.transform.position = new Vector3(originPos.x, originPos.y, BubbleGenerate.Instance.transform.position.z);
		isShooting = true;

		UseShootProp(shootScript.baseBubbleType);
		SlidePlayPanel.Instance.myPlayerRole.PlayShootAnimation();
	}

	//a bought fire or cross prop is spent when fired, one from the skill is not
	private void UseShootProp(PubbleColorType type){
		SHOP_PROP_TYPE propType = SHOP_PROP_TYPE.NULL;
		if(type == PubbleColorType.PUBBLE_FIRE_TYPE){
			propType = SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE;
		}else if(type == PubbleColorType.PUBBLE_CROSS_TYPE){
			propType = SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE;
		}
		if(propType != SHOP_PROP_TYPE.NULL && !IsSkillProp){
			PlayUIScript.Instance.ChangePropLabelNum(propType, true);
		}
		if(type > PubbleColorType.PUBBLE_RED_TYPE){
			IsSkillProp = false;
		}
	}

	private void MoveShootBubble(float moveDis){
		Transform shootTransform = shootScript.transform;
		//half a bubble further: the shot's edge meets the top margin first, and a board sliding onto the shot is not passed
		float reachDis = BubbleGenerate.bubble_width / 2;
		while(isShooting){
			Vector3 pos = shootTransform.position;
			RaycastHit[] raycast = Physics.RaycastAll(pos, shootDir, moveDis + reachDis);
			GameObject hitObject = null;
			Vector3 hitPoint = pos, hitNormal = Vector3.zero;
			float minDistance = moveDis + reachDis;
			for (int i = 0; i < raycast.Length; i++) {
				GameObject obj = raycast[i].collider.gameObject;
				if(obj.tag == "Play Object" || obj.tag == "TutoriPerfabTag" || obj.name == "LeftBorder" || obj.name == "RightBorder" || obj.name == "TopPanelSprite"){
					float hitDis = Vector3.Distance(pos, raycast[i].point);
					if(hitDis <= minDistance){
						minDistance = hitDis;
						hitObject = obj;
						hitPoint = raycast[i].point;
						hitNormal = raycast[i].normal;
					}
				}
			}
			//a board bubble is met where the shot's centre comes one bubble width from its own: the two touch
			foreach(BubbleBaseScript script in BubbleGenerate.Instance.GetAllBubbleScriptArr()){
				float touchDis = TouchDistance(pos, script);
				if(touchDis <= minDistance){
					minDistance = touchDis;
					hitObject = script.gameObject;
					hitPoint = pos + shootDir * touchDis;
				}
			}
			if(hitObject == null){
				shootTransform.position = pos + shootDir * moveDis;
				return;
			}
			if(hitObject.name == "LeftBorder" || hitObject.name == "RightBorder"){
				//turn where the aiming line turns, 0.3 short of the wall along the shot, and fly on for the rest of the step
				moveDis = Mathf.Max(0f, moveDis - minDistance);
				shootTransform.position = hitPoint - shootDir * (0.3f / Mathf.Abs(shootDir.x));
				Vector3 reflectDir = Vector3.Reflect(shootDir, hitNormal);
				shootDir = new Vector3(reflectDir.x, reflectDir.y, 0).normalized;
			}else if(shootScript.baseBubbleType == PubbleColorType.PUBBLE_CROSS_TYPE && hitObject.tag == "Play Object" && hitObject.GetComponent<BubbleBaseScript>().baseBubbleType <= PubbleColorType.PUBBLE_RED_TYPE){
				moveDis = Mathf.Max(0f, moveDis - minDistance);
				shootTransform.position = hitPoint;
				CrossBubble(hitObject.GetComponent<BubbleBaseScript>());
			}else{
				shootTransform.position = hitPoint;
				FinishShoot(hitObject, hitPoint);
			}
		}
	}

	//how far the shot flies before it touches the bubble (0 if they already overlap), or further than any step if its path passes
	private float TouchDistance(Vector3 pos, BubbleBaseScript script){
		if(!script.GetComponent<SphereCollider>().enabled){
			return float.MaxValue;
		}
		Vector3 toCenter = script.transform.position - pos;
		float along = toCenter.x * shootDir.x + toCenter.y * shootDir.y;
		float gap = Mathf.Abs(toCenter.x * shootDir.y - toCenter.y * shootDir.x);
		if(along < 0 || gap >= BubbleGenerate.bubble_width){
			return float.MaxValue;
		}
		return Mathf.Max(0f, along - Mathf.Sqrt(BubbleGenerate.bubble_width * BubbleGenerate.bubble_width - gap * gap));
	}

	//the cross passes through the colour bubbles on its way: each bursts at once and counts as a combo
	private void CrossBubble(BubbleBaseScript crossedScript){
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.CROSS_TYPE);
		crossedScript.RemoveMeFromNeighbourAdjacentObjects();
		crossedScript.HiddenMe();
		crossedScript.SimpleBurst();
		BubbleGenerate.Instance.CrossCheckBurstTimes(crossedScript.transform.position);
	}

	private void FinishShoot(GameObject hitObject, Vector3 hitPoint){
		BubbleBaseScript landScript = shootScript;
		shootScript = null;
		if(hitObject.tag == "TutoriPerfabTag"){
			hitObject.GetComponentInParent<TutorAnimScript>().StopTutor();
			ObjectPoolManager.getInstance().freeGameObject(landScript.gameObject);
		}else if(landScript.baseBubbleType == PubbleColorType.PUBBLE_CROSS_TYPE){
			//the cross leaves at the top or at a bubble it does not burst: what it cut loose drops
			ObjectPoolManager.getInstance().freeGameObject(landScript.gameObject);
			BubbleGenerate.Instance.CheckAllNeedDropBubble();
		}else{
			landScript.transform.parent = BubbleGenerate.Instance.transform;
			landScript.GetComponent<SphereCollider>().enabled = true;
			if(hitObject.name == "TopPanelSprite"){
				landScript.ICollideTopMargin();
				if(!landScript.isMarkBurst){
					ManageBottomBubble.Instance.insert(landScript);
				}
			}else{
				landScript.ICollideOtherBubble(hitObject, shootDir, hitPoint);
			}
		}
		PlayModelLogic.Instance.ManageKindModelLogic();
		CheckDeadLine();
		isShooting = false;
	}

	//the lowest row under the dead line after a landing loses the round
	private void CheckDeadLine(){
		if(!isOpenCollide || !SlidePlayPanel.Instance.IsCanShootBubbleState()){
			return;
		}
		if(ManageBottomBubble.Instance.checkMinBubblePositionHit(SlidePlayPanel.Instance.GetDeadLinePos().y)){
			SlidePlayPanel.Instance.StopSlide();
			SlidePlayPanel.Instance.myPlayerRole.PlayFailAnimation();
			if(LimitManager.Instance.IsLimitModel){
				PlayUIScript.Instance.LimitAddGold();
			}
		}
	}
	#endregion

	#region skill and win bonus
	//once per removed bubble
	public void CountShootNum(){
		if(null == skillButton){
			skillButton = GameObject.Find("JiNeng").GetComponentInParent<SkillButton>();
		}
		if(null != skillButton){
			skillButton.AccumulateMorale();
		}
	}

	public void ShowCountWinScore(int remainNum){
		StartCoroutine(OrderExtraDrop(remainNum));
	}

	//each remaining step or second is taken off and pops one bonus bubble
	private IEnumerator OrderExtraDrop(int remainNum){
		float interval = 0.1f;
		if(interval * remainNum > 3f){
			interval = 3f / remainNum;
		}
		for (int i = 0; i < remainNum; i++) {
			PlayModelLogic.Instance.ShowExtraTimeOrStep();
			PubbleColorType colorType = (PubbleColorType)Random.Range((int)PubbleColorType.PUBBLE_YELLOW_TYPE, (int)PubbleColorType.PUBBLE_RED_TYPE + 1);
			BubbleBaseScript dropScript = CreateBubble(colorType, firstTransform);
			dropScript.StartCoroutine(dropScript.ExtraDrop());
			yield return new WaitForSeconds(interval);
		}
	}
	#endregion
}
