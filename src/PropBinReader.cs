/*
 * Loads the prop table as a coroutine. It waits for the WWW download, wraps the bytes in a
 * ByteArray and reads a row count and a column count. It then reads one string per cell in row
 * order and maps columns 0 to 16 onto a PropBin. Rows from index 2 on go into a dictionary keyed
 * by Id, which is handed to Player.GetInstance().Bin_props once every row is read; after that the
 * UpdateInitialize counters and Init_props are set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具Bin数据读取类
/// </summary>
public class PropBinReader
{

    /************************************
    加载道具表PropBin
    *************************************/
    public static IEnumerator loadData(string file)
    {
        if (Define.DEBUG_LOG)
        {
            Debug.Log("PropBinReader ____loadData()");
        }
        //ios
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //escape spaces as %20
            file = file.Replace(" ", "%20");
        }

        WWW www = new WWW(file);
        // Nothing below runs until the download completes, so the caller has to drive this
        // enumerator as a Unity coroutine.
        yield return www;

        ByteArray ba = new ByteArray(www.bytes);

        // Logged whether or not Define.DEBUG_LOG is set.
        Debug.Log("file size:" + ba.getLength());
        // The first two ints give the table shape; every following read is one cell, so rowCount
        // times colCount strings are expected after them.
        int rowCount = ba.readInt();
        int colCount = ba.readInt();
        Dictionary<int, PropBin> props = new Dictionary<int, PropBin>();
        for (int i = 0; i != rowCount; ++i)
        {
            String row = string.Empty;
            PropBin prop = new PropBin();
                // All colCount cells are read for every row, including the two skipped ones, so
                // the next row starts at the right place. For example, with colCount 17 and
                // rowCount 4, 68 strings are read and two props are stored.
                for (int j = 0; j != colCount; ++j)
                {
                    row = ba.readUTF();
                    if (i > 1)
                    {
                        switch (j)
                        {
                            case 0:
                                prop.Id = int.Parse(row);
                                break;
                            case 1:
                                prop.Name = row;
                                break;
                            case 2:
                                prop.Grade = int.Parse(row);
                                break;
                            case 3:
                                prop.Resource = int.Parse(row);
                                break;
                            case 4:
                                prop.Type = int.Parse(row);
                                break;
                            case 5:
                                prop.Order = int.Parse(row);
                                break;
                            case 6:
                                prop.Introductions = row;
                                break;
                            case 7:
                                prop.Pile = int.Parse(row);
                                break;
                            case 8:
                                prop.Sellprice = int.Parse(row);
                                break;
                            case 9:
                                prop.Use = int.Parse(row);
                                break;
                            case 10:
                                prop.Sell = int.Parse(row);
                                break;
                            case 11:
                                prop.Somedata = row;
                                break;
                            case 12:
                                prop.Attackbase = int.Parse(row);
                                break;
                            case 13:
                                prop.Defensebase = int.Parse(row);
                                break;
                            case 14:
                                prop.Healthbase = int.Parse(row);
                                break;
                            case 15:
                                prop.Herohpbase = int.Parse(row);
                                break;
                            case 16:
                                prop.Body = int.Parse(row);
                                break;
                        }
                    }
                }
                if (i > 1)
                {
                    // Add throws on a duplicate Id, and int.Parse throws on a non-numeric cell in
                    // any int column; either leaves Bin_props and Init_props untouched.
                    props.Add(prop.Id, prop);
                }
        }

        Player.GetInstance().Bin_props = props;
        UpdateInitialize.progress++;
        Player.GetInstance().Init_props = true;
        UpdateInitialize.rate = UpdateInitialize.INIT_PropBin;
        UpdateInitialize.Explain = "prop bin加载完成，prop数量：" + props.Count;
        if (Define.DEBUG_LOG)
        {
            Debug.Log("prop bin加载完成，prop数量：" + props.Count);
        }
    }

}
