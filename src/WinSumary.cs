/*
 * Win screen: plays the win sound on Start, and BackLevelScene plays a touch sound and loads
 * LevelScene.
 */
using UnityEngine;

public class WinSumary : MonoBehaviour {
	
	public UILabel weekScoreLabel ;
	
	public UILabel theScoreLabel ;
	
	void Start () {
		
		SoundManager.Instance.PlayKindAudio (  AUDIO_TYPE.WIN_TYPE );

	}
	
	public void AgianBtnClick(){
		
	}
	
	public void BackLevelScene()
	{
		SoundManager.Instance.PlayKindAudio (  AUDIO_TYPE.TOUCH_TYPE ) ;
		
		DialogManager.LoadNextScene ( "LevelScene" ) ;
	}
	
	
}
