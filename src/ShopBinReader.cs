/*
 * Loads the shop table as a coroutine into Player.GetInstance().Bin_shops. After the download it
 * reads a row count and a column count, then one string per cell row by row. It maps columns 0 to
 * 7 onto a ShopBin for every row from index 2 on and stores the result by Id.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ShopBinReader {

    public static IEnumerator loadData(string file)
    {
        if (Define.DEBUG_LOG)
        {
            Debug.Log("CopyBinReader ___loadData()");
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
        Dictionary<int, ShopBin> shops = new  Dictionary<int, ShopBin>();
        for (int i = 0; i != rowCount; ++i)
        {
            String row = string.Empty;
            ShopBin s = new ShopBin();
            for (int j = 0; j != colCount; ++j)
            {
                // Cells of rows 0 and 1 are still read, so the data rows start at the right
                // offset.
                row = ba.readUTF();
                if (i > 1)
                {
                    switch (j)
                    {
                        case 0: s.Id = int.Parse(row); break;
                        case 1: s.Type = int.Parse(row); break;
                        case 2: s.Commodityname = row; break;
                        case 3: s.Itemid = int.Parse(row); break;
                        case 4: s.Currency = int.Parse(row); break;
                        case 5: s.Exchangeid = int.Parse(row); break;
                        case 6: s.Price = int.Parse(row); break;
                        // Only an exact "1" becomes an empty instruction; "1 " or "01" are kept
                        // unchanged.
                        case 7: if (row.Equals("1")) { s.Commodityinstruction = string.Empty; } else { s.Commodityinstruction = row; } break;

                    }
                }
            }
            if (i > 1)
            {
                // Add throws when an Id repeats, which ends the load before Init_shops is set.
                shops.Add(s.Id, s);
            }
        }

        Player.GetInstance().Bin_shops = shops;
        UpdateInitialize.progress++;
        Player.GetInstance().Init_shops = true;
        UpdateInitialize.rate = UpdateInitialize.INIT_ShopBin;
        UpdateInitialize.Explain = "shops bin加载完成，shops数量：" + shops.Count;
        if (Define.DEBUG_LOG)
        {
            Debug.Log("shops bin加载完成，shops数量：" + shops.Count);
        }
    }
}
