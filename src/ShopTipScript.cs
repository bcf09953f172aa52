/*
 * Quantity picker for buying a prop with gold. InitByItemType stores the item and callbacks and
 * starts at one pack, the plus and minus buttons change the pack count, and BuyAction charges the
 * price times the packs. When gold is short the dialog hides itself, opens the money dialog and
 * comes back through ShowSelf. Closing removes the UI cover and then runs the end callback.
 */
using UnityEngine;

public class ShopTipScript : UIDlgEffectScript {
	
	public UISprite ItemIconSprite ;
	
	public UILabel ItemPackNumLabel ;
	
	public UILabel ItemTotalPrice ;
	
	public UILabel ItemDescLabel ;
	
	public UILabel ItemBuyNum ;
	
	private ShopItemInfo itemInfo ;
	
	private int buyPackNum ;
	
	private DialogManager.BuyItemSuccessFunc succesCallBack ;
	
	private DialogManager.BuyItemEndFunc endCallBack ;
	
	private DialogManager.ReShowBuyItemFunc reshowCallBack ;
	void Start () {
		//屏蔽UI
		NotificationManager.CoverUI ();
		
		//在游戏场景中
		if ( GameObject.Find ( "PlayLayer" ) != null )	{
			// Inside the play scene the dialog is shifted to local x -10.
			gameObject.transform.localPosition = new Vector3 ( -10 , 0 , 0 )  ;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CloseAction () {
		this.PlayUICloseEffect () ;
	}
	
	public void DestoryUI (){
		//显示UI
		NotificationManager.RemoveUI () ;
		
		// The end callback runs on every close, after the UI cover is removed, whether or not
		// anything was bought.
		if ( endCallBack != null ) { 
			endCallBack () ;
		}
		
		Destroy ( gameObject ) ;
	}
	
	/// <summary>
	/// The labels follow buyPackNum: 3 packs at price 20 with 5 items each show 3, 60 and x15.
	/// </summary>
	private void RefreshBuyPackNum () {
		if ( ItemBuyNum != null ){
			ItemBuyNum.text = "" + buyPackNum ;
		}
		
		if ( ItemTotalPrice != null ){
			int total = buyPackNum * itemInfo.itemPrice ;
			ItemTotalPrice.text  = "" + total ;
		}
		
		if ( ItemPackNumLabel != null ){
			ItemPackNumLabel.text = "x" + itemInfo.itemNumber * buyPackNum ; 
		}
	}
	
	/*
	 * type 物品类型
	 * succur  回调函数
	 * end 退出回调函数
	 */
	public void InitByItemType ( SHOP_PROP_TYPE type , DialogManager.BuyItemSuccessFunc succesFunc = null , DialogManager.BuyItemEndFunc endFunc = null ,
		                         DialogManager.ReShowBuyItemFunc reshowFunc = null ) {
		
		this.succesCallBack = succesFunc ;
		
		this.endCallBack = endFunc ;
		
		this.reshowCallBack = reshowFunc ;
		
		itemInfo = Configuration.Instance.GetShopItemInfoByType ( type ) ;
		
		buyPackNum = 1 ;
		
		// The callbacks are stored even when the item lookup fails.
		if ( itemInfo == null ){
			//设置错误，退出
			return ;
		}
		
		if ( ItemIconSprite != null ){
			ItemIconSprite.spriteName = itemInfo.iconString ;
		}
		
		if ( ItemDescLabel != null ){
			ItemDescLabel.text = itemInfo.itemDesc ;
		}
		
		RefreshBuyPackNum () ;
	}
	
	public void BuyNumPlus () {
		buyPackNum++ ;
		RefreshBuyPackNum () ;
	}
	
	public void BuyNumMinus (){
		
		buyPackNum-- ;
		// Clamped to at least one pack.
		if ( buyPackNum <= 0 ){
			buyPackNum = 1 ;
		}
		RefreshBuyPackNum () ;
	}
	
	public void BuyAction () {
		//花瓣不少于包裹的价格
		if ( UserInstanse.GetInstance().GetPlayerMoney () >= itemInfo.itemPrice * buyPackNum ){
			
			UserInstanse.GetInstance().UsePlayerMoney ( itemInfo.itemPrice * buyPackNum ) ;
			
			UserInstanse.GetInstance().AddKindPropNum ( itemInfo.shopPropType , itemInfo.itemNumber * buyPackNum ) ;
			
			string tipStr = Configuration.GetKindPropSpriteName( itemInfo.shopPropType ) + ",x" + (itemInfo.itemNumber * buyPackNum).ToString () ;
			
			DialogManager.ShowGoodTips ( tipStr ) ;
			DataEyeManager.CountGoodsEvent ( itemInfo.shopPropType  , Data_GOODS_STATE.DATA_GOODS_BUY_FIN) ;
			TaskDayInstance.Instance.CountTaskNum ( TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE ) ;
			if ( itemInfo.shopPropType == TaskDayInstance.Instance.GetCorrectTaskInfo ( (int)TASK_TYPE.TASK_RULE_BUY_GOODS_TYPE ).TaskRulePropType ) {
				TaskDayInstance.Instance.CountTaskNum ( TASK_TYPE.TASK_RULE_BUY_GOODS_TYPE ) ;
			}
			// The success callback runs only after gold, props, analytics and tasks are updated,
			// and the dialog stays open.
			if ( succesCallBack != null ){
				succesCallBack () ;
			}
			
		}else{
			// The dialog is hidden rather than destroyed, so its pack count and callbacks survive
			// until ShowSelf reactivates it from the money dialog.
			this.gameObject.SetActive ( false );
			DialogManager.PopBuyMoneyDialog ( false , ShowSelf , true ) ;
		}
	}
	
	private void ShowSelf () {
		// The caller's reshow callback runs before the dialog reappears.
		if ( reshowCallBack != null ){
			reshowCallBack () ;
		}
		this.gameObject.SetActive( true );
	}
}
