/*
 * Coroutine that downloads the announcement table with WWW and decodes it through ByteArray: two
 * ints give the row and column counts, then every cell is read as a UTF string, row by row. Rows 0
 * and 1 are read but thrown away, and each later row becomes an AnounceBin keyed by Id. The
 * finished dictionary is stored on the Player singleton. The shared UpdateInitialize progress,
 * rate and Explain text then advance and Init_anounce is set. Callers must run loadData as a
 * coroutine, since it yields until the download completes.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Anounce bin reader.
/// </summary>
public class AnounceBinReader {
	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="file">File.</param>
	public static IEnumerator loadData(string file) {
		if(Define.DEBUG_LOG){
			Debug.Log("AnounceBinReader ___loadData()");}
		
		// On iPhone, spaces in the path are percent-encoded as %20 before the request; other
		// platforms pass the path unchanged.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			file = file.Replace(" ", "%20");
		}
		WWW www = new WWW(file);
		yield return www;
		ByteArray ba = new ByteArray(www.bytes);
		int rowCount = ba.readInt();
		int colCount = ba.readInt();
		Dictionary<int, AnounceBin> anounce = new Dictionary<int, AnounceBin>();
		for (int row = 0; row != rowCount; row++){
			string val = string.Empty; 
			AnounceBin a = new AnounceBin();
			// Every cell is read, even in skipped rows and in columns past 18, because the stream
			// has no separators and each readUTF moves past exactly one value.
			for (int col = 0; col != colCount; col++){
				val = ba.readUTF();
				if(row > 1) {
					switch(col) {
					case 0 : 
						a.Id = int.Parse(val);
						break;
					case 1 : 
						a.Name = val;
						break;
					case 2 : 
						a.Illustration = val;
						break;
					case 3 : 
						a.BTimeHourA = int.Parse(val);
						break;
					case 4 : 
						a.BTimeMinueA = int.Parse(val);
						break;
					case 5 : 
						a.ETimeHourA = int.Parse(val);
						break;
					case 6 : 
						a.ETimeMinueA = int.Parse(val);
						break;
					case 7 : 
						a.BTimeHourB = int.Parse(val);
						break;
					case 8 : 
						a.BTimeMinueB = int.Parse(val);
						break;
					case 9 : 
						a.ETimeHourB = int.Parse(val);
						break;
					case 10 : 
						a.ETimeMinueB = int.Parse(val);
						break;
					case 11 : 
						a.BTimeHourC = int.Parse(val);
						break;
					case 12 : 
						a.BTimeMinueC = int.Parse(val);
						break;
					case 13 : 
						a.ETimeHourC = int.Parse(val);
						break;
					case 14 : 
						a.ETimeMinueC = int.Parse(val);
						break;
					case 15 : 
						a.BTimeHourD = int.Parse(val);
						break;
					case 16 : 
						a.BTimeMinueD = int.Parse(val);
						break;
					case 17 : 
						a.ETimeHourD = int.Parse(val);
						break;
					case 18 : 
						a.ETimeMinueD = int.Parse(val);
						break;
					}
				} 
			}
			if(row > 1) {
				// Add throws on a repeated Id, which ends the coroutine before anything is
				// published.
				anounce.Add(a.Id, a);
			}
		}
		
		
		Player.GetInstance().Bin_anounce = anounce;
		UpdateInitialize.progress += 1;
		Player.GetInstance().Init_anounce = true;
		UpdateInitialize.rate = UpdateInitialize.INIT_AnounceBin;
		UpdateInitialize.Explain = "anounce bin加载完成，anounce数量：" + anounce.Count;
		if(Define.DEBUG_LOG){
			Debug.Log("anounce bin加载完成，anounce数量：" + anounce.Count);}
		
	}

}
