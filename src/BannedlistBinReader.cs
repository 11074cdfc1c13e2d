/*
 * Coroutine that downloads the banned-list table and reads its row and column counts, then reads
 * every cell as a string. From row 2 on, column 0 of each row is kept in a List stored on
 * Player.Bannedlist. It then advances UpdateInitialize progress and rate and sets Init_bannedlist;
 * unlike the other readers it leaves Explain untouched.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bannedlist bin reader.
/// </summary>
public class BannedlistBinReader {
	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="file">File.</param>
	public static IEnumerator loadData(string file) {
		if(Define.DEBUG_LOG){
			Debug.Log("BannedlistBinReader ___loadData()");}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			file = file.Replace(" ", "%20");
		}
		WWW www = new WWW(file);
		yield return www;
		ByteArray ba = new ByteArray(www.bytes);
		int rowCount = ba.readInt();
		int colCount = ba.readInt();


		List<string> bannedlists = new List<string>();
		for (int row = 0; row != rowCount; row++){
			string val = string.Empty; 
			for (int col = 0; col != colCount; col++){
				val = ba.readUTF();
				if(row > 1) {
					switch(col) {
					case 0 : 
						// Nothing is parsed here, so empty strings and duplicates are kept exactly
						// as they come.
						bannedlists.Add(val);
						break;

					}
				} 
			}

		}
		
		
		Player.GetInstance().Bannedlist = bannedlists;
		UpdateInitialize.progress += 1;
		Player.GetInstance().Init_bannedlist = true;
		UpdateInitialize.rate = UpdateInitialize.INIT_BannedlistBin;
		if(Define.DEBUG_LOG){
			Debug.Log("Bannedlist加载完成，数量：" + bannedlists.Count);}
		
	}

}
