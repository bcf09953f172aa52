using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

public class UserInstanse
{
	private const int perPowerTime = 20;

	private const string lastUsePowerTime = "lastUsePowerTime";

	private static UserInstanse userInstance;

	private Dictionary<int,LevelInfo> m_LevelData = new Dictionary<int, LevelInfo>();

	private bool isOpenNextLevel;

	private bool isOpenLimitLevel;

	private int chooseLevel_id;

	private bool isMoveHead;

	//record how many shoot line prop num player have; 2
	private int shootLineNum;

	private int addStepNum;

	private int addTimeNum;

	private bool isUseShootLine;

	private bool isUseHammer;

	private bool isUseAddStep;

	private bool isUseAddTime;

	private bool isUseLockLine;

	private bool isUseBrush;

	private int fireNum;

	private int crossNum;

	private int hammerNum;

	private int brushNum;

	private int lockLineNum;

	//this is the num of crush proup that player have;0
	private int crushBubbleNum;

	//total player gold 3
	private int playerMoneyNum;

	//total player power 4
	private int playerPowerNum;

	//not to synchronize the parameter;
	public int[] loginData = new int[7];

	private Dictionary<int,PubblePageInfo> m_BarrData = new Dictionary<int, PubblePageInfo> ();

	private Dictionary<int,PubbleRowInfo> m_PubbleAllRowInfo = new Dictionary<int, PubbleRowInfo> ();

	private float musicVolume = 1.0f;

	private float audioVolume = 1.0f;

	public int powerConstant = 5;

	private UserInstanse ()
	{

	}



	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static UserInstanse GetInstance ()
	{
		if(userInstance == null)
		{
			userInstance = new UserInstanse ();
			
			ResourceManager.ReSaveAllBarrInfo();
			userInstance.ReadLevelInfo();
			
			userInstance.ReadUserInfomation ();

			LoginInstance.Instance();
		}
		
		return userInstance;
	}

	public Dictionary<int, LevelInfo> LevelData {
		get {
			return m_LevelData;
		}
		set {
			m_LevelData = value;
		}
	}

	public Dictionary<int, PubblePageInfo> BubbleData {
		get {
			return m_BarrData;
		}
		set {
			m_BarrData = value;
		}
	}

	public Dictionary<int, PubbleRowInfo> PubbleAllRowInfo {
		get {
			return m_PubbleAllRowInfo;
		}
		set {
			m_PubbleAllRowInfo = value;
		}
	}
	

	/// <summary>
	/// Reads the level info.
	/// </summary>
	public void ReadLevelInfo ()
	{
		m_LevelData.Clear ();
		object[] files = ResourceManager.LoadAllLevelFile().ToArray();
		int count = files.Length;
		for(int i = 0; i < count; i ++)
		{
			LevelInfo levelInfo = new LevelInfo((string)files[i]);
			m_LevelData.Add(i,levelInfo);
		}
	}

	/// <summary>
	/// Gets the barr info by index.
	/// </summary>
	/// <returns>The barr info by index.</returns>
	/// <param name="index">Index.</param>
	/// 
	public LevelInfo GetBarrInfoByIndex (int index)
	{
		if (index < m_LevelData.Count) {
			return m_LevelData [index];
		}

		return null;
	}

	/// <summary>
	/// Closes the move head request.
	/// </summary>
	public void CloseMoveHeadRequest ()
	{
		isMoveHead = false;
	}
	
	public bool GetMoveHeadState ()
	{
		return isMoveHead;
	}

	/// <summary>
	/// Successs to save current level info.
	/// </summary>
	/// <param name="star">Star.</param>
	/// <param name="coin">Coin.</param>
	public void SuccessSaveCurrentLevel (int star, int coin)
	{
		TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_OPEN_BARR_NUM_TYPE);

		LevelInfo levelInfo = m_LevelData [chooseLevel_id];
		levelInfo.star = (star > levelInfo.star) ? (star) : (levelInfo.star);

		if (levelInfo.star >= 3) {
			levelInfo.getReward = 1;
		}

		if (chooseLevel_id < m_LevelData.Count - 1) {

			if (chooseLevel_id == 0 && m_LevelData[chooseLevel_id + 1].open == 0) {
				DialogManager.SetNeedCheckLoginAward(true);
			}

			if (m_LevelData [chooseLevel_id + 1].open == 0) {
				isMoveHead = true;
			}

			LevelInfo nextLevelInfo = m_LevelData [chooseLevel_id + 1];
			nextLevelInfo.open = 1;
		}
	}

	/// <summary>
	/// Writes the level info to persistent.
	/// </summary>
	public void WriteLevelInfoToPersistent ()
	{
		ResourceManager.SaveChangeBarrInfo (m_LevelData);
		SaveBeforePropInfo ();
		SaveBottomPropInfo ();
		SaveMusicInfo ();
		SavePlayerInfo ();
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Reads the user infomation.
	/// </summary>
	public void ReadUserInfomation ()
	{
		ReadBeforePropInfo ();
		ReadBottomPropInfo ();
		ReadMusicInfo ();
		ReadPlayerInfo ();
	}

	/// <summary>
	/// Opens the pop next mark.
	/// </summary>
	public void OpenPopNextMark ()
	{
		if (chooseLevel_id < m_LevelData.Count - 1) {
			isOpenNextLevel = true;
			chooseLevel_id ++;
		} else {
			isOpenNextLevel = true;
			chooseLevel_id = 0;
		}
	}

	public void ReStartGameOpenPanel (bool isLimit = false)
	{
		isOpenNextLevel = true;
		isOpenLimitLevel = isLimit;
	}

	public bool GetOpenNextIsLimit ()
	{
		return isOpenLimitLevel;
	}

	/// <summary>
	/// Closes the pop next mark.
	/// </summary>
	public void ClosePopNextMark ()
	{
		isOpenNextLevel = false;
		isOpenLimitLevel = false;
	}

	/// <summary>
	/// Gets the open next mark.
	/// </summary>
	/// <returns>The open next mark.</returns>
	public bool GetOpenNextMark ()
	{
		return isOpenNextLevel;
	}

	/// <summary>
	/// Sets the index of the choose.
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetChooseIndex (int index)
	{
		if (index >= 0 && index < m_LevelData.Count) {
			chooseLevel_id = index;
		} else if (index < 0) {
			chooseLevel_id = 0;
		} else if (index >= m_LevelData.Count) {
			chooseLevel_id = Mathf.Max (m_LevelData.Count - 1, 0);
		}
	}

	public void CompareChooseIndex (int index)
	{
		if (index >= 0 && index < m_LevelData.Count) {
			chooseLevel_id =  chooseLevel_id > index ? chooseLevel_id : index;
		} 
	}

	/// <summary>
	/// Gets the index of the choose barr.
	/// </summary>
	/// <returns>The choose barr index.</returns>
	public int GetChooseBarrIndex ()
	{
		return chooseLevel_id;
	}

	/// <summary>
	/// Gets the index of the max.
	/// </summary>
	/// <returns>The max index.</returns>
	public int GetMaxIndex ()
	{
		int maxIndex = 0;
		for (int i = 0; i < m_LevelData.Count; i ++) {
			LevelInfo levelInfo = m_LevelData [i];
			if (levelInfo.open > 0) {
				maxIndex = Mathf.Max (maxIndex, i);
			}
		}
		return maxIndex;
	}

	/// <summary>
	/// Reads the barr info.
	/// </summary>
	public void ReadBarrInfo ()
	{
		m_PubbleAllRowInfo.Clear ();
		string txtPath = "document/barr" + chooseLevel_id;
		if (LimitManager.Instance.IsLimitModel) {
			txtPath = LimitManager.Instance.FilePath;
		}
		string[] rowText = ResourceManager.LoadTxtFile (txtPath);
		int allLength = rowText.Length;

		for(int i = rowText.Length - 1; i >= 0; i -- )
		{
			string[] rowinfo = rowText[i].Split(new char[]{';'});
			PubbleRowInfo ri = new PubbleRowInfo(rowinfo);
			m_PubbleAllRowInfo.Add(rowText.Length - i - 1,ri);
		}

		LimitManager.Instance.HandleBarrInfo (m_PubbleAllRowInfo);
	}

	public static Dictionary<int, PubbleRowInfo> GetRandomInfo()
	{
		Dictionary<int, PubbleRowInfo> pubbleAllRowInfo = new Dictionary<int, PubbleRowInfo> ();
		string[] rowText = ResourceManager.LoadTxtFile("document/barr901");
		int allLength = rowText.Length;
		int rowIndex1 =  UnityEngine.Random.Range (0, allLength);
		int rowIndex2 =  UnityEngine.Random.Range (0, allLength);
		int[] rowIndexes = {rowIndex1, rowIndex2};
		for(int i = 0; i < rowIndexes.Length; i ++ )
		{
			string[] rowinfo = rowText[rowIndexes[i]].Split(new char[]{';'});
			PubbleRowInfo ri = new PubbleRowInfo(rowinfo);
			pubbleAllRowInfo.Add(i,ri);
		}

		return pubbleAllRowInfo;
	}

	public static PubbleRowInfo GetRandomBubbleRowInfo()
	{
		string[] rowText = ResourceManager.LoadTxtFile("document/barr901");
		int allLength = rowText.Length;
		int rowIndex =  UnityEngine.Random.Range (0, allLength);
		string[] rowinfo = rowText[rowIndex].Split(new char[]{';'});
		PubbleRowInfo ri = new PubbleRowInfo(rowinfo);

		return ri;
	}
	/// <summary>
	///  after hit the shootline
	/// </summary>
	/// <returns>The using shoot.</returns>
	public bool GetUsingShootLine ()
	{
		return isUseShootLine;
	}

	/// <summary>
	/// after hit the AddStep
	/// </summary>
	/// <returns>The using add step.</returns>
	public bool GetUsingAddStep ()
	{
		return isUseAddStep;
	}

	/// <summary>
	///  after hit the AddTime
	/// </summary>
	/// <returns>The using add time.</returns>
	public bool GetUsingAddTime ()
	{
		return isUseAddTime;
	}
	#region before panel prop read and function

	private void ReadBeforePropInfo ()
	{
		shootLineNum = PlayerPrefs.GetInt ("shootLineNum", 0);
		addStepNum = PlayerPrefs.GetInt ("addStepNum", 0);
		addTimeNum = PlayerPrefs.GetInt ("addTimeNum", 0);
	}

	private void SaveBeforePropInfo ()
	{
		PlayerPrefs.SetInt ("shootLineNum", Mathf.Max (shootLineNum, 0));
		PlayerPrefs.SetInt ("addStepNum", Mathf.Max (addStepNum, 0));
		PlayerPrefs.SetInt ("addTimeNum", Mathf.Max (addTimeNum, 0));
	}

	/// <summary>
	/// Uses the or cancle before prop num.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="isUse">If set to <c>true</c> is use.</param>
	public void UseOrCancleBeforePropNum (SHOP_PROP_TYPE type, bool isUse)
	{
		int plusNum = 1;

		if (isUse) {
			plusNum = -1;
		}

		switch (type) {
		case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:
			shootLineNum += plusNum;
			isUseShootLine = isUse;
			shootLineNum = Mathf.Max (shootLineNum, 0);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:
			hammerNum += plusNum;
			isUseHammer = isUse;
			hammerNum = Mathf.Max (hammerNum, 0);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE:
			addStepNum += plusNum;
			isUseAddStep = isUse;
			addStepNum = Mathf.Max (addStepNum, 0);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE:
			addTimeNum += plusNum;
			isUseAddTime = isUse;
			addTimeNum = Mathf.Max (addTimeNum, 0);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
			brushNum += plusNum;
			isUseBrush = isUse;
			brushNum = Mathf.Max (brushNum, 0);
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:
			lockLineNum += plusNum;
			isUseLockLine = isUse;
			lockLineNum = Mathf.Max (lockLineNum, 0);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// If proper is used,return to true;
	/// </summary>
	/// <returns><c>true</c>, if used kind prop was ised, <c>false</c> otherwise.</returns>
	/// <param name="type">Type.</param>
	public bool IsUsedKindProp (SHOP_PROP_TYPE type)
	{
		bool ret = true;
		switch (type) {
		case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:
			ret = isUseShootLine;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE:
			ret = isUseAddStep;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE:
			ret = isUseAddTime;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:
			ret = isUseHammer;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:
			ret = isUseLockLine;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
			ret = isUseBrush;
			break;
		default:
			break;
		}
		return ret;
	}

	/// <summary>
	/// Resets the before prop state.
	/// </summary>
	public void ResetBeforePropState ()
	{
		isUseShootLine = false;
		isUseHammer = false;
		isUseAddStep = false;
		isUseAddTime = false;
		isUseLockLine = false;
		isUseBrush = false;
	}

	#endregion before panel prop read and function

	#region bottom panel prop read and function
	/// <summary>
	/// Reads the bottom prop info.
	/// 
	/// info form disk;
	/// </summary>
	public void ReadBottomPropInfo ()
	{
		fireNum = PlayerPrefs.GetInt ("fireNum", 0);
		crossNum = PlayerPrefs.GetInt ("crossNum", 0);
		hammerNum = PlayerPrefs.GetInt ("hammerNum", 0);
		brushNum = PlayerPrefs.GetInt ("brushNum", 0);
		lockLineNum = PlayerPrefs.GetInt ("lockLineNum", 0);
	}

	/// <summary>
	/// Resets the item number.
	/// </summary>
	public void ResetItemNum ()
	{
		fireNum = 0;
		PlayerPrefs.SetInt ("fireNum", 0);
		crossNum = 0;
		PlayerPrefs.SetInt ("crossNum", 0);
		hammerNum = 0;
		PlayerPrefs.SetInt ("hammerNum", 0);
		brushNum = 0;
		PlayerPrefs.SetInt ("brushNum", 0);
		lockLineNum = 0;
		PlayerPrefs.SetInt ("lockLineNum", 0);
		shootLineNum = 0;
		PlayerPrefs.SetInt ("shootLineNum", 0);
		addStepNum = 0;
		PlayerPrefs.SetInt ("addStepNum", 0);
		addTimeNum = 0;
		PlayerPrefs.SetInt ("addTimeNum", 0);
	}

	/// <summary>
	/// Saves the bottem prop info.
	/// </summary>
	public void SaveBottomPropInfo ()
	{
		PlayerPrefs.SetInt ("fireNum", fireNum);
		PlayerPrefs.SetInt ("crossNum", crossNum);
		PlayerPrefs.SetInt ("hammerNum", hammerNum);
		PlayerPrefs.SetInt ("brushNum", brushNum);
		PlayerPrefs.SetInt ("lockLineNum", lockLineNum);
	}
	#endregion bottom panel prop read and function

	#region music volume control function
	/// <summary>
	/// Reads the music info.
	/// </summary>
	private void ReadMusicInfo ()
	{
		musicVolume = PlayerPrefs.GetFloat ("musicVolume", 1.0f);
		audioVolume = PlayerPrefs.GetFloat ("audioVolume", 1.0f);
	}

	/// <summary>
	/// Saves the music info.
	/// </summary>
	private void SaveMusicInfo ()
	{
		PlayerPrefs.SetFloat ("musicVolume", musicVolume);
		PlayerPrefs.SetFloat ("audioVolume", audioVolume);
	}

	/// <summary>
	/// Sets the music volume.
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void SetMusicVolume (float volume)
	{
		musicVolume = volume;
	}

	/// <summary>
	/// Sets the audio volume.
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void SetAudioVolume (float volume)
	{
		audioVolume = volume;

	}

	/// <summary>
	/// Gets the music volume.
	/// </summary>
	/// <returns>The music volume.</returns>
	public float GetMusicVolume ()
	{
		return musicVolume;
	}

	/// <summary>
	/// Gets the audio volume.
	/// </summary>
	/// <returns>The audio volume.</returns>
	public float GetAudioVolume ()
	{
		return audioVolume;
	}
	#endregion music volume control function


	/// <summary>
	/// Gets the player money.
	/// </summary>
	/// <returns>The player money.</returns>
	public int GetPlayerMoney ()
	{
		return playerMoneyNum;
	}

	/// <summary>
	/// Gets the player power.
	/// </summary>
	/// <returns>The player power.</returns>
	public int GetPlayerPower ()
	{
		CheckPowerRestore ();
		return playerPowerNum;
	}

	/// <summary>
	/// Adds the player money.
	/// </summary>
	/// <param name="num">Number.</param>
	public void AddPlayerMoney (int num)
	{
		playerMoneyNum += num;
		DialogManager.ShowCorrectPlayerMoney();
	}

	/// <summary>
	/// Adds the player power.
	/// </summary>
	/// <param name="num">Number.</param>
	public void AddPlayerPower (int num)
	{
		playerPowerNum += num;
		playerPowerNum = playerPowerNum > powerConstant ? powerConstant : playerPowerNum;
	}

	/// <summary>
	/// Uses the player money.
	/// </summary>
	/// <param name="num">Number.</param>
	public void UsePlayerMoney (int num)
	{
		if(playerMoneyNum >= num)
		{
			playerMoneyNum -= num;
			DialogManager.ShowCorrectPlayerMoney();
		}
	}

	public void UsePlayerPower()
	{
		if (playerPowerNum > 0) {
			playerPowerNum --;
			MemberUsePowerTime();
		}
	}

	private void ReadPlayerInfo ()
	{
		playerMoneyNum = PlayerPrefs.GetInt ("playerMoneyNum", 0);
		playerPowerNum = PlayerPrefs.GetInt ("playerPowerNum", 0);
		powerConstant = PlayerPrefs.GetInt ("powerConstant", 5);
	}

	/// <summary>
	/// Saves the player info.
	/// </summary>
	public void SavePlayerInfo ()
	{
		PlayerPrefs.SetInt ("playerMoneyNum", playerMoneyNum);
		PlayerPrefs.SetInt ("playerPowerNum", playerPowerNum);
		PlayerPrefs.SetInt ("powerConstant", powerConstant);
	}

	private void CheckPowerRestore ()
	{
		if (playerPowerNum >= powerConstant) {
			PlayerPrefs.SetString(lastUsePowerTime, string.Empty);
			return;
		}

		string usePowerTime = PlayerPrefs.GetString(lastUsePowerTime);

		if (usePowerTime != string.Empty) {
			DateTime timeNow = DateTime.Now;

			DateTime lastTime = DateTime.Parse(usePowerTime);

			TimeSpan span = timeNow - lastTime;

			double spanMinutes = span.TotalMinutes;

			//memory how many power got
			int getPower = (int)(spanMinutes / perPowerTime);


			AddPlayerPower(getPower);

			if (playerPowerNum != powerConstant) {
				double surplusTime = spanMinutes - perPowerTime * getPower;
				int surplusSeconds = (int)(surplusTime * 60);
				int surplusHour = surplusSeconds / 3600;
				int surplusMinute = (surplusSeconds % 3600) / 60;
				int surplusSecnd = surplusSeconds % 60;

				TimeSpan storeSurplusTimeSpan = new TimeSpan (surplusHour, surplusMinute, surplusSecnd);

				DateTime recordTime = timeNow - storeSurplusTimeSpan;

				PlayerPrefs.SetString (lastUsePowerTime, recordTime.ToString ());

			} else {
				PlayerPrefs.SetString(lastUsePowerTime, string.Empty);
			}
		} else {
			playerPowerNum = powerConstant;
			SavePlayerInfo();
		}
	}

	private void MemberUsePowerTime()
	{
		string usePowerTime = PlayerPrefs.GetString(lastUsePowerTime);

		if (usePowerTime == string.Empty) {
			DateTime timeNow = DateTime.Now;
			PlayerPrefs.SetString(lastUsePowerTime, timeNow.ToString());
		}
	}

	/// <summary>
	/// Gets the surp time in second.
	/// </summary>
	/// <returns>The surp time.</returns>
	public int GetSurpTime ()
	{
		if (playerPowerNum >= powerConstant) {
		
			return 0;
		}
		DateTime timeNow = DateTime.Now;
		
		string usePowerTime = PlayerPrefs.GetString (lastUsePowerTime);
		
		DateTime lastTime = DateTime.Parse (usePowerTime);
		
		TimeSpan span = timeNow - lastTime;
		
		int spanTime = (int)(span.TotalSeconds);
		
		int currentCount = spanTime / 1200;
		
		int surpTime = (currentCount + 1) * perPowerTime * 60 - spanTime;
		
		return surpTime;
	}

	#region shop panel function
	/// <summary>
	/// Adds the kind prop number.
	/// </summary>
	/// <param name="proptype">Proptype.</param>
	/// <param name="num">Number.</param>
	public void AddKindPropNum (SHOP_PROP_TYPE proptype, int num)
	{
		switch (proptype) {
		case SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE:
			fireNum += num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE:
			crossNum += num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:
			hammerNum += num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:
			shootLineNum += num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE:
			addStepNum += num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE:
			addTimeNum += num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
			brushNum += num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:
			lockLineNum += num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_COLOR_BUBBLE_TYPE:
			break;
		case SHOP_PROP_TYPE.AWARD_MONEY_TYPE:
			AddPlayerMoney (num);
			break;
		case SHOP_PROP_TYPE.SHOP_CRUSH_TYPE:
			//in order to crush color buuble
			crushBubbleNum ++;
			break;
			default:
			break;
		}
	}

	/// <summary>
	/// Cuts the kind prop number.
	/// </summary>
	/// <returns>The kind prop number.</returns>
	/// <param name="proptype">Proptype.</param>
	/// <param name="num">Number.</param>
	public void CutKindPropNum (SHOP_PROP_TYPE proptype, int num)
	{
		switch (proptype) {
		case SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE:
			fireNum -= num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE:
			crossNum -= num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:
			hammerNum -= num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:
			shootLineNum -= num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE:
			addStepNum -= num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE:
			addTimeNum -= num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
			brushNum -= num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:
			lockLineNum -= num;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_COLOR_BUBBLE_TYPE:
			break;
		case SHOP_PROP_TYPE.SHOP_CRUSH_TYPE:
			crushBubbleNum = 0;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Gets the kind prop number.
	/// </summary>
	/// <returns>The kind prop number.</returns>
	/// <param name="type">Type.</param>
	public int GetKindPropNum (SHOP_PROP_TYPE type)
	{
		int ret = 0;
		switch (type) {
		case SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE:
			ret = fireNum;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE:
			ret = crossNum;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:
			ret = hammerNum;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:
			ret = shootLineNum;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE:
			ret = addStepNum;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE:
			ret = addTimeNum;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
			ret = brushNum;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:
			ret = lockLineNum;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_COLOR_BUBBLE_TYPE:
			break;
		case SHOP_PROP_TYPE.SHOP_CRUSH_TYPE:
			ret = crushBubbleNum;
			break;
		default:
			break;
		}
		return ret;
	}

	public bool IsUseTouchProp ()
	{
		return isUseBrush || isUseLockLine || isUseHammer;
	}

	public void UseFinishTouchProp (SHOP_PROP_TYPE propType)
	{
		switch (propType) {
		case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:
			isUseHammer = false;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:
			isUseLockLine = false;
			break;
		case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
			isUseBrush = false;
			break;
		default:
			break;
		}
	}
	#endregion shop panel function

	public int GetStarNumber (int beforIndex, int endIndex)
	{
		int starNum = 0;
		for(int i = beforIndex; i < endIndex; i ++)
		{
            starNum += GetBarrInfoByIndex(i).star; 
		}

		return starNum;
	}

	/// <summary>
	/// Locks the most new barr.
	/// </summary>
	public void LockMostNewBarr ()
	{
		chooseLevel_id = this.GetMaxIndex ();
	}

	/// <summary>
	/// Locks the more new barr.
	/// </summary>
	public void LockMoreNewBarr ()
	{
		chooseLevel_id = this.GetMaxIndex () - 1;
		chooseLevel_id = chooseLevel_id >= 0 ? chooseLevel_id : 0;
	}

}
