/*
 * Reads two PlayerPrefs flags; any stored value above zero counts that gift as bought.
 */
using UnityEngine;

public static class CheckBigGiftBought
{
	//畅玩礼包
	public static bool CheckBigGiftIsBought()
	{
		return PlayerPrefs.GetInt("GigGiftBought", 0) > 0;
	}

	//一关礼包
	public static bool CheckOneGiftIsBought()
	{
		return PlayerPrefs.GetInt("OneGift", 0) > 0;
	}
}
