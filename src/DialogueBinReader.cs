/*
 * Coroutine that downloads the dialogue table, reads its row and column counts from a ByteArray,
 * then reads every cell as a UTF string in row-major order. Each row after the first two becomes a
 * DialogueBin keyed by Id. The dictionary is stored as Player.Bin_dialogues, then UpdateInitialize
 * progress, rate and Explain advance and the Init_dias flag is set.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dialogue bin reader.
/// </summary>
public class DialogueBinReader {
	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="file">File.</param>
	public static IEnumerator loadData(string file) {
		if(Define.DEBUG_LOG){
			Debug.Log("DialogueBinReader ___loadData()");}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			file = file.Replace(" ", "%20");
		}
		WWW www = new WWW(file);
		yield return www;
		ByteArray ba = new ByteArray(www.bytes);
		int rowCount = ba.readInt();
		int colCount = ba.readInt();
		Dictionary<int, DialogueBin> ds = new Dictionary<int, DialogueBin>();
		for (int row = 0; row != rowCount; row++){
			string val = string.Empty; 
			DialogueBin d = new DialogueBin();
			for (int col = 0; col != colCount; col++){
				val = ba.readUTF();
				// Rows 0 and 1 are read only to advance the stream; from row 2 on, Name and
				// Dialogue keep the raw text while Id, Head and Group are parsed.
				if(row > 1) {
					switch(col) {
					case 0 : 
						d.Id = int.Parse(val);
						break;
					case 1 : 
						d.Name = val;
						break;
					case 2 : 
						d.Head = int.Parse(val);
						break;
					case 3 : 
						d.Dialogue = val;
						break;
					case 4 : 
						d.Group = int.Parse(val);
						break;
					}
				} 
			}
			if(row > 1) {
				ds.Add(d.Id, d);
			}
		}
		
		
		Player.GetInstance().Bin_dialogues = ds;
		UpdateInitialize.progress += 1;
		Player.GetInstance().Init_dias = true;
		UpdateInitialize.rate = UpdateInitialize.INIT_DialogueBin;
		UpdateInitialize.Explain = "DialogueBin bin加载完成，DialogueBin数量：" + ds.Count;
		if(Define.DEBUG_LOG){
			Debug.Log("DialogueBin bin加载完成，DialogueBin数量：" + ds.Count);}
		
	}
}
