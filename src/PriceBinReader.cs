/*
 * Loads the price table as a coroutine and stores it in Player.GetInstance().Bin_prices as
 * PriceBin entries keyed by Id. The downloaded bytes hold a row count, a column count and then one
 * string per cell, read row by row. Rows 0 and 1 are skipped.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 价格Bin数据读取类
/// </summary>
public class PriceBinReader
{

    public static IEnumerator loadData(string file)
    {
        if (Define.DEBUG_LOG)
        {
            Debug.Log("PriceBinReader ___loadData()");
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
        Dictionary<int, PriceBin> prices = new Dictionary<int, PriceBin>();
        for (int i = 0; i != rowCount; ++i)
        {
            String row = string.Empty;
            PriceBin price = new PriceBin();
            // If colCount is below 5, the later properties keep their defaults: 0 for the ints and
            // null for Name.
            for (int j = 0; j != colCount; ++j)
            {
                row = ba.readUTF();
                if (i > 1)
                {
                    switch (j)
                    {
                        case 0: price.Id = int.Parse(row); break;
                        case 1: price.Name = row; break;
                        case 2: price.Currency = int.Parse(row); break;
                        case 3: price.Exchangeid = int.Parse(row); break;
                        // int.Parse throws on any cell that is not an integer, which stops the
                        // load before the dictionary is published.
                        case 4: price.Price = int.Parse(row); break;
                    }
                }
            }
            if (i > 1)
            {
                prices.Add(price.Id, price);
            }
        }

        Player.GetInstance().Bin_prices = prices;
        UpdateInitialize.progress++;
        // Init_prices is set only after Bin_prices is assigned, so a true flag means the
        // dictionary is in place.
        Player.GetInstance().Init_prices = true;
        UpdateInitialize.rate = UpdateInitialize.INIT_PriceBin;
        UpdateInitialize.Explain = "prices bin加载完成，prices数量：" + prices.Count;
        if (Define.DEBUG_LOG)
        {
            Debug.Log("prices bin加载完成，prices数量：" + prices.Count);
        }
    }
}
