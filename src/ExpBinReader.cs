/*
 * Coroutine that loads the experience table in the same row-major ByteArray layout as the other
 * bin readers. It skips rows 0 and 1 and keys each ExpBin by its Level column. Before publishing
 * the dictionary on the Player singleton, it calls initMaxExp to total the Player and Card
 * columns. It then advances the shared UpdateInitialize progress, rate and Explain text and sets
 * Init_exps.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Exp bin reader.
/// </summary>
public class ExpBinReader {
	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="file">File.</param>
	public static IEnumerator loadData(string file) {
		if(Define.DEBUG_LOG){
			Debug.Log("ExpBinReader ___loadData()");}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			file = file.Replace(" ", "%20");
		}
		WWW www = new WWW(file);
		yield return www;
		ByteArray ba = new ByteArray(www.bytes);
		int rowCount = ba.readInt();
		int colCount = ba.readInt();
		Dictionary<int, ExpBin> exps = new Dictionary<int, ExpBin>();
		for (int row = 0; row != rowCount; row++){
			string val = string.Empty; 
			ExpBin e = new ExpBin();
			for (int col = 0; col != colCount; col++){
				val = ba.readUTF();
				if(row > 1) {
					switch(col) {
					case 0 : 
						e.Level = int.Parse(val);
						break;
					case 1 : 
						e.Card = int.Parse(val);
						break;
					case 2 : 
						e.Player = int.Parse(val);
						break;
					case 3 : 
						e.Perception = int.Parse(val);
						break;
					}
				} 
			}
			if(row > 1) {
				// Level is the key, so two rows with the same level make Add throw and nothing is
				// published.
				exps.Add(e.Level, e);
			}
		}
		
		initMaxExp (exps);
		
		Player.GetInstance().Bin_exps = exps;
		UpdateInitialize.progress += 1;
		Player.GetInstance().Init_exps = true;
		UpdateInitialize.rate = UpdateInitialize.INIT_ExpBin;
		UpdateInitialize.Explain = "exps bin加载完成，vips数量：" + exps.Count;
		if(Define.DEBUG_LOG){
			Debug.Log("exps bin加载完成，vips数量：" + exps.Count);}
		
	}

	/// <summary>
	/// Sums every level's Player and Card values into PlayerExpMax and CardExpMax. Example: three
	/// levels with Player 10, 20 and 30 give PlayerExpMax 60; an empty table gives 0 for both.
	/// </summary>
	private static void initMaxExp(Dictionary<int, ExpBin> exps){
		int playerExpMax = 0;
		int cardExpMax = 0;
		foreach(ExpBin expBin in exps.Values){
			playerExpMax += expBin.Player;
			cardExpMax += expBin.Card;
		}
		
		Player.GetInstance().PlayerExpMax = playerExpMax;
		Player.GetInstance().CardExpMax = cardExpMax;
	}

}
