/*
 * Loads the help table as a coroutine. After the download it reads the row and column counts, then
 * every cell as a string. It keeps rows from index 2 on as MainHelpBin entries keyed by Id, which
 * go to Player.GetInstance().Bin_help.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MainHelpBinReader
{

    public static IEnumerator loadData(string file)
    {
        if (Define.DEBUG_LOG)
        {
            Debug.Log("MainHelpBinReader ___loadData()");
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
        Dictionary<int, MainHelpBin> help = new Dictionary<int, MainHelpBin>();
        for (int i = 0; i != rowCount; ++i)
        {
            String row = string.Empty;
            MainHelpBin e = new MainHelpBin();
            for (int j = 0; j != colCount; ++j)
            {
                row = ba.readUTF();
                // The first two rows are consumed but ignored, which keeps the cell reads in step
                // with the data; columns past index 3 are read and discarded.
                if (i > 1)
                {
                    switch (j)
                    {
                        case 0: e.Id = int.Parse(row); break;
                        case 1: e.Classify = int.Parse(row); break;
                        case 2: e.Caption = row; break;
                        case 3: e.Content = row; break;
                    }
                }
            }
            if (i > 1)
            {
                // An Id seen twice makes Add throw, so Bin_help and Init_help stay unset.
                help.Add(e.Id, e);
            }
        }

        Player.GetInstance().Bin_help = help;
        UpdateInitialize.progress++;
        Player.GetInstance().Init_help = true;
        UpdateInitialize.rate = UpdateInitialize.INIT_Help;
        UpdateInitialize.Explain = "help bin加载完成，vips数量：" + help.Count;
        if (Define.DEBUG_LOG)
        {
            Debug.Log("help bin加载完成，vips数量：" + help.Count);
        }
    }
}
