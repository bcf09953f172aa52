/*
 * Drives a gift purchase dialog. Start covers the UI and hides the role action. The buy button
 * passes shopPropType to the recharge singleton with a success and a fail callback. On success,
 * BuySuccessDelegate grants the configured awards, records the purchase and closes the dialog.
 * PlayCloseEffectEnd runs the assigned close delegate, restores the role action and destroys the
 * dialog object.
 */
using UnityEngine;

public class GiftScript : UIDlgEffectScript {

	/// <summary>
	/// Stays null unless AssignCloseDelegate sets it, and PlayCloseEffectEnd checks for that.
	/// </summary>
	public NotificationManager.NoParamFunc GiftCloseDelegate;
	
	public SHOP_PROP_TYPE shopPropType;
	
	void Start () {
		NotificationManager.CoverUI();
		NotificationManager.HiddenRoleAction();
	}
	
	public void CloseButton()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		PlayUICloseEffect();
		NotificationManager.RemoveUI();
	}
	
	public void PlayCloseEffectEnd()
	{
		if(GiftCloseDelegate != null)
		{
			GiftCloseDelegate();
		}
		NotificationManager.ShowRoleAction();
		Destroy(this.gameObject);
	}
	
	public void AssignCloseDelegate(NotificationManager.NoParamFunc func)
	{
		GiftCloseDelegate = func;
	}
	
	/**
	 * 购买
	 */
	public void BuyButtonAction()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		
		RechargeInstanse.GetInstance().RechargeFunc(shopPropType, BuySuccessDelegate, HandleBuyFail);
	}
	
	public void BuySuccessDelegate()
	{
		// If the big gift is already bought, the success callback grants nothing and shows no tip.
		if(shopPropType == SHOP_PROP_TYPE.SHOP_BIG_GIFT_TYPE && CheckBigGiftBought.CheckBigGiftIsBought())
			return;
		GiftInfo giftInfo = Configuration.GetCorrectGiftInfo(shopPropType);
		string givenNumString = string.Empty;
		// Grants each award and builds the tip text from entries of the form "icon,xN". Two awards
		// of 3 and 5 give "a,x3|b,x5", with the bar only between entries.
		for(int i = 0; i < giftInfo.awardTypes.Length; i ++)
		{
			givenNumString += Configuration.GetKindPropSpriteName(giftInfo.awardTypes[i]);
			givenNumString += ",x";
			givenNumString += giftInfo.awardNums[i] + "";
			if(i < (giftInfo.awardTypes.Length - 1))
			{
				givenNumString += "|";
			}
			UserInstanse.GetInstance().AddKindPropNum(giftInfo.awardTypes[i], giftInfo.awardNums[i]);
		}
		
		if(shopPropType == SHOP_PROP_TYPE.SHOP_ONE_GIFT_TYPE)
		{
			//一关礼包
			PlayerPrefs.SetInt("OneGift", 1);
			
			// LevelUI's CheckThreeGift destroys the one-gift button once CheckBigGiftBought
			// reports that gift bought.
			GameObject.Find("LevelSceneUI").SendMessage("CheckThreeGift");
			
			CloseButton();
		}
		else if(shopPropType == SHOP_PROP_TYPE.SHOP_BIG_GIFT_TYPE)
		{
			//畅玩礼包
			UserInstanse.GetInstance().powerConstant = 10;
			DialogManager.BuyPowerSuccess();
			
			string playKey = "playrole4";
			string keyLevel = "playrole4level4";
			
			// The role is granted only if its key is not already set, and only then is its icon
			// appended to the tip.
			if(PlayerPrefs.GetInt(playKey, 0) <= 0)
			{
				PlayerPrefs.SetInt(playKey, 1);
				PlayerPrefs.SetInt(keyLevel, 0);
				givenNumString += "|gangtie_icon,x1";
			}
			
			PlayerPrefs.SetInt("GigGiftBought", 1);
			CloseButton();
		}
		
		// The tip is shown for every gift type, but only the two types above close the dialog.
		DialogManager.ShowGoodTips(givenNumString);
	}
	
	public void HandleBuyFail()
	{
		//支付失败
	}
}
