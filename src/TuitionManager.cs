/*
 * Tracks the tutorial sequence. Entries are lines of the document/tuitiontxt text resource, and
 * progress is one tuitionIndex in PlayerPrefs. Each entry names its level, where it appears (level
 * select, play begin or win check), a prop with a count, and bubble colours to feed. The check
 * methods reload the current entry and create the tutorial panel when the chosen level matches;
 * SaveTuitionInfo then advances the index. Validate rebuilds the full list and repairs the saved
 * index and prop unlocks from level progress.
 */
using UnityEngine;
using System.Collections;
using LitJson;


public class TuitionManager
{
	public bool IsShowTuition = false;//防止把教学模式数值给修改了
	private static TuitionManager mInstance = null;
	//当前教学进行情况：未开始、进行中、结束
	private TUITION_STATE tuitionState = TUITION_STATE.TUITION_AGO_STATE;
	//第几个教学，从0开始
	private int tuitionIndex = 0;
	//教学信息
	private TuitionInfo tuitionInfo = null;
	//解析信息
	private ArrayList tutInfoList = new ArrayList();
	
	//记录教学气泡第几步进行
	private int tuitionBubbleIndex = 0;
	
	public TuitionManager()
	{
		
	}
	
	
	public static TuitionManager Instance
	{
		get
		{
			// Created on first access and kept for the rest of the run.
			if (mInstance == null)
			{
				mInstance = new TuitionManager();
			}
			return mInstance;
		}

	}
	/// <summary>
	/// 根据上次信息矫正数据，返回矫正记录
	/// </summary>
	/// <returns>
	/// The validate.
	/// </returns>
	public string Validate()
	{
		// LoadAllTutInfo must run first, because CorrectPropUnlock reads tutInfoList, which stays
		// empty until then.
		LoadAllTutInfo();
		return CorrectPropUnlock();
	}
	

	
	//保存教学信息,在保存关卡信息同时调用
	public void SaveTuitionInfo()
	{
		// Needs tuitionInfo set by an earlier check call. Marking the state ended stops
		// GetTuitionPrepareBubble from feeding colours.
		tuitionState = TUITION_STATE.TUITION_END_STATE;

		if (tuitionInfo.tuitionSituate == SHOW_SITUATE_TYPE.SHOW_PLAY_BEGIN_TYPE)
		{
			SlidePlayPanel.Instance.EndTuitionRestartSlide();
		}
		
		// Moves past the finished entry: with index 2 saved, the next CheckShowTuition loads entry
		// 3.
		tuitionIndex++;
		
		//存储数据
		PlayerPrefs.SetInt("tuitionIndex", tuitionIndex);
		
		//按照类型解锁道具
		if (tuitionInfo.tuitionSituate == SHOW_SITUATE_TYPE.SHOW_CHECK_WIN_TYPE)
		{
			// Here only win-check entries unlock and grant their prop. Entries of other kinds are
			// unlocked only when CorrectPropUnlock runs.
			UnLockProp(tuitionInfo.tuitionPropType);
			UserInstanse.GetInstance().AddKindPropNum(tuitionInfo.tuitionPropType, tuitionInfo.tuitionPropNum);
		}
		
	}
	
	/// <summary>
	/// 矫正记录
	/// </summary>
	public string CorrectPropUnlock()
	{
		// Builds a readable log while repairing progress; the text is returned to the caller.
		string correctText = string.Empty;
		
		//这是读取记录的教学进度；
		int correIndex = GetTuitionIndex();
		correctText += "教学进行到了：" + correIndex + "\n";
		//记录修正教学索引
		int tutIndex = correIndex;
		
		//读取关卡进度
		int maxBarrIndex = UserInstanse.GetInstance().GetMaxIndex();
		correctText += "关卡进行到了：" + maxBarrIndex + "\n";
		//找到应该解锁的数值
		for (int i = tutInfoList.Count -1; i >= 0; i--)
		{
			// Scans from the last entry back to the highest index whose level is below the highest
			// reached level; if none qualifies, tutIndex keeps the saved value. For example, entry
			// levels 1, 5 and 9 with max index 6 give tutIndex 1.
			TuitionInfo tutInfo = (TuitionInfo)tutInfoList[i];
			if (tutInfo == null)
			{
				continue;
			}
			//记录实际进目录录锁道具，向上兼容和实际矫正相同
			if (tutInfo.tuitionBarrIndex < maxBarrIndex)
			{
				tutIndex = i;
				break;
			}
		}
		
		correctText += "教学至少进行到：" + tutIndex + "\n";
		//如果实际解锁须要比记录解锁的多
		if (tutIndex > correIndex)
		{
			// Progress only moves forward: a saved index above the derived one is kept.
			correIndex = tutIndex;
			correctText += "教学进度修正：" + correIndex + "\n";
			//纠正记录经度教学
			PlayerPrefs.SetInt("tuitionIndex", correIndex);
		}
		//解锁相应道具
		for (int i = 0; i <= correIndex; i++)
		{
			// Unlocks cover every entry up to and including correIndex, so the current, unfinished
			// entry's prop is unlocked too. Out-of-range indices return null and are skipped.
			TuitionInfo tutInfo = GetTutInfoByIndex(i);
			if (tutInfo == null)
			{
				continue;
			}
			UnLockProp(tutInfo.tuitionPropType);
			correctText += "解锁道具：" + tutInfo.tuitionPropType + "[" + GetPropLockState(tutInfo.tuitionPropType) + "]\n";
		}
		
		return correctText;
	}
	
	//道具是否解锁
	public bool PropIsUnlock(SHOP_PROP_TYPE type)
	{
		return GetPropLockState(type);
	}
	
	//判断是否创建教学场景：选择人物开始
	public void CheckLevelSceneTuition()
	{
		//检测是否教学场景
		if (!CheckShowTuition())
		{
			return;
		}
		//选择头像状态 开始场景动画
		if (tuitionInfo.tuitionSituate == SHOW_SITUATE_TYPE.SHOW_LEVEL_SELECT_TYPE)
		{
			CreateTuition();
		}
	}
	
	//判断是否创建教学场景：开始游戏正式开始游戏
	public bool CheckPlayShowEndTuition()
	{
		//检测是否教学场景
		if (!CheckShowTuition())
		{
			return false;
		}
		//猜测关卡 开始显示游戏界面我布置的效果
		if (tuitionInfo.tuitionSituate == SHOW_SITUATE_TYPE.SHOW_PLAY_BEGIN_TYPE)
		{
			return true;
		}
		return false;
	}
	
	public void ShowBeginTuitionUI()
	{
		
		CreateTuition();
		SlidePlayPanel.Instance.StopTuitionSlide();
		
		//准备提示的数据
		StrikeManager.Instance.PrepareTuitionInfo();
	}
	
	//判断是否创建教学场景：胜利界面创建
	public bool CheckWinShowEndTuition()
	{
		//检测是否教学场景
		if (!CheckShowTuition())
		{
			return false;
		}
		
		if (tuitionInfo.tuitionSituate == SHOW_SITUATE_TYPE.SHOW_CHECK_WIN_TYPE)
		{
			CreateTuition();
			return true;
		}
		return false;
	}
	
	//获取教学待发射的气泡颜色
	public PubbleColorType GetTuitionPrepareBubble()
	{
		// Returns colours in order only while a tutorial is running. Once the list is used up, or
		// no tutorial is active, it returns PUBBLE_EMPTY_TYPE. LoadCurrentTuitionInfo resets the
		// position to 0.
		if (tuitionState == TUITION_STATE.TUITION_ING_STATE && tuitionInfo != null && tuitionInfo.tuitionBubbleTypes != null && tuitionInfo.tuitionBubbleTypes.Length > tuitionBubbleIndex)
		{
			PubbleColorType pubbleColor = tuitionInfo.tuitionBubbleTypes[tuitionBubbleIndex];
			tuitionBubbleIndex++;
			return pubbleColor;
		}
		return PubbleColorType.PUBBLE_EMPTY_TYPE;
	}
	
	//获取教学进度: 静态方法，方便实用
	public static int GetTuitionIndex()
	{
		// The default 0 makes a fresh save start at the first entry.
		return PlayerPrefs.GetInt("tuitionIndex", 0);
	}
	
	//获取发送教学提示道具
	public TuitionInfo GetCurrentTuitionInfo()
	{
		// Reloads using the in-memory tuitionIndex, which CheckShowTuition refreshes from
		// PlayerPrefs. Reloading also resets the bubble position.
		LoadCurrentTuitionInfo();
		
		return tuitionInfo;
	}
	
	///////////////////////////////////////////////////////////
	/// private Function
	///////////////////////////////////////////////////////////
	
	
	//是否显示教学模式
	private bool CheckShowTuition()
	{
		// The index is read from PlayerPrefs before the entry loads. The tutorial shows only when
		// that entry exists, matches the chosen level, and the mode is not infinite limit play.
		tuitionIndex = PlayerPrefs.GetInt("tuitionIndex", 0);
		LoadCurrentTuitionInfo();
		if (tuitionInfo == null)
		{
			return false;
		}
		if (tuitionInfo.tuitionBarrIndex != UserInstanse.GetInstance().GetChooseBarrIndex())
		{
			return false;
		}
		
		if (PlayModelLogic.Instance != null)
		{
			if (PlayModelLogic.Instance.playModeType == PlayModelStyle.PLAY_LIMIT_INFINITE_STYLE)
			{
				return false;	
			}
		}
		return true;
	}
	
	//加载所有教学信息
	public void LoadAllTutInfo()
	{
		tutInfoList.Clear();
		// One TuitionInfo per text line, so list positions equal tutorial indices.
		string[] tutInfoArray = ResourceManager.LoadTxtFile("document/tuitiontxt");
		for (int i = 0; i < tutInfoArray.Length; i++)
		{	
			tutInfoList.Add(new TuitionInfo(tutInfoArray[i]));
		}
	}
	
	//读取制定教学内容
	public TuitionInfo GetTutInfoByIndex(int index)
	{
		if (index < 0 || index >= tutInfoList.Count)
		{
			return null;
		}
		return (TuitionInfo)tutInfoList[index];
	}
	
	private void LoadCurrentTuitionInfo()
	{
		tuitionBubbleIndex = 0;
		string[] tutInfoArray = ResourceManager.LoadTxtFile("document/tuitiontxt");
		// Rereads the file on every call. An index past the last line means every tutorial is done
		// and leaves tuitionInfo null.
		if (tutInfoArray.Length > tuitionIndex)
		{
			tuitionInfo = new TuitionInfo(tutInfoArray[tuitionIndex]);
		}
		else
		{
			tuitionInfo = null;
		}
	}
	
	//创建教学按钮，用来提示动画
	private void CreateTuition()
	{
		// Marks the tutorial as running before the panel loads; this is what enables bubble
		// feeding.
		tuitionState = TUITION_STATE.TUITION_ING_STATE;
		GameObject tuiPanelObj = Resources.Load("Animal_FunctionDialogue/new_xinshou/keepResourece/TuitionPanel") as GameObject;
		GameObject panelObject = GameObject.Instantiate(tuiPanelObj) as GameObject;
		
		//是游戏界面时偏移位置
		if(DialogManager.IsCurrentPlayScene())
		{
			// In the play scene the panel is placed at world x = -10.
			panelObject.transform.position = new Vector3(-10f, 0, 0);
		}
	}
	
	//解锁道具
	public void UnLockProp(SHOP_PROP_TYPE type, bool isOpen = true)
	{
		// Passing false for isOpen writes 0, which locks the prop again. Types without a case are
		// ignored.
		int isOpenValue = 1;
		if (!isOpen)
		{
			isOpenValue = 0;
		}
		switch (type)
		{
		case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:    //折射射线
			PlayerPrefs.SetInt("UnLockShootLine", isOpenValue);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_COLOR_BUBBLE_TYPE:   //万能气泡
			PlayerPrefs.SetInt("UnLockColorBubble", isOpenValue);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE:     // + 步数
			PlayerPrefs.SetInt("UnLockAddStep", isOpenValue);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE:     // + 时间
			PlayerPrefs.SetInt("UnLockAddTime", isOpenValue);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:      // 锤子
			PlayerPrefs.SetInt("UnLockHammar", isOpenValue);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE:        // 超级炸弹
			PlayerPrefs.SetInt("UnLockFire", isOpenValue);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE:       //十字
			PlayerPrefs.SetInt("UnLockCross", isOpenValue);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:			//连锁
			PlayerPrefs.SetInt("UnLockLockLine", isOpenValue);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
			PlayerPrefs.SetInt("UnLockBrush", isOpenValue);
			break;
		default:
			break;
			
		}
	}
	
	//获取道具解锁状态
	private bool GetPropLockState(SHOP_PROP_TYPE type)
	{
		// Types without a case report locked. A stored value above 0 counts as unlocked.
		bool state = false;
		switch (type)
		{
		case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:    //折射射线
			state = PlayerPrefs.GetInt("UnLockShootLine", 0) > 0;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_COLOR_BUBBLE_TYPE:   //万能气泡
			state = PlayerPrefs.GetInt("UnLockColorBubble", 0) > 0;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE:     // + 步数
			state = PlayerPrefs.GetInt("UnLockAddStep", 0) > 0;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE:     // + 时间
			state = PlayerPrefs.GetInt("UnLockAddTime", 0) > 0;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:      // 锤子
			state = PlayerPrefs.GetInt("UnLockHammar", 0) > 0;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE:        // 超级炸弹
			state = PlayerPrefs.GetInt("UnLockFire", 0) > 0;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE:       //十字
			state = PlayerPrefs.GetInt("UnLockCross", 0) > 0;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:			//连锁
			state = PlayerPrefs.GetInt("UnLockLockLine", 0) > 0;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
			state = PlayerPrefs.GetInt("UnLockBrush", 0) > 0;
			break;
		default:
			break;
		}
		return state;
	}
	
	/// <summary>
	/// Only TUITION_ING_STATE is tested. AGO is the starting value and END is set by
	/// SaveTuitionInfo.
	/// </summary>
	enum TUITION_STATE
	{
		TUITION_AGO_STATE,
		TUITION_ING_STATE,
		TUITION_END_STATE,
	}

}
