/*
 * VipBin holds one VIP table row. VipBinReader loads a binary table with the same layout as the
 * other bin readers: row and column counts, then UTF cells, with the first two rows skipped.
 * Columns 0 to 3 map to Id, Viplevel, Recharge and Instruction. Finished rows are stored in
 * Player.Bin_vips keyed by VIP level, not by Id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// VIP模型
/// </summary>
public class VipBin
{
	private int id;			//VIP ID号
	/// <summary>
	/// Backing field of Viplevel.
	/// </summary>
	private int viplevek;	//VIP等级
	private int recharge;	//充值金额
	private string instruction;	//说明
	
	public VipBin ()
	{
	}
	
	public int Id {
		get {
			return id;
		}
		set {
			id = value;
		}
	}
	
	public int Viplevel {
		get {
			return viplevek;
		}
		set {
			viplevek = value;
		}
	}
	
	public int Recharge {
		get {
			return recharge;
		}
		set {
			recharge = value;
		}
	}
	
	public string Instruction {
		get {
			return instruction;
		}
		set {
			instruction = value;
		}
	}
}


/// <summary>
/// VIP数据
/// </summary>
public class VipBinReader
{
		public static IEnumerator loadData (string file)
		{
				if (Define.DEBUG_LOG)
						Debug.Log ("VipBinReader ___loadData()");
				// On the web player, spaces in the path are escaped as %20.
				if (Application.platform == RuntimePlatform.WebPlayer)
						file = file.Replace (" ", "%20");
				WWW www = new WWW (file);
				yield return www;
				ByteArray ba = new ByteArray (www.bytes);
				int rowCount = ba.readInt ();
				int colCount = ba.readInt ();

				Dictionary<int,VipBin> vips = new Dictionary<int, VipBin> ();

				for (int i = 0; i != rowCount; i++) {
						string row = string.Empty;
						VipBin v = new VipBin ();
						for (int j = 0; j != colCount; j++) {
								row = ba.readUTF ();
								// Rows 0 and 1 are read but discarded so later cells stay aligned.
								if (i > 1) {
										switch (j) {
										case 0:
												v.Id = int.Parse (row);
												break;
										case 1:
												// int.Parse throws if the level, id or recharge cell
												// is not numeric.
												v.Viplevel = int.Parse (row);
												break;
										case 2:
												v.Recharge = int.Parse (row);
												break;
										case 3:
												v.Instruction = row;
												break;
										}
								}
						}
						if (i > 1) {
								// Keyed by Viplevel, so two rows with the same level make
								// Dictionary.Add throw.
								vips.Add (v.Viplevel, v);
						}
				}
				Player.GetInstance().Bin_vips = vips;
			
				// Progress and the loaded flag are updated only after every row has been read.
				UpdateInitialize.progress++;
				Player.GetInstance().Init_vips = true;
				UpdateInitialize.rate = UpdateInitialize.INIT_VipBin;
				UpdateInitialize.Explain = "vips bin加载完成，vips数量：" + vips.Count;
				if (Define.DEBUG_LOG) {
						Debug.Log ("vips bin加载完成，vips数量：" + vips.Count);
				}
		}
}
