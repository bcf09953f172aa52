/*
 * Registration dialog that posts the entered nickname to the server and decides from the JSON
 * reply whether to store the name in PlayerPrefs for later rank requests. A blocking overlay may
 * appear while the request runs. The needLoadBlock flag is shared between the request and overlay
 * coroutines, so a quick reply keeps the overlay from ever showing.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class RegisterUser : UIDlgEffectScript {


	//字符限制
	const  int		limitCount = 5;
	const  string   tipStr = "请输入";
	//组件
	public UILabel nameLabel;
	public UIInput inputLabel;

	bool			needLoadBlock = true;

	// Use this for initialization
	void Start () {
		inputLabel.characterLimit = limitCount;
		nameLabel.text = tipStr;
		inputLabel.defaultText = tipStr;
	}
	
	public void CloseButtonAction(){
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		if(Application.internetReachability != NetworkReachability.NotReachable){
			OutLog.Log(new object[]{"存在网络"});
		}
		PlayUICloseEffect();
	}

	//退出界面
	public void PlayCloseEffectEnd(){
		Destroy(this.gameObject);
	}

	//注册按钮响应
	public void RegisterButtonAction(){
		needLoadBlock = true;
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		string userName = nameLabel.text;
		// The placeholder prompt text counts as no entry.
		if(userName.Length > 0 && userName != tipStr){
			StartCoroutine(RegisterUserQuest());
			//loadblock
			StartCoroutine(ShowBlockDlg());
		}
		else{
			DialogManager.PopTipWordDlg("请输入正确的名字");
		}
	}

	//--------[加载界面]
	IEnumerator ShowBlockDlg(){
		yield return new WaitForSeconds(0.2f);
		// RegisterUserQuest sets this flag to false once the reply arrives. If that happens within
		// 0.2 s, the overlay is never shown.
		if(needLoadBlock){
			DialogManager.LoadBlockDlg();
			StartCoroutine(CountRequestTime());
		}
	}

	//数据统计
	IEnumerator CountRequestTime(){
		float countTime = 0.0f;
		float perTime = 0.2f;
		// Hides the overlay after about 2 s (ten waits of 0.2 s each), even if the request is
		// still pending.
		while(countTime < 2.0f){
			countTime += perTime;
			yield return new WaitForSeconds(perTime);
		}
		DialogManager.HiddenBlockDlg();
	}

	//注册请求
	IEnumerator RegisterUserQuest(){
		string userName = nameLabel.text;
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("usrname",userName);

		string registerURL = "http://203.0.113.10/paopaolong/global/user_register.php";
		WWW register = new WWW(registerURL,wwwForm);
		Debug.Log("发送的消息 :" + registerURL);
		yield return register;

		Debug.Log("注册返回的消息 :" + register.text);
		Debug.Log("错误信息 :" + register.error);
		needLoadBlock = false;
		string errorStr = register.error;
		if(errorStr == null){
			string newInfo = Configuration.GetValidString(register.text);
			ShowRankList.RegisterInfo myInfo = JsonMapper.ToObject<ShowRankList.RegisterInfo>(newInfo);
			if(myInfo.result == 0){
				// When result is 0, a uid of 0 means the name is already taken and -2 means it was
				// rejected. Any other uid is treated as success.
				if(myInfo.uid == 0){
					DialogManager.PopTipWordDlg("该昵称已被注册");
				}
				else if(myInfo.uid == - 2){
					DialogManager.PopTipWordDlg("包含敏感词汇，请重新输入");
				}
				else{
					//存储数据
					PlayerPrefs.SetString("usrname",userName);
					// RankCell and ShowRankList read these keys to recognise the player and ask
					// for their rank.
					PlayerPrefs.SetInt("uid",myInfo.uid);
					Destroy(this.gameObject);
					DialogManager.PopTipWordDlg("注册成功，去查看吧");
				}
			}
			else{
				DialogManager.PopTipWordDlg("数据请求错误");
			}
		}
		else{
			DialogManager.PopTipWordDlg(errorStr);
		}
		DialogManager.HiddenBlockDlg();
	}
}
