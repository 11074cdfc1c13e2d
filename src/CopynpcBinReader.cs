/*
 * Coroutine that downloads the copynpc table and decodes it from a ByteArray as row and column
 * counts followed by string cells in row-major order. The first two rows are skipped, and each
 * later row becomes a CopynpcBin keyed by Id. The dictionary is stored in Player.Bin_copynpcs,
 * then loading progress, rate and Explain advance and Init_copynpcs is set.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copynpc bin reader.
/// </summary>
public class CopynpcBinReader {
	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="file">File.</param>
	public static IEnumerator loadData(string file) {
		if(Define.DEBUG_LOG){
			Debug.Log("CopynpcBinReader ___loadData()");}
		
		// Only the iPhone player percent-encodes spaces in the path; elsewhere the string reaches
		// WWW unchanged.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			file = file.Replace(" ", "%20");
		}
		WWW www = new WWW(file);
		yield return www;
		ByteArray ba = new ByteArray(www.bytes);
		int rowCount = ba.readInt();
		int colCount = ba.readInt();
		Dictionary<int, CopynpcBin> copynpcs = new Dictionary<int, CopynpcBin>();
		for (int row = 0; row != rowCount; row++){
			string val = string.Empty; 
			CopynpcBin npc = new CopynpcBin();
			for (int col = 0; col != colCount; col++){
				val = ba.readUTF();
				if(row > 1) {
					switch(col) {
					case 0 : 
						npc.Id = int.Parse(val);
						break;
					case 1 : 
						npc.Name = val;
						break;
					case 2 : 
						npc.Uiresource = int.Parse(val);
						break;
					case 3 : 
						npc.Headresource = int.Parse(val);
						break;
					}
				} 
			}
			if(row > 1) {
				copynpcs.Add(npc.Id, npc);
			}
		}
		
		
		Player.GetInstance().Bin_copynpcs = copynpcs;
		UpdateInitialize.progress += 1;
		Player.GetInstance().Init_copynpcs = true;
		UpdateInitialize.rate = UpdateInitialize.INIT_CopynpcBin;
		UpdateInitialize.Explain = "copynpcs bin加载完成，copynpcs数量：" + copynpcs.Count;
		if(Define.DEBUG_LOG){
			Debug.Log("copynpcs bin加载完成，copynpcs数量：" + copynpcs.Count);}
		
	}


}
