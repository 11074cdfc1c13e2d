/*
 * Opens one SQLite connection in the constructor and uses it for every call until
 * CloseSqlConnection. Each query goes through CreateCommand, which binds values by position, while
 * table and column names are joined into the SQL text. DbIsExist combines a schema lookup with a
 * row count.
 */
using System;
using Mono.Data.Sqlite;

/// <summary>
/// SQLite 数据库访问（cardwar.db）。构造时按 Db 给出的连接字符串打开连接，
/// 供 Db 检查、建立和填充本地表。表名和列名来自调用者；值一律作为参数传入。
/// </summary>
public class DbAccess
{
	private SqliteConnection dbConnection;

	public DbAccess(string connectionString)
	{
		dbConnection = new SqliteConnection(connectionString);
		dbConnection.Open();
	}

	public void CloseSqlConnection()
	{
		// The field is set to null after closing, so a second call does nothing.
		if (dbConnection != null) {
			dbConnection.Close();
			dbConnection = null;
		}
	}

	/// <summary>
	/// 表存在并且已有数据时返回 true。
	/// </summary>
	public bool DbIsExist(string tableName)
	{
		// The && stops early, so GetCount never counts a table that does not exist.
		return IsTableExist(tableName) && GetCount(tableName) > 0;
	}

	public bool IsTableExist(string tableName)
	{
		// Here the table name is bound as @p0 and matched against sqlite_master, unlike the other
		// methods, which join it into the SQL.
		return Convert.ToInt32(ExecuteScalar("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = @p0", tableName)) > 0;
	}

	public int GetCount(string tableName)
	{
		return Convert.ToInt32(ExecuteScalar("SELECT count(*) FROM " + tableName));
	}

	/// <summary>
	/// 按列名和列类型建表，两个数组一一对应。
	/// </summary>
	public void CreateTable(string name, string[] col, string[] colType)
	{
		// For example, col {"id","name"} with colType {"INTEGER","TEXT"} on table t builds "CREATE
		// TABLE t (id INTEGER, name TEXT)". colType needs at least as many entries as col.
		string sql = "CREATE TABLE " + name + " (";
		for (int i = 0; i < col.Length; i++) {
			sql += (i > 0 ? ", " : "") + col[i] + " " + colType[i];
		}
		ExecuteNonQuery(sql + ")");
	}

	/// <summary>
	/// 插入一行，values 按表的列顺序给出。
	/// </summary>
	public void InsertInto(string tableName, string[] values)
	{
		string sql = "INSERT INTO " + tableName + " VALUES (";
		for (int i = 0; i < values.Length; i++) {
			// For example, three values give "VALUES (@p0, @p1, @p2)", the names CreateCommand
			// binds by index.
			sql += (i > 0 ? ", " : "") + "@p" + i;
		}
		ExecuteNonQuery(sql + ")", values);
	}

	private int ExecuteNonQuery(string sql, params object[] values)
	{
		using (SqliteCommand cmd = CreateCommand(sql, values)) {
			return cmd.ExecuteNonQuery();
		}
	}

	private object ExecuteScalar(string sql, params object[] values)
	{
		using (SqliteCommand cmd = CreateCommand(sql, values)) {
			return cmd.ExecuteScalar();
		}
	}

	// 参数依次命名为 @p0, @p1 ...
	private SqliteCommand CreateCommand(string sql, object[] values)
	{
		SqliteCommand cmd = new SqliteCommand(sql, dbConnection);
		// With no values, no parameters are added.
		for (int i = 0; i < values.Length; i++) {
			cmd.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
		}
		return cmd;
	}
}
