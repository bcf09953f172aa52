/*
 * Turns the SDKCONF text asset into static feature flags and routes purchases and share requests
 * to the current Android activity through AndroidJavaObject calls. Awake sets the instance, parses
 * the config, then loads other configuration; Start fetches the activity, so methods that call
 * m_jo before Start hit a null field. A purchase stores its type and callbacks in fields, and the
 * string-based result methods read them later. A second purchase started before the first answers
 * replaces the callbacks. In debug mode purchases succeed at once without reaching the platform.
 */
using UnityEngine;

public class RechargeInstanse : MonoBehaviour {

	/// <summary>
	/// Default channel id, replaced when SDKCONF carries a DataEyeChannelId(...) entry.
	/// </summary>
	public static string DATA_EYE_CHANL_ID = "移动MM";
	
	public static bool IsOpenDataCount ;
	public static bool IsDebug ;


	/// <summary>
	/// 不显示E游概念
	/// </summary>
	public static bool IsShowEGameGoods;
	public static bool IsShowSameRole;

	public static bool IsShowMoreGame;

	//不弹礼包：商店，游戏通关，游戏失败
	public static bool NoPopGiftOnShop;
	public static bool NoPopGiftThroughGame;
	public static bool NoPopGiftWhenLose;

	//显示第三方提示退出
	public static bool UseExternalExitPanel ;

	//隐藏背景音乐
	public static bool ExternalMusicControlOn ;	
	
	//关卡可购买解锁
	public static int BuyOpenStarType = -1 ;
	/// <summary>
	/// BuyOpenStarType keeps -1 whenever CanBuyOpenStars is false.
	/// </summary>
	public static bool CanBuyOpenStars;
	
	public static bool PopPropItemConfirm;

	/// <summary>
	/// 控制MM渠道显示字样
	/// </summary>
	public static bool IsShowMMPause;
	
	/// <summary>
	/// XiaoWo渠道  开始界面游戏介绍
	/// </summary>
	public static bool IsShowXiaoWoStartPanel;

	/**用于控制解锁状态*/
	public static bool AllItemUnlocked;

	//分享赠送金币
	public static int WxShareGoldBonus = 100 ;
	//分享赠送体力
	public static int WxShareEnergyBonus = 2 ;

	/// <summary>
	/// 控制"关于游戏"按钮是否显示
	/// </summary>
	public static bool IsShowAboutButton;
	
	/// <summary>
	/// 暂停界面 是否弹出小额礼包按钮
	/// </summary>
	public static bool IsShowDlgWhenPauseBuySmallGift = false;

	/**支付回调码*/
	public static readonly int PAY_RESULT_SUCCESS = 1 ;
	public static readonly int PAY_RESULT_CANCEL = 2 ;
	public static readonly int PAY_RESULT_FAIL = 3 ;
	
	
	public delegate void RechargeSuccessDelegate();
	public delegate void RechargeFailDelegate();

	private static RechargeInstanse rechargeInstanse;
	
	public RechargeSuccessDelegate rechargeSuccessDelegate;
	public RechargeFailDelegate rechargeFailDelegate;
	
	/// <summary>
	/// Remembered so the analytics event on success reports the type of the purchase that was
	/// started.
	/// </summary>
	private SHOP_PROP_TYPE markShopType;

	private string payResult = "未测试";
	
	public static RechargeInstanse GetInstance(){
		return rechargeInstanse;
	}
	
	void Awake()
	{
		rechargeInstanse = this;
		InitSDK_Conf();
		
		Configuration.GetCorrectRoleInfo (0);
		Configuration.GetCellGiftInfo (0);
		Configuration.LoadPopGiftInfo ();//订单配置文件
		Configuration.LoadExchangeGiftCfg ();
	}
	
	
	/// <summary>
	/// 解析配置文件内容配置
	/// </summary>
	private void InitSDK_Conf()
	{
		// Without the resource every flag keeps its field default: false, -1, bonuses of 100 and
		// 2, and the default channel id.
		TextAsset resource = (TextAsset)Resources.Load("SDKCONF");
		if(resource == null) {
			Debug.LogWarning("没有找到SDKCONF.txt 使用默认配置。");
			return;
		}
		string sdkContent = resource.text;
		// Each key is found by plain substring search anywhere in the text, with no line or token
		// structure; for example "MM" below matches any occurrence of those two letters. The
		// xiaowo_sdk key turns on several gift flags at once.
		if (sdkContent.IndexOf("xiaowo_sdk") >= 0) 
		{
			NoPopGiftOnShop = true;
			NoPopGiftThroughGame = true;
			NoPopGiftWhenLose = true;
			IsShowXiaoWoStartPanel = true;
			
			IsShowDlgWhenPauseBuySmallGift = true;
		}

		if (sdkContent.IndexOf("NoPopGiftOnShop") >= 0) 
		{
			NoPopGiftOnShop = true;
		}
		
		if(sdkContent.IndexOf("NoPopGiftThroughGame")>=0)
		{
			NoPopGiftThroughGame = true;
		}
		if(sdkContent.IndexOf("NoPopGiftWhenLose")>=0) 
		{
			NoPopGiftWhenLose = true;
		}
		
		if(sdkContent.IndexOf("external_exit_confirm_on")>=0)
		{
			UseExternalExitPanel = true;
		}

		if(sdkContent.IndexOf("move_game")>=0)
		{
			IsShowMoreGame = true;
		}

		// AllItemUnlocked ends true in both branches, so only IsShowEGameGoods depends on the
		// EGame key.
		if(sdkContent.IndexOf("EGame")>=0)
		{
			IsShowEGameGoods = true;
			AllItemUnlocked = true;
		}else
		{
			IsShowEGameGoods = false;
			AllItemUnlocked = true;
		}
		if(sdkContent.IndexOf("AllItemUnlocked")>=0)
		{
			AllItemUnlocked = true;
		}

		if(sdkContent.IndexOf("MM")>=0)
		{
			IsShowSameRole = true;
			IsShowMMPause = true;
		}else
		{
			IsShowSameRole = false;
			IsShowMMPause = false;
		}
		
		if(sdkContent.IndexOf("external_music_control") >= 0)
		{
			ExternalMusicControlOn = true;
		}else 
		{
			ExternalMusicControlOn = false;
		}

		// Expects the key, one character, then a number closed by ')'. For "BuyStartUnlock(2)",
		// startPos lands on '2' and endPos on ')', giving type 2. A non-numeric value disables
		// buying and resets the type to -1.
		int traget = sdkContent.IndexOf("BuyStartUnlock");
		
		if (traget >= 0) {
			CanBuyOpenStars = true;
			BuyOpenStarType = -1 ;
			int startPos = traget + 1 + "BuyStartUnlock".Length;
			int endPos = sdkContent.IndexOf(")", startPos);
			
			string numStr = sdkContent.Substring(startPos, endPos - startPos);
			try {
				BuyOpenStarType = int.Parse(numStr);
			} catch (System.Exception ex) {
				Debug.LogError("BuyStarUnlock Config Format Error : " + ex);
				CanBuyOpenStars = false;
				BuyOpenStarType = -1 ;
			}
		} else {
			CanBuyOpenStars = false;
			BuyOpenStarType = -1 ;
		}
		


		if(sdkContent.IndexOf("PopBuyItemConfirm")>=0)
		{
			PopPropItemConfirm = true;
		}else
		{
			PopPropItemConfirm = false;
		}

		/**dataEye参数配置*/
		int targetDataEye = sdkContent.IndexOf("DataEyeChannelId");
		if(targetDataEye>=0)
		{
			int diPos = targetDataEye + 1 + "DataEyeChannelId".Length ;
			int diEnd = sdkContent.IndexOf(")",diPos);

			// An empty value such as "DataEyeChannelId()" makes diEnd equal diPos, so the default
			// id stays.
			if(diEnd > diPos)
			{
				string tmpDataEyeStr = sdkContent.Substring(diPos, diEnd-diPos);
				DATA_EYE_CHANL_ID = tmpDataEyeStr ;
			}
		}

		// Expects "wx_share_bouns(gold,energy)"; "wx_share_bouns(200,3)" sets 200 gold and 3
		// energy. Gold is parsed first, so if only the energy number is bad, gold is already
		// updated when the error is logged.
		int targetShareBonus = sdkContent.IndexOf("wx_share_bouns");
		if(targetShareBonus >= 0)
		{
			int startPos = targetShareBonus + 1 + "wx_share_bouns".Length;
			int spFindPos = sdkContent.IndexOf(",", startPos);
			int endPos = sdkContent.IndexOf(")", spFindPos);
			
			try{
				WxShareGoldBonus = int.Parse(sdkContent.Substring(startPos, spFindPos-startPos));
				WxShareEnergyBonus = int.Parse(sdkContent.Substring(spFindPos+1, endPos-spFindPos-1));
			}catch(System.Exception ex)
			{
				Debug.LogError("wx_share_bouns Config Format Error : " + ex);
			}
		}

		if (sdkContent.IndexOf("ShowAbout") >= 0) 
		{
			IsShowAboutButton = true;
		}else
		{
			IsShowAboutButton = false;
		}
		
		if (sdkContent.IndexOf("_Debug_Purchase_") >= 0) 
		{
			IsDebug = true;
		}else
		{
			IsDebug = false;
		}
	}
	
	
	public static int GetBuyPopOpenLockType()
	{
		return BuyOpenStarType ;
	}

	public static bool CanOpenByMoney()
	{
		return CanBuyOpenStars ;
	}
	
	/// <summary>
	/// Type and callbacks are stored first because the result arrives later through the result
	/// methods. In debug mode "1" goes straight to the success method; otherwise a block dialog is
	/// shown and the goods index is sent to the activity.
	/// </summary>
	public void RechargeFunc(SHOP_PROP_TYPE type, RechargeSuccessDelegate successFunc, RechargeFailDelegate failFunc = null)
	{
		markShopType = type ;
		rechargeSuccessDelegate = successFunc;
		rechargeFailDelegate = failFunc;
		if(IsDebug)
		{
			PayResultSuccessMethod("1");
		}else
		{
			DialogManager.LoadBlockDlg();				
			PayGoodsByChannel(type);
		}
	}


	public void IosRechargeCallBack(bool done)
	{
		// Acts only when IsDebug is set; it hides the block dialog and maps the bool onto the same
		// success or fail path.
		if(!IsDebug)
			return;
		
		DialogManager.HiddenBlockDlg();
		
		if(done)
		{
			PayResultSuccessMethod(""+PAY_RESULT_SUCCESS);	
		}else
		{
			PayResultFailMethod("IOS Purchase Failed");
		}
	}

	AndroidJavaObject m_jo;

	// Use this for initialization
	void Start () {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		m_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	#region sdk callback

	private void PayGoodsByChannel(SHOP_PROP_TYPE type)
	{
		
		int goodsIndex = (int)type;
		// The enum's integer value is the goods index the activity receives.
		m_jo.Call("PayGoods", goodsIndex);
	}

	public void PayResultSuccessMethod(string resultType)
	{
		DialogManager.HiddenBlockDlg();
		
		payResult = resultType;

		int resultCode = -1 ;
		try{
			// Text that is not an integer becomes -1 and counts as failure, as do cancel (2) and
			// fail (3).
			resultCode = int.Parse(resultType);
		}catch(System.Exception ex)
		{
			Debug.LogError("支付回调参数错误："+resultType+"\n" + ex);
			resultCode = -1 ;
		}

		if(resultCode == PAY_RESULT_SUCCESS)
		{
			// The analytics event is recorded only when a success callback was supplied.
			if(rechargeSuccessDelegate!=null)
			{
				rechargeSuccessDelegate();

				DataEyeManager.CountGoodsEvent(markShopType, Data_GOODS_STATE.DATA_GOODS_BUY_FIN);
				
			}
		}else
		{
			if(rechargeFailDelegate!=null)
			{
				rechargeFailDelegate();
			}
		}
	}

	public void EGameExitConfirmedCall(string noUsed)
	{
		Application.Quit();
	}

	public void PayResultFailMethod(string resultType)
	{
		payResult = resultType;
		
		if(rechargeFailDelegate!=null)
		{
			rechargeFailDelegate();
		}

	}
	#endregion

	#region 查询sdk状态


	/// <summary>
	/// 是否能够播放音乐 播放
	/// </summary>
	/// <returns><c>true</c> if this instance is can play music; otherwise, <c>false</c>.</returns>
	public bool isCanPlayMusic()
	{
		if(!ExternalMusicControlOn)
		{
			return true;
		}

		// Asks the activity only when external music control is on; otherwise music is always
		// allowed.
		bool retVal = m_jo.Call<bool>("GetMusicState", 1);
		
		return retVal ;
	}


	/// <summary>
	/// 游戏更多按钮动作
	/// </summary>
	public void MoreGame()
	{
		m_jo.Call("MoreGameAction", 1);
	}


	public void BackGame()
	{
		m_jo.Call("BackGame", 1);
	}

	public static readonly int WX_SHARE_WAY_FRIENDS = 0;
	public static readonly int WX_SHARE_WAY_PUBLIC = 1;

	public delegate void ShareSuccessDelegate();
	
	private ShareSuccessDelegate WxShareSuccessCallback = null;
	/// <summary>
	/// way is WX_SHARE_WAY_FRIENDS (0) or WX_SHARE_WAY_PUBLIC (1). The callback is kept until the
	/// next share call replaces it, so it can fire for each later success result.
	/// </summary>
	public void  CallWxShare(int way, ShareSuccessDelegate callback = null)
	{
		WxShareSuccessCallback = callback;

		Debug.Log("真机能分享！");
		
		m_jo.Call("WxShare", way);
	}


	public void WxShareSuccess(string resultStr)
	{
        Debug.Log("分SDBvjiobed！");

		int resultCode = -1;
		try{
			resultCode = int.Parse(resultStr);
		}catch(System.Exception ex)
		{
			Debug.LogError("WxCallback : " +ex);
			resultCode = -1;
		}
		
		// Only the result "1" runs the callback; other values and parse errors are ignored.
		if(resultCode == 1)
		{
			if(WxShareSuccessCallback != null)
			{
				Debug.Log("分使发动机技术发达省份及哦普适房！");
				WxShareSuccessCallback();
			}else
			{
				Debug.Log("我那但！！！！");
			}
		}
	}


	public string GetAndroidUUID()
	{
		// Any exception from the Java call, including a null activity field, yields the fixed
		// fallback string.
		try{
		return m_jo.Call<string>("GetUUID");
		}catch(System.Exception)
		{
		return "UUID_NOT_FOUND";
		}
	}
	
	#endregion

}
