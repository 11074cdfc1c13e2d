/*
 * Singleton holding ranking data parsed from the body.p object of a server response. setData reads
 * the scalar values, clears all three lists, then refills rs from "s", es from "e" and top from
 * "o". Because of the clear, calling it again replaces the data instead of appending.
 */
using UnityEngine;
using System.Collections.Generic;

//排位赛信息
public class FightRankData
{
		public int attendNum;//今天参与人数
		public int rankNum;//排名
		public int rankNumHis;//历史排名
		public int rankTopNum;
		public int coldTime;//刷新冷却时间·秒
		public int getTime;//领取时间间隔
		public int getTimeFlag;//是否可领0表示无记录，1表示可领0表示不可领
		public RankMode mode;
		public List<record> rs = new List<record>();
		public List<enemy> es = new List<enemy>();
		public List<enemy> top = new List<enemy>();
	
		private FightRankData ()
		{
		}
	
		private static FightRankData fightRankData = new FightRankData ();

		public static FightRankData getInstance ()
		{
				return fightRankData;
		}
	
		public void setData (SimpleJSON.JSONNode json, RankMode mode)
		{
				this.mode = mode;
				// The mode overload stores the mode, then parses as usual.
				setData (json);
		}
	
		public void setData (SimpleJSON.JSONNode json)
		{
				SimpleJSON.JSONNode r = json ["body"] ["p"];
				attendNum = r ["c"].AsInt;
				rankNum = r ["r"].AsInt;
				rankNumHis = r ["m"].AsInt;
				rankTopNum = r ["b"].AsInt;
				// "t" is divided by 1000 with integer division, e.g. 90500 becomes 90 seconds.
				coldTime = r ["t"].AsInt / 1000;
				getTime = r ["l"].AsInt;
				getTimeFlag = r ["g"].AsInt;
				clearData ();
				// Each "s" item is a comma-separated flag, name and rank. Empty items and items
				// with fewer than three parts are skipped. int.Parse throws on non-numeric flag or
				// rank.
				for (int i=0; i<r["s"].Count; i++) {
						string v = r ["s"] [i].Value;
						if (v.Equals (string.Empty) == false) {
								string[] vS = v.Split (',');
								if (vS.Length >= 3) {
										record rd = new record ();
										rd.rflag = int.Parse (vS [0]);
										rd.rname = vS [1];
										rd.rrank = int.Parse (vS [2]);
										rs.Add (rd);
								}
						}
				}
				// "x" above 0 enables reading "e" into es. Otherwise es stays empty after the
				// clear.
				int sign = r ["x"].AsInt;
				if (sign > 0) {
						for (int i=0; i<r["e"].Count; i++) {
								enemy e = new enemy ();
								e.ename = r ["e"] [i] ["n"].Value;
								e.erank = r ["e"] [i] ["r"].AsInt;
								e.ehead = r ["e"] [i] ["p"].AsInt;
								e.elevel = r ["e"] [i] ["l"].AsInt;
								es.Add (e);
						}
				}
				// "y" gates "o" into top the same way.
				sign = r ["y"].AsInt;
				if (sign > 0) {
						for (int i=0; i<r["o"].Count; i++) {
								enemy e = new enemy ();
								e.ename = r ["o"] [i] ["n"].Value;
								e.erank = r ["o"] [i] ["r"].AsInt;
								e.ehead = r ["o"] [i] ["p"].AsInt;
								e.elevel = r ["o"] [i] ["l"].AsInt;
								top.Add (e);
						}
				}
		}
	
		public void clearData ()
		{
				rs.Clear ();
				es.Clear ();
				top.Clear ();
		}
	
		public enum RankMode
		{
				Common,
				Top}
		;
	
		public struct enemy
		{
				public string ename;
				public int erank;
				public int ehead;
				public int elevel;
		}
	
		public struct record
		{
				public int rflag;
				public string rname;
				public int rrank;
		}
}
