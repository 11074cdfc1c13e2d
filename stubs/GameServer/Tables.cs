// Stand-in for the game's servers: reads the shipped data tables (src/StreamingAssets/*.bin, the
// format of src/ByteArray.cs) so that prices, items and cards come from the same rows the client has.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
	public static class Tables
	{
		// table name (file name without .bin) -> id (column 0) -> cells
		static Dictionary<string, SortedDictionary<int, string[]>> tables = new Dictionary<string, SortedDictionary<int, string[]>>();

		public static void Load(string dir)
		{
			tables.Clear();
			foreach (string file in Directory.GetFiles(dir, "*.bin")) {
				byte[] b = File.ReadAllBytes(file);
				int pos = 0;
				int rows = ReadInt(b, ref pos);
				int cols = ReadInt(b, ref pos);
				SortedDictionary<int, string[]> t = new SortedDictionary<int, string[]>();
				for (int r = 0; r < rows; r++) {
					string[] cells = new string[cols];
					for (int c = 0; c < cols; c++) {
						int len = (b[pos] << 8) | b[pos + 1];
						cells[c] = Encoding.UTF8.GetString(b, pos + 2, len);
						pos += 2 + len;
					}
					// Rows 0 and 1 are headers, as the client's readers skip them.
					int id;
					if (r >= 2 && int.TryParse(cells[0], out id)) {
						t[id] = cells;
					}
				}
				tables[Path.GetFileNameWithoutExtension(file)] = t;
			}
		}

		static int ReadInt(byte[] b, ref int pos)
		{
			int v = (b[pos] << 24) | (b[pos + 1] << 16) | (b[pos + 2] << 8) | b[pos + 3];
			pos += 4;
			return v;
		}

		public static bool Has(string table, int id)
		{
			return Row(table, id) != null;
		}

		public static string[] Row(string table, int id)
		{
			SortedDictionary<int, string[]> t;
			string[] row;
			if (tables.TryGetValue(table, out t) && t.TryGetValue(id, out row)) {
				return row;
			}
			return null;
		}

		public static string Str(string table, int id, int col)
		{
			string[] row = Row(table, id);
			return row != null && col < row.Length ? row[col] : "";
		}

		public static int Int(string table, int id, int col)
		{
			int v;
			return int.TryParse(Str(table, id, col), out v) ? v : 0;
		}

		public static List<int> Ids(string table)
		{
			SortedDictionary<int, string[]> t;
			return tables.TryGetValue(table, out t) ? new List<int>(t.Keys) : new List<int>();
		}

		// Named columns, as the client's *BinReader classes read them.
		public static int PropType(int ex) { return Int("prop", ex, 4); }
		public static int PropPile(int ex) { int p = Int("prop", ex, 7); return p > 0 ? p : 1; }
		public static int PropSell(int ex) { return Int("prop", ex, 8); }
		public static int PropUse(int ex) { return Int("prop", ex, 9); }
		public static string PropData(int ex) { return Str("prop", ex, 11); }
		public static int PropGrade(int ex) { return Int("prop", ex, 2); }
		public static int PropBody(int ex) { return Int("prop", ex, 16); }
		public static int CardStar(int ex) { return Int("card", ex, 1); }
		public static int CardElement(int ex) { return Int("card", ex, 4); }
		public static int SkillElement(int id) { return Int("skill", id, 3); }
		public static int SkillGrade(int id) { return Int("skill", id, 4); }
		public static int SkillLevel(int id) { return Int("skill", id, 5); }
		public static int PriceOf(int id) { return Int("price", id, 4); }
		public static int PriceCurrency(int id) { return Int("price", id, 2); }
	}
}
