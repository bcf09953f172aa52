/*
 * Turns key-value messages into purchase callbacks. OnBuyResult and OnProductInfoResult both parse
 * "productId=" and "result=" fields with decodeMessage. Only OnBuyResult forwards a result to
 * RechargeInstanse, and only a success or a failure; share results go through unparsed.
 */
using UnityEngine;

public class IOSMessageReciever : MonoBehaviour {
    
    public void OnWXShareResult(string message) {
       RechargeInstanse.GetInstance().WxShareSuccess(message);
    }

    public void OnProductInfoResult(string message) {
		int productId;
		int result;
		decodeMessage (message, out productId, out result);
		Debug.Log ("OnProductInfoResult," + productId + ", " + result);
    }
    
    public void OnBuyResult(string message) {
		int productId;
		int result; 
		decodeMessage (message, out productId, out result);
	    Debug.Log ("OnBuyResult," + productId + ", " + result);
		bool ret = false;
		// 0 means success and -1 means failure. Any other value returns with no callback,
		// including the -999 that decodeMessage gives when "result=" is absent.
		if( result == 0 ){
			ret = true;
		}
		else if( result == -1 ){
			ret = false;
		}
		else{
			return;
		}
		RechargeInstanse.GetInstance().IosRechargeCallBack(ret);
    }

	/// <summary>
	/// For example, "productId=5&amp;result=0" gives productId 5 and result 0. A missing key gives
	/// -1 or -999, and int.Parse throws on text that is not a number.
	/// </summary>
	private void decodeMessage(string message, out int productId, out int result){
		string pt = "productId=";
		string rt = "result=";
		int index = message.IndexOf( pt );
		
		if( index < 0 ){
			productId = -1;
		}
		else{

			string tmp = message.Substring( index );
			int tmpIndex = tmp.IndexOf( "&" );
			if( tmpIndex >= 0 ){
				// The value runs from just after the key up to the first "&" that follows it.
				tmp = tmp.Substring( pt.Length, tmpIndex - pt.Length );
			}
			else{
				tmp = tmp.Substring( pt.Length, tmp.Length - pt.Length );
			}
			productId = int.Parse( tmp );
		}
		
		
		
		index = message.IndexOf( rt );
		if( index < 0 ){
			result = -999;
		}
		else{
			string tmp = message.Substring( index );
			int tmpIndex = tmp.IndexOf( "&" );
			if( tmpIndex >= 0 ){
				tmp = tmp.Substring( rt.Length, tmpIndex - rt.Length );
			}
			else{
				tmp = tmp.Substring( rt.Length, tmp.Length - rt.Length );
			}
			result = int.Parse( tmp );
		}
		
	}
}
