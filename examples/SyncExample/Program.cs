using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using VeldeVo.TORMEZO.CloudSynchronous;
using VeldeVo.TORMEZO.CloudSynchronous.EnumObject;

namespace SyncExample
{
    /// <summary>
    /// SyncExample [workFolder]
    /// Starts the stand-in sync server on 127.0.0.1 for one user and one empty project. Desk A creates a
    /// small database and syncs it (the first sync imports it); desk B starts from that file. Both edit rows;
    /// A syncs (up), B syncs (down and up), A syncs (down): both databases end with the same rows.
    /// </summary>
    public static class Program
    {
        const string User = "u1", Token = "token-1", Project = "p1", Version = "1.0";
        static string serverRoot, work;

        public static int Main(string[] args)
        {
            work = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "SyncExample-" + Guid.NewGuid().ToString("N")));
            string deskA = Path.Combine(Directory.CreateDirectory(Path.Combine(work, "A")).FullName, "model.db");
            string deskB = Path.Combine(Directory.CreateDirectory(Path.Combine(work, "B")).FullName, "model.db");
            using (var server = new SyncServer.SyncServer())
            {
                server.Users[User] = Token;
                server.Projects[Project] = new SyncServer.Project();
                serverRoot = server.RootUrl;
                Console.WriteLine($"sync server {serverRoot}, socket 127.0.0.1:{server.TcpPort}; work folder {work}");

                Sql(deskA, SqliteSync.RecordSchema + ";" +
                    "create table Item(Id integer primary key, Name text);" +
                    "create table Wall(Floor integer, Mark text, Length real, primary key(Floor, Mark));" +
                    "insert into Item values(1, 'wall'), (2, 'door'), (3, 'beam');" +
                    "insert into Wall values(1, 'W1', 6.5), (1, 'W2', 4.0), (2, 'W1', 6.5);");
                Show("A created", deskA);

                // The import reports the local version it was given; the cloud's version is asked for.
                Sync("A", deskA, 0);
                int verA = CloudService.CurrentClass().GetCloudProVer(serverRoot, User, Token, Project, Version);
                Console.WriteLine($"cloud version {verA}");
                File.Copy(deskA, deskB);
                int verB = verA;

                // Both desks edit other rows (A deletes a wall and inserts it again); A syncs first, B then takes A's rows and sends its own, A takes B's.
                Sql(deskA, "insert into Item values(4, 'slab'); update Item set Name = 'wall-2' where Id = 1; delete from Item where Id = 3;" +
                           "update Wall set Length = 7.25 where Floor = 1 and Mark = 'W2'; delete from Wall where Floor = 2 and Mark = 'W1'; insert into Wall values(2, 'W1', 8.0);");
                Sql(deskB, "update Item set Name = 'door-B' where Id = 2; insert into Wall values(2, 'W2', 3.0); delete from Wall where Floor = 1 and Mark = 'W1';");
                Show("A edited", deskA);
                Show("B edited", deskB);
                verA = Sync("A", deskA, verA);
                verB = Sync("B", deskB, verB);
                verA = Sync("A", deskA, verA);
                Show("A now", deskA);
                Show("B now", deskB);

                bool same = Rows(deskA) == Rows(deskB) && verA == verB;
                Console.WriteLine(same ? $"A and B hold the same rows at version {verB}" : "A and B differ");
                return same ? 0 : 1;
            }
        }

        /// <summary>One sync of a desk's database as a caller runs it: register IDal and ITrigger, start, wait for the result.</summary>
        static int Sync(string desk, string db, int localVer)
        {
            var service = CloudService.CurrentClass();
            var ended = new ManualResetEventSlim();
            SynchResult result = SynchResult.Failed;
            int ver = localVer;
            CloudService.SynchResultDelegate onResult = (r, v) => { result = r; ver = v; ended.Set(); };
            service.SynchResultHandle += onResult;
            try
            {
                // The library forgets both after every run.
                service.RegisterDalInterface(new SqliteSync());
                service.RegisterTriggerInterface(new SqliteSync());
                service.StartProcess(db, serverRoot, User, Token, Project, Version, localVer, 1.0, 10000, work,
                    new List<string> { SqliteSync.RecordTable }, 100);
                if (!ended.Wait(30000)) throw new TimeoutException("no sync result");
            }
            finally { service.SynchResultHandle -= onResult; }
            Console.WriteLine($"{desk}: sync from version {localVer}: {result}, version {ver}");
            if (result == SynchResult.Failed) throw new Exception(desk + ": sync failed");
            return ver;
        }

        static object Sql(string db, string sql)
        {
            using (var conn = new SQLiteConnection("Data Source=" + db))
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        static string Rows(string db)
        {
            return "Item " + Sql(db, "select group_concat(Id || ' ' || Name, ', ') from (select * from Item order by Id)") +
                   "; Wall " + Sql(db, "select group_concat(Floor || Mark || ' ' || Length, ', ') from (select * from Wall order by Floor, Mark)");
        }

        static void Show(string what, string db)
        {
            Console.WriteLine($"{what}: {Rows(db)}; changes recorded {Sql(db, "select count(*) from " + SqliteSync.RecordTable)}");
        }
    }
}
