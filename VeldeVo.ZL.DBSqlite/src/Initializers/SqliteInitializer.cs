/*
 * Re-keys an encrypted SQLite file by opening it with the old password and switching to the new
 * one; the result reports success as a boolean.
 */
using System;
using System.Data.SQLite;

namespace VeldeVo.ZL.DBSqlite.Initializers
{
    public static class SqliteInitializer
    {
        public static bool ChangePassword(string dbFile, string oldPassWord = null, string newPassWord = "YOUR_DB_PASSWORD")
        {
            try
            {
                SQLiteConnection dbConnection = new SQLiteConnection();
                // A null old password opens the file with no password at all.
                dbConnection.ConnectionString = new SQLiteConnectionStringBuilder
                {
                    DataSource = dbFile,
                    Password = oldPassWord
                }.ConnectionString;
                dbConnection.Open();

                dbConnection.ChangePassword(newPassWord);
                dbConnection.Close();

                return true;
            }
            catch (Exception)
            {
                // Any exception, such as a wrong old password, turns into false, so the caller
                // cannot tell failures apart.
                return false;
            }
        }
    }
}
