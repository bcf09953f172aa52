/*
 * Tracks a seven-day login reward in PlayerPrefs, with one integer state per day plus the time
 * each day was unlocked. The singleton loads the states once on first access and then advances at
 * most one day. Day one unlocks at once. Each later day unlocks only when no reward is waiting
 * (state 1) and the previous day's unlock time falls on an earlier calendar date. When every day
 * has reached state 2 and a day has passed since the last unlock, all keys are cleared and the
 * cycle restarts. Callers change day states through SaveSevGetAwardState.
 */
using UnityEngine;
using System;

public class LoginInstance
{
    //七日登录的信息存储；
    private const int loginDayNum = 7;
    /// <summary>
    /// Per-day state read from PlayerPrefs: 0 means not unlocked, 1 means unlocked with an award
    /// waiting, and 2 is what the restart check requires on every day.
    /// </summary>
    private int[] loginAwardState = new int[loginDayNum];
    private string[] loginDayStateString = new string[]
    {
        "oneDayState",
        "twoDayState",
        "thrDayState",
        "fouDayState",
        "fivDayState",
        "sixDayState",
        "sevDayState",
    };

    //记录登录刷新的时间；
    private string[] loginDayTimeString = new string[]
    {
        "oneLoginTime",
        "twoLoginTime",
        "thrLoginTime",
        "fouLoginTime",
        "fivLoginTime",
        "sixLoginTime",
        "sevLoginTime",
    };

    private static LoginInstance loginInstance = null;

    /// <summary>
    /// Creating the instance runs the unlock check, so the check happens once per process unless
    /// HandleGetAllWard restarts the cycle.
    /// </summary>
    public static LoginInstance Instance()
    {
        if (loginInstance == null)
        {
            loginInstance = new LoginInstance();
            loginInstance.ReadSevLoginState();
        }
        return loginInstance;
    }

    private void ReadSevLoginState()
    {
        for (int i = 0; i < loginDayNum; i++)
        {
            loginAwardState[i] = PlayerPrefs.GetInt(loginDayStateString[i], 0);
        }
        CheckSevLoginState();
    }



    private void CheckSevLoginState()
    {
        // The first day with state 0 decides the step; for example, states 2,2,0,0,0,0,0 lead to
        // HandleEvetyDayState(2).
        if(loginAwardState[0] == 0)
        {
            loginAwardState[0] = 1;
            SaveSevGetAwardState(0, loginAwardState[0]);
            // The time is stored in the current culture's format, which DateTime.Parse reads back
            // later.
            PlayerPrefs.SetString(loginDayTimeString[0], DateTime.Now.ToString());
        }else if(loginAwardState[1] == 0)
        {
            HandleEvetyDayState(1);
        }else if(loginAwardState[2] == 0)
        {
            HandleEvetyDayState(2);
        }
        else if(loginAwardState[3] == 0)
        {
            HandleEvetyDayState(3);
        }else if(loginAwardState[4] == 0)
        {
            HandleEvetyDayState(4);
        }else if(loginAwardState[5] == 0)
        {
            HandleEvetyDayState(5);
        }else if(loginAwardState[6] == 0)
        {
            HandleEvetyDayState(6);
        }else 
        {
            HandleGetAllWard();
        }
    }

    private void HandleEvetyDayState(int index)
    {
        // A waiting award blocks the next day, so unclaimed days never stack up.
        if (CheckCanGetAward()) return;

        string timeString = PlayerPrefs.GetString(loginDayTimeString[index - 1]);
        // The string is empty after a cycle reset or if it was never written, and then the day
        // stays locked.
        if (timeString != string.Empty)
        {
            DateTime oldTime = DateTime.Parse(timeString);
            // Only calendar dates are compared, so an unlock at 23:59 lets the next day open at
            // 00:00.
            if (IsNewDay(oldTime))
            {
                loginAwardState[index] = 1;
                SaveSevGetAwardState(index, loginAwardState[index]);
                PlayerPrefs.SetString(loginDayTimeString[index], DateTime.Now.ToString());
            }
        }
    }

    private void TranslateGameObject(GameObject transObject, Vector3 targetVec)
    {
        Vector3 dir = (targetVec - transObject.transform.position).normalized;
        float angle = Vector3.Angle(Vector3.up, dir);
        if (dir.x > 0)
        {
            angle = -angle;
        }
        transObject.transform.eulerAngles = new Vector3(0, 0, angle);
    }

    private bool CompareMoreThanDay(DateTime oldTime)
    {
        DateTime currentTime = DateTime.Now;
        bool result = false;

        // Year, month and day-of-month are each compared on their own, and the result is true if
        // any one of them is larger.
        if(currentTime.Year > oldTime.Year)
        {
            result = true;
        }
        if(currentTime.Month > oldTime.Month)
        {
            result = true;
        }
        if(currentTime.Day > oldTime.Day)
        {
            result = true;
        }

        return result;

    }

    private bool IsNewDay(DateTime oldTime)
    {
        DateTime currentTime = DateTime.Now;

        if (currentTime.Date == oldTime.Date)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    private void HandleGetAllWard()
    {
        bool allGot = true;
        for(int i=0;i<loginDayNum;i++)
        {
            // Any day still at 0 or 1 leaves allGot false, so nothing is reset.
            if(loginAwardState[i] != 2)
            {
                allGot = false;
            }
        }

        if(allGot)
        {
            string oldTime = PlayerPrefs.GetString(loginDayTimeString[6]);
            DateTime old = DateTime.Parse(oldTime);
            // Day seven's unlock time decides whether the cycle restarts.
            if (CompareMoreThanDay(old))
            {
                for (int i = 0; i < loginDayNum; i++)
                {
                    loginAwardState[i] = 0;
                    PlayerPrefs.SetInt(loginDayStateString[i], 0);
                    PlayerPrefs.SetString(loginDayTimeString[i], String.Empty);
                }
                // Running the check again on the cleared states takes the day-one branch and
                // unlocks day one immediately.
                CheckSevLoginState();
            }
        }
    }

    /// <summary>
    /// index must be 0 to 6; the state is written to memory and to PlayerPrefs together.
    /// </summary>
    public void SaveSevGetAwardState(int index, int state)
    {
        loginAwardState[index] = state;
        PlayerPrefs.SetInt(loginDayStateString[index], loginAwardState[index]);
    }

    /// <summary>
    /// Only the day states are cleared; the stored unlock times stay in place.
    /// </summary>
    public void ResetLoginReward()
    {
        for (int i = 0; i < loginDayStateString.Length; i++)
        {
            PlayerPrefs.SetInt(loginDayStateString[i], 0);
            loginAwardState[i] = 0;
        }
    }

    public int GetIndexDayState(int index)
    {
        return loginAwardState[index];
    }

    public bool CheckCanGetAward()
    {
        foreach(int state in loginAwardState)
        {
            if(state == 1)
            {
                return true;
            }
        }
        return false;
    }
}
