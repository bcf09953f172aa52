/*
 * Drives one role card in a role selection list. Awake reads the card's index from its GameObject
 * name, loads its role, unlock and skill-level configuration, and builds the PlayerPrefs keys for
 * the open flag and the skill level. ShowRoleState reads those keys and shows the unlock price,
 * the next upgrade price or the max-level marker, along with skill stars. OpenRole and
 * UpgradeLevel either spend gold directly or go through RechargeInstanse, and their success
 * handlers write the keys and redraw. Notifications switch the card between a static sprite and an
 * animated actor, and purchases and touches need the animated actor active.
 */
using UnityEngine;
using System.Collections;

public class RoleCellInfo : MonoBehaviour
{
	
	/// <summary>
	/// Cap applied to the stored skill level after each upgrade.
	/// </summary>
	public const int LevelLimit = 5;
	
	private readonly Vector3 rolePosition = new Vector3 (-160f, -54f, 0);
	
	private readonly Vector3 roleScale = new Vector3 (  70.0f, 70.0f, 1.0f ) ;

	//英雄开启情况存储的Key
	private string roleOpenKey = "playrole";

	public PlayerRole roleScript;

	public UILabel roleNameLabel;

	public UILabel roleDescLabel;

	public UILabel roleDamageLabel;

	public UISprite roleSkillSprite ;

	/// <summary>
	/// Star icons lit from the first onward, one per skill level; levels beyond the array length
	/// light no more stars.
	/// </summary>
	public UISprite[] roleSkillStars ;

	public GameObject RoleUnOpenGameObject ;
	
	public UILabel RoleOpendDescLabel ;
	
	public GameObject RoleUseingGameObject ;

	public GameObject unLockObject ;

	public GameObject unLockGoldObject ;

	public GameObject unLockRmbObject ;

	public UILabel unLockGoldLabel ;

	public UILabel unLockRmbLabel ;

	public UILabel unLockConditionLabel ;

	public GameObject upGradeObject ;

	public GameObject upGradeGoldObject ;

	public GameObject upGradeRmbObject ;

	public UILabel upGradeGoldLabel ;

	public UILabel upGradeRmbLabel ;

	public GameObject maxGradeObject ;

	private RoleInfo roleInfo;

	private RoleOpenInfo openRoleInfo;

	private SkillLevelInfo skillLevelInfo;

	public GameObject spriteObject;

	public GameObject actionObject;

	/// <summary>
	/// Built in Awake as "playrole", role index, "level", skill ID; holds the skill level, starting
	/// at 0.
	/// </summary>
	private string skillLevelKey ;

	/// <summary>
	/// Set when OnClick lands in the role's touch area; it is not cleared anywhere in this class.
	/// </summary>
	public bool IsClicked = false;

	/// <summary>
	/// Notification names this card registers: the show key switches to the animated actor, and
	/// HiddenActionKey switches back to the static sprite.
	/// </summary>
	public const string ShowActionKey = "ShowRoleAction" ;

	public const string HiddenActionKey = "HiddenRoleAction" ;
	
	void Awake () {
		//GameObject PlayerCell5
		int rIndex = int.Parse (gameObject.name.Substring (8));
		roleInfo = Configuration.GetCorrectRoleInfo (rIndex);
		
		openRoleInfo = Configuration.GetCorrectOpenInfo (rIndex);
		
		// Uses roleInfo's skill ID, so it must come after the role lookup.
		skillLevelInfo = Configuration.GetCorrectLevelInfo (roleInfo.roleSkillID);

		roleOpenKey = "playrole" + roleInfo.roleIndex;

		skillLevelKey = "playrole" + roleInfo.roleIndex + "level" + skillLevelInfo.skillID;
	}

	
	void Start ()
	{
		// The idle check runs one frame later, after the labels and state below are set.
		StartCoroutine (DelayShowIdl ());

		ShowRoleInfo ();
		
		ShowRoleState ();
		
		// Registration happens in both Start and OnEnable, and OnDisable removes it.
		this.AddNotification () ;
	}
	

	void OnEnable () {
		this.AddNotification () ;
	}
	
	void OnDisable () {
		this.RemoveNotification () ;
	}

	private void ShowRoleInfo(){
		roleNameLabel.text = roleInfo.roleName;
		roleDescLabel.text = roleInfo.roleDesc;
		roleSkillSprite.spriteName = roleInfo.roleSkillIcon ;
	}
	
	private void ShowRoleState(){
		
		unLockObject.SetActive ( false ) ;
		upGradeObject.SetActive ( false ) ;
		maxGradeObject.SetActive ( false ) ;
		
		//0 未开启，1 已开启
		int roleState = PlayerPrefs.GetInt ( roleOpenKey , 0 ) ;
		// A role whose required level is 0 is free, so it is marked open the first time it is
		// shown.
		if ( roleState == 0 && openRoleInfo.roleOpenBarr == 0 ) {
			roleState = 1 ;
			PlayerPrefs.SetInt ( roleOpenKey , roleState ) ;
			PlayerPrefs.GetInt (  skillLevelKey  , 0 ) ;
		}
		int roleLevel = PlayerPrefs.GetInt ( skillLevelKey , 0 ) ;
		// Locked roles show zero stars whatever level is stored.
		if ( roleState == 0 ) {
			roleLevel = 0 ;
		}
		//显示未解锁状态
		if ( roleState == 0 ) {
			// The locked overlay hides once the player's highest level reaches the requirement,
			// but the unlock button below is shown either way.
			if ( UserInstanse.GetInstance ().GetMaxIndex () >= openRoleInfo.roleOpenBarr ){
				RoleUnOpenGameObject.SetActive ( false ) ;
			}else{
				RoleUnOpenGameObject.SetActive ( true ) ;
				RoleOpendDescLabel.text = roleInfo.roleOpenStr ;
			}
			//显示解锁按钮
			unLockObject.SetActive ( true ) ;
			
			// Only the larger of the gold and diamond prices is shown, and a tie shows the diamond
			// price.
			if ( openRoleInfo.roleOpenGold > openRoleInfo.roleOpenRmb ){
				unLockGoldObject.SetActive ( true ) ;
				unLockRmbObject.SetActive ( false ) ;
				unLockGoldLabel.text = openRoleInfo.roleOpenGold.ToString () ;
			}else{
				unLockGoldObject.SetActive ( false ) ;
				unLockRmbObject.SetActive ( true ) ;
				unLockRmbLabel.text = openRoleInfo.roleOpenRmb.ToString () ;
			}
		}else{
			RoleUnOpenGameObject.SetActive ( false ) ;
						
			// The length of upGradeGolds is the number of upgrades, so with 5 entries levels 0 to
			// 4 show a price and level 5 shows the max marker.
			if ( roleLevel >= skillLevelInfo.upGradeGolds.Length ){
				//大于等于，则说明已经达到最大了
				maxGradeObject.SetActive ( true ) ;
			}else{
				maxGradeObject.SetActive ( false ) ;
				upGradeObject.SetActive ( true ) ;
				
				//技能可升级一级，则需要根据金币和钻石个数判断时金币,还是钻石
				if ( skillLevelInfo.upGradeGolds[roleLevel] >= skillLevelInfo.upGradeRmbs[roleLevel] ){
					upGradeGoldObject.SetActive ( true ) ;
					upGradeRmbObject.SetActive ( false ) ;
					upGradeGoldLabel.text = skillLevelInfo.upGradeGolds[roleLevel].ToString () ;
				}else{
					upGradeGoldObject.SetActive ( false ) ;
					upGradeRmbObject.SetActive ( true) ;
					upGradeRmbLabel.text = skillLevelInfo.upGradeRmbs[roleLevel].ToString () ;
				}
				
			}
		}
		
		//显示相应星星
		this.ShowRoleStars ( roleLevel  ) ;
	}

	/// <summary>
	/// i carries over between the loops: with star 2 and five icons, the first loop lights icons 0
	/// and 1 and the second hides icons 2 to 4.
	/// </summary>
	private void ShowRoleStars ( int star ){
		int i = 0 ;
		for ( ; i < star ; i++ ){
			if ( i < roleSkillStars.Length ){
				roleSkillStars[i].gameObject.SetActive ( true ) ;
			}else{
				break ;
			}
		}
		for ( ; i < roleSkillStars.Length ; i++  ){
			roleSkillStars[i].gameObject.SetActive ( false ) ;
		}
	}
	
	public bool GetRoleUnLockState () {
		
		return PlayerPrefs.GetInt ( roleOpenKey , 0 ) > 0 ;
	}
	
	/// <summary>
	/// Unlocks only if the role is still locked, the level requirement is met and the animated
	/// actor is showing.
	/// </summary>
	public void OpenRole () {
		
		int maxIndex = UserInstanse.GetInstance ().GetMaxIndex ( ) ;
		
		if ( PlayerPrefs.GetInt( roleOpenKey , 0 ) != 0 ){
			return ;
		}
		
		if ( maxIndex < openRoleInfo.roleOpenBarr ){
			DialogManager.PopTipWordDlg ( "未达到解锁条件" );
			return ;
		}
		if ( !actionObject.activeSelf ) {
			return ;
		}
		// A positive gold price takes precedence and the gold is spent here before BuyRoleDelegate
		// runs; for diamond roles, openRoleIndex 3 and 4 map to recharge products with
		// BuyRoleDelegate as the success callback.
		if ( openRoleInfo.roleOpenGold > 0 ){
			//使用金币解锁
			//检查当前用户所拥有的金币数是否大于所需金币数
			if ( UserInstanse.GetInstance ().GetPlayerMoney () >= openRoleInfo.roleOpenGold ){
				UserInstanse.GetInstance ().UsePlayerMoney (openRoleInfo.roleOpenGold);
				BuyRoleDelegate ();
			}else{
				//切换回静态照片
				this.ShowRoleSprite () ;
				DialogManager.PopBuyMoneyShopDialog () ;
			}
			
		}else if ( openRoleInfo.roleOpenRmb > 0 ){
			//使用钻石解锁
			//根据解锁角色的索引进行购买角色
			if ( openRoleInfo.roleOpenIndex  == 3 ){
				
				RechargeInstanse.GetInstance().RechargeFunc ( SHOP_PROP_TYPE.SHOP_LUFEI_TYPE , new RechargeInstanse.RechargeSuccessDelegate ( BuyRoleDelegate ) );
			}else if ( openRoleInfo.roleOpenIndex == 4 ){
				
				RechargeInstanse.GetInstance().RechargeFunc ( SHOP_PROP_TYPE.SHOP_IRON_MAN , new RechargeInstanse.RechargeSuccessDelegate ( BuyRoleDelegate ) );
			}
		}
	}

	public void UpgradeLevel () {
		if ( !actionObject.activeSelf ) {
			return ;
		}
		// The current level indexes both price arrays, so level 2 uses upGradeGolds[2] and
		// upGradeRmbs[2].
		int roleLevel = PlayerPrefs.GetInt ( skillLevelKey , 0 ) ;
		
		if ( roleLevel < skillLevelInfo.upGradeGolds.Length ){
			
			int curGold = skillLevelInfo.upGradeGolds[roleLevel] ;
			int curRmb = skillLevelInfo.upGradeRmbs[roleLevel] ;
			
			// Gold is spent directly when its price exceeds the diamond price; otherwise
			// RechargeInstanse receives UpGradeSkillDelegate as its success callback.
			if ( curGold > curRmb ){
				//使用金币
				if ( UserInstanse.GetInstance ().GetPlayerMoney () >= curGold ) {
					UserInstanse.GetInstance ().UsePlayerMoney( curGold );
					UpGradeSkillDelegate () ;					
				}else{
					//切换回静态照片
					this.ShowRoleSprite () ;
					// NothingDo is an empty callback handed to the shop dialog.
					DialogManager.PopBuyMoneyShopDialog ( NothingDo ) ;
				}

			}else{
				RechargeInstanse.GetInstance().RechargeFunc ( SHOP_PROP_TYPE.SHOP_PROP_EMPTY_TYPE , new RechargeInstanse.RechargeSuccessDelegate ( UpGradeSkillDelegate ) ) ;
			}
		}
	}
	private void NothingDo () {
		
	}
	
	/// <summary>
	/// Writes the open flag and resets the level to 0 before redrawing, then counts toward the
	/// daily role task.
	/// </summary>
	private void BuyRoleDelegate () {
		DialogManager.PopTipWordDlg("解锁成功");
		PlayerPrefs.SetInt ( roleOpenKey , 1 ) ;
		PlayerPrefs.SetInt ( skillLevelKey , 0  ) ;
		ShowRoleState ();

		//购买角色活动
		//角色栏：购买角色栏
		TaskDayInstance.Instance.CountTaskNum ( TASK_TYPE.TASK_ROLE_BUY_GRADE_TYPE );
	}
	
	private void UpGradeSkillDelegate (){
		
		int roleLevel = PlayerPrefs.GetInt ( skillLevelKey , 0 ) ;
		
		roleLevel++ ;
		
		// Clamps to LevelLimit, so a stored 5 stays 5 instead of becoming 6.
		roleLevel = LevelLimit < roleLevel ? LevelLimit : roleLevel ;
		
		PlayerPrefs.SetInt ( skillLevelKey , roleLevel ) ;
		ShowRoleState ();

		TaskDayInstance.Instance.CountTaskNum ( TASK_TYPE.TASK_ROLE_BUY_GRADE_TYPE );

		GameObject effect = DialogManager.GetUpGradeEffect () ;
		
		// The effect is parented to the animated actor and placed slightly in front of it, at
		// local z -1.
		effect.transform.parent = actionObject.transform ;
		
		effect.transform.localPosition = new Vector3 ( 0 , 1 , -1 ) ;
		effect.transform.localScale = Vector3.one ;
		
	}
	
	private void ControllerRoleAction () {
	}
	
	private IEnumerator CountAnimationTime () {
		yield return null;
	}
	
	private void ScrollviewDragFinish () {
	}
	
	/// <summary>
	/// Showing the static sprite deactivates actionObject, so OpenRole, UpgradeLevel and TouchRole
	/// do nothing until the actor is shown again.
	/// </summary>
	public void ShowRoleSprite ( object[] param = null ) {
		
		spriteObject.SetActive ( true ) ;
		
		actionObject.SetActive ( false ) ;
		RoleUseingGameObject.SetActive (false);
	}
	
	public void ShowActionSprite ( object[] param = null ) {
		float x = gameObject.transform.position.x;
		Debug.Log ( "Cell[" + this.name.Substring ( 8 ) + "] : position = " + x );
		// Only the card within 0.5 of world x 0 switches to the animated actor; the others keep
		// their current display.
		if ( x > -0.5f && x < 0.5f ) {
			Debug.Log ( "\tAnimation!" );
			spriteObject.SetActive ( false ) ;
			actionObject.SetActive ( true ) ;
		}else{
			Debug.Log ( "\tStatic!" );
		}
		StartCoroutine (DelayShowIdl());
	}
	
	/// <summary>
	/// Waits one frame, starts the idle animation if the actor and roleScript are both active, then
	/// shows RoleUseingGameObject when the open flag is 1.
	/// </summary>
	private IEnumerator DelayShowIdl () {
		yield return null ;
		if ( actionObject.activeSelf && roleScript.enabled ) {
			roleScript.ShowRoleIdlAction () ;
		}
		int openState = PlayerPrefs.GetInt ( roleOpenKey , 0 ) ;
		if ( openState == 1 ) {
			RoleUseingGameObject.SetActive ( true ) ;
		}
	}
	
	public void TouchRole(){
		if ( actionObject.activeSelf ){
			roleScript.isShowRole = true;
			// Even and odd draws from 0 to 99 pick the win or fail animation with equal odds.
			int randNum = Random.Range ( 0 , 100 ) ;
			if ( randNum % 2 == 0 ){
				roleScript.PlayWinAnimation () ;
				
			}else{
				roleScript.PlayFailAnimation ();
			}
		}
	}
	
	void OnClick () {
		float sreenWidth = Screen.width;
		float screenHeight = Screen.height;
		Vector3 pos = Input.mousePosition;
		
		// Accepts only clicks inside 1/6 to 2/6 of the screen width and 2/5 to 3/5 of the height;
		// on a 1080x1920 screen that is x 180 to 360 and y 768 to 1152.
		if ( pos.x > sreenWidth * 1 / 6 && pos.x < sreenWidth * 2 / 6 && 
			 pos.y > screenHeight * 2 / 5 && pos.y < screenHeight * 3 / 5 ) {
			IsClicked = true;
			this.TouchRole();
			
		}
	}
	
	private void AddNotification () {
		NotificationManager.AddGameObjec ( gameObject , ShowActionKey , new NotificationManager.MyFunc ( ShowActionSprite ) , null ) ;
		NotificationManager.AddGameObjec ( gameObject , HiddenActionKey , new NotificationManager.MyFunc ( ShowRoleSprite ) , null ) ;
	}
	
	private void RemoveNotification () {
		NotificationManager.RemoveGameObject ( gameObject , ShowActionKey ) ;
		NotificationManager.RemoveGameObject ( gameObject , HiddenActionKey ) ;
	}
}
