/*
 * Coroutine that downloads the card table and decodes it with ByteArray: two ints give the row and
 * column counts, then each cell is read as a UTF string, row by row. Rows 0 and 1 are consumed but
 * ignored. Each later row becomes a CardBin keyed by Id in Player.Bin_cards. After that,
 * UpdateInitialize progress, rate and Explain are updated and Init_cards is set.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card bin reader.
/// </summary>
public class CardBinReader {
	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="file">File.</param>
	public static IEnumerator loadData(string file) {
		if(Define.DEBUG_LOG){
			Debug.Log("CardBinReader___loadData()");}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			file = file.Replace(" ", "%20");
		}
		WWW www = new WWW(file);
		yield return www;
		ByteArray ba = new ByteArray(www.bytes);
		int rowCount = ba.readInt();
		int colCount = ba.readInt();
		Dictionary<int, CardBin> cards = new Dictionary<int, CardBin>();
		for (int row = 0; row != rowCount; row++){
			string val = string.Empty; 
			CardBin cardBin = new CardBin();
			for (int col = 0; col != colCount; col++){
				val = ba.readUTF();
				if(row > 1) {
					// Columns 3 to 9 fill Resource through Inbornsavvyfloortop and columns 10 to
					// 12 the growth values, which is not the order CardBin declares them in.
					switch(col) {
					case 0 : 
						cardBin.Id = int.Parse(val);
						break;
					case 1 : 
						cardBin.Star = int.Parse(val);
						break;
					case 2 : 
						cardBin.Name = val;
						break;
					case 3 : 
						cardBin.Resource = int.Parse(val);
						break;
					case 4 : 
						cardBin.Element = int.Parse(val);
						break;		
					case 5 : 
						cardBin.Evolution = int.Parse(val);
						break;		
					case 6 : 
						cardBin.Evolutionlevel = int.Parse(val);
						break;		
					case 7 : 
						cardBin.Evolutiontarget = int.Parse(val);
						break;		
					case 8 : 
						cardBin.Inbornsavvyfloor = int.Parse(val);
						break;		
					case 9 : 
						cardBin.Inbornsavvyfloortop = int.Parse(val);
						break;		
					case 10 : 
						cardBin.Attackgrow = int.Parse(val);
						break;
					case 11 : 
						cardBin.Defensegrow = int.Parse(val);
						break;
					case 12 : 
						cardBin.Healthgrow = int.Parse(val);
						break;
					}
				} 
			}
			// With rowCount 5, rows 2 to 4 arrive here and three cards are stored; a duplicate Id
			// makes Add throw and the dictionary is never published.
			if(row > 1) {
				cards.Add(cardBin.Id, cardBin);
			}
		}
		
		
		Player.GetInstance().Bin_cards = cards;
		UpdateInitialize.progress += 1;
		Player.GetInstance().Init_cards = true;
		UpdateInitialize.rate = UpdateInitialize.INIT_CardBin;
		UpdateInitialize.Explain = "card bin加载完成，card数量：" + cards.Count;
		if(Define.DEBUG_LOG){
			Debug.Log("card bin加载完成，card数量：" + cards.Count);}
		
	}


}
