/*
 * Reads a table from a binary file in streaming assets and draws it with the immediate-mode GUI.
 * The file holds a row count and a column count as ints, then one UTF string per cell in row
 * order. Each row's cells are joined with a separator and drawn as a label 40 pixels below the
 * previous one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestByteArray : MonoBehaviour
{
    private ArrayList data = new ArrayList();

    private IEnumerator Start()
    {
        string filePath = "file://" + Application.streamingAssetsPath + "/crop_data.bin";
        WWW www = new WWW(filePath);
        yield return www;

        ByteArray ba = new ByteArray(www.bytes);
        int rowCount = ba.readInt();
        int colCount = ba.readInt();

        for (int row = 0; row != rowCount; ++row)
        {
            string strRowData = string.Empty;

            for (int col = 0; col != colCount; ++col)
            {
                if (col != (colCount - 1))
                {
                    strRowData += ba.readUTF() + "  |  ";
                }
                else
                {
                    strRowData += ba.readUTF();
                }
            }

            data.Add(strRowData);
        }
    }


    private void OnGUI()
    {
        int i = 0;
        foreach (string str in data)
        {
            GUI.Label(new Rect(20.0f, 20 + 40 * (i++), 200, 30), str);
        }
    }
}
