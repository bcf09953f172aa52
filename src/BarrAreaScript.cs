/*
 * Drives one locked barrier on the level map. Start reads the barrier's index from its object name
 * and removes the barrier if the PlayerPrefs flag for that index is already 1. Otherwise it moves
 * the barrier to a configured marker and shows either an unlock button or a gray lock with a star
 * count. Unlocking runs through three public methods that the shown code never calls itself:
 * UnLockButtonAction stores the flag and shows the lock effect, OpenEndEffect starts both tweens,
 * and CloudEffect removes the silks, sends MoveCloudEffect upward and destroys the barrier.
 */
using UnityEngine;

public class BarrAreaScript : MonoBehaviour
{
	
	private BarrOpenInfo BarrAreaInfo;
	
	public UILabel CountNumLabel;
	public GameObject CountNumBKObject;
	
	public TweenPosition RightTweenScript;
	public TweenPosition LeftTweenScript;
	
	public GameObject RightSilkObject;
	public GameObject LeftSilkObject;
	
	public GameObject LockGrayGameObject;
	public GameObject LockButtonGameObject;
	public GameObject LockEffectGameObject;
	
	public const string BarrOpenKey = "BarrOpenKey";
	
	private int barrOpenIndex;
	
    // Use this for initialization
    void Start ()
    {
		
		// The object name must hold an integer from character 13 onward, or int.Parse throws. The
		// same index keys both the PlayerPrefs flag and the configuration lookup.
		barrOpenIndex = int.Parse (gameObject.name.Substring (13));
		
		int openState = PlayerPrefs.GetInt (BarrOpenKey + barrOpenIndex, 0);
		
		if (openState == 1) {
			// An already opened barrier is removed before BarrAreaInfo is loaded, so nothing else
			// in this instance can use that info afterwards.
			Destroy (gameObject);
			return;
		}
		
		
		BarrAreaInfo = Configuration.GetCorrectOpenBarrInfo (barrOpenIndex);
		
		SetPosition ();
		
		ShowCorrectStateInfo ();
    }
	
	private void SetPosition ()
	{
		string posIndexStr = BarrAreaInfo.BarrLimitPosIndex.ToString ();
		
		GameObject limitPosObject = GameObject.Find ("UI Root/Scroll View/guanka/" + posIndexStr);
		
		Transform myTran = transform;
		Transform limitTran = limitPosObject.transform;
		
		// The world position takes x 0 and the marker's y and z, and BarrPositionY is then added
		// as a local offset. For example, if the placement gives local y 300 and the offset is 50,
		// the final local y is 350.
		myTran.position = new Vector3 (0, limitTran.position.y, limitTran.position.z);
		myTran.localPosition = new Vector3 (myTran.localPosition.x, myTran.localPosition.y + BarrAreaInfo.BarrPositionY, myTran.localPosition.z);
	}
	
	
	private void ShowCorrectStateInfo ()
	{
		// The state depends on the stars counted over 0 to BarrLimitTopIndex. For example, 12
		// stars against a limit of 15 shows the gray lock and "12/15", while 15 or more shows the
		// unlock button.
		int countStarNum = UserInstanse.GetInstance ().GetStarNumber (0, BarrAreaInfo.BarrLimitTopIndex);
		
		RightSilkObject.SetActive (true);
		LeftSilkObject.SetActive (true);
		
		if (countStarNum >= BarrAreaInfo.BarrLimitStarNum) {
			LockButtonGameObject.SetActive (true);
		} else {
			LockGrayGameObject.SetActive (true);
			CountNumBKObject.SetActive (true);
			CountNumLabel.text = countStarNum + "/" + BarrAreaInfo.BarrLimitStarNum;
		}
	}
	
	public void UnOpenLockAction ()
	{
		
		int countStarNum = UserInstanse.GetInstance ().GetStarNumber (0, BarrAreaInfo.BarrLimitTopIndex);
		
		// This acts only when stars are short. With enough stars it does nothing, and the unlock
		// button is shown instead.
		if (countStarNum < BarrAreaInfo.BarrLimitStarNum) {
			
			if (RechargeInstanse.CanOpenByMoney ()) {
				DialogManager.PopOpenLockByMoney (BarrOpenKey + barrOpenIndex, this);
			} else {
				DialogManager.PopTipWordDlg ("星数不足");
			}
		}
	}
	
	public void UnLockButtonAction ()
	{
		// Storing 1 makes Start destroy this barrier on later loads, and it lets BarrCloudEffect
		// count the barrier as opened.
		PlayerPrefs.SetInt (BarrOpenKey + barrOpenIndex, 1);
		Destroy (LockButtonGameObject);
		LockEffectGameObject.SetActive (true);
		
	}
	
	public void OpenEndEffect ()
	{
		Destroy (LockEffectGameObject);
		
		RightTweenScript.enabled = true;
		LeftTweenScript.enabled = true;
	}
	
	public void CloudEffect ()
	{
		Destroy (RightSilkObject);
		Destroy (LeftSilkObject);
		
		// Reaches methods named MoveCloudEffect on this object or its ancestors. BarrCloudEffect
		// has a method of that name, which advances the cloud by one barrier.
		SendMessageUpwards ("MoveCloudEffect");
		Destroy (gameObject);
	}
	
	
}
