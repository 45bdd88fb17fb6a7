using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using VeldeVo.TORMEZO.CloudSynchronous;

namespace SyncExample
{
    /// <summary>
    /// The caller's part of the sync library over System.Data.SQLite: the database access (IDal) and the
    /// change triggers (ITrigger). Triggers write each changed row's key to the change record table
    /// SyncRecord(TableName, DataKey, OperType); a key is the constraint columns' values joined by "|",
    /// as the library builds it.
    /// </summary>
    public class SqliteSync : IDal, ITrigger
    {
        public const string RecordTable = "SyncRecord";
        public const string RecordSchema = "create table SyncRecord(TableName text, DataKey text, OperType int, primary key(TableName, DataKey, OperType))";

        public DbConnection DbConn { get; private set; }

        public void StartConnection(string path) { DbConn = new SQLiteConnection("Data Source=" + path); DbConn.Open(); }
        public void ChangeDbHelper(string path) { StartConnection(path); }
        public void DbConnDispose() { DbConn?.Dispose(); DbConn = null; }

        DataTable Query(string sql, DbTransaction trans, params object[] args)
        {
            using (var cmd = DbConn.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.Transaction = trans;
                foreach (var a in args) cmd.Parameters.Add(new SQLiteParameter { Value = a ?? DBNull.Value });
                var table = new DataTable();
                using (var reader = cmd.ExecuteReader()) table.Load(reader);
                return table;
            }
        }

        List<string> Column(string sql, DbTransaction trans, params object[] args)
        {
            return Query(sql, trans, args).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
        }

        Dictionary<int, string> Columns(string sql, string table)
        {
            return Query(sql, null, table).Rows.Cast<DataRow>().ToDictionary(r => Convert.ToInt32(r[0]), r => r[1].ToString());
        }

        /// <summary>SQL of a row's DataKey; row is "new.", "old." or "".</summary>
        static string Key(string row, List<string> keys) { return string.Join(" || '|' || ", keys.Select(k => $"cast({row}{k} as text)")); }

        #region IDal
        public List<string> GetAllTables() { return Column("select name from sqlite_master where type = 'table' and name not like 'sqlite_%'", null); }
        public List<string> GetUpdateTable() { return Column("select distinct TableName from SyncRecord", null); }
        public Dictionary<int, string> GetTableInfo(string table) { return Columns("select cid, name from pragma_table_info(?)", table); }
        public Dictionary<int, string> GetUniqueOrPrimaryIndexInfo(string table) { return Columns("select cid, name from pragma_table_info(?) where pk > 0", table); }
        public DataTable GetUpdateDataRec(string table, DbTransaction trans) { return Query("select DataKey from SyncRecord where TableName = ?", trans, table); }

        public DataTable GetUpdateData(string table, List<List<object>> data, List<string> keys, List<string> columns, DbTransaction trans)
        {
            var dataKeys = data.Select(r => string.Join("|", keys.Select(k => r[columns.IndexOf(k)]))).ToArray();
            return Query($"select {Key("", keys)} as DataKey from {table} where {Key("", keys)} in ({string.Join(",", dataKeys.Select(k => "?"))})", trans, dataKeys);
        }

        public void SetNewData(string table, List<string> columns, List<List<object>> data, DbTransaction trans)
        {
            data.ForEach(r => Query($"insert into {table}({string.Join(",", columns)}) values({string.Join(",", columns.Select(c => "?"))})", trans, r.ToArray()));
        }

        public void SetModifyData(string table, List<string> keys, List<string> columns, List<List<object>> data, DbTransaction trans)
        {
            data.ForEach(r => Query($"update {table} set {string.Join(",", columns.Select(c => c + " = ?"))} where {Key("", keys)} = ?", trans,
                r.Concat(new object[] { string.Join("|", keys.Select(k => r[columns.IndexOf(k)])) }).ToArray()));
        }

        public void SetRemoveData(string table, List<string> keys, List<string> dataKeys, DbTransaction trans)
        {
            dataKeys.ForEach(k => Query($"delete from {table} where {Key("", keys)} = ?", trans, k));
        }

        public void ClearUpdateDataRec() { Query("delete from SyncRecord", null); }
        public bool IntegrityCheck() { return Column("pragma integrity_check", null).SequenceEqual(new[] { "ok" }); }

        public DataTable GetModifyData(string table, List<string> fields, List<string> keys, int operType, int pageSize, int page, DbTransaction trans)
        {
            return Query($"select {string.Join(",", fields)} from {table} where {Key("", keys)} in (select DataKey from SyncRecord where TableName = ? and OperType = ?) limit ? offset ?",
                trans, table, operType, pageSize, page);
        }

        public List<string> GetRemoveData(string table, int operType, int pageSize, int page, DbTransaction trans)
        {
            return Column("select DataKey from SyncRecord where TableName = ? and OperType = ? limit ? offset ?", trans, table, operType, pageSize, page);
        }
        #endregion

        #region ITrigger
        void Record(string name, string when, string row, string table, List<string> keys, int operType, DbTransaction trans)
        {
            // Only a key's latest change stays recorded: a delete and an insert again of one key leave the insert.
            Query($"create trigger {name} after {when} on {table} begin delete from SyncRecord where TableName = '{table}' and DataKey = {Key(row, keys)}; " +
                  $"insert into SyncRecord values('{table}', {Key(row, keys)}, {operType}); end", trans);
        }

        public void CreateInsertTrigger(string name, string table, List<string> keys, int operType, DbTransaction trans) { Record(name, "insert", "new.", table, keys, operType, trans); }
        public void CreateUpdateTrigger(string name, string table, List<string> keys, int operType, DbTransaction trans) { Record(name, "update", "new.", table, keys, operType, trans); }
        // Both delete triggers fire on a delete; the second replaces the first's record.
        public void CreateDeleteTriggerForNoData(string name, string table, List<string> keys, int operType, DbTransaction trans) { Record(name, "delete", "old.", table, keys, operType, trans); }
        public void CreateDeleteTriggerForExistData(string name, string table, List<string> keys, int operType, DbTransaction trans) { Record(name, "delete", "old.", table, keys, operType, trans); }

        public void DropTrigger(string name, DbTransaction trans) { Query("drop trigger if exists " + name, trans); }

        public List<string> NonTriggerTableList(List<string> tables)
        {
            var withTriggers = Column("select tbl_name from sqlite_master where type = 'trigger'", null);
            return tables.Where(t => !withTriggers.Contains(t, StringComparer.OrdinalIgnoreCase)).ToList();
        }

        public void InsertDataForNewData(string table, List<string> keys, int operType, DbTransaction trans)
        {
            Query($"insert or ignore into SyncRecord select ?, {Key("", keys)}, ? from {table}", trans, table, operType);
        }
        #endregion
    }
}
