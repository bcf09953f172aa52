/*
 * Turns one row of split cell strings into a map keyed by column index. Empty cells are skipped,
 * so the gaps keep their column numbers.
 */
using UnityEngine;
using System.Collections.Generic;

public class PubbleRowInfo
{
    public PubbleRowInfo(string[] rowString)
    {
        for (int i = 0; i < rowString.Length; i++)
        {
            string itemString = rowString[i];
            // Example: the cells "1", "", "2" give entries at keys 0 and 2 only.
            if (itemString != string.Empty)
            {
                m_PubbleRowDic.Add(i, new PubbleInfo(itemString));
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
