/*
 * Forwards game analytics to the DataEye SDK, and does nothing unless
 * RechargeInstanse.IsOpenDataCount is true at the moment of each call. Start initialises the agent
 * once for this component. After that, game code reports shop item activity through
 * CountGoodsEvent, which turns a shop type and state into a Data_Count_Type and hands it to
 * CountDataEyeEvent, where each type becomes an event name plus a label string. Level events and
 * item-use labels read the chosen level from the UserInstanse singleton at call time. Payments go
 * straight to the virtual-currency API, and the Unity pause and quit hooks tell the agent the
 * process is exiting.
 */
using UnityEngine;

public class DataEyeManager : MonoBehaviour 
{
	void Start()
	{
		InitDataEye ();
	}

	/// <summary>
	/// Passes a fixed app id string and RechargeInstanse.DATA_EYE_CHANL_ID to the agent. The same
	/// channel id is also sent with every payment report below. Start is the only caller, so
	/// turning the flag on after Start has run does not initialise the agent.
	/// </summary>
	void InitDataEye()
	{
		if (RechargeInstanse.IsOpenDataCount == false)
			return;

		DCAgent.getInstance ().initWithAppIdAndChannelId ("YOUR_DATAEYE_APP_ID", RechargeInstanse.DATA_EYE_CHANL_ID);
	}

	/// <summary>
	/// Resolves the event type to a name and label with a single switch, then makes at most one
	/// DCEvent.onEvent call. The five BARR_* level events use the label 第N关, where N is the
	/// zero-based chosen level index plus one: an index of 0 gives 第1关. Shop click and purchase
	/// events send an empty label.
	/// </summary>
	public static void CountDataEyeEvent( Data_Count_Type eventType )
	{
		if (RechargeInstanse.IsOpenDataCount == false)
			return;

		int barrIndex = 0;
		// Both strings start empty so that every path has a defined value at the onEvent call.
		string eventName = string.Empty;
		string lable = string.Empty;

		switch (eventType) 
		{
		case Data_Count_Type.BARR_BUTTON_TOUCH:
			// The index is read fresh on every call and nothing is cached, so the label follows
			// whichever level is chosen when the event fires.
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "关卡开始按钮的点击";
			lable = "第" + barrIndex + "关";
			break;
		case Data_Count_Type.BARR_ENTER_TYPE:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "关卡进入";
			lable = "第" + barrIndex + "关";
			break;
		case Data_Count_Type.BARR_PLAY_WIN:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "关卡胜利";
			lable = "第" + barrIndex + "关";
			break;
		case Data_Count_Type.BARR_PLAY_FAIL:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "关卡失败";
			lable = "第" + barrIndex + "关";
			break;
		case Data_Count_Type.BARR_PAUSE_BACK:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "关卡退出";
			lable = "第" + barrIndex + "关";
			break;
		// Gift, power, coin-pack and shop-item cases carry no level, so their label stays empty.
		case Data_Count_Type.CHANGWAN_GIFT_TOUCH:
			eventName = "畅玩礼包的点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.CHANGWAN_GIFT_BUY_FIN:
			eventName = "畅玩礼包购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.CHUANG_GIFT_TOUCH:
			eventName = "闯关礼包的点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.CHUANG_GIFT_BUY_FIN:
			eventName = "闯关购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.CHAOZHI_GIFT_TOUCH:
			eventName = "超值礼包的点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.CHAOZHI_GIFT_BUYFIN:
			eventName = "超值购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.GET_POWER_TOUCH:
			eventName = "补充体力点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.GET_POWER_BUY_FIN:
			eventName = "补充体力购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.XIAODUI_MONEY_TOUCH:
			eventName = "小堆金币点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.XIAODUI_MONEY_BUY_FIN:
			eventName = "小堆金币购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.DADUI_MONEY_TOUCH:
			eventName = "大堆金币点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.DADUI_MONEY_BUY_FIN:
			eventName = "大堆金币购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.XIAODAI_MONEY_TOUCH:
			eventName = "小袋金币点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.XIAODAI_MONEY_BUY_FIN:
			eventName = "小袋金币购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.DADAI_MONEY_TOUCH:
			eventName = "大袋金币点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.DADAI_MONEY_BUY_FIN:
			eventName = "大袋金币购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.FIRE_GOODS_TOUCH:
			eventName = "炸弹商品点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.FIRE_GOODS_BUY_FIN:
			eventName = "炸弹商品购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.CROSS_GOODS_TOUCH:
			eventName = "穿刺商品点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.CROSS_GOODS_BUY_FIN:
			eventName = "穿刺商品购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.RAINBOW_GOODS_TOUCH:
			eventName = "五彩石商品点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.RAINBOW_GOODS_BUY_FIN:
			eventName = "五彩石商品购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.SHOOTLINE_GOODS_TOUCH:
			eventName = "瞄准线商品点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.SHOOTLINE_GOODS_BUY_FIN:
			eventName = "瞄准线商品购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.KILLTU_GOODS_TOUCH:
			eventName = "杀死小乌龟商品点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.KILLTU_GOODS_BUY_FIN:
			eventName = "杀死小乌龟商品购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.ADDSTEP_GOODS_TOUCH:
			eventName = "增加步数商品点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.ADDSTEP_GOODS_BUY_FIN:
			eventName = "增加步数商品购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.ADDTIME_GOODS_TOUCH:
			eventName = "增加时间商品点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.ADDTIME_GOODS_BUY_FIN:
			eventName = "增加时间商品购买成功";
			lable = string.Empty;
			break;
		case Data_Count_Type.CRUSH_GOODS_TOUCH:
			eventName = "冲击波商品点击";
			lable = string.Empty;
			break;
		case Data_Count_Type.CRUSH_GOODS_BUY_FIN:
			eventName = "冲击波商品购买成功";
			lable = string.Empty;
			break;
		// Item-use cases also read the chosen level. With a chosen index of 4, FIRE_GOODS_USE
		// sends 炸弹泡泡使用 with the label 第5使用炸弹泡泡.
		case Data_Count_Type.FIRE_GOODS_USE:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "炸弹泡泡使用";
			lable = "第" + barrIndex.ToString() + "使用炸弹泡泡";
			break;
		case Data_Count_Type.CROSS_GOODS_USE:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "穿刺泡泡使用";
			lable = "第" + barrIndex.ToString() + "穿刺泡泡使用";
			break;
		case Data_Count_Type.RAINBOW_GOODS_USE:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "五彩石泡泡使用";
			lable = "第" + barrIndex.ToString() + "五彩石泡泡使用";
			break;
		case Data_Count_Type.SHOOTLINE_GOODS_USE:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "瞄准线使用";
			lable = "第" + barrIndex.ToString() + "瞄准线使用";
			break;
		case Data_Count_Type.KILLTU_GOODS_USE:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "杀死小乌龟使用";
			lable = "第" + barrIndex.ToString() + "杀死小乌龟使用";
			break;
		case Data_Count_Type.ADDSTEP_GOODS_USE:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "增加步数使用";
			lable = "第" + barrIndex.ToString() + "增加步数使用";
			break;
		case Data_Count_Type.ADDTIME_GOODS_USE:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "增加时间使用";
			lable = "第" + barrIndex.ToString() + "增加时间使用";
			break;
		case Data_Count_Type.CRUSH_GOODS_USE:
			barrIndex = UserInstanse.GetInstance ().GetChooseBarrIndex () + 1;
			eventName = "冲击波使用";
			lable = "第" + barrIndex.ToString() + "冲击波使用";
			break;
		// DATA_EVENT_NULL and any other unlisted value land here and send nothing.
		default:
			return;
		}

		DCEvent.onEvent (eventName, lable);
	}

	/// <summary>
	/// Reports a completed payment of the given amount in CNY through DCVirtualCurrency. The first
	/// two string arguments are empty and the channel id from RechargeInstanse is the last
	/// argument.
	/// </summary>
	public static void CountPayMoneyEvent( float money )
	{
		if (RechargeInstanse.IsOpenDataCount == false)
			return;

		DCVirtualCurrency.paymentSuccess(string.Empty, string.Empty, money, "CNY", RechargeInstanse.DATA_EYE_CHANL_ID);
	}

	/// <summary>
	/// Translates a shop item and an interaction state into one Data_Count_Type, starting from
	/// DATA_EVENT_NULL, and forwards it to CountDataEyeEvent, which checks the flag again. For the
	/// four coin packs, power and the three gift packs, only the touch and buy-finished states map;
	/// any other state keeps DATA_EVENT_NULL. The in-game props treat every state other than touch
	/// and buy-finished as a use, so SHOP_PROP_CROSS_TYPE with a third state becomes
	/// CROSS_GOODS_USE.
	/// </summary>
	public static void CountGoodsEvent( SHOP_PROP_TYPE markShopType, Data_GOODS_STATE state )
	{
		if (RechargeInstanse.IsOpenDataCount == false)
			return;

		Data_Count_Type eventType = Data_Count_Type.DATA_EVENT_NULL;
		switch (markShopType) 
		{
		// SHOP_MONEY_ONE_TYPE through SHOP_MONEY_FOU_TYPE map, in order, to the XIAODUI, DADUI,
		// XIAODAI and DADAI coin events.
		case SHOP_PROP_TYPE.SHOP_MONEY_ONE_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.XIAODUI_MONEY_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.XIAODUI_MONEY_BUY_FIN;

			}
			break;
		case SHOP_PROP_TYPE.SHOP_MONEY_TWO_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.DADUI_MONEY_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.DADUI_MONEY_BUY_FIN;
			}
			break;
		case SHOP_PROP_TYPE.SHOP_MONEY_THR_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.XIAODAI_MONEY_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.XIAODAI_MONEY_BUY_FIN;
			}
			break;
		case SHOP_PROP_TYPE.SHOP_MONEY_FOU_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.DADAI_MONEY_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.DADAI_MONEY_BUY_FIN;
			}
			break;
		case SHOP_PROP_TYPE.SHOP_POWER_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.GET_POWER_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.GET_POWER_BUY_FIN;
			}
			break;
		case SHOP_PROP_TYPE.SHOP_BIG_GIFT_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.CHANGWAN_GIFT_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.CHANGWAN_GIFT_BUY_FIN;
			}
			break;
		case SHOP_PROP_TYPE.SHOP_SMALL_GIFT_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.CHUANG_GIFT_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.CHUANG_GIFT_BUY_FIN;
			}
			break;
		case SHOP_PROP_TYPE.SHOP_ONE_GIFT_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.CHAOZHI_GIFT_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.CHAOZHI_GIFT_BUYFIN;
			}
			break;
		// From here on, the final else produces a use event, so any state value added to
		// Data_GOODS_STATE later would be counted as a use for these props.
		case SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.FIRE_GOODS_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.FIRE_GOODS_BUY_FIN;
				else
					eventType = Data_Count_Type.FIRE_GOODS_USE;
			}
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.CROSS_GOODS_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.CROSS_GOODS_BUY_FIN;
				else
					eventType = Data_Count_Type.CROSS_GOODS_USE;
			}
			break;
		// SHOP_PROP_HAMMAR_TYPE is reported under the RAINBOW_* events. No shop type in this
		// switch yields KILLTU_* or CRUSH_* events, so those are sent only when callers pass them
		// to CountDataEyeEvent directly.
		case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.RAINBOW_GOODS_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.RAINBOW_GOODS_BUY_FIN;
				else
					eventType = Data_Count_Type.RAINBOW_GOODS_USE;
			}
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.SHOOTLINE_GOODS_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.SHOOTLINE_GOODS_BUY_FIN;
				else
					eventType = Data_Count_Type.SHOOTLINE_GOODS_USE;
			}
			break;
		// SHOP_PROP_COLOR_BUBBLE_TYPE, like SHOP_PROP_LOCKLINE_TYPE and the default, leaves
		// DATA_EVENT_NULL in place.
		case SHOP_PROP_TYPE.SHOP_PROP_COLOR_BUBBLE_TYPE:
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.ADDSTEP_GOODS_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.ADDSTEP_GOODS_BUY_FIN;
				else
					eventType = Data_Count_Type.ADDSTEP_GOODS_USE;
			}
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE:
			{
				if (state == Data_GOODS_STATE.DATA_GOODS_TOUCH)
					eventType = Data_Count_Type.ADDTIME_GOODS_TOUCH;
				else if (state == Data_GOODS_STATE.DATA_GOODS_BUY_FIN)
					eventType = Data_Count_Type.ADDTIME_GOODS_BUY_FIN;
				else
					eventType = Data_Count_Type.ADDTIME_GOODS_USE;
			}
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:
			break;
		default:
			break;
		}

		// This call is reached on every path, so an unmapped combination still arrives at
		// CountDataEyeEvent as DATA_EVENT_NULL.
		CountDataEyeEvent (eventType);
	}
	
	/// <summary>
	/// The agent's exit handler runs when the app goes to the background, not when it resumes.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) 
	{
		if (RechargeInstanse.IsOpenDataCount == false || !pauseStatus)
			return;

		DCAgent.onKillProcessOrExit();
	}

	/// <summary>
	/// Uses the same flag check and exit call as the pause hook, covering a normal quit.
	/// </summary>
	void OnApplicationQuit() 
	{
		if (RechargeInstanse.IsOpenDataCount == false)
			return;

		DCAgent.onKillProcessOrExit();
	}
}
