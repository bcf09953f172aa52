/*
 * Keeps daily task progress in PlayerPrefs. CountTaskNum increments one counter per task type and
 * stamps the current time, and GetTaskFinishNum reads those counters. GetGotAwardState and
 * SaveGotState keep a 0 or 1 claimed flag per type. On first access to Instance, the stored stamp
 * is compared with now, and every counter and flag is zeroed if the day has moved on. Task
 * definitions are parsed lazily from a text resource, one comma-separated line per task.
 */
using UnityEngine;

public class TaskInfo
{
	public int TaskID;
	public TASK_TYPE TaskType;
	public string TaskDesc;
	public int TaskCount;
	public string TaskIcon;
	public SHOP_PROP_TYPE TaskAwardType;
	public int TaskAwardCount;
	public SHOP_PROP_TYPE TaskRulePropType;

	/// <summary>
	/// Expects at least eight fields in this order: id, type, description, count, icon, award type,
	/// award count and rule prop type. For example, "1,2,x,5,ic,3,10,0" gives TaskID 1, TaskCount 5
	/// and TaskAwardCount 10. A description containing a comma shifts every later field, fewer than
	/// eight fields throws IndexOutOfRangeException, and a non-number throws FormatException.
	/// </summary>
	public TaskInfo (string infostr)
	{
		string[] splitInfos = infostr.Split (new char[] {','});
		TaskID = int.Parse (splitInfos [0]);
		TaskType = (TASK_TYPE)(int.Parse (splitInfos [1]));
		TaskDesc = splitInfos [2];
		TaskCount = int.Parse (splitInfos [3]);
		TaskIcon = splitInfos [4];
		TaskAwardType = (SHOP_PROP_TYPE)(int.Parse (splitInfos [5]));
		TaskAwardCount = int.Parse (splitInfos [6]);
		TaskRulePropType = (SHOP_PROP_TYPE)(int.Parse (splitInfos [7]));
	}
}

public class TaskDayInstance
{
	/// <summary>
	/// Each task type has a Task counter key and a matching Award flag key.
	/// </summary>
	public const string TaskRoleOpenOrGradeKey = "TaskRoleOpenOrGradeKey";
	public const string AwardRoleOpenOrGradeKey = "AwardRoleOpenOrGradeKey";
	
	public const string TaskUsePropKey = "TaskUsePropKey";
	public const string AwardUsePropKey = "AwardUsePropKey";
	
	public const string TaskBuyPropKey = "TaskBuyPropKey";
	public const string AwardBuyPropKey = "AwardBuyPropKey";
	
	public const string TaskOpenBarrKey = "TaskOpenBarrKey";
	public const string AwardOpenBarrKey = "AwardOpenBarrKey";
	
	public const string TaskBuySpecialPropKey = "TaskBuySpecialPropKey";
	public const string AwardBuySpecialPropKey = "AwardBuySpecialPropKey";
	
	public const string TaskFinishBarrKey = "TaskFinishBarrKey";
	public const string AwardFinishBarrKey = "AwardFinishBarrKey";
	
	public const string TaskPlayLimitKey = "TaskPlayLimitKey";
	public const string AwardPlayLimitKey = "AwardPlayLimitKey";
	
	/// <summary>
	/// Holds DateTime.Now.ToString() from the latest CountTaskNum. CheckResetTask parses it back.
	/// </summary>
	public const string TaskRememberTime = "TaskRememberTime";
	
	private static TaskDayInstance taskInstance = null;
	private TaskInfo[] taskInfos;
	
	public static TaskDayInstance Instance {
		get {
			// The day check runs on first access, and CountTaskNum runs it again before it counts
			// and stamps, so a count after midnight starts the new day.
			if (taskInstance == null) {
				taskInstance = new TaskDayInstance ();
				taskInstance.CheckResetTask ();
			}
			return taskInstance;
		}
	}
	
	public TaskInfo GetCorrectTaskInfo (int index)
	{
		// Parsed once and cached. If the file loads as null, taskInfos stays null and the indexing
		// below throws, and the next call tries the load again. index is not range-checked.
		if (taskInfos == null) {
			string[] taskstrs = ResourceManager.LoadTxtFile ("document/playerinfo/taskinfo");
			if (taskstrs != null) {
				taskInfos = new TaskInfo[taskstrs.Length];
				for (int i = 0; i < taskInfos.Length; i++) {
					taskInfos [i] = new TaskInfo (taskstrs [i]);
				}	
			}
		}
		return taskInfos [index];
	}
	

	public void CountTaskNum (TASK_TYPE taskType)
	{
		CheckResetTask ();
		switch (taskType) {
		case TASK_TYPE.TASK_ROLE_BUY_GRADE_TYPE:
			// Each case reads, increments and writes back one counter.
			int tempTimes = PlayerPrefs.GetInt (TaskRoleOpenOrGradeKey, 0);
			PlayerPrefs.SetInt (TaskRoleOpenOrGradeKey, (++tempTimes));
				break;
		case TASK_TYPE.TASK_USE_PROP_GOODS_TYPE:
			int tempUseProp = PlayerPrefs.GetInt (TaskUsePropKey, 0);
			PlayerPrefs.SetInt (TaskUsePropKey, (++tempUseProp));
				break;
		case TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE:
			int tempBuyProp = PlayerPrefs.GetInt (TaskBuyPropKey, 0);
			PlayerPrefs.SetInt (TaskBuyPropKey, (++tempBuyProp));
				break;
		case TASK_TYPE.TASK_OPEN_BARR_NUM_TYPE:
			int tempOpenBarr = PlayerPrefs.GetInt (TaskOpenBarrKey, 0);
			PlayerPrefs.SetInt (TaskOpenBarrKey, (++tempOpenBarr));
				break;
		case TASK_TYPE.TASK_RULE_BUY_GOODS_TYPE:
			int tempBuySpecial = PlayerPrefs.GetInt (TaskBuySpecialPropKey, 0);
			PlayerPrefs.SetInt (TaskBuySpecialPropKey, (++tempBuySpecial));
				break;
		case TASK_TYPE.TASK_FINISH_OPENED_BARR_NUM_TYPE:
			int tempFinishBarr = PlayerPrefs.GetInt (TaskFinishBarrKey, 0);
			PlayerPrefs.SetInt (TaskFinishBarrKey, (++tempFinishBarr));
				break;
		case TASK_TYPE.TASK_PLAY_LIMIT_BARR_TYPE:
			int tempPlayLimit = PlayerPrefs.GetInt (TaskPlayLimitKey, 0);
			PlayerPrefs.SetInt (TaskPlayLimitKey, (++tempPlayLimit));
				break;
		// An unlisted type changes no counter but still refreshes the timestamp below.
		default:				
				break;
		}
		PlayerPrefs.SetString (TaskRememberTime, System.DateTime.Now.ToString ());
	}
	
	private void CheckResetTask ()
	{
		string oldLastTime = PlayerPrefs.GetString (TaskRememberTime);
		// With no stamp stored, nothing is reset.
		if (!string.IsNullOrEmpty (oldLastTime)) {
			System.DateTime oldTime = System.DateTime.Parse (oldLastTime);
			if (CompareMoreThanDay (oldTime)) {
				//Reset				
				ResetTask ();
			}
		}
	}
	
	/// <summary>
	/// Compares year, month and day separately, each with greater-than. Previous day 31 of month 1
	/// against day 1 of month 2: the day is smaller, but the month is larger, so a reset happens.
	/// The same day and month gives false.
	/// </summary>
	private bool CompareMoreThanDay (System.DateTime oldTime)
	{
		System.DateTime nowTime = System.DateTime.Now;
		bool isNeedReset = false;
		if (nowTime.Year > oldTime.Year) {
			isNeedReset = true;
		}
		if (nowTime.Month > oldTime.Month) {
			isNeedReset = true;
		}
		
		if (nowTime.Day > oldTime.Day) {  
			isNeedReset = true;
		}
		return isNeedReset;
	}
	
	private void ResetTask ()
	{
		// The stamp is left as it is; the next CountTaskNum overwrites it.
		PlayerPrefs.SetInt (TaskRoleOpenOrGradeKey, 0);
		PlayerPrefs.SetInt (TaskUsePropKey, 0);
		PlayerPrefs.SetInt (TaskBuyPropKey, 0);
		PlayerPrefs.SetInt (TaskOpenBarrKey, 0);
		PlayerPrefs.SetInt (TaskBuySpecialPropKey, 0);
		PlayerPrefs.SetInt (TaskFinishBarrKey, 0);
		PlayerPrefs.SetInt (TaskPlayLimitKey, 0);
		
		PlayerPrefs.SetInt (AwardRoleOpenOrGradeKey, 0);
		PlayerPrefs.SetInt (AwardUsePropKey, 0);
		PlayerPrefs.SetInt (AwardBuyPropKey, 0);
		PlayerPrefs.SetInt (AwardOpenBarrKey, 0);
		PlayerPrefs.SetInt (AwardFinishBarrKey, 0);
		PlayerPrefs.SetInt (AwardBuySpecialPropKey, 0);
		PlayerPrefs.SetInt (AwardPlayLimitKey, 0);
	}
	
	public int GetTaskFinishNum (TASK_TYPE taskType)
	{
		// An unlisted type returns 0.
		int finishNum = 0;
		switch (taskType) {
		case TASK_TYPE.TASK_ROLE_BUY_GRADE_TYPE:
			finishNum = PlayerPrefs.GetInt (TaskRoleOpenOrGradeKey, 0);
				break;
		case TASK_TYPE.TASK_USE_PROP_GOODS_TYPE:
			finishNum = PlayerPrefs.GetInt (TaskUsePropKey, 0);
				break;
		case TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE:
			finishNum = PlayerPrefs.GetInt (TaskBuyPropKey, 0);
				break;
		case TASK_TYPE.TASK_OPEN_BARR_NUM_TYPE:
			finishNum = PlayerPrefs.GetInt (TaskOpenBarrKey, 0);
				break;
		case TASK_TYPE.TASK_RULE_BUY_GOODS_TYPE:
			finishNum = PlayerPrefs.GetInt (TaskBuySpecialPropKey, 0);
				break;
		case TASK_TYPE.TASK_FINISH_OPENED_BARR_NUM_TYPE:
			finishNum = PlayerPrefs.GetInt (TaskFinishBarrKey, 0);
				break;
		case TASK_TYPE.TASK_PLAY_LIMIT_BARR_TYPE:
			finishNum = PlayerPrefs.GetInt (TaskPlayLimitKey, 0);
				break;
		default:			
				break;
		}
		return finishNum;		
	}
	
	public int GetGotAwardState (TASK_TYPE taskType)
	{
		// 1 means claimed, as written by SaveGotState. A missing key or an unlisted type gives 0.
		int gotState = 0;
		switch (taskType) {
		case TASK_TYPE.TASK_ROLE_BUY_GRADE_TYPE:
			gotState = PlayerPrefs.GetInt (AwardRoleOpenOrGradeKey, 0);
				break;
		case TASK_TYPE.TASK_USE_PROP_GOODS_TYPE:
			gotState = PlayerPrefs.GetInt (AwardUsePropKey, 0);
				break;
		case TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE:
			gotState = PlayerPrefs.GetInt (AwardBuyPropKey, 0);
				break;
		case TASK_TYPE.TASK_OPEN_BARR_NUM_TYPE:
			gotState = PlayerPrefs.GetInt (AwardOpenBarrKey, 0);
				break;
		case TASK_TYPE.TASK_RULE_BUY_GOODS_TYPE:
			gotState = PlayerPrefs.GetInt (AwardBuySpecialPropKey, 0);
				break;
		case TASK_TYPE.TASK_FINISH_OPENED_BARR_NUM_TYPE:
			gotState = PlayerPrefs.GetInt (AwardFinishBarrKey, 0);
				break;
		case TASK_TYPE.TASK_PLAY_LIMIT_BARR_TYPE:
			gotState = PlayerPrefs.GetInt (AwardPlayLimitKey, 0);
				break;
		default:			
				break;
		}
		return gotState;		
	}
	
	public void SaveGotState (TASK_TYPE taskType)
	{
		// Sets the flag without comparing the counter against any TaskCount.
		switch (taskType) {
		case TASK_TYPE.TASK_ROLE_BUY_GRADE_TYPE:
			PlayerPrefs.SetInt (AwardRoleOpenOrGradeKey, 1);
				break;
		case TASK_TYPE.TASK_USE_PROP_GOODS_TYPE:
			PlayerPrefs.SetInt (AwardUsePropKey, 1);
				break;
		case TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE:
			PlayerPrefs.SetInt (AwardBuyPropKey, 1);
				break;
		case TASK_TYPE.TASK_OPEN_BARR_NUM_TYPE                :
			PlayerPrefs.SetInt (AwardOpenBarrKey, 1);
				break;
		case TASK_TYPE.TASK_RULE_BUY_GOODS_TYPE:
			PlayerPrefs.SetInt (AwardBuySpecialPropKey, 1);
				break;
		case TASK_TYPE.TASK_FINISH_OPENED_BARR_NUM_TYPE:
			PlayerPrefs.SetInt (AwardFinishBarrKey, 1);
				break;
		case TASK_TYPE.TASK_PLAY_LIMIT_BARR_TYPE:
			PlayerPrefs.SetInt (AwardPlayLimitKey, 1);
				break;
		default:			
				break;
		}
	}
}
