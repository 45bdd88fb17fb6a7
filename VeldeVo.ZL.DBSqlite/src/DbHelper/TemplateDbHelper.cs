/*
 * Reads settings from a template file through a private DbHelper: pack identity and numeric ids
 * from the first row of PackBaseInfo, and the root node name from TemplateTaskSet. Each getter
 * runs one scalar query on its own short-lived connection, so the getters can be called in any
 * order.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using VeldeVo.Common.LogHelper;
using VeldeVo.ZL.DBSqlite.DbHelper;

namespace VeldeVo.ZL.DBSqlite.DbHelper
{
    public class TemplateDbHelper
    {
        private DbHelper _dbHelper;

        public TemplateDbHelper(string dbFile)
        {
            // If DbHelper cannot build its connection string or resolve its provider, its wrapped
            // Exception surfaces here.
            _dbHelper = new DbHelper(dbFile);
        }

        public int GetPackVersion()
        {
            var result = _dbHelper.ExecuteScalar("SELECT PackVersion FROM PackBaseInfo");

            // An empty table yields null, which becomes 0. A NULL column comes back as DBNull,
            // which makes Convert.ToInt32 throw InvalidCastException. The same holds for SoftId,
            // AreaId and SpecId below.
            return Convert.ToInt32(result);
        }

        public int GetSoftId()
        {
            var result = _dbHelper.ExecuteScalar("SELECT SoftId FROM PackBaseInfo");

            return Convert.ToInt32(result);
        }

        public int GetAreaId()
        {
            var result = _dbHelper.ExecuteScalar("SELECT AreaId FROM PackBaseInfo");

            return Convert.ToInt32(result);
        }

        public int GetSpecId()
        {
            var result = _dbHelper.ExecuteScalar("SELECT SpecId FROM PackBaseInfo");

            return Convert.ToInt32(result);
        }

        public string GetPackGuid()
        {
            var result = _dbHelper.ExecuteScalar("SELECT PackGuid FROM PackBaseInfo");

            // Both a missing row (null, through Convert.ToString) and a NULL column (DBNull) come
            // out as an empty string.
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

        public string GetRootNodeName()
        {
            // Only the first row of TemplateTaskSet is read, and either no row or a NULL RootName
            // gives an empty string.
            var result = _dbHelper.ExecuteScalar("SELECT RootName FROM TemplateTaskSet");

            return result != DBNull.Value
                ? Convert.ToString(result)
                : string.Empty;
        }
    }
}
