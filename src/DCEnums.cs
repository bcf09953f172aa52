/// <summary>
/// 账号类型
/// </summary>
public enum DCAccountType
{
	/// <summary>
	/// 匿名账号
	/// </summary>
	DC_Anonymous = 0,
	
	/// <summary>
	///	注册账号
	/// </summary>
	DC_Registered = 1,
	
	/// <summary>
	/// 新浪账号
	/// </summary>
	DC_SianWeibo = 2,
	
	/// <summary>
	/// Q Q 账号
	/// </summary>
	DC_QQ = 3,
	
	/// <summary>
	/// 腾讯微博
	/// </summary>
	DC_TencentWeibo = 4,
	
	/// <summary>
	///	九一账号
	/// </summary>
	DC_ND91 = 5,
	
	/// <summary>
	/// 类型一账号
	/// </summary>
	DC_Type1 = 6,
	
	/// <summary>
	/// 类型二账号
	/// </summary>
	DC_Type2 = 7,
	
	/// <summary>
	/// 类型三账号
	/// </summary>
	DC_Type3 = 8,
	
	/// <summary>
	/// 类型四账号
	/// </summary>
	DC_Type4 = 9,
	
	/// <summary>
	/// 类型五账号
	/// </summary>
	DC_Type5 = 10,
	
	/// <summary>
	/// 类型六账号
	/// </summary>
	DC_Type6 = 11,
	
	/// <summary>
	/// 类型七账号
	/// </summary>
	DC_Type7 = 12,
	
	/// <summary>
	/// 类型八账号
	/// </summary>
	DC_Type8 = 13,
	
	/// <summary>
	/// 类型九账号
	/// </summary>
	DC_Type9 = 14,
	
	/// <summary>
	/// 类型十账号
	/// </summary>
	DC_Type10 = 15

}

/// <summary>
/// 性别
/// </summary>
public enum DCGender
{
	/// <summary>
	/// 未知
	/// </summary>
	DC_UNKNOWN = 0,
	
	/// <summary>
	/// 男性
	/// </summary>
	DC_MALE = 1,
	
	/// <summary>
	///女性
	/// </summary>
	DC_FEMALE = 2,
}

/// <summary>
/// 任务类型
/// </summary>
public enum DCTaskType
{
	/// <summary>
	/// 新手教程
	/// </summary>
	DC_GuideLine = 1,
	
	/// <summary>
	/// 主线
	/// </summary>
	DC_MainLine = 2,
	
	/// <summary>
	/// 支线
	/// </summary>
	DC_BranchLine = 3,
	
	/// <summary>
	/// 日常
	/// </summary>
	DC_Daily = 4,
	
	/// <summary>
	/// 活动
	/// </summary>
	DC_Activity = 5,
	
	/// <summary>
	/// 其它
	/// </summary>
	DC_Other = 6
}

public enum DCReportMode{
	DC_DEFAULT = 1,   //默认方式，提高游戏和SDK整合的松散性，缺点是可能会发生上报数据的丢失
	DC_AFTER_LOGIN = 2,  //登陆后再上报，增强数据的精准性，缺点是对网络的依赖性强
}
