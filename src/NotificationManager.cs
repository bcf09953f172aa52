/*
 * Broadcasts named events. Callbacks are stored per flag string in a static Hashtable, with one
 * entry per GameObject. ExecuteMehod calls every entry for a flag, passing the parameters given at
 * registration. Registration and removal match on the GameObject reference, and a flag is dropped
 * once its list is empty. A counter of covering UI suppresses the "ShowRoleAction" broadcast while
 * any cover is still open, but hiding always broadcasts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class NotificationManager 
{
    #region MethodClass
    /// <summary>
    /// One registration: the owner object matched on removal, the callback, and the argument array
    /// passed to the callback on every broadcast.
    /// </summary>
    private class DelegateNotification
    {
        public GameObject gameObject;
        public NotificationManager.MyFunc func;
        public object[] param;

        public DelegateNotification(GameObject tmpObject, NotificationManager.MyFunc tmpFunc, object[] tmpParam)
        {
            gameObject = tmpObject;
            func = tmpFunc;
            param = tmpParam;
        }
    
    }
    #endregion

    #region 委托
    public delegate void MyFunc(object[] obj = null);

    public delegate void NoParamFunc();
    #endregion

    /// <summary>
    /// Maps each flag string to a List&lt;DelegateNotification&gt;, shared by all callers for the
    /// life of the process.
    /// </summary>
    static Hashtable notificationTable = new Hashtable();


    /// <summary>
    /// CoverUI increments it and RemoveUI decrements it; it goes below zero if removals outnumber
    /// covers.
    /// </summary>
    static int hideRoleCountDown = 0;

    #region 添加删除方式
    /// <summary>
    /// 添加方法执行
    /// <param name="tmpObject">游戏物体对象</param>
    /// <param name="flag">方法对应标识</param>
    /// <param name="tmpFunc">要执行的方法</param>
    /// <param name="tmpParam">该方法需要的参数</param>
    /// </summary>
    public static void AddGameObjec(GameObject tmpObject, string flag, MyFunc tmpFunc, object[] tmpParam = null)
    {
        if (string.IsNullOrEmpty(flag))
        {
            Debug.Log("方法名字为null");
            return;
        }
        if (!notificationTable.ContainsKey(flag))
        {
            DelegateNotification newDelegate = new DelegateNotification(tmpObject, tmpFunc, tmpParam);
            List<DelegateNotification> newTable = new List<DelegateNotification>();
            newTable.Add(newDelegate);
            
            notificationTable[flag] = newTable;
        }
        else
        {
            List<DelegateNotification> tmpDelegateList = (List<DelegateNotification>)notificationTable[flag];
            // A GameObject already registered under this flag keeps its first callback and
            // parameters, and the new ones are ignored.
            if (tmpDelegateList.Find(
                delegate(DelegateNotification a) 
                {
                    return a.gameObject == tmpObject;
                }) == null)
            {
                DelegateNotification newDelegate = new DelegateNotification(tmpObject, tmpFunc, tmpParam);
                tmpDelegateList.Add(newDelegate);
            }

        }
    }

    /// <summary>
    /// 方法对应去除
    /// </summary>
    /// <param name="tmpObject">游戏物体对象</param>
    /// <param name="flag">方法标识</param>
    public static void RemoveGameObject(GameObject tmpObject, string flag)
    {
        if (string.IsNullOrEmpty(flag))
        {
            Debug.Log("flag为空");
            return;
        }
        if (notificationTable.ContainsKey(flag))
        {
            List<DelegateNotification> tmpDelegateList = (List<DelegateNotification>)notificationTable[flag];
            if (tmpDelegateList.Find(
                delegate(DelegateNotification a)
                {
                    return a.gameObject == tmpObject;
                }) != null)
            {
                // RemoveAll drops every entry for this object, though AddGameObjec allows at most
                // one.
                tmpDelegateList.RemoveAll(
                    delegate(DelegateNotification a) 
                    {
                        return a.gameObject == tmpObject;
                    });
            }

            // Removing the empty list makes ExecuteMehod treat the flag as unregistered.
            if (tmpDelegateList.Count == 0)
            {
                notificationTable.Remove(flag);
            }
            else
            {
                notificationTable[flag] = tmpDelegateList;
            }
            
        }
    }
    #endregion

    #region 方法执行
    public static void ExecuteMehod(string flag)
    {
        if (string.IsNullOrEmpty(flag))
        {
            return;
        }
        // For a missing key the Hashtable indexer returns null, which the check below handles.
        List<DelegateNotification> tmpDelegateList = (List<DelegateNotification>)notificationTable[flag];
        if (tmpDelegateList != null && tmpDelegateList.Count > 0)
        {
            // The list is enumerated directly, so callbacks must not add or remove entries under
            // the same flag while it runs.
            foreach (DelegateNotification tmpDelegate in tmpDelegateList)
            {
                tmpDelegate.func(tmpDelegate.param);
            }
        }
    }

    #endregion


    #region RomeInOut
    public static void CoverUI()
    {
        hideRoleCountDown++;
    }

    public static void RemoveUI()
    {
        hideRoleCountDown--;
    }

    public static void ShowRoleAction()
    {
        // For example, two CoverUI calls and one RemoveUI leave the counter at 1, so the show
        // broadcast is skipped.
        if (hideRoleCountDown <= 0)
        {
            ExecuteMehod("ShowRoleAction");
        }
    }

    public static void HiddenRoleAction()
    {
        // Sent whatever the counter's value.
        ExecuteMehod("HiddenRoleAction");
    }
    #endregion
}
