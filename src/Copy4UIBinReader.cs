/*
 * Coroutine that downloads the copy4ui table, skips its first two rows and turns each later row
 * into a Copy4UIBin keyed by Id. It reads every cell as a string from a ByteArray in row-major
 * order. The result goes to Player.Bin_copy4uis, then the shared loading progress, rate and
 * Explain text advance and Init_copy4uis is set.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copy4UIBin reader.
/// </summary>
public class Copy4UIBinReader {
	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="file">File.</param>
	public static IEnumerator loadData(string file) {
		if(Define.DEBUG_LOG){
			Debug.Log("Copy4UIBinReader ___loadData()");}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			file = file.Replace(" ", "%20");
		}
		WWW www = new WWW(file);
		yield return www;
		ByteArray ba = new ByteArray(www.bytes);
		int rowCount = ba.readInt();
		int colCount = ba.readInt();
		Dictionary<int, Copy4UIBin> copys = new Dictionary<int, Copy4UIBin>();
		for (int row = 0; row != rowCount; row++){
			string val = string.Empty; 
			Copy4UIBin c = new Copy4UIBin();
			for (int col = 0; col != colCount; col++){
				val = ba.readUTF();
				// Cells of skipped rows and of columns beyond 3 are still read, because each read
				// moves past one value and skipping one would shift every later field.
				if(row > 1) {
					switch(col) {
					case 0 : 
						c.Id = int.Parse(val);
						break;
					case 1 : 
						c.Name = val;
						break;
					case 2 : 
						c.X = int.Parse(val);
						break;
					case 3 : 
						c.Y = int.Parse(val);
						break;
					}
				} 
			}
			if(row > 1) {
				copys.Add(c.Id, c);
			}
		}
		
		
		Player.GetInstance().Bin_copy4uis = copys;
		UpdateInitialize.progress += 1;
		Player.GetInstance().Init_copy4uis = true;
		UpdateInitialize.rate = UpdateInitialize.INIT_Copy4UIBin;
		UpdateInitialize.Explain = "copy4uis bin加载完成，copy4uis数量：" + copys.Count;
		if(Define.DEBUG_LOG){
			Debug.Log("copy4uis bin加载完成，copy4uis数量：" + copys.Count);}	
	}
	
	
}
