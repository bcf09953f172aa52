using UnityEngine;
using System.Collections.Generic;

public class PubbleRowInfo
{
    public PubbleRowInfo(string[] rowString)
    {
        for (int i = 0; i < rowString.Length; i++)
        {
            string itemString = rowString[i];
            if (itemString != string.Empty)
            {
                PubbleInfo infoPubble = new PubbleInfo(itemString);
                m_PubbleRowDic.Add(i, infoPubble);
            }
        }
    }

    /// <summary>
    /// 出现列信息
    /// </summary>
    private Dictionary<int, PubbleInfo> m_PubbleRowDic = new Dictionary<int, PubbleInfo>();
    /// <summary>
    /// 出现列信息
    /// </summary>
    public Dictionary<int, PubbleInfo> PubbleRowDic
    {
        get { return m_PubbleRowDic; }
        set { m_PubbleRowDic = value; }
    }
}
