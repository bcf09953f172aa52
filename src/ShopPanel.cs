/*
 * Shop dialog with a prop tab and a money tab. Awake hides both lists, and Start covers the UI and
 * hides the role animation, then opens the tab chosen by PopPropList 0.1 s later. Closing removes
 * the cover, restarts the slide in the play scene and plays the close effect. PlayCloseEffectEnd
 * then runs the caller's delegate before destroying the panel.
 */
using UnityEngine;
using System.Collections;

public class ShopPanel : UIDlgEffectScript {

	public GameObject propSelectSp ;
	public GameObject moneySelectSp ;
	
	public GameObject propListObject ;
	public GameObject moneyListObject ;
	
	public DialogManager.NothingReturnParam CloseButtonDelegate ;
	
	private bool isOpenPropList = true ;
	
	void Awake () {
		propListObject.SetActive ( false ) ;
		moneyListObject.SetActive ( false ) ;
	}
	
	void Start () {
		
		//屏蔽界面
		NotificationManager.CoverUI ();
		
		//隐藏花心的动作
		NotificationManager.HiddenRoleAction ();
		
		StartCoroutine ( PopCorrectList () ) ;
	}
	
	private IEnumerator PopCorrectList () {
		
		// PopPropList must be called before this delay ends for its choice to apply; the default
		// is the prop tab.
		yield return new WaitForSeconds ( .1f );
		
		if ( isOpenPropList ){
			OpenPropList () ;
		}else{
			OpenMoneyList () ;
		}
	}
	
	public void deleteBtnClick(){
		
		//取消屏蔽界面
		NotificationManager.RemoveUI ();
		
		//显示花心的动作
		NotificationManager.ShowRoleAction () ;
		
		SoundManager.Instance.PlayKindAudio ( AUDIO_TYPE.TOUCH_TYPE ) ;
		
		if ( DialogManager.IsCurrentPlayScene () ) {
			//花瓣继续旋转
			SlidePlayPanel.Instance.RestartSlide () ;
		}
		
		this.PlayUICloseEffect () ;
	}
	
	public void PlayCloseEffectEnd () {
		if ( CloseButtonDelegate != null ) {
			CloseButtonDelegate () ;
		}
		
		Destroy ( gameObject ) ;
	}
	
	public void PopPropList ( bool popPropList = true ){
		isOpenPropList = popPropList ;
	}
	
	public void propBtnClick(){
		// Clicking the tab that is already selected does nothing, not even the sound.
		if ( !propSelectSp.activeSelf ){
			SoundManager.Instance.PlayKindAudio ( AUDIO_TYPE.TOUCH_TYPE ) ;
			this.OpenPropList () ;
		}
	}
	
	private void OpenPropList () {
		propSelectSp.SetActive(true);
		propListObject.SetActive ( true ) ;
		moneySelectSp.SetActive(false);
		moneyListObject.SetActive( false ) ;
	}
	
	public void coinBtnClick(){
		if ( !moneySelectSp.activeSelf ){
			SoundManager.Instance.PlayKindAudio ( AUDIO_TYPE.TOUCH_TYPE ) ;
			this.OpenMoneyList () ;
		}
	}
	
	/// <summary>
	/// ShopPropItem also reaches this method by name through SendMessageUpwards when gold runs
	/// short.
	/// </summary>
	private void OpenMoneyList () {
		propSelectSp.SetActive(false);
		propListObject.SetActive ( false ) ;
		moneySelectSp.SetActive(true);
		moneyListObject.SetActive ( true ) ;
		
	}
}
