/*
 * Tracks stars newly earned on one level so the level map can show them moving to a gift box.
 * RecordCurrentInfo stores the chosen level, its star count and the box's current info, and sets
 * two one-shot flags. GetMoveStarObjectArr later compares star counts and clones the scene's star
 * sprites for the gained stars. GetRecordStarBoxInfo hands back the old box info once. The lazily
 * created instance is not a component, so its fields persist across scene loads.
 */
using UnityEngine;

public class StarGiftManager 
{
		
	private static StarGiftManager m_Instance =null;

	public static StarGiftManager Instance
	{
		get{
			if(m_Instance == null)
			{
				m_Instance = new StarGiftManager();
			}

			return m_Instance;
		}
	}

	private int barrIndex ;
	private int befStarNum; //之前的
	private int endStarNum ;//之后的

	private StarGiftInfo starGiftInfo ;

	/// <summary>
	/// 显示小星星用 还需要进行判断？
	/// </summary>
	private bool needCompare = false;
	/// <summary>
	/// 需要替换成上一次的信息
	/// </summary>
	private bool needShowOldInfo = false;

	public void RecordCurrentInfo()
	{
		barrIndex = UserInstanse.GetInstance().GetChooseBarrIndex();
		LevelInfo barrInfo = UserInstanse.GetInstance().GetBarrInfoByIndex(barrIndex);
		
		befStarNum = barrInfo.star ;

		needCompare = true ;
		needShowOldInfo = true;

		RecordGiftBoxInfo();
	}

	/// <summary>
	/// 获得小星星对象
	/// </summary>
	public GameObject[] GetMoveStarObjectArr()
	{
		if(!needCompare)
		{
			return null ;
		}
		// Cleared before any lookup, so a second call returns null until RecordCurrentInfo runs
		// again.
		needCompare = false ;

		//查询当前数据
		LevelInfo barrInfo = UserInstanse.GetInstance().GetBarrInfoByIndex(barrIndex);

		endStarNum = barrInfo.star ;

		int appendStarNum = endStarNum-befStarNum ;
		
		if(appendStarNum == 0)
		{
			return null ;
		}

		GameObject[] objectArr = new GameObject[appendStarNum];
		int index = 0 ;
		// Clones stars befStarNum+1 through endStarNum. For barrIndex 4 with 1 star before and 3
		// after, it copies ".../guanka/5/hui2/xing2" and ".../guanka/5/hui3/xing3".
		for(int i=befStarNum+1; i<= endStarNum ; i++)
		{
			string path = "UI Root/Scroll View/guanka/"+(barrIndex+1)
				+"/hui"+i+"/xing"+i ;
			//获得现场对象
			GameObject sourceObject = GameObject.Find(path);
			
			//复制副本
			GameObject copyObject = GameObject.Instantiate(sourceObject) as GameObject ;
			//设置位置 
			Transform copyTran = copyObject.transform ;
			// The copy starts at the original star's world position, parented under it; depth 200
			// draws it above the map.
			copyTran.parent = sourceObject.transform ;
			copyTran.localScale = Vector3.one;
			copyTran.position = sourceObject.transform.position;

			//修改深度 为了排序合理
			UISprite sprite = copyObject.GetComponent<UISprite>() ;
			sprite.depth = 200 ;

			objectArr[index] = copyObject ;
			++ index ;
		}

		return objectArr ;
	}

	/// <summary>
	/// 目标盒子位置
	/// </summary>
	/// <returns>The target position.</returns>
	public Vector3 GetTargetPosition()
	{
		GameObject boxObject = GetTargetBoxObject();

		Vector3 posVec = Vector3.zero ;
		if(boxObject != null)
		{
			posVec = boxObject.transform.position ;
		}

		return posVec ;
	}

	/// <summary>
	/// 通过关卡号获得物体名称
	/// </summary>
	/// <returns>The target box object.</returns>
	private GameObject GetTargetBoxObject()
	{
		string objectName = string.Empty ;
		// Levels map to boxes in bands of 15: index 0–14 uses baoxiang0, 15–29 baoxiang1, up to
		// 59; any other index leaves the name empty.
		if(barrIndex >=0 && barrIndex <15)
		{
			objectName = "UI Root/Scroll View/baoxiang0" ;
		}else if(barrIndex >=15 && barrIndex < 30)
		{
			objectName = "UI Root/Scroll View/baoxiang1" ;
		}else if(barrIndex >= 30 && barrIndex < 45)
		{
			objectName = "UI Root/Scroll View/baoxiang2" ;
		}else if(barrIndex >= 45 && barrIndex < 60)
		{
			objectName = "UI Root/Scroll View/baoxiang3" ;
		}

		//获得现场对象
		GameObject boxObject = GameObject.Find(objectName);

		return boxObject ;
	}

	private void RecordGiftBoxInfo()
	{
		GameObject giftBoxObj =	GetTargetBoxObject() ;

		if(giftBoxObj != null)
		{
			GiftBox giftBox =  giftBoxObj.GetComponent<GiftBox>();

			starGiftInfo = giftBox.GetBoxStarInfo();
		}
	}

	public StarGiftInfo GetRecordStarBoxInfo(int index)
	{
		// Returns the recorded info once, and only to the box whose giftIndex matches; other boxes
		// get null.
		if(needShowOldInfo && starGiftInfo != null && index == starGiftInfo.giftIndex)
		{
			needShowOldInfo = false ;
		
			return starGiftInfo;
		}

		return null;
	}

	public void ShowCorrectBoxState()
	{
		GameObject giftBoxObj =	GetTargetBoxObject() ;

		if(giftBoxObj != null)
		{
			GiftBox giftBox =  giftBoxObj.GetComponent<GiftBox>();

			giftBox.ShowCorrectStarInfo();
		}		
	}
}
