/*
 * Downloads the login reward table and reads a row count, a column count and then one string per
 * cell in row order. It builds LoginRewardBin entries keyed by Id. Player and the UpdateInitialize
 * progress fields are updated only after every row is parsed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 登录奖励表LoginRewardBinReader
/// </summary>
public class LoginRewardBinReader
{

    /************************************
    加载登录奖励表LoginRewardBin
    *************************************/
    public static IEnumerator loadData(string file)
    {
        if (Define.DEBUG_LOG)
        {
            Debug.Log("LoginRewardBinReader ___loadData()");
        }
        //ios
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //escape spaces as %20
            file = file.Replace(" ", "%20");
        }

        WWW www = new WWW(file);
        // Execution resumes only when the download is done, so the method must run as a coroutine.
        yield return www;

        ByteArray ba = new ByteArray(www.bytes);

        int rowCount = ba.readInt();
        int colCount = ba.readInt();
        Dictionary<int, LoginRewardBin> logins = new Dictionary<int, LoginRewardBin>();
        for (int i = 0; i != rowCount; ++i)
        {
            String row = string.Empty;
            LoginRewardBin l = new LoginRewardBin();
            for (int j = 0; j != colCount; ++j)
            {
                row = ba.readUTF();
                // Rows 0 and 1 are still read cell by cell to keep the stream aligned; with
                // rowCount 5, rows 2 to 4 give three entries.
                if (i > 1)
                {
                    switch (j)
                    {
                        case 0: l.Id = int.Parse(row); break;
                        case 1: l.Item = int.Parse(row); break;
                        case 2: l.Number = int.Parse(row); break;
                    }
                }
            }
            if (i>1)
            {
                // A repeated Id makes Add throw, which ends the coroutine before Player is set.
                logins.Add(l.Id, l);
            }
        }

        Player.GetInstance().Bin_logins = logins;
        UpdateInitialize.progress++;
        Player.GetInstance().Init_logins = true;
        UpdateInitialize.rate = UpdateInitialize.INIT_LoginRewardBin;
        UpdateInitialize.Explain = "loginrewards bin加载完成，loginrewards数量：" + logins.Count;
        if (Define.DEBUG_LOG)
        {
            Debug.Log("loginrewards bin加载完成，loginrewards数量：" + logins.Count);
        }
    }

}
