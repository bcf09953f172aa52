/*
 * Drives one level button on the map. Start turns the object's name into a level index and fetches
 * that level's saved info from UserInstanse. It then unlocks and restyles the button, lights its
 * stars, and removes the attached prop once the player has moved past that level. Clicking an open
 * level stores its index as the chosen one and opens the start dialog.
 */
using UnityEngine;

public class BarrButton : MonoBehaviour {

	//组件
	public UISprite barrBkSp;
	public GameObject gray1Sp;
	public GameObject gray2Sp;
	public GameObject gray3Sp;
	public GameObject hight1Sp;
	public GameObject hight2Sp;
	public GameObject hight3Sp;

	//关卡编码数值，0～59
	int barrNameIndex;
	//关卡开启状态，0为关闭，1为开启
	int barrOpenState;
	//组件
	public GameObject propObject;
	// Use this for initialization
	void Start () {
		// The name is parsed and reduced by one, so an object named "1" maps to index 0. A name
		// that is not a number makes int.Parse throw.
		barrNameIndex = int.Parse(gameObject.name) - 1;
		ShowCorrectBarrInfo();
		ShowPropOrHidden();
	}


	//设置道具
	void ShowPropOrHidden(){
		int myIndex = UserInstanse.GetInstance().GetMaxIndex();
		// Levels below the player's highest reached index lose their prop object.
		if(barrNameIndex < myIndex){
			//销毁当前预制体
			if(propObject != null){
				Destroy(propObject);
			}
		}
	}
	
	//展示
	void ShowCorrectBarrInfo(){
		LevelInfo levelInfo = UserInstanse.GetInstance().GetBarrInfoByIndex(barrNameIndex);
		if(levelInfo != null){
			barrOpenState = levelInfo.open;
			// Only open levels are restyled; closed ones keep the sprites set in the scene.
			// barrOpenState also stays 0 for them, so BarrButtonAction ignores their clicks.
			if(barrOpenState == 1){
				GetComponent<UIButtonScale>().enabled = true;
				if(barrBkSp.spriteName == "boss_hui"){
					barrBkSp.spriteName = "boss_liang";
					barrBkSp.gameObject.GetComponent<UIButton>().normalSprite = "boss_liang";
				}
				else{
					barrBkSp.spriteName = "daditu_xuanguan1";
					barrBkSp.gameObject.GetComponent<UIButton>().normalSprite = "daditu_xuanguan1";
				}
				gray1Sp.SetActive(true);
				gray2Sp.SetActive(true);
				gray3Sp.SetActive(true);
				
				int starCount = levelInfo.star;
				hight1Sp.SetActive(false);
				hight2Sp.SetActive(false);
				hight3Sp.SetActive(false);
				
				// A star count outside 1 to 3 leaves all three highlight stars hidden.
				if(starCount > 0){
					if(starCount == 1){
						hight1Sp.SetActive(true);
					}
					else if(starCount == 2){
						hight1Sp.SetActive(true);
						hight2Sp.SetActive(true);
					}
					else if(starCount == 3){
						hight1Sp.SetActive(true);
						hight2Sp.SetActive(true);
						hight3Sp.SetActive(true);
					}
				}
				
			}
		}
	}
	
	//开启界面
	public void BarrButtonAction(){
		if(barrOpenState == 1 && Configuration.JudgeBarrIsVaild(barrNameIndex))
		{
			SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
			//进入关卡
			UserInstanse.GetInstance().SetChooseIndex(barrNameIndex);
			DialogManager.PopStartPanelDialog();
		}
	}
}
