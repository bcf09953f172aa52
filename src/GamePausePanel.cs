/*
 * Drives the pause dialog shown during a level. Awake wires the continue, replay, home and
 * small-gift buttons through UIEventListener. Start pauses the TouchManager on the TouchLayer
 * object and shows only the add-time or add-step purchase button that fits the current play mode.
 * Continue resumes touch and sliding, then destroys the panel. The other handlers restart the
 * level, return to LevelScene, spend player money on a prop, or grant the items of a small gift
 * bought through RechargeInstanse.
 */
using UnityEngine;

public class GamePausePanel : MonoBehaviour
{
	//Button
	public GameObject continueBtn;
	public GameObject againBtn;
	public GameObject homeBtn;
	//道具按钮
	public GameObject BuyTimeBtn;
	public GameObject BuyStepBtn;
	//小礼包
	public GameObject BuySmallGiftBtn;
	
	//购买步数
	public int BuyStepPrice = 120;
	//购买时间
	public int BuyTimePrice = 120;
	
	/// <summary>
	/// 注入按钮操作
	/// </summary>
	void Awake()
	{
		// Handlers are attached in Awake so they exist before any click. Assigning onClick with =
		// replaces any handler already on that listener rather than adding to it. BuyTimeBtn and
		// BuyStepBtn get no handler here.
		UIEventListener.Get(continueBtn).onClick = continueBtnClick;
		UIEventListener.Get(againBtn).onClick = againBtnClick;
		UIEventListener.Get(homeBtn).onClick = homeBtnClick;
		//小礼包
		UIEventListener.Get(BuySmallGiftBtn).onClick = BuySmallGiftAction;
	}
	
	// Use this for initialization
	void Start()
	{
		//停止加载 避免之前还加载着直接退出
		GameObject touchLayer = GameObject.Find("TouchLayer");
		// The pause is skipped without error if no object is named TouchLayer or it has no
		// TouchManager, so the panel still opens.
		if (touchLayer != null)
		{
			TouchManager touchManger = touchLayer.GetComponent<TouchManager>();
			if (touchManger != null)
			{
				touchManger.Pause();
			}
		}
		
		// Each purchase button is left untouched when its reference is unset. A mode that is
		// neither time- nor step-based hides both buttons.
		if (BuyTimeBtn != null)
		{
			if (PlayModelLogic.Instance.IsTimeType())
			{
				BuyTimeBtn.SetActive(true);
			}
			else
			{
				BuyTimeBtn.SetActive(false);
			}
		}
		if (BuyStepBtn != null)
		{
			if (PlayModelLogic.Instance.IsStepType())
			{
				BuyStepBtn.SetActive(true);
			}
			else
			{
				BuyStepBtn.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// 继续游戏
	/// </summary>
	/// <param name="button">Button.</param>
	private void continueBtnClick(GameObject button)
	{
		//开始加载
		GameObject touchLayer = GameObject.Find("TouchLayer");
		// Mirrors the pause in Start: touch resumes first, then the slide restarts and the panel
		// destroys itself.
		if (touchLayer != null)
		{
			TouchManager touchManger = touchLayer.GetComponent<TouchManager>();
			if (touchManger != null)
			{
				touchManger.Continue();
			}
		}
		
		//点击封印
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		
		//恢复滑动关卡
		SlidePlayPanel.Instance.RestartSlide();
		//设置成激活状态消失
		Destroy(gameObject);
		//删除不用的资源
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// 重新开始游戏
	/// </summary>
	/// <param name="button">Button.</param>
	private void againBtnClick(GameObject button)
	{
		//限时模式
		LimitManager.Instance.RestartLimitBarr();
		//重玩
		DialogManager.StartPlayBarrByPower();
	}
	
	/// <summary>
	/// 返回选关界面
	/// </summary>
	/// <param name="button">Button.</param>
	private void homeBtnClick(GameObject button)
	{
		// Going home calls RestoreLimitBarr, while replay calls RestartLimitBarr.
		// LosePanel.CloseDlgEnd uses the same pairing.
		LimitManager.Instance.RestoreLimitBarr();
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		DialogManager.LoadNextScene("LevelScene");
		//暂停型失败
		DataEyeManager.CountDataEyeEvent(Data_Count_Type.BARR_PAUSE_BACK);
	}
	
	//暂停时 花钱直接让本关通关
	public void BuyThreeStarAction()
	{
		//钻石购买
		RechargeInstanse.GetInstance().RechargeFunc(SHOP_PROP_TYPE.SHOP_CROSS_BARR_TYPE, DisplayBuyThreeStarActionSuccess, null);
	}
	
	/// <summary>
	/// Success callback given to RechargeFunc by BuyThreeStarAction. It removes the pause panel,
	/// sets the level's star count to three, then opens the win dialog.
	/// </summary>
	public void DisplayBuyThreeStarActionSuccess()
	{
		GameObject.Destroy(gameObject);
		PlayUIScript.Instance.SetStarNum(3);
		//打开胜利界面
		DialogManager.PopWinTipDialog();
	}
	
	/// <summary>
	/// 购买增加时间
	/// </summary>
	public void BuyTimeBtnAction()
	{
		int price = BuyTimePrice;
		
		// Money is checked before any side effect. On success the daily task count, the deduction,
		// the time grant and the goods event run in that order. On shortage only the money shop
		// opens; for example, with price 120 and 100 in hand nothing is deducted.
		if (UserInstanse.GetInstance().GetPlayerMoney() >= price)
		{
			TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE);
			UserInstanse.GetInstance().UsePlayerMoney(price);
			// extraNum from the add-time prop entry sets how much time is added; the price comes
			// from BuyTimePrice alone.
			ShopItemInfo propInfo = Configuration.Instance.GetBeforePropInfo(SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE);
			PlayModelLogic.Instance.AddTimeWhenPause(propInfo.extraNum);
			
			DataEyeManager.CountGoodsEvent(SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE, Data_GOODS_STATE.DATA_GOODS_BUY_FIN);
			
		}
		else
		{
			DialogManager.PopBuyMoneyShopDialog();
		}
	}
	
	/// <summary>
	/// 购买增加步数
	/// </summary>
	public void BuyStepBtnAction()
	{
		int price = BuyStepPrice;
		
		// Same flow as BuyTimeBtnAction, using BuyStepPrice and the add-step prop entry.
		if (UserInstanse.GetInstance().GetPlayerMoney() >= price)
		{
			TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE);
			UserInstanse.GetInstance().UsePlayerMoney(price);
			ShopItemInfo propInfo = Configuration.Instance.GetBeforePropInfo(SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE);
			PlayModelLogic.Instance.AddStepWhenPause(propInfo.extraNum);
			
			DataEyeManager.CountGoodsEvent(SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE, Data_GOODS_STATE.DATA_GOODS_BUY_FIN);
		}
		else
		{
			DialogManager.PopBuyMoneyShopDialog();
		}
	}
	
	//购买小礼包 opengl显示 人民币换钻石
	private void BuySmallGiftAction(GameObject button)
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		// When this flag is set, a dialog opens instead of a direct recharge. Otherwise success
		// goes to BuySmallGiftSuccessDelegate and failure goes to the empty
		// HandleSmallGiftBuyFail.
		if (RechargeInstanse.IsShowDlgWhenPauseBuySmallGift)
		{
			DialogManager.PopSmallGiftDialog(-10f);
		}
		else
		{
			RechargeInstanse.GetInstance().RechargeFunc(SHOP_PROP_TYPE.SHOP_SMALL_GIFT_TYPE, BuySmallGiftSuccessDelegate, HandleSmallGiftBuyFail);
		}
	}
	
	//购买或支付操作失败
	public void HandleSmallGiftBuyFail()
	{
		
	}
	//小礼物购买成功
	public void BuySmallGiftSuccessDelegate()
	{
		//购买成功赠送道具
		GiftInfo giftInfo = Configuration.GetCorrectGiftInfo(SHOP_PROP_TYPE.SHOP_SMALL_GIFT_TYPE);
		// Builds the tip text while granting each award: sprite name, ",x", count, with entries
		// joined by "|". Two awards of 3 and 5 give "A,x3|B,x5". awardNums is read by the same
		// index as awardTypes.
		string buyGoods = string.Empty;
		for (int i = 0; i < giftInfo.awardTypes.Length; i++)
		{
			buyGoods += Configuration.GetKindPropSpriteName(giftInfo.awardTypes[i]);
			buyGoods += ",x";
			buyGoods += giftInfo.awardNums[i].ToString();
			if (i < giftInfo.awardTypes.Length - 1)
			{
				buyGoods += "|";
			}
			UserInstanse.GetInstance().AddKindPropNum(giftInfo.awardTypes[i], giftInfo.awardNums[i]);
		}
		// The bottom prop bar is refreshed after all awards are added, so it shows the new counts.
		PlayUIScript.Instance.RefreshBottomPropDisplay();
		DialogManager.ShowGoodTips(buyGoods);
	}
}
