/*
 * A gift box on the level map that shows as closed, open with a star count, or touchable. Start
 * reads its index from the object name, uses the StarGiftManager record if there is one, and
 * otherwise falls back to configuration. The state then comes from the stars earned and the claim
 * flags that CellGiftDlg stores. Touching the box opens PassBarrDlg, which can later send
 * ReceiveNotification to switch it to open.
 */
using UnityEngine;

public class GiftBox : MonoBehaviour
{
	
	public GameObject giftBoxOpen;
	public GameObject giftBoxClose;
	
	public GameObject giftBoxTouch;
	
	public UILabel showStarLabel;
	public UITexture showStarSp;
	
	private StarGiftInfo giftInfo;

	private int giftBoxState = 0;
	
	
	void Start ()
	{
		// The object name must hold an integer from character 8 onward.
		int giftIndex = int.Parse (gameObject.name.Substring (8));
		
		giftInfo = StarGiftManager.Instance.GetRecordStarBoxInfo (giftIndex);
		
		if (giftInfo == null) {
			giftInfo = Configuration.GetCorrectGiftInfo (giftIndex);
		}
		
		
		
		ShowCorrectInfo ();
		
	}
	
	
	private void ShowCorrectInfo ()
	{
		
		int ownNumber = giftInfo.ownStarNum;
		
		// A stored count of 0 is treated as unset and recomputed with GetStarNumber over
		// barrBefIndex - 1 and barrEndIndex. The result is written back into giftInfo.
		if (ownNumber == 0) {
			ownNumber = UserInstanse.GetInstance ().GetStarNumber (giftInfo.barrBefIndex - 1, giftInfo.barrEndIndex);
		}
		
		giftInfo.ownStarNum = ownNumber;
	
		// With no stars, the box shows open (state 1) only if the level at barrBefIndex - 1 is
		// open; otherwise it stays closed.
		if (ownNumber == 0) {
			
			LevelInfo levelInfo = UserInstanse.GetInstance ().GetBarrInfoByIndex (giftInfo.barrBefIndex - 1);
			
			if (levelInfo.open == 0) {
				giftBoxState = 0;	
			} else {
				giftBoxState = 1;
			}
			
		} else {
			
			giftBoxState = 0;
			for (int i = 0; i < giftInfo.awardIndexArr.Length; i++) {
				StarCellInfo cellInfo = Configuration.GetCellGiftInfo (giftInfo.awardIndexArr [i]);
				// Any reached cell whose stored flag is not 2 makes the box touchable (state 2).
				// For example, with 10 stars and cell limits 5 and 15, only the first cell is
				// checked. If every reached cell is claimed, or none is reached, the box shows
				// open.
				if (cellInfo.limitStarNum <= ownNumber) {
					string cellKeyStr = CellGiftDlg.awardStateKey + cellInfo.cellIndex;
					int awardState = PlayerPrefs.GetInt (cellKeyStr, 0);  
					if (awardState != 2) {
						giftBoxState = 2;
						break;
					}
				}
			}
			
			if (giftBoxState == 0) {
				giftBoxState = 1;
			}
			
		}
		
		
		OpenOneState ();
		
	}
	
	private void OpenOneState ()
	{
		
		giftBoxClose.SetActive (false);
		giftBoxOpen.SetActive (false);
		giftBoxTouch.SetActive (false);
		
		if (giftBoxState == 0) {
			giftBoxClose.SetActive (true);
		} else if (giftBoxState == 1) {
			giftBoxOpen.SetActive (true);
			
			showStarLabel.text = giftInfo.ownStarNum + "/" + giftInfo.starAllNum;
			
		} else {
			giftBoxTouch.SetActive (true);
		}
		
	}
	
	public void TouchBoxAction ()
	{
		SoundManager.Instance.PlayKindAudio (AUDIO_TYPE.TOUCH_TYPE);
		
		DialogManager.PopPassBarrDlg (giftInfo, gameObject);
	}
	
	public void ReceiveNotification ()
	{
		giftBoxState = 1;
		OpenOneState ();
	}
	
	public StarGiftInfo GetBoxStarInfo ()
	{
		return giftInfo;
	}
	
	public void ShowCorrectStarInfo ()
	{
		int giftIndex = int.Parse (gameObject.name.Substring (8));
		
		giftInfo = Configuration.GetCorrectGiftInfo (giftIndex);
		
		ShowCorrectInfo ();
	}
	
	
}
