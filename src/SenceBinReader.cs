/*
 * Loads the Sence table as a coroutine and publishes it to Player.GetInstance().Bin_sences as
 * SenceBin entries keyed by Id. After two leading ints for the row and column counts, cells are
 * read one string at a time in row order. Rows 0 and 1 are discarded.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class SenceBinReader {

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
        Dictionary<int, SenceBin> sences = new Dictionary<int, SenceBin>();
        for (int i = 0; i != rowCount; ++i)
        {
            String row = string.Empty;
            SenceBin s = new SenceBin();
            // Each row is read in full even when it is skipped, so the reads stay lined up with
            // the cell layout.
            for (int j = 0; j != colCount; ++j)
            {
                row = ba.readUTF();
                if (i > 1)
                {
                    switch (j)
                    {
                        case 0: s.Id = int.Parse(row); break;
                        case 1: s.Name = row; break;
                        // The six site columns must hold integers; a blank or text cell makes
                        // int.Parse throw.
                        case 2: s.Site1 = int.Parse(row); break;
                        case 3: s.Site2 = int.Parse(row); break;
                        case 4: s.Site3 = int.Parse(row); break;
                        case 5: s.Site4 = int.Parse(row); break;
                        case 6: s.Site5 = int.Parse(row); break;
                        case 7: s.Site6 = int.Parse(row); break;
                    }
                }
            }
            if (i > 1)
            {
                // A repeated Id throws here, so no partial table reaches Player.
                sences.Add(s.Id, s);
            }
        }

        Player.GetInstance().Bin_sences = sences;
        UpdateInitialize.progress++;
        Player.GetInstance().Init_sences = true;
        UpdateInitialize.rate = UpdateInitialize.INIT_SenceBin;
        UpdateInitialize.Explain = "sences bin加载完成，sences数量：" + sences.Count;
        if (Define.DEBUG_LOG)
        {
            Debug.Log("sences bin加载完成，sences数量：" + sences.Count);
        }
    }
}
