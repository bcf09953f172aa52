/*
 * Power-purchase tip dialog. On start it calls NotificationManager's CoverUI and HiddenRoleAction.
 * Closing calls RemoveUI and ShowRoleAction, plays a touch sound and starts the close effect,
 * whose end destroys the dialog. Buying opens the buy-power dialog and destroys this one without
 * the effect.
 */
using UnityEngine;

public class BuyPowerTipScript : UIDlgEffectScript {

	// Use this for initialization
	void Start () {
	
		NotificationManager.CoverUI();
		
		NotificationManager.HiddenRoleAction();
	}
	
	public void CloseButtonAction ()
	{
		NotificationManager.RemoveUI();
		
		NotificationManager.ShowRoleAction();
		
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		
		this.PlayUICloseEffect();
	}
	
	public void PlayCloseEffectEnd ()
	{
		NotificationManager.ShowRoleAction();
		
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public void BuyButtonAction ()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		
		DialogManager.PopBuyPowerDialog();
		
		NotificationManager.ShowRoleAction();
		
		UnityEngine.Object.Destroy(this.gameObject);
		
	}
	
}
