/*
 * Drives one in-game prop button along the bottom bar: it shows the owned count (or a plus sign at
 * zero), a lock or selection mark, and on press either uses the prop or buys it. Start caches
 * config, refreshes the display and starts CheckState, which keeps presses ignored until the play
 * UI reports its end-show state. Fire and cross props fire at once through StrikeManager. Hammer,
 * brush and lock line are toggles kept in UserInstanse, and Update redraws their scale and mark
 * every frame from that shared state. Buying either spends coins directly and then re-enters
 * BottomPropAction, or opens a confirm dialog whose callbacks refresh the display and resume play.
 */
using UnityEngine;
using System.Collections;

public class BottomPropItem : MonoBehaviour {

	public GameObject plusImg;
	
	public UILabel numberLabel;
	
	/// <summary>
	/// Shop entry for this prop; BuyBottomProp reads its price, bundle size and type.
	/// </summary>
	private ShopItemInfo bottomInfo;
	
	public SHOP_PROP_TYPE bottomPropType;
	
	private Transform myTransform;

	public UIButtonScale buttonScaleScript;

	public GameObject markObject;

	public GameObject lockObject;

	/// <summary>
	/// Becomes true only once CheckState sees the end-show state; until then BottomPropAction
	/// returns at once.
	/// </summary>
	private bool isStop = false;
	void Start () {
		myTransform = this.transform;
		ShowCorrectLabel();
		ShowCorrectState ();
		// Fetched after the first refresh, but BuyBottomProp is reached only after isStop turns
		// true, at least 1.5 s later, so bottomInfo is set by then.
		bottomInfo = Configuration.Instance.GetBottomPropInfo(bottomPropType);

		CountBottomPropEvent ();
		/* in order to receive trigger message to play effect*/
		buttonScaleScript.enabled = false;
		StartCoroutine (CheckState ());
	}
	
	public void RefreshDisplay()
	{
		ShowCorrectLabel();
		ShowCorrectState ();
	}
	
	private void ShowCorrectLabel()
	{
		int curTotalNum = UserInstanse.GetInstance().GetKindPropNum(bottomPropType);
		numberLabel.text = curTotalNum.ToString();
		
		if(curTotalNum <= 0)
		{
			numberLabel.gameObject.SetActive(false);
			if(plusImg != null)
			{
				plusImg.SetActive(true);
			}
		}else
		{
			numberLabel.gameObject.SetActive(true);
			if(plusImg != null)
			{
				plusImg.SetActive(false);
			}
		}	
	}

	/// <summary>
	/// Applied after ShowCorrectLabel so that a locked item hides the count and plus sign the label
	/// step may have just shown.
	/// </summary>
	private void ShowCorrectState()
	{
		bool isUnLock = false;
		if (RechargeInstanse.AllItemUnlocked) {
			isUnLock = true;
		} else {
			isUnLock = TuitionManager.Instance.PropIsUnlock(bottomPropType);
		}
		if (!isUnLock) {
			lockObject.SetActive (true);	
			markObject.SetActive(false);
			numberLabel.gameObject.SetActive(false);
			if(plusImg != null)
			{
				plusImg.SetActive(false);
			}	
		} else {
			lockObject.SetActive(false);
			GetComponent<UISprite>().color = new Color(1,1,1);	
		}

		// A shoot-line prop already chosen for this level counts as spent: it gets its mark and,
		// like a locked item, loses its UIButton below.
		if (isUnLock) {
			if (bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE) {
				if (UserInstanse.GetInstance ().IsUsedKindProp (bottomPropType)) {
					isUnLock = false;
					markObject.SetActive(true);	
				}
			}
		}

		if (!isUnLock) {
			// Removing the button component stops further presses for the rest of this object's
			// life; later refreshes do not add it back.
			Object.Destroy(GetComponent<UIButton>());		
		}
	}

	public void BottomPropAction()
	{
		/* judge it is in playing state*/
		if (!isStop || !SlidePlayPanel.Instance.isTargetShowMiddle) {
			Debug.LogError("BBBB");
			return;		
		}
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		// With stock, the prop is used; with none, any hammer, brush or lock-line toggle is
		// cleared first and a purchase is started.
		if(UserInstanse.GetInstance().GetKindPropNum(bottomPropType) > 0)
		{
			if(bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE
			   || bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE
			   || bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE
			   || bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE
			   || bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE
			   )
			{
				UseBubbleProp();
			}
			else
			{
				UseCardProp();
				// Using a card-type prop drops any pending toggle prop so that two props are not
				// armed at once.
				CancleThreePropState();
			}

			if(bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE)
			{
				TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_USE_PROP_GOODS_TYPE);		
			}
		}else
		{
			CancleThreePropState();
			BuyBottomProp();
		}
		
		// Runs after both paths so the count shows what was used or bought.
		ShowCorrectLabel();
	}
	
	private void UseBubbleProp()
	{
		PubbleColorType emissionType = PubbleColorType.PUBBLE_EMPTY_TYPE;
		if(bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE)
		{
			emissionType = PubbleColorType.PUBBLE_FIRE_TYPE;
			StrikeManager.Instance.ExecuteEmissionPropPubble(emissionType);
			CancleThreePropState();
		}
		else if(bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE)
		{
			emissionType = PubbleColorType.PUBBLE_CROSS_TYPE;
			StrikeManager.Instance.ExecuteEmissionPropPubble(emissionType);
			CancleThreePropState();
		}
		else if(bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE)
		{
			AddOriginProp();
		}else if(bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE)
		{
			AddOriginProp();
		}else if(bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE)
		{
			AddOriginProp();
		}
	}

	/// <summary>
	/// Checks brush, then lock line, then hammer, and clears only the first one found selected; at
	/// most one toggle is cleared per call.
	/// </summary>
	private void CancleThreePropState()
	{		
		if(UserInstanse.GetInstance().IsUsedKindProp(SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE))
		{
			UserInstanse.GetInstance().UseOrCancleBeforePropNum(SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE, false);
		}else if(UserInstanse.GetInstance().IsUsedKindProp(SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE))
		{
			UserInstanse.GetInstance().UseOrCancleBeforePropNum(SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE, false);
		}else if(UserInstanse.GetInstance().IsUsedKindProp(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE))
		{
			UserInstanse.GetInstance().UseOrCancleBeforePropNum(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE, false);
		}
	}

	/// <summary>
	/// Toggles this prop: a second press clears it, while a first press clears another selected
	/// toggle before selecting this one.
	/// </summary>
	private void AddOriginProp()
	{
		if(UserInstanse.GetInstance().IsUsedKindProp(bottomPropType))
		{
			UserInstanse.GetInstance().UseOrCancleBeforePropNum(bottomPropType, false);
		}
		else
		{
			CancleThreePropState();
			UserInstanse.GetInstance().UseOrCancleBeforePropNum(bottomPropType, true);
		}	
	}
	
	private void UseCardProp()
	{
		// Marks the card prop as used (true) and redraws at once, so a shoot line gets its mark
		// and loses its button right away.
		UserInstanse.GetInstance().UseOrCancleBeforePropNum(bottomPropType, true);
		ShowCorrectLabel();
		ShowCorrectState ();
	}
	
	private void BuyBottomProp()
	{
		// With no confirm dialog, the purchase happens immediately. For example, coins 500 and
		// itemPrice 300 leave 200 coins and add itemNumber of the prop, then BottomPropAction runs
		// again and now finds stock to use.
		if(!RechargeInstanse.PopPropItemConfirm)
		{
			if(UserInstanse.GetInstance().GetPlayerMoney() >= bottomInfo.itemPrice)
			{
				TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE);
				UserInstanse.GetInstance().UsePlayerMoney(bottomInfo.itemPrice);
				UserInstanse.GetInstance().AddKindPropNum(bottomInfo.shopPropType, bottomInfo.itemNumber);
				ShowCorrectLabel();
				BottomPropAction();

				CountBottomPropEvent();
				CountBuyPayGoods();
			}else
			{
				SlidePlayPanel.Instance.StopSlide();
				DialogManager.PopBuyMoneyShopDialog(null);
			}
		}else
		{
			DialogManager.ShowBuyItemConfirm(bottomInfo.shopPropType, 
			                                 new DialogManager.BuyItemSuccessFunc(BuyItemSuccessCallback), 
			                                 new DialogManager.BuyItemEndFunc(BuyItemEndCallback), 
			                                 null);
		}

		// While the confirm dialog is open, sliding and touch input are paused; BuyItemEndCallback
		// undoes both.
		if (RechargeInstanse.PopPropItemConfirm && SlidePlayPanel.Instance.IsCanShootBubbleState()) {
			SlidePlayPanel.Instance.StopSlide();
			GameObject tchObj = GameObject.Find("TouchLayer");
			if(tchObj != null)
			{
				TouchManager tm = tchObj.GetComponent<TouchManager> ();
				if (tm != null) {
					tm.Pause();
				}
			}
		}

	}

	public void BuyItemSuccessCallback()
	{
		RefreshDisplay ();	
	}

	public void BuyItemEndCallback()
	{
		GameObject tchObj = GameObject.Find("TouchLayer");
		if(tchObj != null)
		{
			TouchManager tm = tchObj.GetComponent<TouchManager> ();
			if (tm != null) {
				tm.Continue();
			}
		}
		SlidePlayPanel.Instance.RestartSlide();	
	}

	void Update()
	{
		// Only the three toggle props are redrawn each frame: selected is 1.2 scale on x and y
		// with the mark shown, unselected is scale 1 with the mark hidden.
		if(bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE ||
		   bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE ||
		   bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE)
		{
			if(UserInstanse.GetInstance().IsUsedKindProp(bottomPropType))
			{			
				myTransform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
				markObject.SetActive(true);
			}else{
				myTransform.localScale = Vector3.one;
				markObject.SetActive(false);
			}
		}


	}

	/// <summary>
	/// Removes one from stock only for cross or fire, the props that fire at once, and only when
	/// isuse is true. It acts on the given type, not this item's own type, and then refreshes the
	/// display.
	/// </summary>
	public void UseBubbleProp(SHOP_PROP_TYPE type, bool isuse = true) {
		if (isuse) {
			if (type == SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE || type == SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE) {
					UserInstanse.GetInstance().CutKindPropNum(type, 1);
			}
		}
		ShowCorrectState();
		ShowCorrectLabel();
		CountBottomPropEvent();
	}
	/*data eye count prop use event*/
	private void CountBottomPropEvent()
	{
		// A use event is sent only for the shoot line, and only while it is marked used.
		if(bottomPropType == SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE)
		{
			if(UserInstanse.GetInstance().IsUsedKindProp(bottomPropType))
			{
				DataEyeManager.CountGoodsEvent(bottomPropType, Data_GOODS_STATE.DATA_GOODS_USE);
			}		
		}
	}

	private void CountBuyPayGoods()
	{
		DataEyeManager.CountGoodsEvent(bottomPropType, Data_GOODS_STATE.DATA_GOODS_BUY_FIN);
	}

	IEnumerator CheckState()
	{
		// Polling starts after 1 s and repeats every 0.2 s. Once the end-show state is seen, a
		// further 0.5 s wait comes before presses and the press-scale effect are enabled.
		yield return new WaitForSeconds (1.0f);
		while (!isStop) {
			if (PlayUIScript.Instance.GetShowEndState ()) {
				yield return new WaitForSeconds (0.5f);
				isStop = true;	
				buttonScaleScript.enabled = true;	
			}
			yield return new WaitForSeconds(0.2f);
		}	
	}
}
