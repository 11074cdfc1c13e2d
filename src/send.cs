/*
 * Sends activation, login and registration requests as Unity coroutines. Each one builds a JSON
 * string by hand, encrypts it with Encrypt under KEY, posts the Base64 text with WWW and decrypts
 * the reply with Decrypt. Login and registration parse that reply with SimpleJSON and store
 * results in the static fields, so callers should read those fields only after the coroutine
 * finishes. Calling one of these methods only creates an iterator: nothing is sent until it is run
 * through StartCoroutine or iterated.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using SimpleJSON;

public class send
{
    /// <summary>
    /// Both Encrypt and Decrypt turn this into UTF8 bytes, which must come to 16, 24 or 32 bytes,
    /// or setting the Rijndael Key throws.
    /// </summary>
    public static string KEY = "YOUR_AES_KEY_16B";
    /// <summary>
    /// Filled only by postLogIn when a non-empty reply arrives; otherwise it keeps its earlier
    /// value.
    /// </summary>
    public static string logCode = string.Empty;
    public static string logUid = string.Empty;

    public static string regCode = string.Empty;

    public static string logUrl = "http://management.gamecomb.com/json_login.do";
    public static string regUrl = "http://management.gamecomb.com/json_register.do";
    public static string actUrl = "http://management.gamecomb.com/json_activate.do";
    public static string gameId = "YOUR_GAME_ID";
    public static string channelId = "YOUR_CHANNEL_ID";
    // reg string
    public static string regString = string.Empty;

    public static IEnumerator postActive(string handsetmodel,string imei)
    {
        Debug.Log("start");
        string json = "{\"gcSdk_Lite_Version\":\"\",\"handsetModel\":\""+handsetmodel+"\",\"gameId\":\"" + gameId +
            "\",\"channelId\":\"" + channelId + "\",\"imei\":\"" + imei + "\"}";
        Debug.Log(json);
        string tmp = Encrypt(Encoding.UTF8.GetBytes(json), KEY);
        // Passing a byte body makes WWW send a POST, and the body is the Base64 text rather than
        // raw cipher bytes.
        WWW www2 = new WWW(actUrl, Encoding.UTF8.GetBytes(tmp));
        yield return www2;
        string ret2 = www2.text;
        if (ret2 == null || ret2.Equals(string.Empty)) yield break;
        ret2 = Decrypt(ret2, KEY);
        Debug.Log("jihuo:" + ret2);
        string[] retStr2 = ret2.Split(new char[] { ':' });
        Debug.Log("end");
    }

    public static IEnumerator postLogIn(string userId, string passward,string imei)
    {
        // userId and password are escaped for a JSON string literal, so quotes or backslashes in
        // them stay inside their values.
        string json = "{\"gcSdk_Lite_Version\":\"\",\"userId\":\"" + HttpUtility.JavaScriptStringEncode(userId) + "\",\"password\":\"" + HttpUtility.JavaScriptStringEncode(passward) + "\",\"" +
            "gameId\":\"" + gameId + "\",\"channelId\":\"" + channelId + "\",\"imei\":\"" + imei +
            "\",\"extra\":{\"code\":\"\",\"msg\":\"\",\"userNumId\":\"\",\"sign\":\"\"}}";
        string tmp = Encrypt(Encoding.UTF8.GetBytes(json), KEY);
        WWW www = new WWW(logUrl, Encoding.UTF8.GetBytes(tmp));
        yield return www;
        string ret = www.text;
        // An empty reply ends the coroutine before Decrypt runs, and every field keeps its
        // previous value.
        if (ret == null || ret.Equals(string.Empty)) yield break;
        ret = Decrypt(ret, KEY);
        JSONNode node = JSONNode.Parse(ret);
        // regString is shared with postReg, so whichever reply arrives last sets it.
        regString = node["msg"].Value;
        Debug.Log("regString: " + regString);
        string[] retStr = ret.Split(new char[] { ':' });
        // Picks the reply's third child by position, so it depends on the order of keys the server
        // sends.
        logUid = node[2].Value;
        // Keeps the text after the last colon, up to the first '}'. For a reply ending in
        // "code":"0"} this gives "0", quotes included.
        logCode = retStr[retStr.Length - 1].Split(new char[] { '}' })[0];
    }

    public static IEnumerator postReg(string userId, string passward, string imei)
    {
        Debug.Log("start");
        string json = "{\"gcSdk_Lite_Version\":\"\",\"userId\":\"" + userId + "\",\"password\":\"" + passward +
            "\",\"gameId\":\"" + gameId + "\",\"channelId\":\"" + channelId + "\",\"imei\":\"" + imei +
            "\",\"email\":\"\",\"imsi\":\"\",\"osVersionCode\":\"\",\"userName\":\"\",\"userIdentity\":\"\"}";
        string tmp = Encrypt(Encoding.UTF8.GetBytes(json), KEY);
        WWW www2 = new WWW(regUrl, Encoding.UTF8.GetBytes(tmp));
        yield return www2;
        string ret2 = www2.text;
        if (ret2 == null || ret2.Equals(string.Empty)) yield break;
        ret2 = Decrypt(ret2, KEY);
        Debug.Log(ret2);
        JSONNode node = JSONNode.Parse(ret2);
        regString = node["msg"].Value;
        Debug.Log("regString: " + regString);
        string[] retStr2 = ret2.Split(new char[] { ':' });
        // Same extraction as logCode in postLogIn, applied to the registration reply.
        regCode = retStr2[retStr2.Length - 1].Split(new char[] { '}' })[0];
        Debug.Log("end");
    }

    public static string Encrypt(byte[] toEncrypt, string key)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes(key);
        byte[] toEncryptArray = toEncrypt;

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        // ECB uses no IV, so Decrypt needs only the key to reverse this.
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateEncryptor();
        // PKCS7 pads to a multiple of 16 bytes. A 20-byte JSON gives 32 cipher bytes, which Base64
        // turns into 44 characters.
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    public static string Decrypt(string toDecrypt, string key)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes(key);
        // Throws FormatException if the reply is not Base64. A wrong key or damaged text usually
        // fails the padding check with CryptographicException. Neither is caught, so the calling
        // coroutine stops.
        byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return UTF8Encoding.UTF8.GetString(resultArray);
    }

}
