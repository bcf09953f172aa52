/*
 * Task list dialog. Closing plays a touch sound, starts the close effect and refreshes the task
 * alert on the level UI; the effect's end then destroys the dialog.
 */
using System;
using UnityEngine;

public class TaskDlg : UIDlgEffectScript {

	// Use this for initialization
	void Start () {
	
	}
	
	public void CloseButton()
	{
		
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		
		this.PlayUICloseEffect();
		
		LevelUI uiObj = GameObject.Find("LevelSceneUI").GetComponent<LevelUI>();
		
		uiObj.UpdateTaskAlertDisplay();
		
	}
	
	public void PlayCloseEffectEnd ()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
}
