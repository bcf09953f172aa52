/*
 * Login reward dialog. It covers the UI and hides the role while open, then restores both on
 * close. Each ShowAwardEffect call shows a reward icon for two seconds.
 */
using UnityEngine;
using System.Collections;

public class LoginDialog : UIDlgEffectScript
{
	
	public GameObject awardEffect;
	public UISprite awardSprite;
	
	// Use this for initialization
	void Start ()
	{
		NotificationManager.CoverUI ();
		awardEffect.SetActive (false);
		
		NotificationManager.HiddenRoleAction();
		
	}
	
	
	public void CloseDialog ()
	{
		SoundManager.Instance.PlayKindAudio (AUDIO_TYPE.TOUCH_TYPE);
		
		PlayUICloseEffect ();
		NotificationManager.RemoveUI ();
		
		NotificationManager.ShowRoleAction();
	}
	
	public void PlayCloseUIEnd ()
	{
		Destroy (gameObject);
	}
	
	public void ShowAwardEffect (string file)
	{
		// The coroutine is stopped by name before it starts again, so a quick second reward
		// restarts the two seconds and the earlier run cannot hide the new icon early.
		StopCoroutine ("ShowContineAwardEffect");
		
		StartCoroutine ("ShowContineAwardEffect", file);
	}
	
	IEnumerator ShowContineAwardEffect (string file)
	{
		awardEffect.SetActive (true);
		awardSprite.spriteName = file;
		yield return new WaitForSeconds (2);
		awardEffect.SetActive (false);
	}
}
