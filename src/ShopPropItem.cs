/*
 * One row in a shop list. Start parses the row index from the GameObject name after its first four
 * characters, loads prop or money item info depending on isPropList, and removes the row when the
 * item is missing or hidden. Prop rows pay with gold directly, or open a confirm dialog when
 * RechargeInstanse.PopPropItemConfirm is set. Money rows go through RechargeInstanse and credit
 * extraNum gold on success. Each tap is counted with DataEyeManager.
 */
using UnityEngine;

public class ShopPropItem : MonoBehaviour {
	
	public UISprite iconSprite;
	
	public UILabel numLabel;
	
	public UILabel descLabel;
	
	public UILabel priceLabel;
	
	private ShopItemInfo itemInfo;
	
	public bool isPropList = true ;
	
	// Use this for initialization
	void Start () {
		
		string itemIndexStr = gameObject.name.Substring ( 4 ) ;
		
		int itemIndex = int.Parse ( itemIndexStr ) ;
		
		if ( isPropList ) {
			itemInfo = Configuration.Instance.GetShopPropInfoByIndex ( itemIndex ) ;
		}else {
			itemInfo = Configuration.Instance.GetShopMoneyInfoByIndex ( itemIndex ) ;
		}
		

		
		// An itemShow of 0 removes the row from the list.
		if ( itemInfo == null || itemInfo.itemShow == 0 ) {
			Destroy ( gameObject ) ;
		}else {
			ShowCorrectInfo () ;
		}
		
	}
	
	private void ShowCorrectInfo () {
		
		iconSprite.spriteName = itemInfo.iconString ;
		
		if ( isPropList ) {
			numLabel.text = ( "x" + UserInstanse.GetInstance ().GetKindPropNum ( itemInfo.shopPropType ) ) ;
		}else {
			// Money rows remove the label's parent object, so no count is shown.
			Destroy( numLabel.transform.parent.gameObject );
		}
		
		
		descLabel.text = itemInfo.itemDesc ;
		
		priceLabel.text = itemInfo.itemPrice.ToString () ;
		
	}
	
	public void BuyButtonAction () {
		
		SoundManager.Instance.PlayKindAudio ( AUDIO_TYPE.TOUCH_TYPE ) ;
		
		if ( isPropList ) {
			this.BuyPropGoods () ;
		}else{
			this.BuyMoneyGoods () ;
		}
		
		// Counted after the purchase attempt for either list, whether or not the purchase went
		// through.
		DataEyeManager.CountGoodsEvent ( itemInfo.shopPropType , Data_GOODS_STATE.DATA_GOODS_TOUCH ) ;
	}
	
	private void BuyPropGoods () {
		
		if ( !RechargeInstanse.PopPropItemConfirm) {
			
			if ( UserInstanse.GetInstance ().GetPlayerMoney () >= itemInfo.itemPrice ) {
				
				UserInstanse.GetInstance ().UsePlayerMoney ( itemInfo.itemPrice ) ;
				
				UserInstanse.GetInstance ().AddKindPropNum (itemInfo.shopPropType , itemInfo.itemNumber ) ;
				

				string tipStr = Configuration.GetKindPropSpriteName(itemInfo.shopPropType ) + ",x" + itemInfo.itemNumber.ToString () ;
				
				DialogManager.ShowGoodTips ( tipStr ) ;
				
				
				numLabel.text = ( "x" + UserInstanse.GetInstance ().GetKindPropNum ( itemInfo.shopPropType ) ) ;
				DataEyeManager.CountGoodsEvent ( itemInfo.shopPropType  , Data_GOODS_STATE.DATA_GOODS_BUY_FIN) ;
				//购买道具
				TaskDayInstance.Instance.CountTaskNum ( TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE ) ;
				//购买特价道具
				if ( itemInfo.shopPropType == TaskDayInstance.Instance.GetCorrectTaskInfo ( (int)TASK_TYPE.TASK_RULE_BUY_GOODS_TYPE ).TaskRulePropType ) {
					TaskDayInstance.Instance.CountTaskNum ( TASK_TYPE.TASK_RULE_BUY_GOODS_TYPE ) ;
				}
				
			}else{
				//现在的需求改成新弹出框
				SendMessageUpwards ( "OpenMoneyList" ) ;
				
			}
			
		}else{
			
			// The confirm dialog handles payment; BuyItemSuccessCallback refreshes the count
			// shown, and ReshowCallback opens the money dialog.
			DialogManager.ShowBuyItemConfirm ( itemInfo.shopPropType , BuyItemSuccessCallback , null , ReshowCallback ) ;
			
		}
		
	}
	
	public void ReshowCallback () {
		DialogManager.PopBuyMoneyDialog ( true , null , true ) ;
	}
	
	public void BuyItemSuccessCallback () {
		numLabel.text = ( "x" + UserInstanse.GetInstance ().GetKindPropNum ( itemInfo.shopPropType ) ) ;
	}
	
	private void BuyMoneyGoods () {
		
		RechargeInstanse.GetInstance ().RechargeFunc ( this.itemInfo.shopPropType , 
			                                            new RechargeInstanse.RechargeSuccessDelegate ( HandleBuyMoney ) ,
			                                            new RechargeInstanse.RechargeFailDelegate ( HandleBuyFail ) ) ;
		
	}
	
	public void HandleBuyMoney () {
		
		// extraNum is the amount of gold credited, shown in the tip with the award-money sprite.
		UserInstanse.GetInstance ().AddPlayerMoney ( this.itemInfo.extraNum ) ;
		string tipStr = Configuration.GetKindPropSpriteName ( SHOP_PROP_TYPE.AWARD_MONEY_TYPE ) + ",x" + itemInfo.extraNum.ToString () ;
		
		DialogManager.ShowGoodTips ( tipStr ) ;
	}


	public void HandleBuyFail () {

	}


	
}
