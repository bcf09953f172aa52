/*
 * Builds one bubble cell from text such as "3,2": colour type 3, dye index 2; without a second
 * field the index stays 0.
 */
using UnityEngine;

public class PubbleInfo {

    public PubbleInfo(string itemString)
    {
        string[] strArray = itemString.Split(',');
        ColorType = (PubbleColorType)int.Parse(strArray[0]);
        if (strArray.Length > 1) {
            dyeColorIndex = int.Parse(strArray[1]);
        }
       
    }

    public PubbleColorType ColorType
    {
        get;
        set;
    }
    public int dyeColorIndex;
}
