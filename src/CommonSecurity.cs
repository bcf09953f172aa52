/*
 * Lazily created singleton that DES-encrypts a string to Base64 text and decrypts it back, using a
 * key and IV fixed by two constants. Both public methods first call CreateDesObject, which builds
 * the provider once and reuses it on every later call.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;


public class CommonSecurity {
    private const string keyStr = "KEY-HERE";
    private const string ivStr = "IV--HERE";
    private DESCryptoServiceProvider DesCSP;
    public static CommonSecurity Instance
    {
        get { if (m_Instance == null) { m_Instance = new CommonSecurity(); }  return m_Instance; }
    }
    /// <summary>
    /// 创建Des实例
    /// </summary>
    private void CreateDesObject() { 
    if(DesCSP == null)  {
        DesCSP = new DESCryptoServiceProvider();
        // DES needs an 8-byte key and IV, and ASCII gives one byte per character, so each constant
        // must stay eight ASCII characters or the setter throws.
        byte[] byKeyArr = Encoding.ASCII.GetBytes(keyStr);
        DesCSP.Key = byKeyArr;
        byte[] byIVArr = Encoding.ASCII.GetBytes(ivStr);;
        DesCSP.IV = byIVArr;
        }
    }

    /// <summary>
    /// 加密方法
    /// </summary>
    /// <param name="encryStr"></param>
    /// <returns></returns>
    public string EncryptDES(string encryStr)
    {
        CreateDesObject();
        MemoryStream memStream = new MemoryStream();
        CryptoStream crypStream = new CryptoStream(memStream, DesCSP.CreateEncryptor(), CryptoStreamMode.Write);
        StreamWriter stmWriter = new StreamWriter(crypStream);
        // WriteLine appends a line break that ReadLine in DecryptDES strips, so a single-line
        // string round-trips unchanged; any text after an embedded break is lost on decryption.
        stmWriter.WriteLine(encryStr);
        stmWriter.Close();
        crypStream.Close();
        // ToArray is read only after the writer has closed and flushed the final padded block;
        // MemoryStream still allows ToArray once closed.
        byte[] byteArray = memStream.ToArray();
        string encryPwd = Convert.ToBase64String(byteArray);
        return encryPwd;
    }

    /// <summary>
    /// 解密方法
    /// </summary>
    /// <param name="decryStr"></param>
    /// <returns></returns>
    public string DecryptDES(string decryStr)
    {
        CreateDesObject();
        // Input that is not valid Base64 throws here, before any decryption.
        byte[] byteArray = Convert.FromBase64String(decryStr);
        MemoryStream memStream = new MemoryStream(byteArray);
        CryptoStream crypStream = new CryptoStream(memStream, DesCSP.CreateDecryptor(), CryptoStreamMode.Read);
        StreamReader stmReader = new StreamReader(crypStream);
        String source = stmReader.ReadLine();
        stmReader.Close();
        crypStream.Close();
        memStream.Close();
        return source;
    }

    private static CommonSecurity m_Instance = null;
}
