using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 图鉴数据
/// </summary>
public class TujianBinReader
{
		public static IEnumerator loadData (string file)
		{
				if (Define.DEBUG_LOG)
						Debug.Log ("TujianBinReader ___loadData()");
				// On the web player, spaces in the path are escaped as %20.
				if (Application.platform == RuntimePlatform.WebPlayer)
						file = file.Replace (" ", "%20");
				WWW www = new WWW (file);
				yield return www;
				ByteArray ba = new ByteArray (www.bytes);
				int rowCount = ba.readInt ();
				int colCount = ba.readInt ();

				Dictionary<int,TujianBin> tujians = new Dictionary<int, TujianBin> ();

				// Loops use != against the counts, so every cell in the file is read in order.
				for (int i = 0; i != rowCount; i++) {
						string row = string.Empty;
						TujianBin s = new TujianBin ();
						for (int j = 0; j != colCount; j++) {
								row = ba.readUTF ();
								// Rows 0 and 1 are still read so the stream stays aligned with the
								// data rows.
								if (i > 1) {
										switch (j) {
										case 0:
												s.Id = int.Parse (row);
												break;
										case 1:
												s.Name = row;
												break;
										case 2:
												s.Reference = row;
												break;
										case 3:
												s.Evolution1 = int.Parse (row);
												break;
										case 4:
												s.Evolution2 = int.Parse (row);
												break;
										case 5:
												s.Evolution3 = int.Parse (row);
												break;
										}
								}
						}
						if (i > 1) {
								// Dictionary.Add throws on a repeated Id.
								tujians.Add (s.Id, s);
						}
				}
				Player.GetInstance ().Bin_tujians = tujians;
			
				UpdateInitialize.progress++;
				Player.GetInstance ().Init_tujians = true;
				UpdateInitialize.rate = UpdateInitialize.INIT_TujianBin;
				UpdateInitialize.Explain = "tujians bin加载完成，shtujiansops数量：" + tujians.Count;
				if (Define.DEBUG_LOG) {
						Debug.Log ("tujians bin加载完成，tujians数量：" + tujians.Count);
				}
		}
}
