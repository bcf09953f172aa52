/*
 * Runs the gift-code redemption dialog. ExchangeAction starts a coroutine that posts the typed
 * code and the device UUID to a web endpoint, then decodes the JSON reply into GiftExchangeResult.
 * On result 0 it credits each item of the configured gift to the user and shows a summary, and
 * other result codes map to tip messages. A block dialog covers the screen until the reply
 * arrives, and then this dialog is destroyed.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiftExchange : UIDlgEffectScript
{
	
	public UILabel codeInput;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void CloseAction ()
	{		
		this.PlayUICloseEffect ();
	}
	
	public void DestoryUI ()
	{
		Destroy (gameObject);
	}
	
	public void ClickAction ()
	{
		DialogManager.PopGiftExchangePanel ();
	}
	
	public void ExchangeAction ()
	{
		if (codeInput == null) {
			return;
		}
		StartCoroutine (CallGiftExchange(codeInput.text));
	}
	
	private IEnumerator CallGiftExchange (string code)
	{
		DialogManager.LoadBlockDlg ();
		WWWForm postForm = new WWWForm ();
		postForm.AddField ("uuid", RechargeInstanse.GetInstance ().GetAndroidUUID ());
		postForm.AddField ("code", code);
		string URL = "http://203.0.113.10/paopaolong/global/gift_exchange.php";
		WWW www = new WWW(URL, postForm);
		yield return www;
		
		if (www.error == null) {
			string vaildStr = Configuration.GetValidString (www.text);
			GiftExchangeResult result = DecodeResult (vaildStr);
			if (result != null && result.result == 0) {

				GiftExchangeSuccess(result.type_id);
			} else {
				// A null decode result is treated as -1, so it falls into the default message.
				switch (result != null ? result.result : -1) {
				case 1:
					DialogManager.PopTipWordDlg ("兑换码错误");
					break;
				case 2:
					DialogManager.PopTipWordDlg ("兑换失败");
					break;
				case 3:
					DialogManager.PopTipWordDlg ("兑换码错误");
					break;
				case 4:
					DialogManager.PopTipWordDlg ("兑换码已失效");
					break;
				case 5:
					DialogManager.PopTipWordDlg ("兑换码已失效");
					break;
				default:
					DialogManager.PopTipWordDlg ("兑换失败");
					break;
				}
			}
		} else {
			DialogManager.PopTipWordDlg ("网络连接失败");
		}
		// Reached on every path, so the block dialog is hidden and this dialog destroyed whether
		// the exchange succeeded, was refused or the network failed.
		DialogManager.HiddenBlockDlg ();
		Destroy (gameObject);
	}

	private GiftExchangeResult DecodeResult (string str)
	{
		try {
			// Any parse failure is logged and mapped to null, which the caller reports as a failed
			// exchange.
			return JsonMapper.ToObject<GiftExchangeResult> (str);
		} catch (System.Exception) {
			Debug.LogError ("兑换服务器返回异常：" + str);
			return null;
		}
	}

	public void GiftExchangeSuccess (int typeId)
	{
		ArrayList exArray = Configuration.GetExchangeGift(typeId);
		if (exArray == null) {
			DialogManager.PopTipWordDlg ("兑换失败");
			return;
		}
		string tip = string.Empty;
		for (int i = 0; i < exArray.Count; i++) {
			ExchangeGiftContent cont = (ExchangeGiftContent)exArray[i];
			tip += Configuration.GetKindPropSpriteName(cont.type);
			tip += ",x";
			tip += cont.num;
			// The separator goes only between items, so two items give "a,xN|b,xM".
			if (i < (exArray.Count -1)) {
				tip += "|";
			}
			UserInstanse.GetInstance().AddKindPropNum(cont.type, cont.num);
		}
		DialogManager.ShowGoodTips ("0!兑换成功|" + tip);
	}
}
class GiftExchangeResult
{
	//返回结果
	public int result = -1;
	//奖励类型
	public int type_id = -1;
}
