/*
 * Stores int, float and string values in PlayerPrefs as strings encrypted through
 * CommonSecurity.Instance.EncryptDES, and reads them back through DecryptDES. The int and float
 * getters read through GetString and then parse, so all three types share one encrypted string
 * format per key. Missing keys yield 0 or null, and Save writes pending PlayerPrefs changes to
 * disk.
 */
using UnityEngine;
/// <summary>
///     自定义PlayerPerfs工具类
/// </summary>
class PlayerPerfabsInfo
{
    private void awake()
    {
        PlayerPrefs.SetInt("aaa", 1);
        int a = PlayerPrefs.GetInt("aaa");

        PlayerPrefs.SetString("aaa", "aaa");
        string b = PlayerPrefs.GetString("aaa");

        PlayerPrefs.SetFloat("aaa", .1f);
        float c = PlayerPrefs.GetFloat("aa");


        PlayerPrefs.Save();
        PlayerPrefs.DeleteKey("");
    }
    #region INT
    /// <summary>
    ///     数据存储
    /// </summary>
    public static void SetInt(string key, int value)
    {
        // The number is turned into text first because only the string form is encrypted and
        // stored; GetInt reverses this with int.Parse.
        string strA = value.ToString();
        string strCode = CommonSecurity.Instance.EncryptDES(strA);//加密
        PlayerPrefs.SetString(key, strCode);
    }
    /// <summary>
    ///     数据存取
    /// </summary>
    public static int GetInt(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string strA = GetString(key);

            // Throws FormatException if the decrypted text is not a whole number, for example when
            // the key was written by SetString with non-numeric text.
            int value = int.Parse(strA);
            return value;
        }
        return 0;
    }
    #endregion

    #region Float
    /// <summary>
    ///     数据存储
    /// </summary>
    public static void SetFloat(string key, float value)
    {
        // ToString here and float.Parse in GetFloat both use the current culture, so the decimal
        // separator written and the one expected agree only under the same culture.
        string strA = value.ToString();
        string strCode = CommonSecurity.Instance.EncryptDES(strA);//加密
        PlayerPrefs.SetString(key, strCode);
    }
    /// <summary>
    ///     数据存取
    /// </summary>
    public static float GetFloat(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string strA = GetString(key);
            float value = float.Parse(strA);
            return value;
        }
        return 0;
    }
    #endregion

    #region String
    /// <summary>
    ///     数据存储
    /// </summary>
    public static void SetString(string key, string value)
    {
        string strCode = CommonSecurity.Instance.EncryptDES(value);//加密
        PlayerPrefs.SetString(key, strCode);
    }
    /// <summary>
    ///     数据存取
    /// </summary>
    public static string GetString(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string strA = PlayerPrefs.GetString(key);
            string value = CommonSecurity.Instance.DecryptDES(strA);
            return value;
        }
        // A missing key gives null here, while GetInt and GetFloat check the key themselves and
        // return 0 rather than parsing null.
        return null;
    }
    #endregion

    #region Save
    public static void Save()
    {
        PlayerPrefs.Save();
    }
    #endregion
}
