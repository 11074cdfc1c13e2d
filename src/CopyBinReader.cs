/*
 * Coroutine that downloads the copy table and reads a row count, a column count and then every
 * cell as a UTF string. Rows 0 and 1 are skipped and each later row is turned into a CopyBin keyed
 * by Id. The dictionary is then published as Player.Bin_copys, the shared UpdateInitialize
 * progress, rate and Explain advance, and Init_copys is set.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copy bin reader.
/// </summary>
public class CopyBinReader {
	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="file">File.</param>
	public static IEnumerator loadData(string file) {
		if(Define.DEBUG_LOG){
			Debug.Log("CopyBinReader ___loadData()");}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			file = file.Replace(" ", "%20");
		}
		WWW www = new WWW(file);
		yield return www;
		ByteArray ba = new ByteArray(www.bytes);
		int rowCount = ba.readInt();
		int colCount = ba.readInt();
		Dictionary<int, CopyBin> copys = new Dictionary<int, CopyBin>();
		for (int row = 0; row != rowCount; row++){
			string val = string.Empty; 
			CopyBin c = new CopyBin();
			for (int col = 0; col != colCount; col++){
				val = ba.readUTF();
				if(row > 1) {
					switch(col) {
					case 0 : 
						c.Id = int.Parse(val);
						break;
					case 1 : 
						c.Name = val;
						break;
					// Columns 2 to 7 map to Site1 to Site6; each must be an integer string, as
					// int.Parse throws on text or an empty cell and the coroutine stops before
					// publishing.
					case 2 : 
						c.Site1 = int.Parse(val);
						break;
					case 3 : 
						c.Site2 = int.Parse(val);
						break;
					case 4 : 
						c.Site3 = int.Parse(val);
						break;
					case 5 : 
						c.Site4 = int.Parse(val);
						break;
					case 6 :
						c.Site5 = int.Parse(val);
						break;
					case 7 : 
						c.Site6 = int.Parse(val);
						break;
						
					}
				} 
			}
			if(row > 1) {
				copys.Add(c.Id, c);
			}
		}
		
		
		Player.GetInstance().Bin_copys = copys;
		UpdateInitialize.progress += 1;
		Player.GetInstance().Init_copys = true;
		UpdateInitialize.rate = UpdateInitialize.INIT_CopyBin;
		UpdateInitialize.Explain = "copys bin加载完成，copys数量：" + copys.Count;
		if(Define.DEBUG_LOG){
			Debug.Log("copys bin加载完成，copys数量：" + copys.Count);}
		
	}


}
