// Stand-in for Mono.Data.Sqlite (Unity's SQLite provider, not served by NuGet): thin subclasses that
// hand the work on to Microsoft.Data.Sqlite. Only the types DbAccess uses; the Mono connection-string
// form "URI=file:path" is turned into "Data Source=path".
namespace Mono.Data.Sqlite
{
	public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
	{
		public SqliteConnection(string connectionString) : base(Translate(connectionString))
		{
		}

		private static string Translate(string connectionString)
		{
			const string uri = "URI=file:";
			if (connectionString.StartsWith(uri, System.StringComparison.OrdinalIgnoreCase)) {
				return "Data Source=" + connectionString.Substring(uri.Length);
			}
			return connectionString;
		}
	}

	public class SqliteCommand : Microsoft.Data.Sqlite.SqliteCommand
	{
		public SqliteCommand(string commandText, SqliteConnection connection) : base(commandText, connection)
		{
		}
	}

	public class SqliteParameter : Microsoft.Data.Sqlite.SqliteParameter
	{
		public SqliteParameter(string parameterName, object value) : base(parameterName, value)
		{
		}
	}
}
