/*
 * Shows one reward cell in the star gift dialog and handles claiming it. ShowCorrectCellInfo fills
 * in the icons and counts, then derives a state from PlayerPrefs and the star total: 0 locked, 1
 * claimable, 2 claimed. GetButtonAction grants each reward, stores state 2 and sends
 * CheckCellGiftState to its ancestors. It then flies copies of the money and power icons to the
 * on-screen counters.
 */
using UnityEngine;
using System.Collections;

public class CellGiftDlg : MonoBehaviour
{
	
	/// <summary>
	/// Combined with cellIndex, this prefix forms the per-cell PlayerPrefs key; GiftBox reads the
	/// same keys.
	/// </summary>
	public const string awardStateKey = "wardkey";
	
	public UISprite starSprite;
	
	public UILabel starNumLabel;
	
	public UISprite[] awardSprites;
	
	public UILabel[] awardLabels;
	
	public GameObject grayGetObject;
	
	public GameObject getButtonObject;
	
	public GameObject markGotObject;
	
	
	private StarCellInfo cellInfo;
	
	private int ownStarNum = 0;
	
	private int awardState = 0;
	
	void Start ()
	{
	
	}
		
	public void ShowCorrectCellInfo (StarCellInfo info, int starNum)
	{
		cellInfo = info;
		ownStarNum = starNum;
		
		// awardSprites, awardLabels and awardNums need at least as many entries as iconStrs. Slots
		// beyond that count keep their parent's current active state.
		for (int i = 0; i < cellInfo.iconStrs.Length; i++) {
			awardSprites [i].transform.parent.gameObject.SetActive (true);
			awardSprites [i].spriteName = cellInfo.iconStrs [i];
			awardLabels [i].text = "x" + cellInfo.awardNums [i];
		}
		
		starNumLabel.text = "x" + cellInfo.starNumber;
		
		CheckAwardState ();
		
	}
	
	
	private void CheckAwardState ()
	{
		string cellKeyStr = awardStateKey + cellInfo.cellIndex;
		awardState = PlayerPrefs.GetInt (cellKeyStr, 0);
		
		// State 1 is never stored, only derived: a stored 0 becomes 1 once the owned stars reach
		// limitStarNum, for example 20 stars against 18. A stored 2 stays claimed.
		if (awardState == 0 && ownStarNum >= cellInfo.limitStarNum) {
			awardState = 1;
		}
	
		ShowCorrectState ();
	}
	
	
	private void ShowCorrectState ()
	{
		grayGetObject.SetActive (false);
		getButtonObject.SetActive (false);
		markGotObject.SetActive (false);
		
		if (awardState == 0) {
			grayGetObject.SetActive (true);
		} else if (awardState == 1) {
			getButtonObject.SetActive (true);
		} else {
			markGotObject.SetActive (true);
		}	
	}
	
	public void GetButtonAction ()
	{
		SoundManager.Instance.PlayKindAudio (AUDIO_TYPE.TOUCH_TYPE);
		
		// Power rewards go through AddPlayerPower and then refresh the power display. Every other
		// type is added as a prop count.
		for (int i = 0; i < cellInfo.awardTypes.Length; i++) {
			if (cellInfo.awardTypes [i] == SHOP_PROP_TYPE.SHOP_POWER_TYPE) {
				UserInstanse.GetInstance ().AddPlayerPower (cellInfo.awardNums [i]);
				DialogManager.ShowCorrectPlayerPower ();
			} else {
				UserInstanse.GetInstance ().AddKindPropNum (cellInfo.awardTypes [i], cellInfo.awardNums [i]);
			}
		}
		
		string cellKeyStr = awardStateKey + cellInfo.cellIndex;
		// The claim is written and saved at once so it persists.
		PlayerPrefs.SetInt (cellKeyStr, 2);
		PlayerPrefs.Save ();
		
		awardState = 2;
		
		ShowCorrectState ();
		// awardState is already 2 when this message goes out, so PassBarrDlg.CheckCellGiftState no
		// longer counts this cell as claimable.
		SendMessageUpwards ("CheckCellGiftState");
		
		ShowAwardAnimation ();
	}
	
	public bool AwardStateIsCanGet ()
	{
		return awardState == 1;
	}
	
	
	private void ShowAwardAnimation ()
	{
		for (int i = 0; i < cellInfo.awardTypes.Length; i++) {
			
			if (cellInfo.awardTypes [i] == SHOP_PROP_TYPE.AWARD_MONEY_TYPE || cellInfo.awardTypes [i] == SHOP_PROP_TYPE.SHOP_POWER_TYPE) {
				
				string aimName = "MoneySp";
				if (cellInfo.awardTypes [i] == SHOP_PROP_TYPE.SHOP_POWER_TYPE) {
					aimName = "PowerSp";
				}
				
				// The copy sits at the original icon under the same parent, so the original stays
				// in place while the copy moves.
				GameObject copyTar = Instantiate (awardSprites [i].gameObject)as GameObject;
				
				copyTar.transform.parent = awardSprites [i].transform.parent;
				copyTar.transform.position = awardSprites [i].transform.position;
				copyTar.transform.localScale = Vector3.one;
				
				// Objects named MoneySp and PowerSp must exist in the scene for their icons to
				// fly.
				GameObject targetObj = GameObject.Find (aimName);
				
				Vector3 targetVec = targetObj.transform.position;
				
				StartCoroutine (MoveGoodToTarget (copyTar, targetVec));
				
			}
		}
	}
	
	
	IEnumerator MoveGoodToTarget (GameObject moveObj, Vector3 targetVec)
	{
		float spendTime = 0.8f; 
		bool isMove = true; 
		float countTime = 0; 	
		
		Transform moveTran = moveObj.transform; 
		Vector3 originVec = moveTran.position;
		
		// The velocity is constant, covering the distance in 0.8 seconds. Each position is
		// computed from the start point and is set before the time advances, so the copy stops up
		// to one frame short of the target and is then destroyed.
		Vector3 moveSpVec = (targetVec - originVec) / spendTime;
		
		while (isMove) {
			moveTran.position = originVec + moveSpVec * countTime;
			
			countTime += Time.deltaTime;
			
			if (countTime >= spendTime) {
				isMove = false;
			}
			
			yield return null;
		}
		
		Destroy (moveObj);
		
	}
	
}
