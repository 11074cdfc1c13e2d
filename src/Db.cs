/*
 * Opens the local database file "cardwar.db" through DbAccess with a per-platform connection
 * string and keeps one shared connection in the static db field. getDB builds it lazily through
 * InitDb, which seeds the "user" table on first run and reports that step to UpdateInitialize's
 * progress and explain text.
 */
using UnityEngine;

public class Db
{
    public static DbAccess db;
    /// <summary>
    /// Builds the shared connection on the first call and reuses it afterwards.
    /// </summary>
    public static DbAccess getDB()
    {
        if (db == null)
        {
            InitDb();
        }
        return db;
    }

    /// <summary>
    /// Returns a new DbAccess without touching db. On Android and iOS the file sits under
    /// persistentDataPath, and elsewhere a relative path is used.
    /// </summary>
    public static DbAccess getDbAccess()
    {
        DbAccess db_init;
        string dbName;
        if (Application.platform == RuntimePlatform.Android)
        {
            dbName = Application.persistentDataPath + "/cardwar.db";
            db_init = new DbAccess("Data Source=" + dbName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            dbName = Application.persistentDataPath + "/cardwar.db";
            db_init = new DbAccess("URI=file:" + dbName);
        }
        else
        {
            db_init = new DbAccess("data source=cardwar.db");
        }
        return db_init;
    }

    public static DbAccess InitDb()
    {
        string dbName;

        if (Application.platform == RuntimePlatform.Android)
        {
            dbName = Application.persistentDataPath + "/cardwar.db";
            db = new DbAccess("Data Source=" + dbName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            dbName = Application.persistentDataPath + "/cardwar.db";
            db = new DbAccess("URI=file:" + dbName);
        }
        else
        {
            db = new DbAccess("data source=cardwar.db");
        }
        // InitUser closes the connection after seeding, so db is replaced with a newly opened one
        // before it is returned.
        if (!db.DbIsExist("user"))
        {
            InitUser(db);
            db = getDbAccess();
        }
        return db;
    }

    /// <summary>
    /// Returns true only for a missing table, counting that as one progress step. It checks the
    /// static db, not a passed connection.
    /// </summary>
    private static bool DoInit(string tableName)
    {
        if (db.IsTableExist(tableName))
        {
            return false;
        }
        else
        {
            UpdateInitialize.progress++;
            return true;
        }
    }
    /// <summary>
    /// Also returns true when the stored row count differs from the expected rows, e.g. 3 stored
    /// against a 4-row table. Only a missing table advances progress.
    /// </summary>
    private static bool DoInit(string tableName, string[][] table)
    {
        if (db.IsTableExist(tableName))
        {
            if (db.GetCount(tableName) == table.Length)
            {
                return false;
            }
            else
            {
                return true;
            }

        }
        else
        {
            UpdateInitialize.progress++;
            return true;
        }
    }

    private static string Explaination
    {
        set
        {
            UpdateInitialize.Explain = value;
        }
    }

    #region init table
    public static void InitUser(DbAccess db)
    {
        if (!DoInit("user"))
        {
            return;
        }

        Explaination = "初始化账号信息，请稍后……";
        db.CreateTable("user", new string[] { "id", "name", "pass", "copyid", "music" },
                            new string[] { "text", "text", "text", "text", "text" });
        db.InsertInto("user", new string[] { "1", string.Empty, string.Empty, "4", "1" });

        db.CloseSqlConnection();
    }
    #endregion
}
