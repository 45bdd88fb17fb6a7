using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SyncServer;
using VeldeVo.TORMEZO.CloudSynchronous;
using VeldeVo.TORMEZO.CloudSynchronous.EnumObject;
using static VeldeVo.TORMEZO.CloudSynchronous.DataResolve.ModelDal;
using Xunit;

namespace VeldeVo.TORMEZO.CloudSynchronous.Tests
{
    public class CloudServiceTests : IDisposable
    {
        readonly SyncServer.SyncServer server = new SyncServer.SyncServer();
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        readonly List<Tuple<SynchResult, int>> results = new List<Tuple<SynchResult, int>>();
        readonly System.Threading.ManualResetEventSlim reported = new System.Threading.ManualResetEventSlim();

        public CloudServiceTests()
        {
            server.Users["u1"] = "token-1";
            CloudService.CurrentClass().SynchResultHandle += OnResult;
        }

        public void Dispose()
        {
            CloudService.CurrentClass().SynchResultHandle -= OnResult;
            server.Dispose();
        }

        void OnResult(SynchResult result, int ver) { results.Add(Tuple.Create(result, ver)); reported.Set(); }

        // A business database as the host hands it in: one table and the change record the triggers write.
        string NewDb()
        {
            string path = Path.Combine(dir, "pm5d.db");
            Sql(path, "create table Item(Id integer primary key, Name text); insert into Item values(1, 'wall'), (3, 'beam');" +
                      "create table SyncRecord(TableName text, DataKey text, OperType int);");
            return path;
        }

        static object Sql(string path, string sql)
        {
            using (var conn = new SQLiteConnection("Data Source=" + path))
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        void Sync(string db, string token, int localVer)
        {
            var service = CloudService.CurrentClass();
            service.RegisterDalInterface(new SqliteHost());
            service.RegisterTriggerInterface(new SqliteHost());
            reported.Reset();
            var run = Task.Run(() => service.StartProcess(db, server.RootUrl, "u1", token, "p1", "1.0", localVer, 1.0, 5000, dir, new List<string> { "SyncRecord" }, 100));
            Assert.True(run.Wait(30000), "sync did not end");
            Assert.True(reported.Wait(5000), "no result");
        }

        [Fact]
        public void FirstSyncImportsTheProjectThenReportsSequenceAndVersion()
        {
            server.Projects["p1"] = new Project();
            string db = NewDb();

            Sync(db, "token-1", 0);

            Assert.Equal(Tuple.Create(SynchResult.OnlyLocal, 0), results.Single());
            // The server got the database file itself; the local file got the change triggers.
            Assert.Equal("SQLite format 3", System.Text.Encoding.ASCII.GetString(server.Projects["p1"].Database, 0, 15));
            Assert.Equal(4L, Sql(db, "select count(*) from sqlite_master where type = 'trigger' and tbl_name = 'Item'"));
            Assert.Empty(Directory.GetFiles(dir).Where(f => f != db));

            var service = CloudService.CurrentClass();
            Assert.Equal(1, service.GetCloudProVer(server.RootUrl, "u1", "token-1", "p1", "1.0"));
            Assert.Equal(1, service.GetSeq(server.RootUrl, "u1", "token-1", 2, "p1"));
            Assert.Equal(2, service.GetSeq(server.RootUrl, "u1", "token-1", 2, "p1"));
            Assert.Equal(1, service.GetSeq(server.RootUrl, "u1", "token-1", 0, "p1"));
        }

        [Fact]
        public void SyncOfAnImportedProjectGoesOverTheSocket()
        {
            server.Projects["p1"] = new Project { Version = 3 };
            string db = NewDb();

            Sync(db, "token-1", 3);

            // Neither side has changes: the socket sync ends with Nothing and the local version.
            Assert.Equal(Tuple.Create(SynchResult.Nothing, 3), results.First());
            // Tables without triggers got them before the socket was opened.
            Assert.Equal(4L, Sql(db, "select count(*) from sqlite_master where type = 'trigger' and tbl_name = 'Item'"));
        }

        [Fact]
        public void ASocketStartTheServerRefusesEndsAsFailed()
        {
            server.Projects["p1"] = new Project { Version = 3 };
            string db = NewDb();

            Sync(db, "token-1", 5);

            Assert.Equal(Tuple.Create(SynchResult.Failed, 5), results.First());
        }

        [Fact]
        public void SyncDownloadsTheServersChangesIntoTheLocalFile()
        {
            server.Projects["p1"] = new Project();
            string db = NewDb();
            Sync(db, "token-1", 0);
            var project = server.Projects["p1"];
            project.Version = 2;
            project.Changes.Add(new Change { Version = 2, Table = "Item", Type = OperType.Insert, Row = new List<object> { 2, "door" } });
            project.Changes.Add(new Change { Version = 2, Table = "Item", Type = OperType.Update, Row = new List<object> { 1, "wall-2" } });
            project.Changes.Add(new Change { Version = 2, Table = "Item", Type = OperType.Delete, DataKey = "3" });
            results.Clear();

            Sync(db, "token-1", 1);

            Assert.Equal(Tuple.Create(SynchResult.OnlyDown, 2), results.First());
            Assert.Equal("1 wall-2,2 door", Sql(db, "select group_concat(Id || ' ' || Name, ',') from (select * from Item order by Id)"));
            // The downloaded rows are no local changes, the triggers are back, and the working copy is gone.
            Assert.Equal(0L, Sql(db, "select count(*) from SyncRecord"));
            Assert.Equal(4L, Sql(db, "select count(*) from sqlite_master where type = 'trigger' and tbl_name = 'Item'"));
            Assert.Empty(Directory.GetFiles(dir).Where(f => f != db));
        }

        [Fact]
        public void SyncUploadsTheLocalChangesAndTakesTheNewVersion()
        {
            server.Projects["p1"] = new Project();
            string db = NewDb();
            Sync(db, "token-1", 0);
            Sql(db, "insert into Item values(4, 'slab'); delete from Item where Id = 3;");
            results.Clear();

            Sync(db, "token-1", 1);

            Assert.Equal(Tuple.Create(SynchResult.OnlyUp, 2), results.First());
            var changes = server.Projects["p1"].Changes;
            Assert.Equal(new object[] { 4L, "slab" }, changes.Single(c => c.Type == OperType.Insert).Row);
            Assert.Equal("3", changes.First(c => c.Type == OperType.Delete).DataKey);
            Assert.All(changes, c => Assert.Equal(2, c.Version));
            Assert.Equal(0L, Sql(db, "select count(*) from SyncRecord"));
        }

        [Fact]
        public void AWrongTokenIsRefusedAndNothingIsImported()
        {
            server.Projects["p1"] = new Project();
            string db = NewDb();

            Assert.ThrowsAny<Exception>(() => Sync(db, "guessed", 0));

            Assert.Null(server.Projects["p1"].Database);
            Assert.Equal(-1, CloudService.CurrentClass().GetSeq(server.RootUrl, "u1", "guessed", 2, "p1"));
        }

        /// <summary>The host's data access and change triggers over System.Data.SQLite, as far as these syncs use them.</summary>
        class SqliteHost : IDal, ITrigger
        {
            public DbConnection DbConn { get; private set; }

            public void StartConnection(string path) { DbConn = new SQLiteConnection("Data Source=" + path); DbConn.Open(); }
            public void ChangeDbHelper(string path) { StartConnection(path); }
            public void DbConnDispose() { DbConn?.Dispose(); DbConn = null; }

            List<string> Column(string sql, DbTransaction trans = null)
            {
                var cmd = DbConn.CreateCommand();
                cmd.CommandText = sql;
                cmd.Transaction = trans;
                using (var reader = cmd.ExecuteReader())
                {
                    var list = new List<string>();
                    while (reader.Read()) list.Add(reader.GetValue(0).ToString());
                    return list;
                }
            }

            void Exec(string sql, DbTransaction trans)
            {
                var cmd = DbConn.CreateCommand();
                cmd.CommandText = sql;
                cmd.Transaction = trans;
                cmd.ExecuteNonQuery();
            }

            public List<string> GetAllTables() { return Column("select name from sqlite_master where type = 'table'"); }
            public List<string> GetUpdateTable() { return Column("select distinct TableName from SyncRecord"); }
            public Dictionary<int, string> GetTableInfo(string t) { return Column($"select name from pragma_table_info('{t}')").Select((c, i) => new { c, i }).ToDictionary(x => x.i, x => x.c); }
            public Dictionary<int, string> GetUniqueOrPrimaryIndexInfo(string t) { return Column($"select name from pragma_table_info('{t}') where pk > 0").Select((c, i) => new { c, i }).ToDictionary(x => x.i, x => x.c); }

            void Create(string name, string when, string row, string table, List<string> keys, int type, DbTransaction trans)
            {
                Exec($"create trigger {name} after {when} on {table} begin insert into SyncRecord values('{table}', {string.Join(" || '|' || ", keys.Select(k => row + "." + k))}, {type}); end", trans);
            }

            public void CreateInsertTrigger(string n, string t, List<string> k, int type, DbTransaction tr) { Create(n, "insert", "new", t, k, type, tr); }
            public void CreateUpdateTrigger(string n, string t, List<string> k, int type, DbTransaction tr) { Create(n, "update", "new", t, k, type, tr); }
            public void CreateDeleteTriggerForNoData(string n, string t, List<string> k, int type, DbTransaction tr) { Create(n, "delete", "old", t, k, type, tr); }
            public void CreateDeleteTriggerForExistData(string n, string t, List<string> k, int type, DbTransaction tr) { Create(n, "delete", "old", t, k, type, tr); }
            public void DropTrigger(string n, DbTransaction tr) { Exec("drop trigger if exists " + n, tr); }
            public List<string> NonTriggerTableList(List<string> tables) { return tables.Except(Column("select tbl_name from sqlite_master where type = 'trigger'")).ToList(); }
            public void InsertDataForNewData(string t, List<string> k, int type, DbTransaction tr) { Exec($"insert into SyncRecord select '{t}', {string.Join(" || '|' || ", k)}, {type} from {t}", tr); }

            System.Data.DataTable Table(string sql, DbTransaction trans, params object[] args)
            {
                var cmd = DbConn.CreateCommand();
                cmd.CommandText = sql;
                cmd.Transaction = trans;
                foreach (var a in args) cmd.Parameters.Add(new SQLiteParameter { Value = a });
                var table = new System.Data.DataTable();
                using (var reader = cmd.ExecuteReader()) table.Load(reader);
                return table;
            }

            static string Key(List<string> keys) { return "cast(" + string.Join(" || '|' || ", keys) + " as text)"; }

            public System.Data.DataTable GetUpdateDataRec(string t, DbTransaction tr) { return Table("select DataKey from SyncRecord where TableName = ?", tr, t); }
            public System.Data.DataTable GetUpdateData(string t, List<List<object>> d, List<string> k, List<string> c, DbTransaction tr) { return Table($"select {Key(k)} as DataKey from {t}", tr); }
            public void SetNewData(string t, List<string> c, List<List<object>> d, DbTransaction tr) { d.ForEach(r => Table($"insert into {t}({string.Join(",", c)}) values({string.Join(",", c.Select(x => "?"))})", tr, r.ToArray())); }
            public void SetModifyData(string t, List<string> k, List<string> c, List<List<object>> d, DbTransaction tr) { d.ForEach(r => Table($"update {t} set {string.Join(",", c.Select(x => x + " = ?"))} where {Key(k)} = ?", tr, r.Concat(new[] { string.Join("|", k.Select(x => r[c.IndexOf(x)])) }).ToArray())); }
            public void SetRemoveData(string t, List<string> k, List<string> d, DbTransaction tr) { d.ForEach(key => Table($"delete from {t} where {Key(k)} = ?", tr, key)); }
            public bool IntegrityCheck() { return Column("pragma integrity_check").Single() == "ok"; }
            public void ClearUpdateDataRec() { Table("delete from SyncRecord", null); }
            public System.Data.DataTable GetModifyData(string t, List<string> f, List<string> k, int type, int size, int page, DbTransaction tr) { return Table($"select {string.Join(",", f)} from {t} where {Key(k)} in (select DataKey from SyncRecord where TableName = ? and OperType = ?) limit ? offset ?", tr, t, type, size, page); }
            public List<string> GetRemoveData(string t, int type, int size, int page, DbTransaction tr) { return Table("select DataKey from SyncRecord where TableName = ? and OperType = ? limit ? offset ?", tr, t, type, size, page).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList(); }
        }
    }
}
