/*
 * Tracks how many help bubbles a level needs and how many have been collected, shown as a
 * count/total label. ControllerHelp sets the total. Each help bubble then goes through HelpStarNum
 * and HelpAStar, which raise the count and refresh the label, and IsFinishHelp compares the two.
 * Awake caches and hides the three help objects. Start shows a target sprite after a short delay
 * for levels that are not the help type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class HelpController : MonoBehaviour {
	static HelpController mHelpController{get;set;}
	public static HelpController Instance{
		get{ return mHelpController; }
	}

	private int mHelpNum;
	private int countHelpNum;
	
	public GameObject help_1_Obj;
	public GameObject help_2_Obj;
	public GameObject help_3_Obj;
	
	public UILabel help1_Label;
	public UILabel help2_Label;
	public UILabel help3_Label;
	
	private Vector3[] helpPosArr;
	private Vector3[] tarGetPos;
	
	private Dictionary<PubbleColorType,Vector3> exitPosDic;
	
	public GameObject particalCamera;

	public UISprite helpKindSprite;
	public UILabel helpNumLabel;
	public UISprite targetSprite;
	
	void Awake() {
		mHelpController = this;
		
		// Awake reads all three help objects, so each must be assigned before it runs.
		helpPosArr = new Vector3[3];
		helpPosArr[0] =  help_1_Obj.transform.localPosition;
		helpPosArr[1] =  help_2_Obj.transform.localPosition;
		helpPosArr[2] =  help_3_Obj.transform.localPosition;
		
		help_1_Obj.SetActive(false);
		help_2_Obj.SetActive(false);
		help_3_Obj.SetActive(false);
		
		tarGetPos = new Vector3[3];
		tarGetPos[0] = new Vector3(2.6f,-4f,0);
		tarGetPos[1] = new Vector3(2.6f,-4.45f,0);
		tarGetPos[2] = new Vector3(2.6f,-4.9f,0);
		
		// GetTargetHelpPos indexes this dictionary directly, so a type with no entry throws
		// KeyNotFoundException.
		exitPosDic = new Dictionary<PubbleColorType, Vector3>();
	}
	
	// Use this for initialization
	void Start () {
		StartCoroutine(ShowCorrectTargetSprite());
	}
	
	public void ControllerHelp(int oneHelp,int twoHelp,int thrHelp){
		// Only the sum is kept, so which help type is collected does not affect completion. For
		// example, 1, 2 and 0 give a target of 3.
		mHelpNum = oneHelp+twoHelp+thrHelp;
		ShowCorrectHelpSprite();
	}
	
	public Vector3 GetTargetHelpPos(PubbleColorType colorType){
		return exitPosDic[colorType];
	}
	
	public void HelpStarNum(PubbleColorType colorType){
		switch (colorType) {
			// Only the three help types raise the count; BubbleHelpScript calls this once per
			// burst or drop.
			case PubbleColorType.PUBBLE_HELP_1_TYPE:case PubbleColorType.PUBBLE_HELP_2_TYPE:case PubbleColorType.PUBBLE_HELP_3_TYPE:
			countHelpNum++;
			break;
		default:break;
		}
	}	
	
	public void HelpAStar(PubbleColorType colorType){		
		switch (colorType) {
			case PubbleColorType.PUBBLE_HELP_1_TYPE:case PubbleColorType.PUBBLE_HELP_2_TYPE:case PubbleColorType.PUBBLE_HELP_3_TYPE:
			// For example, after two of three are collected the label reads 2/3.
			helpNumLabel.text = countHelpNum+"/"+mHelpNum;
			break;
		default:break;
		}
	}
	
	public bool IsFinishHelp(){
		// With a total of zero this is true from the start.
		return countHelpNum>=mHelpNum;
	}
	
	private void ShowCorrectHelpSprite(){
		helpKindSprite.gameObject.SetActive(true);
		helpKindSprite.spriteName = "help_1_2";
		// The sprite is shown either way; the label is set only when help bubbles are expected.
		if (mHelpNum > 0) {
			helpNumLabel.text = countHelpNum+"/"+mHelpNum;
		}
	}
	
	IEnumerator ShowCorrectTargetSprite(){
		// Waits 0.05 s before querying PlayModelLogic, then picks the boss or kill-all sprite.
		yield return new WaitForSeconds(0.05f);
		if (!PlayModelLogic.Instance.IsHelpType()) {
			targetSprite.gameObject.SetActive(true);
			if (PlayModelLogic.Instance.IsBossType()) {
				targetSprite.spriteName = "targetkillboss";
			}else {
				targetSprite.spriteName = "targetkillall";
			}
		}
	}
	
	/// <summary>
	/// Clears the static reference, so Instance returns null until another Awake runs.
	/// </summary>
	public static void DestroyInstance(){
			mHelpController = null;
	}
}
