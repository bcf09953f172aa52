/*
 * Tracks a level's remaining steps or remaining time, chosen by the level's type, and shows either
 * value on one shared label. Start reads the chosen level's data, or switches to the infinite
 * style when LimitManager reports limit mode. It then shows or hides the counter, adds bonuses
 * from pre-game props and sets up the boss, help balls and tutor objects. ManageKindModelLogic
 * handles step styles by spending a step, warning and checking for failure, while
 * PlayModelInterface starts a per-frame countdown for time styles. Awake publishes the single
 * instance and DestroyInstance clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// The numeric values matter: Start casts leveInfo.type straight to this enum, and
/// CurrentModelIsOld treats every value below 3 as an old style.
/// </summary>
public enum PlayModelStyle
{
		PLAY_NORMAL_STYLE = 0,
		PLAY_CHANLLENGE_STYLE = 1,

		PLAY_LIMIT_STYLE = 2,
		
		PLAY_NEW_STEP_NORMAL_STYLE = 3,
				PLAY_NEW_TIME_NORMAL_STYPE = 4,

		PLAY_NEW_STEP_HELP_STYLE = 5,
		PLAY_NEW_TIME_HELP_STYLE = 6,

		PLAY_NEW_STEP_BOSS_STYLE = 7,
		PLAY_NEW_TIME_BOSS_STYLE = 8,

		PLAY_LIMIT_INFINITE_STYLE = 9,	//无尽模式
}
public class PlayModelLogic : MonoBehaviour {

		/// <summary>
		/// PopWarningTip compares for equality, so the step warning fires only when a shot leaves
		/// exactly this many steps.
		/// </summary>
		private const int step_WarningStepNum = 10;//步数类关卡提示总步数
		/// <summary>
		/// The time warning fires when the countdown passes within about two frames of this many
		/// seconds.
		/// </summary>
		private const int time_WarningTimeNum = 15;//时间类关卡提示总时间
		
		/// <summary>
		/// Set by the most recent Awake and reset to null by DestroyInstance, so Instance is null
		/// before Awake and after clearing.
		/// </summary>
		private static PlayModelLogic m_Instance;

		public PlayModelStyle playModeType = PlayModelStyle.PLAY_NORMAL_STYLE;
		private LevelInfo leveInfo = null;
		//每关关卡总步数
		public int step_AllStepNum = 0;
		//步数关卡剩余步数
		public int step_SurplusStepNum = 0;
		//已经用掉步数
		public int step_UsedStepNum = 0;
		//步数关卡剩余步数label
		private UILabel step_SurpNumLabel = null;
		
		//时间关卡剩余时间
		private float time_SurplusTimeNum = 0f;
		//时间关卡总时间
		private float time_AllNum = 0f;
		//时间关卡剩余时间显示slider
		private UISprite time_SurpSprite = null;

		//界限关卡显示步数

		private int limit_CountShootNum = 0;
		//是否已经处于警告状态
		[HideInInspector]
		public  bool isWarningState = false;

		/// <summary>
		/// Keeps the time warning to one showing per crossing; adding time resets it so the warning
		/// can fire again if the countdown drops past 15 seconds a second time.
		/// </summary>
		private bool isShowTime=false;

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static PlayModelLogic Instance {
				get {
						return m_Instance;
				}
		}
		
		void Awake ()
		{
				// Instance is used in ManageKindModelLogic, so it must be set before any dispatch.
				m_Instance = this;
		}

		void Start ()
		{
		// In limit mode no LevelInfo is read, so leveInfo stays null; GetBossType then returns 0
		// and IsBossType returns false.
		if (!LimitManager.Instance.IsLimitModel) {
			leveInfo = UserInstanse.GetInstance ().LevelData [UserInstanse.GetInstance ().GetChooseBarrIndex ()];
			playModeType = (PlayModelStyle)leveInfo.type;
			
			//步数类关卡步数描述
			step_SurplusStepNum = leveInfo.step;
			// Keeps the starting count as the denominator for GetSurpStepPercent. Later bonuses
			// raise only the remaining count, so the ratio can pass 1, for example 20 steps plus 5
			// gives 25/20 = 1.25.
			step_AllStepNum = step_SurplusStepNum;
			// The same label shows steps or a time string; its parent stays hidden unless a step
			// or time style turns it on below.
			step_SurpNumLabel = UnityEngine.GameObject.Find ("SurpStepLabel").GetComponent<UILabel> ();
			step_SurpNumLabel.transform.parent.gameObject.SetActive (false);
			//判断是不是步数类关卡
			if (playModeType == PlayModelStyle.PLAY_CHANLLENGE_STYLE ||
								playModeType == PlayModelStyle.PLAY_NEW_STEP_NORMAL_STYLE ||
								playModeType == PlayModelStyle.PLAY_NEW_STEP_HELP_STYLE ||
								playModeType == PlayModelStyle.PLAY_NEW_STEP_BOSS_STYLE) {
					step_SurpNumLabel.transform.parent.gameObject.SetActive (true);
					//显示步数
					ShowCurrentStepNum ();
			}
			//时间类关卡时间描述
			time_SurplusTimeNum = leveInfo.level_time;
			if (playModeType == PlayModelStyle.PLAY_NEW_TIME_NORMAL_STYPE ||
								playModeType == PlayModelStyle.PLAY_NEW_TIME_HELP_STYLE ||
								playModeType == PlayModelStyle.PLAY_NEW_TIME_BOSS_STYLE) {
					step_SurpNumLabel.transform.parent.gameObject.SetActive (true);
					// Time styles also enable the first UISprite found under the label.
					step_SurpNumLabel.GetComponentInChildren<UISprite> ().enabled = true;
					
					// Starting time becomes the percent baseline; time bonuses raise it with
					// Mathf.Max.
					time_AllNum = time_SurplusTimeNum;
					ShowSurpTime ();
											
			}
			//帮助型关卡帮助球判断
			if (playModeType == PlayModelStyle.PLAY_NEW_STEP_HELP_STYLE || playModeType == PlayModelStyle.PLAY_NEW_TIME_HELP_STYLE) {
					// Only help styles receive the three help-ball counts from the level data.
					HelpController.Instance.ControllerHelp (leveInfo.help_one_num, leveInfo.help_two_num, leveInfo.help_thr_num);
			}
			
			// CreateBoss removes the BossController when the level has no boss, which is what
			// IsBossType later checks.
			CreateBoss (leveInfo);
			//游戏方式的额外赠送步数或时间
			PrepareUseInfo ();
			//创建小乌龟
			CreateTutor ();
		
			// Runs after the style is set, because HiddenDeadLine reads playModeType.
			HiddenDeadLine ();
		} else {
			step_SurpNumLabel = UnityEngine.GameObject.Find ("SurpStepLabel").GetComponent<UILabel> ();
			step_SurpNumLabel.transform.parent.gameObject.SetActive (false);
			playModeType = PlayModelStyle.PLAY_LIMIT_INFINITE_STYLE;
			// Limit mode never has a boss, so the component is removed here as well.
			Destroy (this.gameObject.GetComponent<BossController> ());
		}
		
		}
		
		public void PrepareUseInfo ()
		{
				// Bonuses apply whatever the level style is; the step bonus does not change
				// step_AllStepNum.
				if (UserInstanse.GetInstance ().IsUsedKindProp (SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE)) {
						ShopItemInfo beforePropInfo = Configuration.Instance.GetBeforePropInfo (SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE);
						step_SurplusStepNum += beforePropInfo.extraNum;
						ShowCurrentStepNum ();
				}
			
				if (UserInstanse.GetInstance ().IsUsedKindProp (SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE)) {
						// Extra time can lift the countdown back above 15 seconds, so the warning
						// is re-armed.
						isShowTime=false;
						ShopItemInfo beforePropInfo = Configuration.Instance.GetBeforePropInfo (SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE);
						time_SurplusTimeNum += beforePropInfo.extraNum;
						// Raising the baseline keeps the time percent at or below 1, for example
						// 60 + 15 seconds gives 75/75.
						time_AllNum = Mathf.Max (time_AllNum, time_SurplusTimeNum);
						ShowSurpTime ();
				}
		}

		public void AddStepWhenPause(int num)
		{
		step_SurplusStepNum+=num;
		ShowCurrentStepNum();
		}
		
		//开始时间增加
		public void AddTimeWhenPause(int num)
		{
		// Same rule as PrepareUseInfo: re-arm the warning and never let the baseline fall below
		// the remaining time.
		isShowTime=false;
		time_SurplusTimeNum+=num;
		time_AllNum=Mathf.Max(time_AllNum,time_SurplusTimeNum);
		ShowSurpTime();
		}
		
		private void CreateBoss (LevelInfo leveInfo)
		{
				if (leveInfo.boss_type > 0) {
						BossController bossController = this.gameObject.GetComponent<BossController> ();
						bossController.CreateBoss (leveInfo.boss_type, leveInfo.boss_life);
				} else {
						Destroy (this.gameObject.GetComponent<BossController> ());
				}
		}
	
		private void CreateTutor ()
		{
				ExtraInfo extraInfo = Configuration.GetExtraInfoByBarrIndex (UserInstanse.GetInstance ().GetChooseBarrIndex ());
				if (extraInfo != null && extraInfo.tutorNum > 0) {
						bool isFirst = true;
						// The first tutor gets a random height between 4 and 5 and each later one
						// sits 1 higher, so three tutors starting at 4.3 sit at 4.3, 5.3 and 6.3.
						float yValue = Random.Range (4f, 5f);
						for (int i = 0; i < extraInfo.tutorNum; i++) {
								if (!isFirst) {
										yValue += 1;
								}
								isFirst = false;
			
								GameObject resObject = Resources.Load ("Animal_Effects/xiaowuguiEffect/TutoriPerfab") as GameObject;
								GameObject instanceObject = (GameObject)Instantiate (resObject);
								instanceObject.transform.parent = this.transform.parent;
								instanceObject.transform.localPosition = new Vector3 (Random.Range (-3.2f, 3.2f), yValue, -1.8f);
				
								// tutorSpeed is indexed per tutor, so it needs at least tutorNum
								// entries.
								instanceObject.GetComponent<TutorAnimScript> ().SetTutorMoveSpeed (extraInfo.tutorSpeed [i]);
						}
				}
		
		}
		
		private void HiddenDeadLine ()
		{
				GameObject DeadLine = GameObject.Find ("PlayLayer/LogicParent/OtherContainer/PositionParent/old_DieLinePositon");
				// The three old styles keep the dead-line animation; every other style turns off
				// the object carrying its Animator.
				if (playModeType == PlayModelStyle.PLAY_CHANLLENGE_STYLE || playModeType == PlayModelStyle.PLAY_NORMAL_STYLE || playModeType == PlayModelStyle.PLAY_LIMIT_STYLE) {
			
				} else {
						DeadLine.GetComponentInChildren<Animator> ().gameObject.SetActive (false);
				}
		}
		
		//关卡类型  -------------------------------------------------------------------------------------
		public void ManageKindModelLogic ()
		{
				// Dispatch runs once per call; limit and time styles do nothing here, because time
				// is counted by the coroutine from PlayModelInterface.
				switch (Instance.playModeType) {
				case PlayModelStyle.PLAY_NORMAL_STYLE:
						{
								PlayModelOldNormalType ();
								break;
						}
				case PlayModelStyle.PLAY_CHANLLENGE_STYLE:
						{
								PlayModelChallengeType ();
								break;
						}
				case PlayModelStyle.PLAY_LIMIT_STYLE:
						{
								break;
						}
				case PlayModelStyle.PLAY_NEW_STEP_NORMAL_STYLE:
						{
								PlayModelNewStepType ();
								break;
						}
				case PlayModelStyle.PLAY_NEW_TIME_NORMAL_STYPE:
						{
								break;
						}
				case PlayModelStyle.PLAY_NEW_STEP_HELP_STYLE:
						{
								PlayModeNewHelpStepType ();
								break;
						}
				case PlayModelStyle.PLAY_NEW_TIME_HELP_STYLE:
						{
								break;
						}
				case PlayModelStyle.PLAY_NEW_STEP_BOSS_STYLE:
						{
								PlayModelNewBossStepType ();
								break;
						}
				case PlayModelStyle.PLAY_NEW_TIME_BOSS_STYLE:
						{
								break;
						}
				default:
						{
								break;
						}
				}
		}
	
		//老的普通模式  ------------------------------------------------------0
		private void PlayModelOldNormalType ()
		{
			}
	
		//挑战型模式  ------------------------------------------------------1
		private void PlayModelChallengeType ()
		{
				EveryStepCheck ();
		
		}
	
		/// <summary>
		/// 界限 类型  ------------------------------------------------------2
		/// </summary>
		private void PlayModelOldLimitType ()
		{
				// Counts shots so that CreateNewPubbles generates rows on every fourth one.
				limit_CountShootNum++;
				CreateNewPubbles ();
		}
		//界限关卡生成新的泡泡
		private void CreateNewPubbles ()
		{
				// True on shots 4, 8, 12 and so on; new rows are generated first and then the top
				// panel slides.
				if (limit_CountShootNum % 4 == 0) {
			
						//Dictionary <key=行号，value=value为行信息>字典里取出数据
						Dictionary<int,PubbleRowInfo> rowInfoList = UserInstanse.GetRandomInfo ();
			
						BubbleGenerate.Instance.GenreateLimitBubble (rowInfoList);
			
						//生成新的泡泡完成后移动顶层面板
						SlidePlayPanel.Instance.SlideTopPanelUpType ();
			
				}
		}

		/// <summary>
		/// 发射一次泡泡检查一次
		/// </summary>
		private void EveryStepCheck ()
		{
				// Steps never drop below zero, and step_UsedStepNum rises only with a real
				// decrement.
				if (step_SurplusStepNum > 0) {
						step_UsedStepNum++;
						step_SurplusStepNum--;
				}
		
				// Runs after the decrement, so a shot taking 11 down to 10 triggers the warning.
				PopWarningTip ();
				ShowCurrentStepNum ();
				// The failure check is a coroutine so it can wait briefly before reading the panel
				// state.
				StartCoroutine (CheckSurplusStepChallengeType ());
		}
	
		/// <summary>
		/// 剩余步数提示警告
		/// </summary>
		private void PopWarningTip ()
		{
				if (step_SurplusStepNum == step_WarningStepNum) {
						DialogManager.TipStepWarning ();
						isWarningState = true;
				}
		}
		
		//UI显示控制   -----------------------------------------------------------------------------
	
		public void  ShowCurrentStepNum ()
		{
				if (step_SurpNumLabel != null) {
						// Concatenating with an empty string turns the integer into the label
						// text.
						step_SurpNumLabel.text = string.Empty + step_SurplusStepNum;
				}			
		}
		//检测步数类关卡
		IEnumerator CheckSurplusStepChallengeType ()
		{
				if (playModeType == PlayModelStyle.PLAY_CHANLLENGE_STYLE ||
								playModeType == PlayModelStyle.PLAY_NEW_STEP_NORMAL_STYLE ||
								playModeType == PlayModelStyle.PLAY_NEW_STEP_HELP_STYLE ||
								playModeType == PlayModelStyle.PLAY_NEW_STEP_BOSS_STYLE) {
			
						// Only step styles can fail here; at zero it waits 0.05 seconds and fails
						// only if the panel is still ready to shoot.
						if (step_SurplusStepNum <= 0) {
				
								yield return new WaitForSeconds (0.05f);
				
								if (SlidePlayPanel.Instance.IsCanShootBubbleState ()) {
										SlidePlayPanel.Instance.StopSlide ();
										SlidePlayPanel.Instance.myPlayerRole.PlayFailAnimation ();
								}
						}
				}
		
		}
		
		//判断是还存在剩余步数
		public bool isExitSurpStep ()
		{
				return step_SurplusStepNum>0;
		}
		//返回剩余步数 
		public int GetSurpStep () 
		{
				return step_SurplusStepNum;
		}
		/// <summary>
		/// UI显示控制   -----------------------------------------------------------------------------
		/// 减一步
		/// </summary>
		private void ShowExtraStep ()
		{
				// Clamped to zero, so repeated calls never show a negative count.
				step_SurplusStepNum--;
				step_SurplusStepNum = Mathf.Max (0, step_SurplusStepNum);
				ShowCurrentStepNum ();
		}

		
		//步数类新的模式
		void PlayModelNewStepType ()
		{
				EveryStepCheck ();
		}
		//时间类型
		IEnumerator CountSurpTime ()
		{
				// Loops until the coroutine is stopped or the object is destroyed; each
				// PlayModelInterface call starts another loop.
				while (true) {
						if (SlidePlayPanel.Instance.IsCanCountTime ()) {
								// Time only runs while the panel allows counting and is clamped at
								// zero.
								time_SurplusTimeNum -= Time.deltaTime;
								time_SurplusTimeNum = time_SurplusTimeNum < 0 ? 0 : time_SurplusTimeNum;
								ShowSurpTime ();
								PopTimeWarningTip ();
								// Starts a check every counted frame; the check does nothing until
								// time reaches zero.
								StartCoroutine (CheckSurpTimeTopPopBuy ());
						}
						yield return null;
				}
		}
	
		/// <summary>
		/// UI显示控制---------------------------------------------------------------------------
		/// 时间显示
		/// </summary>
		private void ShowSurpTime ()
		{
				if (step_SurpNumLabel != null) {
						step_SurpNumLabel.text = GetSurpTimeString ();
				}
		}
		private string GetSurpTimeString ()
		{
				string time_string = string.Empty;
		
				// Floors the seconds and pads both parts to two digits, for example 125.7 becomes
				// 125, giving "02:05"; 100 or more minutes print in full.
				int oldSecond = Mathf.FloorToInt (time_SurplusTimeNum);
				int new_Minuite = oldSecond / 60;
				int new_Second = oldSecond % 60;
				if (new_Minuite < 10) {
						time_string += "0";
						time_string += new_Minuite.ToString ();
				} else {
						time_string += new_Minuite.ToString ();
				}
				time_string += ":";
				if (new_Second < 10) {
						time_string += "0";
						time_string += new_Second.ToString ();
				} else {
						time_string += new_Second.ToString ();
				}
				return time_string;
	
		}
	
		/// <summary>
		/// 当剩余时间小于15秒的时候
		/// </summary>
		private void PopTimeWarningTip ()
		{
		// With frames of 0.016 seconds the window is about 14.968 to 15.032 seconds, so a
		// countdown passes through it once and the flag stops repeat tips.
		if (Mathf.Abs (time_SurplusTimeNum - time_WarningTimeNum) < 2 * Time.deltaTime&&!isShowTime) {
			isShowTime=true;
			DialogManager.TipTimeWarning();
					
		}
	}
	
	/// <summary>
	/// 时间用完时结束关卡
	/// </summary>
	IEnumerator CheckSurpTimeTopPopBuy()
	{
		// Unlike the step check, sliding stops before the 0.05-second wait and the fail animation
		// plays without re-checking the panel.
		if (time_SurplusTimeNum<=0)
		{
			SlidePlayPanel.Instance.StopSlide();
			yield return new WaitForSeconds(0.05f);
			SlidePlayPanel.Instance.myPlayerRole.PlayFailAnimation();
		}
	}
	
		//时间类关卡
		public void PlayModelInterface ()
		{
				// Normal and help time styles share one countdown; the boss time style calls its
				// own method that starts the same one.
				if (playModeType == PlayModelStyle.PLAY_NEW_TIME_NORMAL_STYPE) {
						PlayModelNewTimeType ();
				} else if (playModeType == PlayModelStyle.PLAY_NEW_TIME_HELP_STYLE) {
						PlayModelNewTimeType ();
				} else if (playModeType == PlayModelStyle.PLAY_NEW_TIME_BOSS_STYLE) {
						PlayModelNewBossTimeType ();
				}

		}
		
		//判断是否存在剩余时间
		public bool IsExitSurpTime ()
		{
				return time_SurplusTimeNum>0;
		}
		//返回剩余时间
		public int GetSurpTime()
		{
		// The cast truncates toward zero, so 14.9 seconds returns 14.
		return (int)time_SurplusTimeNum;
		}

		/// <summary>
		/// 减一秒时间
		/// </summary>
		private void ShowExtraTime ()
		{
				time_SurplusTimeNum--;
				time_SurplusTimeNum = Mathf.Max (0, time_SurplusTimeNum);
				ShowSurpTime ();
		}
	
		//时间类型
		private void PlayModelNewTimeType ()
		{
				StartCoroutine (CountSurpTime ());
		}
	
		private bool CheckHelpSuccee ()
		{
				// Returns false, so help step levels always spend a step through EveryStepCheck.
				return false;
		}
		/// <summary>
		/// 步数求救类
		/// </summary>
		private void PlayModeNewHelpStepType ()
		{
				if (CheckHelpSuccee ()) {
		
				} else {
						EveryStepCheck ();
				}
		}
		private void PlayModelNewHelpTimeType ()
		{
				if (CheckHelpSuccee ()) {
		
				} else {
			
				}
		}

		//步数类型
		private void PlayModelNewBossStepType ()
		{
				EveryStepCheck ();
		}

		//时间类型
		public void PlayModelNewBossTimeType ()
		{
				StartCoroutine (CountSurpTime ());
		}
	
		//判断当前是否是旧类型
		public bool CurrentModelIsOld ()
		{
				// Relies on enum order: only values 0 to 2 count as old.
				if (playModeType < PlayModelStyle.PLAY_NEW_STEP_NORMAL_STYLE) {
						return true;
				} else {
						return false;
				}
		}
		//判断是不是Boss类型
		public bool IsBossType ()
		{
				// True only when level data was loaded and CreateBoss left the BossController in
				// place.
				if (leveInfo != null) {
						BossController bossController = GetComponent<BossController> ();
						if (bossController != null) {
								return true;
						}
						else
								return false;
				}else
				return false;
		}
		/// <summary>
			/// 判断是不是时间类型的
			/// </summary>
			/// <returns><c>true</c>, if time type, <c>false</c> otherwise.</returns>
			public bool IsTimeType ()
		{
				return (playModeType == PlayModelStyle.PLAY_NEW_TIME_NORMAL_STYPE || playModeType == PlayModelStyle.PLAY_NEW_TIME_HELP_STYLE || playModeType == PlayModelStyle.PLAY_NEW_TIME_BOSS_STYLE);
		}		
		/// <summary>
			/// 判断是不是步数类型的
			/// </summary>
			/// <returns><c>true</c>, if step type, <c>false</c> otherwise.</returns>
			public bool IsStepType ()
		{
				return (playModeType == PlayModelStyle.PLAY_CHANLLENGE_STYLE || playModeType == PlayModelStyle.PLAY_NEW_STEP_NORMAL_STYLE || playModeType == PlayModelStyle.PLAY_NEW_STEP_HELP_STYLE || playModeType == PlayModelStyle.PLAY_NEW_STEP_BOSS_STYLE);
		}
		
		/// <summary>
			/// 扣除一步或一秒时间
			/// </summary>
			public void ShowExtraTimeOrStep ()
		{
				// The time and step style sets do not overlap; other styles lose nothing.
				if (IsTimeType ()) {
						ShowExtraTime ();
				} else if (IsStepType ()) {
						ShowExtraStep ();
				}
		}
	
		//判断是不是求救类关卡
		public bool IsHelpType ()
		{
				return playModeType == PlayModelStyle.PLAY_NEW_STEP_HELP_STYLE || playModeType == PlayModelStyle.PLAY_NEW_TIME_HELP_STYLE;
		}
	
		//获得剩余时间的百分比
		private float GetSurpTimePercent ()
		{
				// A zero baseline returns 0 instead of dividing by zero.
				if (time_AllNum > 0) {
						return time_SurplusTimeNum / time_AllNum;
				}
				return 0;
		}
		//获取剩余步数的百分比
		private float GetSurpStepPercent ()
		{
				if (step_AllStepNum > 0) {
						return (float)step_SurplusStepNum / (float)step_AllStepNum;
				}
				return 0;
		}
	
		//获得剩余步数/时间的百分比
		public float GetSurpPercent ()
		{
				// Styles that are neither time nor step styles report 0.
				if (IsTimeType ()) {
						return GetSurpTimePercent ();
				} else if (IsStepType ()) {
						return GetSurpStepPercent ();
				}
				return 0;
		}
	
		public int GetBossType ()
		{
				if (leveInfo == null) {
						return 0;
				} else {
						return leveInfo.boss_type;
				}
		}
	
		//其他工具人员函数  --------------------------------------------------------------------------
		/// <summary>
			/// 清空实例
			/// </summary>
			public static void DestroyInstance ()
		{
				// Clears the static reference; the component itself stays.
				m_Instance = null;
		}

		//处理销毁的额外技能
		public void ExFunctionChuyinSkill ()
		{
				if (IsTimeType ()) {
						// Adds 10 seconds without raising time_AllNum, so the time percent can
						// pass 1; step styles get 5 steps and a bubble placed in the hand.
						time_SurplusTimeNum += 10;
						ShowSurpTime ();
				} else if (IsStepType ()) {
						step_SurplusStepNum += 5;
						ShowCurrentStepNum ();
						FixBubbleInHand ();
				}
		}
	
		/// <summary>
			/// 艾米爱的主动技能
			/// </summary>
			private void FixBubbleInHand ()
		{
				// Defers to StrikeManager to put a bubble in the hand.
				StrikeManager.Instance.FillBubbleInHandIfAbsent ();
		}
}
