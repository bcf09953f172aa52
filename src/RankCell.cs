/*
 * Fills one leaderboard row from a RankCellInfo. When the row's name matches the name saved under
 * "usrname" in PlayerPrefs, it shows the self highlight and colours all three labels green; every
 * other row gets white text.
 */
using UnityEngine;

public class RankCell : MonoBehaviour {

	//label
	public UILabel		rankLabel;
	public UILabel		nameLabel;
	public UILabel		scoreLabel;

	//自己的高亮底
	public GameObject	isSelfMask;
	// Use this for initialization
	void Start () {
	
	}
	
	//展示当前信息
	public void ShowCorrectInfo(ShowRankList.RankCellInfo cellInfo){
		if(cellInfo != null){
			rankLabel.text = cellInfo.r.ToString();
			nameLabel.text = cellInfo.n;
			scoreLabel.text = cellInfo.s.ToString();

			string userName = PlayerPrefs.GetString("usrname",string.Empty);
			// Without a mask object the colours are left unchanged, even on the player's own row.
			if(isSelfMask != null){
				if(userName == cellInfo.n){
					isSelfMask.SetActive(true);
					ChangeColor();
				}
				else{
					
					isSelfMask.SetActive(false);
					ResetColor();
				}

			}
		}
	}

	//设置高亮
	private void ChangeColor(){
		rankLabel.color = Color.green;
		nameLabel.color = Color.green;
		scoreLabel.color = Color.green;
	}
	
	
	//恢复颜色
	private void ResetColor(){
		rankLabel.color = Color.white;
		nameLabel.color = Color.white;
		scoreLabel.color = Color.white;
	}
}
