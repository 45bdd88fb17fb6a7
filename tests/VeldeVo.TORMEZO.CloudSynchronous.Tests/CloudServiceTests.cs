using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SyncExample;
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
                      SqliteSync.RecordSchema);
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

        void Sync(string db, string token, int localVer, int pageSize = 100)
        {
            var service = CloudService.CurrentClass();
            service.RegisterDalInterface(new SqliteSync());
            service.RegisterTriggerInterface(new SqliteSync());
            reported.Reset();
            var run = Task.Run(() => service.StartProcess(db, server.RootUrl, "u1", token, "p1", "1.0", localVer, 1.0, 5000, dir, new List<string> { "SyncRecord" }, pageSize));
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
        public void ARowDeletedOnBothSidesIsNotSentUpAgain()
        {
            server.Projects["p1"] = new Project();
            string db = NewDb();
            Sync(db, "token-1", 0);
            server.Projects["p1"].Version = 2;
            server.Projects["p1"].Changes.Add(new Change { Version = 2, Table = "Item", Type = OperType.Delete, DataKey = "3" });
            Sql(db, "delete from Item where Id = 3;");
            results.Clear();

            Sync(db, "token-1", 1);

            // The server already holds the delete, so there is nothing new to upload and no new version.
            Assert.Equal(Tuple.Create(SynchResult.UpAndDown, 2), results.First());
            Assert.Single(server.Projects["p1"].Changes);
        }

        [Fact]
        public void DeletesAfterAPageTheServerAlreadyDeletedStillGoUp()
        {
            server.Projects["p1"] = new Project();
            string db = NewDb();
            Sync(db, "token-1", 0);
            server.Projects["p1"].Version = 2;
            server.Projects["p1"].Changes.Add(new Change { Version = 2, Table = "Item", Type = OperType.Delete, DataKey = "1" });
            Sql(db, "delete from Item where Id in (1, 3);");
            results.Clear();

            // One key a page: the first page holds only the key the server deleted.
            Sync(db, "token-1", 1, 1);

            Assert.Equal(Tuple.Create(SynchResult.UpAndDown, 3), results.First());
            Assert.Equal("3", server.Projects["p1"].Changes.Single(c => c.Version == 3).DataKey);
        }

        [Fact]
        public void APageOfRowsAllDeletedOnTheServerGoesUpAsUpdates()
        {
            server.Projects["p1"] = new Project();
            string db = NewDb();
            Sync(db, "token-1", 0);
            server.Projects["p1"].Version = 2;
            server.Projects["p1"].Changes.Add(new Change { Version = 2, Table = "Item", Type = OperType.Delete, DataKey = "3" });
            Sql(db, "update Item set Name = 'beam-2' where Id = 3;");
            results.Clear();

            Sync(db, "token-1", 1);

            // The row changed here survives the server's delete and goes up for the server to take back.
            Assert.Equal(Tuple.Create(SynchResult.UpAndDown, 3), results.First());
            var change = server.Projects["p1"].Changes.Single(c => c.Version == 3);
            Assert.Equal(OperType.Update, change.Type);
            Assert.Equal(new object[] { 3L, "beam-2" }, change.Row);
        }

        [Fact]
        public void InsertsTheServerDeletedJoinThePagesUpdates()
        {
            server.Projects["p1"] = new Project();
            string db = NewDb();
            Sync(db, "token-1", 0);
            server.Projects["p1"].Version = 2;
            server.Projects["p1"].Changes.Add(new Change { Version = 2, Table = "Item", Type = OperType.Delete, DataKey = "1" });
            // One page: inserts 1 (deleted on the server) and 4, update 3.
            Sql(db, "delete from Item where Id = 1; insert into Item values(1, 'one again'), (4, 'slab'); update Item set Name = 'beam-2' where Id = 3;");
            results.Clear();

            Sync(db, "token-1", 1);

            Assert.Equal(Tuple.Create(SynchResult.UpAndDown, 3), results.First());
            var changes = server.Projects["p1"].Changes.Where(c => c.Version == 3).ToList();
            Assert.Equal(new[] { OperType.Update, OperType.Insert, OperType.Update }, new[] { 1L, 4L, 3L }.Select(id => changes.Single(c => id.Equals(c.Row[0])).Type).ToArray());
            Assert.Equal(new object[] { 1L, "one again" }, changes.Single(c => 1L.Equals(c.Row[0])).Row);
        }

        [Fact]
        public void ARowDeletedAndInsertedAgainGoesUpAsItsLatestRow()
        {
            server.Projects["p1"] = new Project();
            string db = NewDb();
            Sync(db, "token-1", 0);
            Sql(db, "delete from Item where Id = 1; insert into Item values(1, 'one again');");
            results.Clear();

            Sync(db, "token-1", 1);

            // Only the insert is sent: a delete after it would leave the other desks without the row.
            var change = server.Projects["p1"].Changes.Single();
            Assert.Equal(OperType.Insert, change.Type);
            Assert.Equal(new object[] { 1L, "one again" }, change.Row);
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
    }
}
