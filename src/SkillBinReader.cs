/*
 * Loads the skill table as a coroutine. It waits for the WWW download, wraps the bytes in a
 * ByteArray, reads a row count and a column count, and then reads one string per cell row by row.
 * Rows from index 2 on become SkillBin objects, with twenty columns mapped by index, and are
 * collected by Id. The finished dictionary goes to Player.GetInstance().Bin_skills, followed by
 * the UpdateInitialize updates and Init_skills.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class SkillBinReader {

    public static IEnumerator loadData(string file)
    {
        if (Define.DEBUG_LOG)
        {
            Debug.Log("SkillBinReader___loadData()");
        }
        //ios
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //escape spaces as %20
            file = file.Replace(" ", "%20");
        }

        WWW www = new WWW(file);
        // The method waits here until the download completes, so callers cannot read Bin_skills
        // until Init_skills turns true.
        yield return www;

        ByteArray ba = new ByteArray(www.bytes);

        // Two ints come first: the number of rows, including the two leading rows that are
        // skipped, and the number of cells per row.
        int rowCount = ba.readInt();
        int colCount = ba.readInt();
        Dictionary<int, SkillBin> skills = new Dictionary<int, SkillBin>();
        for (int i = 0; i != rowCount; ++i)
        {
            String row = string.Empty;
            SkillBin skill = new SkillBin();
            // Every cell of every row is read so the stream stays aligned; with rowCount 10 and
            // colCount 20, 200 strings are read and eight skills are kept.
            for (int j = 0; j != colCount; ++j)
            {
                row = ba.readUTF();
                if (i > 1)
                {
                    switch (j)
                    {
                        case 0:
                            // Column 0 becomes the dictionary key, so it must be unique and
                            // numeric.
                            skill.Id = int.Parse(row);
                            break;
                        case 1:
                            skill.Name = row;
                            break;
                        case 2:
                            skill.Type = int.Parse(row);
                            break;
                        case 3:
                            skill.Element = int.Parse(row);
                            break;
                        case 4:
                            skill.Grade = int.Parse(row);
                            break;
                        case 5:
                            skill.Level = int.Parse(row);
                            break;
                        case 6:
                            skill.Skillicon = int.Parse(row);
                            break;
                        case 7:
                            skill.Illustration = row;
                            break;
                        case 8:
                            skill.Range = int.Parse(row);
                            break;
                        case 9:
                            skill.Target = int.Parse(row);
                            break;
                        case 10:
                            skill.Leveltarget = int.Parse(row);
                            break;
                        case 11:
                            skill.Effect = int.Parse(row);
                            break;
                        case 12:
                            skill.Exchance = int.Parse(row);
                            break;
                        case 13:
                            skill.Exchange = int.Parse(row);
                            break;
                        case 14:
                            skill.Extime = int.Parse(row);
                            break;
                        case 15:
                            skill.Exelement = int.Parse(row);
                            break;
                        case 16:
                            skill.Maeffect = int.Parse(row);
                            break;
                        case 17:
                            // Columns 17 and 18 are stored as read, with no parsing, so they
                            // cannot make the load fail.
                            skill.Specialefficacy = row;
                            break;
                        case 18:
                            skill.Buffefficacy = row;
                            break;
                        case 19:
                            // float.Parse uses the invariant culture, so the decimal separator in
                            // the cell is a dot. For example, "1.5" reads as 1.5 on every
                            // device.
                            skill.Time = float.Parse(row, System.Globalization.CultureInfo.InvariantCulture);
                            break;

                    }
                }
            }
            if (i > 1)
            {
                // Add throws on a duplicate Id, and int.Parse throws on any non-integer cell;
                // either stops the coroutine before Bin_skills or Init_skills is set.
                skills.Add(skill.Id, skill);
            }
        }

        Player.GetInstance().Bin_skills = skills;
        UpdateInitialize.progress++;
        Player.GetInstance().Init_skills = true;
        UpdateInitialize.rate = UpdateInitialize.INIT_SkillBin;
        UpdateInitialize.Explain = "skills bin加载完成，skills数量：" + skills.Count;
        if (Define.DEBUG_LOG)
        {
            Debug.Log("skills bin加载完成，skills数量：" + skills.Count);
        }
    }

}
