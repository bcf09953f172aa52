/*
 * Short word tip. ShowTipWord sets the title and widens the texture to 200 for titles of six or
 * more characters. It then starts a coroutine that, after delayTime seconds, calls closeDelegate
 * when set and destroys the tip.
 */
using UnityEngine;
using System.Collections;

public class WordTipDlg : BaseUIDelegate {
	
	public GameObject uiParent;
	
	public UITexture uiTexture;
	
	public UILabel titleLabel;
	
	public float delayTime = 0.8f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void ShowTipWord (string title)
	{
		if( titleLabel == null )
		{
			return;
		}
		
		titleLabel.text = title;
		
		if( title.Length >=6 )
		{
			uiTexture.width = 200;
		}
		
		StartCoroutine(DestoryGameObject());
	}
	
	IEnumerator DestoryGameObject ()
	{
		
		yield return new WaitForSeconds(delayTime);
		
		if( closeDelegate != null )
		{
			closeDelegate();
		}
		
		Debug.Log("销毁对话框。");
		
		NGUITools.Destroy(this.gameObject);

		UnityEngine.Object.Destroy(this.gameObject);
	}
}
