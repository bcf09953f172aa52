/*
 * Persists across scene loads and does two jobs: a static slot that remembers the level list's
 * scroll offset, and a purchase-notice sequence. SetTipTitles parses a '|' list into fields and
 * starts NewGoodsTips. That coroutine reads those fields, shows an optional word tip, then shows
 * one goods tip per item.
 */
using UnityEngine;
using System.Collections;

public class Manager : MonoBehaviour {
		
	/// <summary>
	/// Static, so the saved offset outlives this object; the flag tells callers whether a value was
	/// ever set, since the float defaults to 0.
	/// </summary>
	private static bool levelScrollViewSaved = false ;

	private static float levelScrollViewPosYSaved ;


	public static bool isLevelScrollViewPosSaved(){
		return levelScrollViewSaved ;
	}

	public static void saveLevelScrollViewPos(float y){
		levelScrollViewSaved = true ;
		levelScrollViewPosYSaved = y ;
	}

	public static float getLevelScrollViewSavedPosY(){
		return levelScrollViewPosYSaved ;
	}
	
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(gameObject.transform.gameObject);
	}
	
	void Start () 
	{
		Application.targetFrameRate = 60;
	}

	private string[] items;
	private string descStr = "购买成功";
	private bool showTip = true;

	public float delayTime = 0.8f ;

	/// <summary>
	/// The first segment may be a header "flag!text". For example, "1!Done|A|B" gives showTip true,
	/// text "Done" and items [A,B]. Without '!' ("A|B") the default text is shown and A stays an
	/// item. A non-numeric flag makes int.Parse throw.
	/// </summary>
	public void SetTipTitles(string content)
	{
		items = content.Split('|');
		if(items!=null || items.Length>0) 
		{
			string headStr = items[0];
			string[] arr = headStr.Split('!');
			if(arr == null || arr.Length < 2)
			{
				descStr = "购买成功";
				showTip = true ;
			}else
			{
				showTip = int.Parse(arr[0]) > 0;
				descStr = arr[1];
				string[] itemsNew = new string[items.Length-1];
				for(int i = 1 ; i< items.Length ; ++i)
				{
					itemsNew[i-1] = items[i];
				}
				items = itemsNew ;
			}
			StartCoroutine(NewGoodsTips());
		}
	}
	
	IEnumerator NewGoodsTips()
	{
		if(items != null)
		{
			if(showTip)
			{
				GameObject tmpObject = DialogManager.PopTipWordDlg(descStr);
				
				WordTipDlg script = tmpObject.GetComponent<WordTipDlg>();
				
				// Waits for the word dialog's own delay before the first goods tip appears.
				yield return new WaitForSeconds(script.delayTime);
			}


			GameObject souObject = Resources.Load("Prefabs/Tip/GoodsTipPrefab") as GameObject;
			GameObject uiRoot = GameObject.FindGameObjectWithTag("UIRoot");

			for (int i = 0; i < items.Length; i++) 
			{
			
				
				GameObject tip = Instantiate(souObject) as GameObject;

				tip.transform.parent = uiRoot.transform;
				tip.transform.localPosition = Vector3.zero;
				tip.transform.localScale = Vector3.one;

				tip.SendMessage("StepTipContext", items[i]);
				
				// Tips are spaced by the public delayTime, and each receives its item string
				// through the StepTipContext message.
				yield return new WaitForSeconds(delayTime);
			}
		}
	}
}
