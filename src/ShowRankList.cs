/*
 * Leaderboard dialog. On Start it uploads the player's total score if that total beats the last
 * one sent, and otherwise only asks the server for the current rank; either way the rank goes into
 * descMyLabel. ShowAllInfo fills up to 50 prefab rows from a list, destroys the unused rows, and
 * after one second scrolls so the player's row comes into view. The total score is summed from
 * per-level PlayerPrefs keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;

public class ShowRankList : UIDlgEffectScript {
	[Serializable]
	public class RankCellInfo{
		/// <summary>
		/// These field names are the JSON keys LitJson maps. Judging by how they are used, n is the
		/// player name, s the score and r the rank.
		/// </summary>
		public int i;
		public string n = string.Empty;
		public int s;
		public int r;
	}
	[Serializable]
	public class PlayerRankCellList{
		public int result;
		public List<RankCellInfo> list;
	}
	
	[Serializable]
	private class MyRankInfo{
		public int result = 1;
		public int rank = 100;
	}

	[Serializable]
	public class RegisterInfo{
		public int uid;
		public int result = 1;
	}
	//限制

	const int			limitCount = 50;
	//数据
	PlayerRankCellList	playerCellList ;
	//对应预制
	public RankCell[]	allCellScriptArr;
	//组件
	public UILabel		descMyLabel;
	// Use this for initialization
	void Start () {
		descMyLabel.enabled = false;
		StartCoroutine(SubmitMyScore());
	}
	
	//关闭界面
	public void CloseDlg(){
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		PlayUICloseEffect();
	}
	
	//退出界面
	public void PlayCloseEffectEnd(){
		Destroy(this.gameObject);
	}
	
	//展示信息
	public void ShowAllInfo(PlayerRankCellList info){
		playerCellList = info;
		ShowCorrectInfo();
	}
	
	//展示正确信息
	void ShowCorrectInfo(){
		for(int i = 0; i < allCellScriptArr.Length; ++i){
			if(i < limitCount){
				// Rows past the end of the list are destroyed, so only rows with data remain.
				if(playerCellList.list.Count > i){
					RankCellInfo cellInfo = playerCellList.list[i];
					allCellScriptArr[i].ShowCorrectInfo(cellInfo);
				}
				else{
					//销毁
					Destroy(allCellScriptArr[i].gameObject);
				}
			}
			else{
				break;
			}
		}

		//重新设置位置
		StartCoroutine(DelayResetPosition());
	}
	
	//排名自动错位
	IEnumerator DelayResetPosition(){
		int myIndex = - 1;
		//取出当前名字对应数据
		string myname = UnityEngine.PlayerPrefs.GetString("usrname");
		//排序获得位置
		foreach(RankCellInfo info in playerCellList.list){
			if(myname == info.n){
				myIndex = info.r;
				break;
			}
		}

		yield return new WaitForSeconds(1.0f);
		//移动位置
		if(myIndex >= 0 && myIndex < limitCount){
			int cellHeight = 148;
			//修正区域
			if(myIndex > playerCellList.list.Count - 4){
				myIndex = Mathf.Max(playerCellList.list.Count - 4, 1);
			}
			UIScrollView scrollviewScript = gameObject.GetComponentInChildren<UIScrollView>();
			//挪动相对位置
			scrollviewScript.MoveRelative(new Vector3(0.0f,cellHeight * (myIndex - 1),0.0f));
		}
	}
	
	//---------------[发送自己积分请求]
	public static WWW GetSubmitGoalReq(){

		int goal = GetAllGoal();
		int myUid = PlayerPrefs.GetInt("uid",0);
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("cate","total_score_rank");
		wwwForm.AddField("goal",goal);
		wwwForm.AddField("valid",myUid);
		
		string submitURL = "http://203.0.113.10/paopaolong/global/rank_update.php";
		WWW submitWWW = new WWW(submitURL,wwwForm);
		return submitWWW;
	}



	//获得该条数据
	IEnumerator SubmitMyScore(){
		//得到所有数值
		int allgoal = GetAllGoal();
		//返回当前界面全局存储分数
		int lastAllGoal = PlayerPrefs.GetInt("allGoal",-1);





		// Only a higher total is uploaded. The new total is stored before the request is sent, so
		// later openings compare against it whatever the reply.
		if(allgoal > lastAllGoal){
			//发送数据请求
			PlayerPrefs.SetInt("allGoal",allgoal);
			WWW submitWWW = GetSubmitGoalReq();
			yield return submitWWW;

			Debug.Log (submitWWW.text);

			// If a rank is already showing, the saved selfRank is used instead of the parsed
			// reply.
			if(descMyLabel.enabled == false){
				//显示请求
				string newInfo = Configuration.GetValidString(submitWWW.text);
				MyRankInfo myInfo = JsonMapper.ToObject<MyRankInfo>(newInfo);
				//设置表现
				PlayerPrefs.SetInt("selfRank",myInfo.rank);
				ShowMyDesc(myInfo.rank);
			}
			else{
				//读取值
				ShowMyDesc(PlayerPrefs.GetInt("selfRank",0));
			}
			//分数降低不上传
		}
		//获得排名
		else{
			//发送数据请求
			int uid  = PlayerPrefs.GetInt("uid",0);
			Debug.Log("uid os :" + uid);
			WWWForm wwwForm = new WWWForm();
			wwwForm.AddField("cate","total_score_rank");
			wwwForm.AddField("valid",uid);

			string URL = "http://203.0.113.10/paopaolong/global/rank_query.php";
			WWW myRankWWW = new WWW(URL,wwwForm);
			
			yield return myRankWWW;


			Debug.Log(myRankWWW.text);
			if(descMyLabel.enabled == false){
				//显示请求
				string newInfo = Configuration.GetValidString(myRankWWW.text);
				MyRankInfo myInfo = JsonMapper.ToObject<MyRankInfo>(newInfo);
				if(myInfo != null){
					if(myInfo.result == 0){
						ShowMyDesc(myInfo.rank);
					}
				}
			}
			else{
				ShowMyDesc(PlayerPrefs.GetInt("selfRank",0));
			}
		}
	
	}

	public static int GetAllGoal(){
		int goal = 0;
		// The sum stops at the first level with a score of 0, so levels after a gap are not
		// counted. For example, scores of 100, 200, 0 and 300 give a total of 300.
		for(int levelIndex = 0; levelIndex < 60; ++levelIndex){
			int barrGoal = PlayerPrefs.GetInt("barrgoal" + levelIndex,0);
			goal += barrGoal;
			if(barrGoal == 0){
				break;
			}
		}
		return goal ;
	}


	void ShowMyDesc(int myIndex){
		descMyLabel.enabled = true;
		// Ranks above 500 show the not-ranked message instead of a number.
		if(myIndex > 500){
			descMyLabel.text = "您还未达到排名标准";
		}
		else{
			descMyLabel.text = "您当前的排名:" + myIndex;
		}
	}
}
