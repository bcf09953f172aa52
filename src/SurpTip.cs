/*
 * Remembers the player role's warning state on start; on finish it shows the red warning and
 * destroys itself.
 */
using UnityEngine;

public class SurpTip : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		SlidePlayPanel.Instance.myPlayerRole.RememberWarningState();
	}
	
	public void FinishTip ()
	{
		DialogManager.ShowWarningRed();
		
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
