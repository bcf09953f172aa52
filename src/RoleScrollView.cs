/*
 * Runs a horizontal carousel of roles, one page per role. OnEnable syncs the centered index from
 * RoleManager, hooks the scroll callbacks, reveals newly reached roles and jumps to the selected
 * page. Starting a drag shows each cell's still sprite. Stopping shows action sprites and, unless
 * a cell was clicked, snaps to the nearest page. The snap writes RoleManager.RoleIndex and
 * refreshes the level UI's cat head when an unlocked role becomes selected.
 */
using UnityEngine;
using System.Collections;

public class RoleScrollView : MonoBehaviour {
	
	private UIScrollView ScrollviewScript;
	public RoleCellInfo[] roleScripts;				//角色滑动列表控件的数组
	public UISprite LeftTipObject;					//左边的提示
	public UISprite RightTipObject;					//右边的提示
	/// <summary>
	/// Page i sits at clip offset perWidth * i.
	/// </summary>
	public int perWidth = 700;						//照片的宽度
	
	/// <summary>
	/// The page currently centered. It drives the snap, the edge tips and the unlock check.
	/// </summary>
	private int countIndex = 0;
	
	void Start () {
	
	}
	
	void OnEnable()
	{
		PrepareInfo();
		ShowCorrectTip();
	}
	
	private void PrepareInfo()
	{
		countIndex = RoleManager.Instance.RoleIndex;
		
		if(ScrollviewScript == null)
		{
			ScrollviewScript = GetComponentInChildren(typeof(UIScrollView)) as UIScrollView;
		}
		
		ScrollviewScript.onDragStarted = StartDragScrollview;
		ScrollviewScript.onStoppedMoving = EndDragScrollivew;
		
		CheckOpenRoleIndex();
		ShowCorrectRole();
	}
	
	
	/**
	 * 	检查猫猫解锁
	 */
	private void CheckOpenRoleIndex()
	{
		// Checks five open entries. A role is revealed once the max level reaches its open level
		// and neither its play key nor its show key is set. Setting the show key keeps the reveal
		// to once. If several qualify, the last one becomes selected.
		for(int i = 0; i < 5; i ++)
		{
			RoleOpenInfo roleOpenInfo = Configuration.GetCorrectOpenInfo(i);
			
			string playKey = "playrole" + roleOpenInfo.roleOpenIndex;
			string playKeyShow = "playrole" + roleOpenInfo.roleOpenIndex + "show";
			if(UserInstanse.GetInstance().GetMaxIndex() >= roleOpenInfo.roleOpenBarr && PlayerPrefs.GetInt(playKey, 0) <= 0 && PlayerPrefs.GetInt(playKeyShow, 0) <= 0)
			{
				PlayerPrefs.SetInt(playKeyShow, 1);
				RoleManager.Instance.RoleIndex = roleOpenInfo.roleOpenIndex;
				countIndex = roleOpenInfo.roleOpenIndex;
			}
		}
	}
	
	private void ShowCorrectRole()
	{
		StartDragScrollview();
		int index = RoleManager.Instance.RoleIndex;
		// Index 2 with width 700 gives clip offset 1400 and position -1400.
		float perposx = perWidth * index;
		UIPanel uipanel = ScrollviewScript.GetComponent<UIPanel>();
		Transform scrolTran = ScrollviewScript.transform;
		uipanel.clipOffset = new Vector2(perposx, 0);
		scrolTran.localPosition = new Vector2(-perposx, 0);
		if(index < roleScripts.Length)
		{
			roleScripts[index].ShowActionSprite();
		}
	}
	
	private void StartDragScrollview()
	{
		foreach(RoleCellInfo role in  roleScripts)
		{
			role.ShowRoleSprite();
		}
	}
	
	public void EndDragScrollivew()
	{
		foreach(RoleCellInfo role in  roleScripts)
		{
			role.ShowActionSprite();
		}
		
		if(countIndex < roleScripts.Length)
		{
			RoleCellInfo roleCellInfo = roleScripts[countIndex];
			
			// A stop caused by a cell click does not snap. The flag is cleared after every stop.
			if(!roleCellInfo.IsClicked)						//排除按钮点击
			{
				this.StopCoroutine("MoveEndRePosition");
				this.StartCoroutine("MoveEndRePosition");
			}
			roleCellInfo.IsClicked = false;
		}
	}
	
	private IEnumerator MoveEndRePosition()
	{
		UIPanel scrolPanel = ScrollviewScript.GetComponent<UIPanel>();
		Transform scrolTran = ScrollviewScript.transform;
		Vector2 offset = scrolPanel.clipOffset;				//对裁剪窗口的偏差
		// Integer division picks the page to the left. An offset of 1850 gives page 2 with 450
		// left over. Since 450 is more than 350, the list snaps to page 3 at 2100.
		countIndex = (int)offset.x / perWidth;
		float surpDis = (offset.x - perWidth * countIndex);
		
		float targetPosx = 0;
		bool isleft = false;
		
		int originalIndex = RoleManager.Instance.RoleIndex;
		if(surpDis > perWidth / 2)
		{
			//移动一个位置
			countIndex ++;
			RoleManager.Instance.RoleIndex = countIndex;
			targetPosx = perWidth * countIndex;
			isleft = false;
		}
		else
		{
			//移动至上一个位置
			RoleManager.Instance.RoleIndex = countIndex;
			targetPosx = perWidth * countIndex;
			isleft = true;
		}
		
		RoleInfo roleInfo = Configuration.GetCorrectRoleInfo(RoleManager.Instance.RoleIndex);
		// The cat head is refreshed only when the selection changed and the new role's play key is
		// set.
		if(originalIndex != RoleManager.Instance.RoleIndex && PlayerPrefs.GetInt("playrole" + roleInfo.roleIndex, 0) > 0)
		{
			LevelUI uiScripte = GameObject.Find("LevelSceneUI").GetComponent<LevelUI>();
			uiScripte.RefreshCatHeadSprite();
		}

		float margin = targetPosx - offset.x;
		// The step is fixed from the first frame, so at a steady frame rate the snap takes about a
		// quarter second: 250 units at 60 fps move about 16.7 per frame.
		float speed = margin * Time.deltaTime * 4;
		
		bool isMoveEnd = false;
		
		while(!isMoveEnd)
		{
			scrolPanel.clipOffset = new Vector2(scrolPanel.clipOffset.x + speed, 0);
			scrolTran.localPosition = new Vector2(-scrolPanel.clipOffset.x, 0);
			// The direction decides which side of the target ends the loop. The position is then
			// set exactly to the target.
			if(isleft)
			{
				if(scrolPanel.clipOffset.x <= targetPosx)
				{
					isMoveEnd = true;
				}
			}
			else
			{
				if(scrolPanel.clipOffset.x >= targetPosx)
				{
					isMoveEnd = true;
				}
			}
			yield return null;
		}
		scrolPanel.clipOffset = new Vector2(targetPosx, 0);
		scrolTran.localPosition = new Vector2(-targetPosx, 0);
		
		ShowCorrectAction();
	}
	
	/**
	 * 	显示当前中间照片的动作
	 */
	private void ShowCorrectAction()
	{
		StartDragScrollview();
		if(countIndex < roleScripts.Length)
		{
			roleScripts[countIndex].ShowActionSprite();
		}
		ShowCorrectTip();
	}
	
	/**
	 * 	显示正确的提示
	 */
	private void ShowCorrectTip()
	{
		// The first page shows only the right tip, the last only the left, and pages between show
		// both.
		if(countIndex == 0)
		{
			RightTipObject.enabled = true;
			LeftTipObject.enabled = false;
		}
		else if(countIndex == roleScripts.Length - 1)
		{
			RightTipObject.enabled = false;
			LeftTipObject.enabled = true;
		}
		else
		{
			RightTipObject.enabled = true;
			LeftTipObject.enabled = true;
		}
	}
	
	/**
	 * 	判定当前中间猫猫的解锁状态
	 */
	public bool JudgeRoleUnLockState()
	{
		return roleScripts[countIndex].GetRoleUnLockState();
	}
}
