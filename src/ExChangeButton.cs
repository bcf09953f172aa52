/*
 * On mouse release, plays a touch sound and calls StrikeManager.ExChangeTwoPubbles. This happens
 * only when SlidePlayPanel allows shooting or IsCurrentTuitonSlideType holds.
 */
using UnityEngine;

public class ExChangeButton : MonoBehaviour {
	void Start () {
	}
	
	void OnMouseUp(){
		if (SlidePlayPanel.Instance.IsCanShootBubbleState() || SlidePlayPanel.Instance.IsCurrentTuitonSlideType()) {
			SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
			StrikeManager.Instance.ExChangeTwoPubbles();
		}
	}
}
