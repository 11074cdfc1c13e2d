/*
 * Checks that DbThread.InitializeDb creates cardwar.db in the working directory, with a user table
 * holding one row; the working directory and Db.db are restored afterwards.
 */
using System.IO;
using Xunit;

public class DbTests
{
	[Fact]
	public void InitializeDbCreatesTheUserTableWithItsSeededRow()
	{
		Scene.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "dbtest" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string cwd = Directory.GetCurrentDirectory();
		// The database appears under the working directory, so each run gets its own fresh folder.
		Directory.SetCurrentDirectory(dir);
		try
		{
			Db.db = null;
			new DbThread("db").InitializeDb();
			Assert.True(File.Exists(Path.Combine(dir, "cardwar.db")));
			DbAccess db = new DbAccess("data source=cardwar.db");
			Assert.True(db.DbIsExist("user"));
			Assert.Equal(1, db.GetCount("user"));
			db.CloseSqlConnection();
		}
		finally
		{
			Directory.SetCurrentDirectory(cwd);
			Db.db = null;
		}
	}
}
