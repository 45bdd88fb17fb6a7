/*
 * Gathers change rows from the project database with raw SQL. GetUpdateTableData and
 * GetUpdateFileData each run one query whose rows are materialized into the caller-supplied type.
 * Each then appends the rows GetDeleteTableData returns for the delete type, so callers get one
 * untyped list with update rows first and delete rows after. GetUpdateTable returns a list of
 * strings from its own query.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public partial class ProjectDbContext : VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context.SqliteContextBase, IProjectMge, IDisposable, VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context.ISqliteOperation
    {
        public List<object> GetUpdateTableData(string tableName, Type type, Type deleteType)
        {
            // tableName fills format slots 0 and 1, and the resulting text runs with an empty
            // parameter array.
            string sql = string.Format("", tableName, tableName);
            DbRawSqlQuery query = Database.SqlQuery(type, sql, new object[0]);
            // .Result blocks the calling thread until materialization finishes; a query failure
            // surfaces here wrapped in an AggregateException.
            List<object> updateData = query.ToListAsync().Result;
            List<object> deleteData = GetDeleteTableData(tableName, deleteType);
            List<object> result = new List<object>();
            result.AddRange(updateData);
            result.AddRange(deleteData);
            return result;
        }

        public List<object> GetUpdateFileData(Type type, Type deleteType)
        {
            string sql = "";
            DbRawSqlQuery query = Database.SqlQuery(type, sql, new object[0]);
            List<object> updateData = query.ToListAsync().Result;
            List<object> deleteData = GetDeleteTableData("", deleteType);
            List<object> result = new List<object>();
            result.AddRange(updateData);
            result.AddRange(deleteData);
            return result;
        }

        private List<object> GetDeleteTableData(string tableName, Type deleteType)
        {
            string sql = string.Format("", tableName);
            DbRawSqlQuery query = Database.SqlQuery(deleteType, sql, new object[0]);
            return query.ToListAsync().Result;
        }

        public List<string> GetUpdateTable()
        {
            string sql = "";
            DbRawSqlQuery<string> query = Database.SqlQuery<string>(sql, new object[0]);
            return query.ToListAsync().Result;
        }
    }
}
