/*
 * One day slot in the login reward dialog. Start reads the day index from the object name and
 * loads that day's reward config and state from LoginInstance. State 0 shows the day object, state
 * 1 the claim button, and any other state the day object with the claimed mark. Claiming adds
 * every item to the user, sends ShowAwardEffect upward with the icon name and saves state 2.
 */
using UnityEngine;

public class LoginItem : MonoBehaviour
{

	public GameObject DayObject;
	public GameObject ButtonObject;
	
	public UISprite iconSprite;
	
	public GameObject markObject;
	
	public UILabel awardNumLabel;
	
	private int awardState = 0;
	
	private LoginItemInfo loginItemInfo;

	// Use this for initialization
	void Start ()
	{
	
		// The object name must hold an integer from character 4 onward.
		int index = int.Parse (gameObject.name.Substring (4));
		
		
		loginItemInfo = Configuration.Instance.GetLoginAwardInfoByIndex (index);
		
		awardState = LoginInstance.Instance ().GetIndexDayState (index);
		
		ShowCorrectInfo ();
	}
	
	private void ShowCorrectInfo ()
	{
		
		iconSprite.spriteName = loginItemInfo.iconString;
		
		// Only the first item's count is shown, even when there are several items.
		awardNumLabel.text = ("x" + loginItemInfo.itemNumbers [0]);
		
		
		if (awardState == 0) {
			DayObject.SetActive (true);
		} else if (awardState == 1) {
			ButtonObject.SetActive (true);
		} else {
			ButtonObject.SetActive (false);
			DayObject.SetActive (true);
			markObject.SetActive (true);
		}
		
		
		
	}
	
	public void ChangeGetState ()
	{
		
		// Runs only from state 1, so repeated calls grant the items once. It sets the mark but
		// does not hide the button.
		if (awardState == 1) {
			
			awardState = 2;
			
			markObject.SetActive (true);
			
			for (int i = 0; i < loginItemInfo.itemTypes.Length; i++) {
				
				UserInstanse.GetInstance ().AddKindPropNum (loginItemInfo.itemTypes [i], loginItemInfo.itemNumbers [i]);
				
			}
			
			SendMessageUpwards ("ShowAwardEffect", loginItemInfo.iconString);
			
			LoginInstance.Instance ().SaveSevGetAwardState (loginItemInfo.itemIndex, awardState);
		}
		
		
	}
	
	public void LoginItemAction ()
	{
		
		// Sets state 2 without checking the prior state, then redraws through ShowCorrectInfo,
		// whose last branch hides the button and shows the mark.
		awardState = 2;
		
		for (int i = 0; i < loginItemInfo.itemTypes.Length; i++) {
			
			UserInstanse.GetInstance ().AddKindPropNum (loginItemInfo.itemTypes [i], loginItemInfo.itemNumbers [i]);
			
		}
		
		SendMessageUpwards ("ShowAwardEffect", loginItemInfo.iconString);
		
		markObject.SetActive (true);
		
		LoginInstance.Instance ().SaveSevGetAwardState (loginItemInfo.itemIndex, awardState);
		
		ShowCorrectInfo ();
		
	}
}
