/*
 * Coroutine that downloads the czdrop table and reads it through ByteArray as a row count, a
 * column count and then string cells, row by row. Rows from index 2 on become CzdropBin objects
 * keyed by Id. The dictionary is published as Player.Bin_czdrops, UpdateInitialize progress, rate
 * and Explain are updated, and Init_czdrops is set.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Czdrop bin reader.
/// </summary>
public class CzdropBinReader {
	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="file">File.</param>
	public static IEnumerator loadData(string file) {
		if(Define.DEBUG_LOG){
			Debug.Log("CzdropBinReader ___loadData()");}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			file = file.Replace(" ", "%20");
		}
		WWW www = new WWW(file);
		yield return www;
		ByteArray ba = new ByteArray(www.bytes);
		int rowCount = ba.readInt();
		int colCount = ba.readInt();
		Dictionary<int, CzdropBin> drops = new Dictionary<int, CzdropBin>();
		// A file holding only the two leading rows yields an empty dictionary, which is still
		// published and counted as loaded.
		for (int row = 0; row != rowCount; row++){
			string val = string.Empty; 
			CzdropBin drop = new CzdropBin();
			for (int col = 0; col != colCount; col++){
				val = ba.readUTF();
				if(row > 1) {
					switch(col) {
					case 0 : 
						drop.Id = int.Parse(val);
						break;
					case 1 : 
						drop.Name = val;
						break;
					case 2 : 
						drop.Drop1 = int.Parse(val);
						break;
					case 3 : 
						drop.Drop2 = int.Parse(val);
						break;
					case 4 : 
						drop.Drop3 = int.Parse(val);
						break;
					}
				} 
			}
			if(row > 1) {
				drops.Add(drop.Id, drop);
			}
		}
		
		
		
		Player.GetInstance().Bin_czdrops = drops;
		UpdateInitialize.progress += 1;
		Player.GetInstance().Init_czdrops = true;
		UpdateInitialize.rate = UpdateInitialize.INIT_CzdropBin;
		UpdateInitialize.Explain = "drops bin加载完成，drops数量：" + drops.Count;
		if(Define.DEBUG_LOG){
			Debug.Log("drops bin加载完成，drops数量：" + drops.Count);}
		
	}

}
