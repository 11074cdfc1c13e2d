/// <summary>
/// Creates the shared Db.db through Db.InitDb when it is still null.
/// </summary>
public class DbThread
{
	private string name;

	public DbThread(string name)
	{
		this.name = name;
	}

	public void InitializeDb()
	{
		if (Db.db == null) {
			Db.InitDb();
		}
	}
}
