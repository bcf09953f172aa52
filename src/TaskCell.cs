/*
 * One row of the daily task list. The row index is read from the object's name, and the task info
 * comes from TaskDayInstance. The row shows the task's icon, reward count, description and
 * progress, and ShowAwardState picks between the go button, the claim button and the claimed mark.
 * The go button routes to the screen for the task type, then asks a parent to close. Claiming
 * saves the claimed state, adds the reward, shows a tip, and refreshes the row and the level UI's
 * task alert.
 */
using UnityEngine;

public class TaskCell : MonoBehaviour
{
 
	private TaskInfo taskInfo;

	public UISprite AwardSprite;
	
	public UILabel AwardNumLabel;
	
	public UILabel TaskDescLabel;
	
	public UILabel TaskFinishNumLabel;
	
	public GameObject GoButtonObject;
	
	public GameObject GetButtonObject;
	
	public GameObject GotMarkObject;
	
	private int taskFinishNum;
	
	// Use this for initialization
	void Start () {
		
		string objName = this.gameObject.name;

		// Everything after the first four characters of the name is parsed as the index, so Cell3
		// gives 3; a name of four characters or fewer, or a non-numeric suffix, makes this throw.
		int cellIndex = int.Parse(objName.Substring(4));

		this.taskInfo = TaskDayInstance.Instance.GetCorrectTaskInfo(cellIndex);
		
		this.ShowCorrectInfo();
		
		this.ShowAwardState();
		
	}
	
	private void ShowCorrectInfo ()
	{
		this.AwardSprite.spriteName = this.taskInfo.TaskIcon;
		
		this.AwardNumLabel.text = "x" + this.taskInfo.TaskAwardCount;
		
		this.TaskDescLabel.text = this.taskInfo.TaskDesc;
		
		this.taskFinishNum = TaskDayInstance.Instance.GetTaskFinishNum(this.taskInfo.TaskType);
		
		this.TaskFinishNumLabel.text = this.taskFinishNum + "/" + this.taskInfo.TaskCount;
		
	}
	
	private void ShowAwardState ()
	{
		int gotState = TaskDayInstance.Instance.GetGotAwardState(this.taskInfo.TaskType);
		
		// A state of 1 means the reward is claimed; otherwise progress decides, so 5 of 5 shows
		// the claim button and 3 of 5 the go button.
		if( gotState == 1 )
		{
			this.GoButtonObject.SetActive(false);
			
			this.GetButtonObject.SetActive(false);
			
			this.GotMarkObject.SetActive(true);
			
		}
		else
		{
			if( this.taskFinishNum >= this.taskInfo.TaskCount )
			{
				this.GoButtonObject.SetActive(false);
				
				this.GetButtonObject.SetActive(true);
				
				this.GotMarkObject.SetActive(false);
			}
			else
			{
				this.GoButtonObject.SetActive(true);
			
				this.GetButtonObject.SetActive(false);
			
				this.GotMarkObject.SetActive(false);
			}
			
			
		}
	}
	
	public void GogoButtonAction ()
	{
		switch( this.taskInfo.TaskType )
		{
			case TASK_TYPE.TASK_ROLE_BUY_GRADE_TYPE:

			    UserInstanse.GetInstance().LockMostNewBarr();
				
				DialogManager.PopStartPanelDialog();
			
				break;
			
			case TASK_TYPE.TASK_USE_PROP_GOODS_TYPE:
			
			    UserInstanse.GetInstance().LockMostNewBarr();
				
				DialogManager.PopStartPanelDialog();
				
		    	break;
			
			case TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE:
			
				DialogManager.PopBuyPropShopDialog(null);
				
				break;
				
			case TASK_TYPE.TASK_OPEN_BARR_NUM_TYPE:
			
			    UserInstanse.GetInstance().LockMostNewBarr();
				
				DialogManager.PopStartPanelDialog();
				
				break;
				
			case TASK_TYPE.TASK_RULE_BUY_GOODS_TYPE:
			
				DialogManager.PopBuyPropShopDialog(null);
				
				break;
			
			case TASK_TYPE.TASK_FINISH_OPENED_BARR_NUM_TYPE:
				
				UserInstanse.GetInstance().LockMoreNewBarr();
				
				DialogManager.PopStartPanelDialog();
				
				break;
			case TASK_TYPE.TASK_PLAY_LIMIT_BARR_TYPE:
				
				DialogManager.PopLimitStartPanelDialog();
			break;
		}
	
		// This calls PlayCloseEffectEnd on this object and its ancestors, which destroys the
		// enclosing dialog when that dialog defines the method as TaskDlg does.
		this.SendMessageUpwards("PlayCloseEffectEnd");
		
	}
	
	public void GetButtonAction ()
	{
		// The claimed state is saved before the reward is added, and ShowAwardState below reads it
		// back to show the claimed mark.
		TaskDayInstance.Instance.SaveGotState(this.taskInfo.TaskType);
		
		if( this.taskInfo.TaskAwardType == SHOP_PROP_TYPE.AWARD_MONEY_TYPE)
		{
			UserInstanse.GetInstance().AddKindPropNum(this.taskInfo.TaskAwardType, this.taskInfo.TaskAwardCount);
		}else
		{
			UserInstanse.GetInstance().AddKindPropNum(this.taskInfo.TaskAwardType, this.taskInfo.TaskAwardCount);
		}
		
		string tipString = "1!领取成功|" + Configuration.GetKindPropSpriteName(this.taskInfo.TaskAwardType) + ",x" + this.taskInfo.TaskAwardCount.ToString();
		
		DialogManager.ShowGoodTips(tipString);
		
		this.ShowAwardState();
		
		LevelUI uiObj = GameObject.Find("LevelSceneUI").GetComponent<LevelUI>();
		
		uiObj.UpdateTaskAlertDisplay();
		
	}
	
	
}
