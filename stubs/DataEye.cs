// Stand-in for the DataEye analytics SDK (its enums stand in src/DCEnums.cs): it logs what it is
// given. The game leaves analytics switched off.
using UnityEngine;

public class DCAgent
{
	static readonly DCAgent instance = new DCAgent();

	public static DCAgent getInstance() { return instance; }

	public void initWithAppIdAndChannelId(string appId, string channelId) { Debug.Log("DCAgent init " + appId + " " + channelId); }

	public static void onKillProcessOrExit() { Debug.Log("DCAgent exit"); }
}

public static class DCEvent
{
	public static void onEvent(string eventId, string label) { Debug.Log("DCEvent " + eventId + " " + label); }
}

public static class DCVirtualCurrency
{
	public static void paymentSuccess(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType)
	{
		Debug.Log("DCVirtualCurrency " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + paymentType);
	}
}
