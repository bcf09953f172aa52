/*
 * Sets up the fail dialog. Start plays the lose sound, resets pre-level props and shows either the
 * normal or the limit-mode node group; both create the role through CreateCorrectRole. Unless
 * NoPopGiftWhenLose is set, it asks DialogManager to pop the big gift dialog with ShowRoleAction
 * as its callback. The two buttons store in isReStart whether to replay and start the close
 * effect, and CloseDlgEnd acts on that flag afterwards. CreateCorrectRole must run before
 * ShowRoleAction or HiddenActionRole, since both use roleScaript and staticRoleObject.
 */
using UnityEngine;
using System.Collections;

public class LosePanel : UIDlgEffectScript
{
	//两个界面
	public GameObject NormalNodesObject;
	public GameObject LimitNodesObject;
	
	//labels
	public UILabel CurrentGoldLabel;
	public UILabel MostGoldLabel;
	public UILabel MoneyNumLabel;
	
	//区分是继续游戏还是返回选关界面
	private bool isReStart = false;
	//角色相关
	private PlayerRole roleScaript;
	
	//静态图片相关
	private GameObject staticRoleObject;
	//偏移值
	public Vector3 roleAnimScale = new Vector3(1.5f, 1.5f, 1.5f);
	public float roleStaticScale = 0.8f;
	
	// Use this for initialization
	void Start()
	{
		//音频播放 失败音频播放
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.LOSE_TYPE);
		//重置道具
		UserInstanse.GetInstance().ResetBeforePropState();
		
		// Both branches call CreateCorrectRole, so the role exists whichever mode is active.
		if (!LimitManager.Instance.IsLimitModel)
		{
			ShowNormalFailInfo();
		}
		else
		{
			ShowLimitFailInfo();
		}

		//只有小礼包没有买的情况下才会显示小礼包
		bool shouldActionRole = false;
		if (RechargeInstanse.NoPopGiftWhenLose == false)
		{
			//显示大礼包和角色动画
			shouldActionRole = DialogManager.PopBigGiftDialog(ShowRoleAction);
		}
		
		//弹出礼包的情况下隐藏角色动画
		if (shouldActionRole)
		{
			// Runs only when PopBigGiftDialog returned true. One frame later, if the big gift is
			// still unbought, the animated role is hidden and the static image is shown.
			StartCoroutine(HiddenActionRole());
		}
	}
	
	//显示角色循环动作，
	private void ShowRoleAction()
	{
		roleScaript.gameObject.SetActive(true);               //培养动画
		roleScaript.ShowFialLoopRole();
		staticRoleObject.SetActive(false);					//静态隐藏
	}
	
	//大礼包没有买时隐藏角色动画
	private IEnumerator HiddenActionRole()
	{
		//等待第一帧后隐藏角色，否则与ShowRoleAction里面的逻辑冲突
		yield return null;
		// This is the same check CreateCorrectRole uses, so staticRoleObject was created whenever
		// this branch runs.
		if (!CheckBigGiftBought.CheckBigGiftIsBought())
		{
			roleScaript.gameObject.SetActive(false);			//动画隐藏
			staticRoleObject.SetActive(true);					//静态显示
		}
	}
	
	/// <summary>
	/// 显示普通失败界面
	/// </summary>
	private void ShowNormalFailInfo()
	{
		NormalNodesObject.SetActive(true);
		CreateCorrectRole();
	}
	
	/// <summary>
	/// 显示挑战失败界面
	/// </summary>
	private void ShowLimitFailInfo()
	{
		LimitNodesObject.SetActive(true);
		// Limit-mode labels show this run's gold, the best gold on record and the money count, all
		// taken from LimitManager.
		CurrentGoldLabel.text = LimitManager.Instance.CountGetGold.ToString();
		MostGoldLabel.text = LimitManager.Instance.GetHistoryMostGold().ToString();
		MoneyNumLabel.text = LimitManager.Instance.CountMoneyNum.ToString();
		//添加相关人物控件和图片
		CreateCorrectRole();
	}
	
	/// <summary>
	/// 再来一次游戏
	/// </summary>
	public void AgianBtnClick()
	{
		isReStart = true;
		//点击封印
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		PlayUICloseEffect();
	}
	
	//返回场景
	public void ReBackBtnClick()
	{
		isReStart = false;
		//点击封印
		SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
		PlayUICloseEffect();
	}
	
	//关闭动画效果窗口
	public void CloseDlgEnd()
	{
		// Runs after the close effect finishes, so the scene change waits for the animation.
		if (isReStart)
		{
			//限时模式
			LimitManager.Instance.RestartLimitBarr();
			//重玩
			DialogManager.StartPlayBarrByPower();
		}
		else
		{
			LimitManager.Instance.RestoreLimitBarr();
			//返回选关界面
			DialogManager.LoadNextScene("LevelScene");
		}
	}
	
	private void CreateCorrectRole()
	{
		// The role is parented under a node found by its full hierarchy path. The dialog must
		// therefore be named FailDlg(Clone) and contain FailBK/juesexingxiang.
		GameObject roleObject = RoleManager.Instance.CreateCorrectRole();
		roleObject.SetActive(true);
		roleScaript = roleObject.GetComponent<PlayerRole>();
		SZUIRenderQueue renderScript = roleObject.AddComponent<SZUIRenderQueue>();
		renderScript.isNeedRender = true;
		renderScript.renderQueue = 3060;							//简化版动画显示比较特殊
		Vector3 staticPosOffset = Vector3.zero;
		
		// In limit mode the static image sits 150 units higher in local space.
		if (LimitManager.Instance.IsLimitModel)
		{
			staticPosOffset = new Vector3(0f, 150f, 0f);
		}
		
		GameObject parentObject = GameObject.Find("FailDlg(Clone)/FailBK/juesexingxiang");
		roleObject.transform.parent = parentObject.transform;
		roleObject.transform.localPosition = RoleManager.Instance.GetRoleActionOffsetOnUI();
		roleObject.transform.localScale = roleAnimScale;
		roleScaript.isShowRole = true;                         //永远显示角色动画
		roleScaript.ShowFialLoopRole();
		
		//大礼包没有买的情况下才会创建静态图片
		if (!CheckBigGiftBought.CheckBigGiftIsBought())
		{
			staticRoleObject = RoleManager.Instance.CreateCorrectStaticRole();
			staticRoleObject.transform.parent = parentObject.transform;
			staticRoleObject.transform.localPosition = staticPosOffset;
			// The static scale is roleStaticScale times the animated scale: 0.8 × 1.5 gives 1.2 on
			// x and y, with z kept at 1.
			staticRoleObject.transform.localScale = new Vector3(roleStaticScale * roleAnimScale.x, roleStaticScale * roleAnimScale.y, 1f);
			// The image starts hidden; HiddenActionRole shows it and ShowRoleAction hides it
			// again.
			staticRoleObject.SetActive(false);              			//默认隐藏姿态图片
		}
	}
	
	
}
