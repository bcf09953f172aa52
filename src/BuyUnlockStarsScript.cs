/*
 * Runs a star-priced unlock: the caller supplies a PlayerPrefs key and a BarrAreaScript, and
 * BuyAction requests the star-unlock purchase from RechargeInstanse. Either callback destroys this
 * dialog. Success plays the area's end effect and stores 1 under the key, while failure shows a
 * tip.
 */
using UnityEngine;

/*
 * 解锁玩家角色使用星星数解锁脚本
 */

public class BuyUnlockStarsScript : MonoBehaviour {

		
	private string lockKey ;
	
	private BarrAreaScript barrAreaScript ;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void SetLockKey ( string key ){ lockKey = key ; }
	
	//设置当前解锁时对应的栏目
	public void SetBarrAreaScript ( BarrAreaScript script ){ barrAreaScript = script ; }
	
	public void CloseAction (  )
	{
		Destroy ( gameObject ) ;
	}
	
	//使用星星购买
	public void BuyAction () {
		RechargeInstanse.GetInstance().RechargeFunc ( SHOP_PROP_TYPE.SHOP_BUY_UNLOCK_STAR , 
			                                          new RechargeInstanse.RechargeSuccessDelegate ( BuySuccessDelegate ),
			                                          new RechargeInstanse.RechargeFailDelegate ( HandleBuyFail ) ) ;
		
	}


	
	public void BuySuccessDelegate () {

		if ( barrAreaScript != null ){
			barrAreaScript.OpenEndEffect () ;
		}
	
		// A null key means nothing is saved, though the dialog still closes.
		if ( lockKey != null ){
			PlayerPrefs.SetInt ( lockKey , 1 ) ;
		}
		
		Destroy ( gameObject ) ;
	}
	
	public void HandleBuyFail () {
		Destroy ( gameObject ) ;
		DialogManager.PopTipWordDlg ( "星数不足" );
	}
}
