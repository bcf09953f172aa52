/*
 * Tracks the timed limit mode: whether it is on, the current stage index, that stage's file path
 * and score target, and running money and gold counters. Stage settings are read once from the
 * limitprofile text file, one comma-separated line per stage, when Instance is first accessed.
 * StartControllLimitModel enters the mode at stage 0. HandleNextLimitBarr advances a stage and
 * pushes the new target to SlidePlayPanel and PlayUIScript, and RestoreLimitBarr leaves the mode.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Parses one line as stage index, gold target and speed scale; for example, "2,500,1.5" gives 2,
/// 500 and 1.5. A line with fewer than three fields or with non-numeric text makes the constructor
/// throw.
/// </summary>
class LimitInfo
{
    public int LimitBarrIndex;
    public int LimitBarrGold;
    public float LimitSpeedScale;

    public LimitInfo(string limit)
    {
        string[] infoArr = limit.Split(',');

        LimitBarrIndex = int.Parse(infoArr[0]);
        LimitBarrGold = int.Parse(infoArr[1]);
        LimitSpeedScale = float.Parse(infoArr[2], System.Globalization.CultureInfo.InvariantCulture);
    }
}

public class LimitManager {

    private const string limitGoldKey = "LimitMostGoldKey";

    //whether is in speed model
    private bool isLimitModel = false;

    //start with index 0
    private int limitBarrIndex = 0;
    //the limit gold in this barr
    private int nextGoldLimit = 0;

    private string filePath = string.Empty;
    private int countMoneyNum = 0;
    private int countGetGold = 0;

    /// <summary>
    /// Stays null if LoadTxtFile returns null; otherwise it holds one entry per line, in file
    /// order.
    /// </summary>
    private LimitInfo[] LimitInfos;

    public LimitManager()
    {

    }

    private static LimitManager m_Instance = null;
    public bool IsLimitModel
    {
        get { return isLimitModel; }
        private set { isLimitModel = value; }
    }

    public string FilePath
    {
        get { return filePath; }
    }

    public int CountMoneyNum
    {
        get { return countMoneyNum; }
        set { countMoneyNum = value; }
    }

    public int CountGetGold
    {
        get { return countGetGold; }
        set { countGetGold = value; }
    }
    /// <summary>
    /// LoadFile runs only when the instance is first created.
    /// </summary>
    public static LimitManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new LimitManager();
                m_Instance.LoadFile();
            }
                
            return m_Instance;
        }
    }

    public void StartControllLimitModel()
    {
        isLimitModel = true;
        limitBarrIndex = 0;
        SetCorrectBarrInfoPath();
    }

    /// <summary>
    /// Appends the index after barr0, so index 3 gives document/LimitBarr/barr03 and index 12 gives
    /// barr012.
    /// </summary>
    private void SetCorrectBarrInfoPath()
    {
        filePath = "document/LimitBarr/barr0" + limitBarrIndex;
    }

    public int getCurrentBarrIndex()
    {
        return limitBarrIndex;
    }

    /// <summary>
    /// True on the last stage, which has no next one; with 5 stages, index 3 gives 4 &gt;= 5, which
    /// is false, and index 4 gives true.
    /// </summary>
    public bool CheckIsWin()
    {
        if (limitBarrIndex + 1 >= LimitInfos.Length)
            return true;

        return false;
    }

    private void LoadFile()
    {
        if (LimitInfos != null)
            return;

        string[] allInfos= ResourceManager.LoadTxtFile("document/playerinfo/limitprofile");

        if(allInfos != null)
        {
            LimitInfos = new LimitInfo[allInfos.Length];

            for (int i = 0; i < LimitInfos.Length; i++ )
            {
                LimitInfos[i] = new LimitInfo(allInfos[i]);
            }
        }
    }

    public void HandleBarrInfo(Dictionary<int, PubbleRowInfo> rowInfo)
    {
        if (!isLimitModel)
            return;

    }

    /// <summary>
    /// Increments the index before reading that stage's gold, so the new index must be below
    /// LimitInfos.Length for the lookup to succeed.
    /// </summary>
    public void HandleNextLimitBarr()
    {
        limitBarrIndex++;
        SetCorrectBarrInfoPath();

        nextGoldLimit = LimitInfos[limitBarrIndex].LimitBarrGold;
        SlidePlayPanel.Instance.LimitGold = nextGoldLimit;
        PlayUIScript.Instance.LimitScore = nextGoldLimit;
    }

    /// <summary>
    /// A cached value of 0 means unset, so the target is then read from the current stage; a stage
    /// whose gold is 0 is re-read on every call.
    /// </summary>
    public int GetLimitGold()
    {
        if (nextGoldLimit == 0)
        {
            nextGoldLimit = LimitInfos[limitBarrIndex].LimitBarrGold;
        }
        return nextGoldLimit;
    }

    /// <summary>
    /// A speed scale of zero or less falls back to 1.
    /// </summary>
    public float GetSpeedScale()
    {
        float speedRate =  LimitInfos[limitBarrIndex].LimitSpeedScale;
        if (speedRate <= 0)
            speedRate = 1;

        return speedRate;
    }

    /// <summary>
    /// Unlike RestartLimitBarr, this also leaves limit mode; both clear nextGoldLimit, so the next round
    /// reads stage 0's target, and neither clears filePath.
    /// </summary>
    public void RestoreLimitBarr()
    {
        limitBarrIndex = 0;
        countMoneyNum = 0;
        countGetGold = 0;
        nextGoldLimit = 0;

        isLimitModel = false;
    }

    public void RestartLimitBarr()
    {
        limitBarrIndex = 0;
        countMoneyNum = 0;
        countGetGold = 0;
        nextGoldLimit = 0;
    }

    public void AddMoneyNum(int num = 1)
    {
        countMoneyNum += num;
    }

    public void AddGoldNum(int gold)
    {
        countGetGold += gold;
    }

    /// <summary>
    /// Returns the best value stored before this call and saves countGetGold when it is higher; for
    /// example, a stored 300 with a count of 450 saves 450 but returns 300.
    /// </summary>
    public int GetHistoryMostGold()
    {
        int most = PlayerPrefs.GetInt(limitGoldKey, 0);
        if(countGetGold > most)
        {
            PlayerPrefs.SetInt(limitGoldKey,countGetGold);
        }
        return most;
    }
}
