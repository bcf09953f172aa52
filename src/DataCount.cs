using UnityEngine;

public enum Data_Count_Type
{
	DATA_EVENT_NULL = 0,
	
	BARR_BUTTON_TOUCH = 1,		//关卡按钮点击
	BARR_ENTER_TYPE = 2,		//进入关卡
	BARR_PLAY_WIN = 3,			//关卡通关
	BARR_PLAY_FAIL = 4,			//关卡失败
	BARR_PAUSE_BACK = 5,		//暂停返回
	
	CHANGWAN_GIFT_TOUCH = 6,	//常玩大礼包点击
	CHANGWAN_GIFT_BUY_FIN = 7,	//常玩大礼包完成

	CHUANG_GIFT_TOUCH = 8,		//闯关大礼包点击
	CHUANG_GIFT_BUY_FIN = 9,	//闯关大礼包完成

	CHAOZHI_GIFT_TOUCH = 10,	//超值大礼包点击
	CHAOZHI_GIFT_BUYFIN = 11,	//超值大礼包完成
	
	GET_POWER_TOUCH = 12,		//获得体力点击
	GET_POWER_BUY_FIN = 13,		//获得体力完成
	
	XIAODUI_MONEY_TOUCH = 14,	//小堆获得金币点击
	XIAODUI_MONEY_BUY_FIN = 15,	//小堆获得金币完成
	
	DADUI_MONEY_TOUCH = 16,		//大堆获得金币点击
	DADUI_MONEY_BUY_FIN = 17,	//大堆获得金币完成
	
	XIAODAI_MONEY_TOUCH = 18,	//小袋获得金币点击
	XIAODAI_MONEY_BUY_FIN = 19,	//小袋获得金币完成
	
	DADAI_MONEY_TOUCH = 20,		//大袋获得金币点击
	DADAI_MONEY_BUY_FIN = 21,	//大袋获得金币完成
	
	FIRE_GOODS_TOUCH = 22,		//炸弹道具点击
	FIRE_GOODS_BUY_FIN = 23,	//炸弹道具购买完成
	
	CROSS_GOODS_TOUCH = 24,		//交换道具点击
	CROSS_GOODS_BUY_FIN = 25,	//交换道具购买完成
	
	RAINBOW_GOODS_TOUCH = 26,	//彩虹道具点击
	RAINBOW_GOODS_BUY_FIN = 27,	//彩虹道具购买完成
	
	SHOOTLINE_GOODS_TOUCH = 28,	//瞄准线道具点击
	SHOOTLINE_GOODS_BUY_FIN = 29,	//瞄准线交换道具购买完成
	
	KILLTU_GOODS_TOUCH = 30,	//消除泡泡
	KILLTU_GOODS_BUY_FIN = 31,	//消除泡泡
	
	ADDSTEP_GOODS_TOUCH = 32,	//增加步数点击
	ADDSTEP_GOODS_BUY_FIN = 33,	//增加步数点击
	
	ADDTIME_GOODS_TOUCH = 34,	//增加时间点击
	ADDTIME_GOODS_BUY_FIN = 35,	//增加时间点击
	
	CRUSH_GOODS_TOUCH = 36,	//铁锤点击
	CRUSH_GOODS_BUY_FIN = 37,	//铁锤购买
	
	FIRE_GOODS_USE = 38, // 炸弹使用
	CROSS_GOODS_USE = 39, // 十字使用
	RAINBOW_GOODS_USE = 40, // 跳转颜色
	SHOOTLINE_GOODS_USE = 41, // 射击线
	KILLTU_GOODS_USE = 42, // 杀死泡泡
	ADDSTEP_GOODS_USE = 43, // 增加步数
	ADDTIME_GOODS_USE = 44,	// 增加时间
	CRUSH_GOODS_USE = 45,	//铁锤

	
}

public enum Data_GOODS_STATE{

	
	DATA_GOODS_TOUCH = 0,	//道具点击
	DATA_GOODS_BUY_FIN = 1,	//道具购买
	DATA_GOODS_USE	= 2	// 道具使用;
};
