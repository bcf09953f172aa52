/*
 * Runs the win dialog. Awake plays the win sound, caches the three gray star positions, counts a
 * daily task for an already-opened level and sets the title to the one-based level number. Start
 * records the best score, spawns one star prefab per earned star on a timer, lays out the heart
 * and reward items by share state, grants rewards and saves level progress. Buttons set actionType
 * and start the close effect; PlayCloseEffectEnd then changes scene and destroys the panel. The
 * share callback grants a one-time gold and power bonus per level.
 */
using UnityEngine;
using System.Collections;


public class WinPanel : UIDlgEffectScript
{
	//label
	public UILabel scoreLabel;
	public UILabel title;						//标题
	
	//两个道具位置
	public Transform firstItemPosition;
	public Transform firstItemPositionShared;	//分享的情况下坐标
	public Transform secondItemPosition;
	public Transform secondItemPositionShared;	//分享的情况下坐标
	public GameObject shareBubble;				//分享气泡
	
	//奖励判断
	private int getStarNum = 3;
	//三个钻石
	public GameObject[] thrGrayStars;
	private Vector3[] thrStarPos;
	//钻石加载外置父类
	private Transform parentTransform;
	//三个钻石预设路径
	private string[] thrStarPaths = new string[]{"Animal_FunctionDialogue/WinDlg/WinKeep/shengli_Star1Perfab", "Animal_FunctionDialogue/WinDlg/WinKeep/shengli_Star2Perfab", "Animal_FunctionDialogue/WinDlg/WinKeep/shengli_Star3Perfab"};

	//奖励道具显示
	public UISprite heartSprite;
	public UILabel heartLabel;
	public UISprite goodSprite;
	public UILabel goodLabel;
	
	//关闭后的操作类型
	private ACTION_TYPE actionType = ACTION_TYPE.ACTION_BACK;
	
	//播放胜利音效
	void Awake()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.WIN_TYPE);
		// thrGrayStars needs at least three entries. The star clones later go to these positions
		// under the same parent.
		thrStarPos = new Vector3[3];
		for (int i = 0; i < 3; i++)
		{
			thrStarPos[i] = thrGrayStars[i].transform.localPosition;
		}
		parentTransform = thrGrayStars[0].transform.parent;
		//任务
		int chooseIndex = UserInstanse.GetInstance().GetChooseBarrIndex();
		int maxIndex = UserInstanse.GetInstance().GetMaxIndex();
		//只有已开启过的关卡才会计数
		if (maxIndex > chooseIndex)
		{
			// Counted only when maxIndex exceeds chooseIndex: max 5 with chosen level 3 counts,
			// but chosen level 5 does not.
			TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_FINISH_OPENED_BARR_NUM_TYPE);
		}
		
		if (title != null)
		{
			int chooseBarr = UserInstanse.GetInstance().GetChooseBarrIndex();
			// Level indices are zero-based, so index 0 shows as 1.
			title.text = (chooseBarr + 1).ToString();
		}
	}
	
	//播放动画和控制资源加载
	void Start()
	{
		
		//获取分数
		int score = PlayUIScript.Instance.GetPlayerScore();
		//记录本次关卡最高分
		string goalKey = "barrgoal" + UserInstanse.GetInstance().GetChooseBarrIndex();
		// The best score is kept per level under "barrgoal" plus the index; an equal score does
		// not rewrite it.
		int bestScore = PlayerPrefs.GetInt(goalKey, 0);
		if(score > bestScore)
		{
			PlayerPrefs.SetInt(goalKey, score);
		}
		//显示分数
		scoreLabel.text = score.ToString();
		//判断星级获取
		getStarNum = PlayUIScript.Instance.GetPlayerStarNum();
		//三钻石依次加载
		StartCoroutine(ShowCorrectStar());
		//重置道具使用
		UserInstanse.GetInstance().ResetBeforePropState();
		
		//读取分享状态
		bool barrShared = PlayerPrefs.GetInt("Barr_Shared_" + UserInstanse.GetInstance().GetChooseBarrIndex(), 0) <= 0 ? false : true;
		// Any stored value above 0 marks the level as shared.
		ShowCorrectGoods(barrShared);
		
		//获取奖励
		GetRewardGoods();
		
		//保存数据
		SaveBarrInfo();
	}
	
	private IEnumerator ShowCorrectStar()
	{
		// Waits 0.6 s, then adds one star every 0.2 s. With getStarNum 2, stars 1 and 2 appear at
		// about 0.6 s and 0.8 s.
		yield return new WaitForSeconds(0.6f);
		//依次加载钻石
		int index = 0;
		while (index < getStarNum)
		{
			GameObject starObj = Resources.Load(thrStarPaths[index]) as GameObject;
			GameObject cloneObj = Instantiate(starObj) as GameObject;
			cloneObj.transform.parent = parentTransform;
			cloneObj.transform.localPosition = thrStarPos[index];
			yield return new WaitForSeconds(0.2f);
			index++;
		}
	}
	
	//获取奖励物品
	private void GetRewardGoods()
	{
		//增加气泡 = > 判断获取星级 获取了3钻
		if (getStarNum >= 3)
		{
			// Three stars add one power, which matches the "+1" heart label set in
			// ShowCorrectGoods.
			UserInstanse.GetInstance().AddPlayerPower(1);
			
			LevelInfo levelInfo = UserInstanse.GetInstance().LevelData[UserInstanse.GetInstance().GetChooseBarrIndex()];
			
			//关卡再三星状态下有奖励获取，如果之前获取了奖励显示，那么显示表头图片体力
			if (levelInfo.getReward != 1 && levelInfo.rewardType > SHOP_PROP_TYPE.AWARD_TARGET_HELPER_TYPE)
			{
				//只有老的木获得才会给与奖励，新的获得了不再给予
				if (levelInfo.getReward == 0)
				{
					// The prop is added only when getReward is 0. Any other value except 1 still
					// shows the reward tip without granting it.
					UserInstanse.GetInstance().AddKindPropNum(levelInfo.rewardType, levelInfo.rewardNum);
					
				}
				// The tip text uses the "sprite,xcount" form read by the goods tip.
				string buyGoods = Configuration.GetKindPropSpriteName(levelInfo.rewardType) + ",x" + levelInfo.rewardNum.ToString();
				DialogManager.ShowGoodTips(buyGoods);
			}
		}
		
	}
	
	//保存数据
	private void SaveBarrInfo()
	{
		//保存解锁关卡信息
		UserInstanse.GetInstance().SuccessSaveCurrentLevel(getStarNum, 0);
	}
	
	//再玩一次
	public void AgianBtnClick()
	{
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		actionType = ACTION_TYPE.ACTION_RESTART;
		PlayUICloseEffect();
	}
	
	//继续游戏
	public void LevelBtnClick()
	{
		actionType = ACTION_TYPE.ACTION_CONT;
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		PlayUICloseEffect();
	}
	
	//返回场景
	public void BackLevelScene()
	{
		actionType = ACTION_TYPE.ACTION_BACK;
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		PlayUICloseEffect();
	}
	
	//动画播放结束后关闭回调
	public void PlayCloseEffectEnd()
	{
		//处理后续操作
		switch (actionType)
		{
		case ACTION_TYPE.ACTION_BACK:			//返回，选关界面
			DialogManager.LoadNextScene("LevelScene");
			break;
		case ACTION_TYPE.ACTION_CONT:    //继续游戏
			//增加重新打开的标志位
			UserInstanse.GetInstance().OpenPopNextMark();
			// This case differs from RESTART only by the OpenPopNextMark call just before it.
			DialogManager.StartPlayBarrByPower();
			break;
		case ACTION_TYPE.ACTION_RESTART:			//重玩
			DialogManager.StartPlayBarrByPower();
			break;
		default:
			break;
		}
		
		//销毁自己
		Destroy(gameObject);
	}
	
	//显示相关界面内容: 分享状态
	private void ShowCorrectGoods(bool shared)
	{
		//分享气泡
		if (shared)
		{
			// The share bubble shows only until the level has been shared.
			shareBubble.SetActive(false);
		}
		else
		{
			shareBubble.SetActive(true);
		}
		
		//游戏奖励表示
		bool hasGood = false;
		LevelInfo levelInfo = UserInstanse.GetInstance().LevelData[UserInstanse.GetInstance().GetChooseBarrIndex()];
		//只有第一次打开关卡才会显示奖励，关卡奖励图片显示，如果飞木头那么显示默认图片
		if (levelInfo.getReward != 1)
		{
			// The reward sprite is filled only for types above AWARD_TARGET_HELPER_TYPE, but its
			// position is set whenever getReward is not 1.
			if (levelInfo.rewardType > SHOP_PROP_TYPE.AWARD_TARGET_HELPER_TYPE)
			{
				hasGood = true;
				goodSprite.spriteName = Configuration.GetKindPropSpriteName(levelInfo.rewardType);
				goodLabel.text = "+" + levelInfo.rewardNum;
			}
			if (shared)
			{
				goodSprite.transform.position = secondItemPositionShared.position;
			}
			else
			{
				goodSprite.transform.position = secondItemPosition.position;
			}
		}
		
		if (getStarNum >= 3)
		{
			heartLabel.text = "+1";
		}
		else
		{
			heartLabel.text = "-1";
		}
		if (shared)
		{
			heartSprite.transform.position = firstItemPositionShared.position;
		}
		else
		{
			heartSprite.transform.position = firstItemPosition.position;
		}
		
		
		//没有关卡有过关奖励则不显示
		if (!hasGood)
		{
			// With no reward item, the reward sprite is hidden and the heart is centred alone at
			// local x = 0.
			goodSprite.gameObject.SetActive(false);
			Transform heartTransform = heartSprite.gameObject.transform;
			heartTransform.localPosition = new Vector3(0f, heartTransform.localPosition.y, 0f);
		}
	}
	
	//分享相关操作
	public void ShareButtonAction()
	{
		RechargeInstanse.GetInstance().CallWxShare(RechargeInstanse.WX_SHARE_WAY_PUBLIC, ShareDone);
	}
	
	//分享成功之后的操作
	private void ShareDone()
	{
		Debug.Log(">>>>>>>>>>>> 分享成功 》》》》》》》》》");
		string shareRecord = "Barr_Shared_" + UserInstanse.GetInstance().GetChooseBarrIndex();
		// The share bonus is once per level: a stored flag above 0 ends the callback before any
		// grant.
		bool barrShared = PlayerPrefs.GetInt(shareRecord, 0) <= 0 ? false : true;
		
		//分享过则不再分享
		if (barrShared)
		{
			return;
		}
		
		Debug.Log(">>>>>>>>>>>> 后续处理 》》》》》》》》》");
		
		// The flag is written before the bonus is added, so a repeated callback finds it set.
		PlayerPrefs.SetInt(shareRecord, 1);
		
		shareBubble.SetActive(false);
		
		//增加体力和金币
		UserInstanse.GetInstance().AddPlayerMoney(RechargeInstanse.WxShareGoldBonus);
		UserInstanse.GetInstance().AddPlayerPower(RechargeInstanse.WxShareEnergyBonus);
		DialogManager.ShowCorrectPlayerPower();
		
		//动画显示道具图片
		string buyGoods = string.Empty;
		// Two entries joined by "|": gold first, then power.
		buyGoods += Configuration.GetKindPropSpriteName(SHOP_PROP_TYPE.AWARD_MONEY_TYPE) + ",x" + RechargeInstanse.WxShareGoldBonus + "|";
		buyGoods += Configuration.GetKindPropSpriteName(SHOP_PROP_TYPE.SHOP_POWER_TYPE) + ",x" + RechargeInstanse.WxShareEnergyBonus;
		
		DialogManager.ShowGoodTips(buyGoods);
		Debug.Log(">>>>>>>>>>>> 完事了 》》》》》》》》》");
	}
	
	
	/// <summary>
	/// actionType starts as ACTION_BACK, so PlayCloseEffectEnd loads LevelScene unless a button
	/// chose otherwise.
	/// </summary>
	enum ACTION_TYPE
	{
		ACTION_BACK,
		ACTION_CONT,
		ACTION_RESTART,
	}
}
