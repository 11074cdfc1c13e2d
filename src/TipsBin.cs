/*
 * Loads the tips table as a coroutine and stores the column 0 text of every row from index 2 on,
 * in file order, as Player.GetInstance().Tips. The file starts with a row count and a column
 * count, followed by one string per cell; cells in other columns are read only to stay aligned.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class TipsBin
{

    /************************************
    加载
    *************************************/
    public static IEnumerator loadData(string file)
    {
        if (Define.DEBUG_LOG)
        {
            Debug.Log("TipsBin ___loadData()");
        }
        //ios
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //escape spaces as %20
            file = file.Replace(" ", "%20");
        }

        WWW www = new WWW(file);
        yield return www;

        ByteArray ba = new ByteArray(www.bytes);

        int rowCount = ba.readInt();
        int colCount = ba.readInt();
        List<String> tips1 = new List<String>( );
        for (int i = 0; i != rowCount; ++i)
        {
            String row = string.Empty;
            for (int j = 0; j != colCount; ++j)
            {
                row = ba.readUTF();
                if (i > 1)
                {
                    switch (j)
                    {
                        // A List keeps duplicates and order, so a repeated tip is stored as often
                        // as it appears.
                        case 0: tips1.Add(row); break;
                    }
                }
            }
        }
        Player.GetInstance().Tips = tips1;
        UpdateInitialize.progress++;
        Player.GetInstance().Init_tips = true;
        UpdateInitialize.rate = UpdateInitialize.INIT_TipsBin;
        if (Define.DEBUG_LOG)
        {
            Debug.Log("tips加载完成，数量：" + tips1.Count);
        }

    }

}
