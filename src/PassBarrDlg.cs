/*
 * Dialog listing the reward cells of one star gift. The opener must call ShowCorrectInfo before
 * Start runs, because Start fills in the labels and each CellGiftDlg from that info. Each claimed
 * cell sends CheckCellGiftState. Once no cell is claimable, the gift box that opened the dialog
 * receives ReceiveNotification.
 */
using UnityEngine;

public class PassBarrDlg : UIDlgEffectScript
{

    public UILabel starNumLabel;
	
	public UILabel barrIndexLabel;

    private StarGiftInfo barrGiftInfo;

    public CellGiftDlg[] cellList;

	private GameObject touchButtonObject;

    // Use this for initialization
    void Start ()
    {
		ShowAllCellInfo ();
        
    }
	
	
	public void ShowCorrectInfo (StarGiftInfo info, GameObject touchObject)
	{
		barrGiftInfo = info;
		touchButtonObject = touchObject;
	}

    private void ShowAllCellInfo ()
    {
		
		barrIndexLabel.text = barrGiftInfo.barrBefIndex + "/" + barrGiftInfo.barrEndIndex;
		
		starNumLabel.text = barrGiftInfo.ownStarNum + "/" + barrGiftInfo.starAllNum;
		
		for (int i = 0; i < cellList.Length; i++) {
			// awardIndexArr needs at least as many entries as cellList, and cell i shows award
			// index i.
			StarCellInfo tmpInfo = Configuration.GetCellGiftInfo (barrGiftInfo.awardIndexArr [i]);
			
				
			cellList [i].ShowCorrectCellInfo (tmpInfo, barrGiftInfo.ownStarNum);
        }
        
        
    }
	
		
	
	
	public void CheckCellGiftState ()
	{
		bool isHaveCanGetAward = false;
		
		for (int i = 0; i < cellList.Length; i++) {
			// The results are ORed across all cells, so one claimable cell is enough to keep the
			// box touchable.
			isHaveCanGetAward |= cellList [i].AwardStateIsCanGet ();
		}
		
		if (!isHaveCanGetAward) {
			touchButtonObject.SendMessage ("ReceiveNotification");
		}
	}
	
	public void CloseDlgAction ()
	{
		SoundManager.Instance.PlayKindAudio (AUDIO_TYPE.TOUCH_TYPE);
		PlayUICloseEffect ();
	}
	
	public void PlayCloseEffectEnd ()
	{
		Destroy (gameObject);
	}
	
	
}
