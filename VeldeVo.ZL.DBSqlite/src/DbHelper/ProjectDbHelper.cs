/*
 * Reads single values from the PackBaseInfo table of a pack file through a private DbHelper. Each
 * getter runs one scalar query on its own connection and takes the first row's column.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using VeldeVo.Common.LogHelper;
using VeldeVo.ZL.DBSqlite.DbHelper;

namespace VeldeVo.ZL.DBSqlite.DbHelper
{
    public class ProjectDbHelper
    {
        private DbHelper _dbHelper;

        public ProjectDbHelper(string dbFile)
        {
            _dbHelper = new DbHelper(dbFile);
        }

        public int GetPackVersion()
        {
            var result = _dbHelper.ExecuteScalar("SELECT PackVersion FROM PackBaseInfo");

            // An empty table gives null, which Convert.ToInt32 turns into 0; a NULL PackVersion
            // comes back as DBNull and throws InvalidCastException.
            return Convert.ToInt32(result);
        }

        public string GetPackGuid()
        {
            var result = _dbHelper.ExecuteScalar("SELECT PackGuid FROM PackBaseInfo");

            // A missing row gives null, which Convert.ToString turns into an empty string, and
            // DBNull maps to empty here, so both cases return empty.
            return result != DBNull.Value
                ? Convert.ToString(result)
                : string.Empty;
        }

        public string GetPackName()
        {
            var result = _dbHelper.ExecuteScalar("SELECT PackName FROM PackBaseInfo");

            return result != DBNull.Value
                ? Convert.ToString(result)
                : string.Empty;
        }
    }
}
