using System;
using System.IO;
using System.Linq;
using SQLite;
using Xunit;

namespace VeldeVo.TORMEZO.SQLiteC.Tests
{
    public class SQLiteDaoBasicTests
    {
        public class Drawing
        {
            [PrimaryKey, AutoIncrement]
            public int Id { get; set; }
            [Indexed]
            public string Name { get; set; }
            public double Scale { get; set; }
        }

        static string NewPath() { return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db"); }

        [Fact]
        public void CreatesATableInsertsQueriesAndDeletesRows()
        {
            var dao = new SQLiteDaoBasic(NewPath());
            dao.CreateTable<Drawing>();
            Assert.Equal(3, dao.InsertAll(new[] { new Drawing { Name = "A1", Scale = 100 }, new Drawing { Name = "A2", Scale = 50 }, new Drawing { Name = "B1", Scale = 100 } }));

            Assert.Equal(new[] { "A1", "B1" }, dao.Query<Drawing>("select * from Drawing where Scale = ? order by Name", 100).Select(d => d.Name));
            Assert.Equal("A2", dao.Table<Drawing>().Where(d => d.Scale < 100).First().Name);
            var table = dao.ExecuteQuery("select Name, Scale from Drawing where Name like ?", "A%");
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(50.0, table.Rows[1]["Scale"]);

            Assert.Equal(1, dao.Delete<Drawing>(1));
            Assert.Equal(1, dao.Delete(dao.Query<Drawing>("select * from Drawing where Name = ?", "B1").Single()));
            Assert.Equal(new[] { "A2" }, dao.Table<Drawing>().ToList().Select(d => d.Name));
            Assert.True(dao.IntegrityCheck());
        }

        [Fact]
        public void ADeferredQueryOnAPathIsReadWhenEnumerated()
        {
            var dao = new SQLiteDaoBasic(NewPath());
            dao.CreateTable<Drawing>();
            dao.InsertAll(new[] { new Drawing { Name = "A1" }, new Drawing { Name = "B1" } });

            var rows = dao.DeferredQuery<Drawing>("select * from Drawing order by Name");
            Assert.Equal(new[] { "A1", "B1" }, rows.Select(d => d.Name));
        }

        [Fact]
        public void OnASharedConnectionAFailedTransactionLeavesNoRows()
        {
            var dao = new SQLiteDaoBasic(new SQLiteConnection(NewPath()));
            dao.CreateTable<Drawing>();

            Assert.ThrowsAny<Exception>(() => dao.RunInTransaction(conn =>
            {
                conn.Insert(new Drawing { Name = "A1" });
                conn.Execute("insert into Missing values(1)");
            }));

            Assert.Equal(0L, dao.ExecuteScalar<long>("select count(*) from Drawing"));
            dao.Dispose();
        }

        [Fact]
        public void OnAPathAFailedTransactionUndoesTheDaosOwnWrites()
        {
            var dao = new SQLiteDaoBasic(NewPath());
            dao.CreateTable<Drawing>();

            Assert.ThrowsAny<Exception>(() => dao.RunInTransaction(() =>
            {
                dao.InsertAll(new[] { new Drawing { Name = "A1" } });
                dao.Execute("insert into Missing values(1)");
            }));

            Assert.Equal(0L, dao.ExecuteScalar<long>("select count(*) from Drawing"));
        }
    }
}
