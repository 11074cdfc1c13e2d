using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void UpdateSceneLoadsEveryTableAndAsksForLoad()
	{
		Scene.Reset();
		UpdateInitialize update = Host.CreateUpdateScene();
		// Host.Run returns the name of the scene the update job asks for next, so "Load" means
		// loading finished.
		Assert.Equal("Load", Host.Run());
		Player p = Player.GetInstance();
		Assert.True(p.Init_props && p.Init_cards && p.Init_skills && p.Init_copynpcs && p.Init_czdrops && p.Init_tasks
			&& p.Init_vips && p.Init_exps && p.Init_copys && p.Init_sences && p.Init_shops && p.Init_tujians
			&& p.Init_copy4uis && p.Init_prices && p.Init_bannedlist && p.Init_logins && p.Init_help);
		Assert.Equal(22, p.Bin_cards.Count);
		Assert.Equal(47, p.Bin_props.Count);
		Assert.Equal("100%", update.rateLabel.GetComponent<UILabel>().text);
		Assert.Equal(1f, update.bar.GetComponent<UIFilledSprite>().fillAmount);
	}

	[Fact]
	public void ReaderWithABadNumberStoresNoTable()
	{
		Scene.Reset();
		string file = Path.GetTempFileName();
		// The Price cell "x" is no integer, so the reader must store nothing and leave Init_prices
		// false.
		File.WriteAllBytes(file, Table(new[] { "Id", "Name", "Currency", "Exchangeid", "Price" }, new[] { "int", "str", "int", "int", "int" },
			new[] { "1", "价格", "1", "0", "x" }));
		GameObject go = new GameObject("loader");
		go.AddComponent<MonoBehaviour>().StartCoroutine(PriceBinReader.loadData("file://" + file));
		// The assertions run after a single frame, so the reader's coroutine must finish within
		// that frame.
		Engine.Step();
		Assert.False(Player.GetInstance().Init_prices);
		Assert.Empty(Player.GetInstance().Bin_prices);
	}

	[Fact]
	public void AnounceTableKeepsEachSlotsTimes()
	{
		Scene.Reset();
		string file = Path.GetTempFileName();
		// The two header rows are skipped, so the data row stands in for them.
		string[] row = { "1", "体力", "ill", "10", "0", "11", "30", "12", "0", "13", "30", "18", "0", "19", "30", "21", "0", "22", "45" };
		File.WriteAllBytes(file, Table(row, row, row));
		GameObject go = new GameObject("loader");
		go.AddComponent<MonoBehaviour>().StartCoroutine(AnounceBinReader.loadData("file://" + file));
		Engine.Step();
		// The key 1 comes from the row's first cell.
		AnounceBin a = Player.GetInstance().Bin_anounce[1];
		Assert.Equal("ill", a.Illustration);
		Assert.Equal(new[] { 10, 0, 11, 30, 12, 0, 13, 30, 18, 0, 19, 30, 21, 0, 22, 45 }, new[] {
			a.BTimeHourA, a.BTimeMinueA, a.ETimeHourA, a.ETimeMinueA, a.BTimeHourB, a.BTimeMinueB, a.ETimeHourB, a.ETimeMinueB,
			a.BTimeHourC, a.BTimeMinueC, a.ETimeHourC, a.ETimeMinueC, a.BTimeHourD, a.BTimeMinueD, a.ETimeHourD, a.ETimeMinueD });
	}

	[Fact]
	public void ByteArrayReadsUtf8Text()
	{
		// Three one-cell rows, so the two header ints read back as 3 rows and 1 column before the
		// cells, in order.
		ByteArray ba = new ByteArray(Table(new[] { "名字" }, new[] { "str" }, new[] { "仙剑·一" }));
		Assert.Equal(3, ba.readInt());
		Assert.Equal(1, ba.readInt());
		Assert.Equal("名字", ba.readUTF());
		Assert.Equal("str", ba.readUTF());
		Assert.Equal("仙剑·一", ba.readUTF());
	}

	// A table as the .bin files hold it: row and column counts, then each cell as UTF.
	private static byte[] Table(params string[][] rows)
	{
		MemoryStream ms = new MemoryStream();
		// Writes big-endian, high byte first: 3 becomes 00 00 00 03.
		void Int(int v) { ms.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }
		Int(rows.Length);
		// The column count comes from the first row, so at least one row must be passed.
		Int(rows[0].Length);
		foreach (string[] row in rows)
			foreach (string cell in row)
			{
				byte[] b = System.Text.Encoding.UTF8.GetBytes(cell);
				// The length prefix counts UTF-8 bytes, not characters: "名字" is 6 bytes, written
				// as 00 06.
				ms.WriteByte((byte)(b.Length >> 8));
				ms.WriteByte((byte)b.Length);
				ms.Write(b, 0, b.Length);
			}
		return ms.ToArray();
	}
}
