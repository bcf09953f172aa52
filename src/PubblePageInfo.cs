using UnityEngine;
using System.Collections.Generic;
public class PubblePageInfo
{
    /// <summary>
    /// 出现行信息
    /// </summary>
    public Dictionary<int, PubbleRowInfo> m_PubblePageDic = new Dictionary<int, PubbleRowInfo>();
    /// <summary>
    /// 出现行信息
    /// </summary>
    public Dictionary<int, PubbleRowInfo> PubblePageDic
    {
        get { return m_PubblePageDic; }
        set { m_PubblePageDic = value; }
    }

    /// <summary>
    /// 添加一行的信息
    /// </summary>
    /// <param name="rowInfo">行信息</param>
    /// <param name="i">行数</param>
    public void PubblePageAddRowInfo(PubbleRowInfo rowInfo,int i)
    {
        m_PubblePageDic.Add(i, rowInfo);
    }
}
