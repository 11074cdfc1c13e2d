/*
 * Loads the task table as a coroutine into Player.GetInstance().Bin_tasks. The downloaded bytes
 * are read through a ByteArray as a row count, a column count and one string per cell in row
 * order. Rows 0 and 1 are consumed and dropped, and each later row becomes a TaskBin keyed by its
 * column 0 value. Player and the UpdateInitialize counters change only after the last row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaskBinReader
{
    public static IEnumerator loadData(string file)
    {
        if (Define.DEBUG_LOG)
        {
            Debug.Log("loadData____loadData()");
        }
        //ios
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //escape spaces as %20
            file = file.Replace(" ", "%20");
        }

        WWW www = new WWW(file);
        // The rest of the method runs once the download finishes, so it has to be started as a
        // coroutine.
        yield return www;

        ByteArray ba = new ByteArray(www.bytes);

        int rowCount = ba.readInt();
        int colCount = ba.readInt();
        Dictionary<int, TaskBin> tasks = new Dictionary<int, TaskBin>();
        for (int i = 0; i != rowCount; ++i)
        {
            String row = string.Empty;
            TaskBin t = new TaskBin();
            // Every cell is read, even in the skipped rows, so the next row begins at the right
            // cell; with rowCount 3, only the row at index 2 is kept.
            for (int j = 0; j != colCount; ++j)
            {
                row = ba.readUTF();
                if (i > 1)
                {
                    // Cases 0 to 14 map columns to properties. A table with fewer columns leaves
                    // the rest at 0 or null, and a table with more has the extra cells read and
                    // ignored.
                    switch (j)
                    {
                        case 0:
                            t.Id = int.Parse(row);
                            break;
                        case 1:
                            t.Name = row;
                            break;
                        case 2:
                            t.Instruction = row;
                            break;
                        case 3:
                            t.Type = int.Parse(row);
                            break;
                        case 4:
                            t.Target = int.Parse(row);
                            break;
                        case 5:
                            t.Numerical = int.Parse(row);
                            break;
                        case 6:
                            t.Trigger2 = int.Parse(row);
                            break;
                        case 7:
                            t.Dialogcompletion = int.Parse(row);
                            break;
                        case 8:
                            t.Experience = int.Parse(row);
                            break;
                        case 9:
                            t.Money = int.Parse(row);
                            break;
                        case 10:
                            t.Dummyaward1 = int.Parse(row);
                            break;
                        case 11:
                            t.Numberofprops1 = int.Parse(row);
                            break;
                        case 12:
                            t.Dummyaward2 = int.Parse(row);
                            break;
                        case 13:
                            t.Numberofprops2 = int.Parse(row);
                            break;
                        case 14:
                            t.Nextcopy = int.Parse(row);
                            break;
                           
                    }
                }
            }
            if (i > 1)
            {
                // A repeated Id makes Add throw, so Bin_tasks and Init_tasks stay unset.
                tasks.Add (t.Id,t);
            }
        }

        Player.GetInstance().Bin_tasks = tasks;
        UpdateInitialize.progress++;
        Player.GetInstance().Init_tasks = true;
        UpdateInitialize.rate = UpdateInitialize.INIT_TaskBin;
        UpdateInitialize.Explain = "tasks bin加载完成，tasks数量：" + tasks.Count;
        if (Define.DEBUG_LOG)
        {
            Debug.Log("tasks bin加载完成，tasks数量：" + tasks.Count);
        }
    }
}
