/*
 * Settings dialog for music and sound volume. On start both sliders are set from the values
 * SoundManager holds, and each slider's change handler writes its value back to SoundManager.
 * Closing plays a touch sound, restarts sliding when in the play scene, and runs the close effect,
 * whose end callback destroys the dialog.
 */
using UnityEngine;

public class SettingScript : UIDlgEffectScript {
	
	public UISlider musicSlider;
	
	public UISlider audioSlider;
	
	private float musicVolume = 1.0f;
	
	private float audioVolume = 1.0f;

	// Use this for initialization
	void Start () {
	
		this.ShowCorrectInfo();
		
	}
	
	private void ShowCorrectInfo ()
	{
		musicVolume = SoundManager.Instance.GetMusicVolume();
		
		audioVolume = SoundManager.Instance.GetAudioVolume();
		
		musicSlider.value = musicVolume;
		
		audioSlider.value = audioVolume;
	}
	
	public void ChangeMusicVolume ()
	{
		musicVolume = musicSlider.value;
		
		SoundManager.Instance.ChangeMusicVolume(musicVolume);
	}
	
	public void ChangeAudioVolume ()
	{
		audioVolume = audioSlider.value;
		
		SoundManager.Instance.ChangeAudioVolume(audioVolume);
	}
	

	
	public void CloseDialog ()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		
		if( DialogManager.IsCurrentPlayScene() )
		{
			SlidePlayPanel.Instance.RestartSlide();
		}
		
		
		this.PlayUICloseEffect();
		
	}
	
	public void PlayCloseEffectEnd ()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
}
