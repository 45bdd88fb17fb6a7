using System;
using System.Linq;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using Xunit;

namespace VeldeVo.ZL.DBSqlite.Tests
{
    public class ProjectDbTests
    {
        private static DbProjectNodes Node(string id, string parentId, int orderId, int typeId = 30) =>
            new DbProjectNodes { Id = id, NodeId = id, ParentId = parentId, NodeName = id, OrderId = orderId, TypeId = typeId, ProjectId = "p" };

        [Fact]
        public void NodeTree_IsStoredReadBackRenamedAndMoved()
        {
            using (var db = new ProjectDbContext(TestDb.NewFile()))
            {
                db.NodesMge.Add(Node("root", null, 0, 1));
                db.NodesMge.AddRange(new[] { Node("a", "root", 2), Node("b", "root", 1) });
                db.DatasMge.Add(new DbProjectDatas { Id = "d", NodeId = "a", CellPath = "a.cll", DataName = "table a" });

                var children = db.GetCldTreeNodes("root");
                Assert.Equal(new[] { "b", "a" }, children.Select(c => c.Id));
                Assert.Equal("d", children[1].DataId);
                Assert.Equal("a.cll", children[1].CellPath);
                Assert.Equal(Guid.Empty.ToString(), children[0].DataId);
                Assert.True(db.GetTreeNode("root").HasChildren);
                Assert.False(children[0].HasChildren);

                db.UpdateProjectNode("a", "renamed");
                db.UpdateProjectNodeOrderId("a", 0);
                Assert.Equal(new[] { "renamed", "b" }, db.GetCldTreeNodes("root").Select(c => c.NodeName));
                // A local project (no pack version) keeps no sync records.
                Assert.Empty(db.SyncDataMge.Get(s => true));

                var b = db.NodesMge.Get("b");
                b.ParentId = "a";
                db.NodesMge.Update(b);
                Assert.Equal(new[] { "b" }, db.NodesMge.GetChildNodes("a").Select(n => n.Id));
                Assert.Equal(new[] { "b", "a", "root" }, db.GetParentNodes("b").Select(n => n.Id));
            }
        }

        [Fact]
        public void NodeChangesOfACloudProject_AreRecordedOncePerNode()
        {
            using (var db = new ProjectDbContext(TestDb.NewFile()))
            {
                db.PackInfoMge.Add(new DbProjectPackInfo { Id = "pack", PackVersion = 3 });
                db.NodesMge.Add(Node("a", "root", 1));

                db.UpdateProjectNode("a", "first");
                db.UpdateProjectNodeBindingNode("a", "binding");

                var sync = db.SyncDataMge.Get(s => true).Single();
                Assert.Equal("a", sync.Id);
                Assert.Equal("DbProjectNodes", sync.TableName);
                Assert.Equal((int)TableDataOperType.Modify, sync.OptType);
                Assert.Equal("binding", db.NodesMge.Get("a").BindingNode);
            }
        }

        [Fact]
        public void NodeQueries_ReadTheWholeSubtreeAndTheStoredText()
        {
            using (var db = new ProjectDbContext(TestDb.NewFile()))
            {
                var a = Node("a", "root", 1);
                a.NodeName = "it's";
                db.NodesMge.AddRange(new[] { Node("root", null, 0, 1), a, Node("a1", "a", 1), Node("a1x", "a1", 1), Node("b", "root", 2) });
                db.DatasMge.Add(new DbProjectDatas { Id = "d", NodeId = "a", ExplainPath = "a.pdf" });

                Assert.Equal("it's", db.NodesMge.Get("a").NodeName);
                Assert.Equal(new[] { "a", "a1", "a1x", "b" }, db.NodesMge.GetAllCldNodesByNodeIdDbHelper("root").Select(n => n.Id));
                Assert.Equal("a", db.GetDbProjectData("a").Single().NodeId);
                Assert.Empty(db.GetInspectNodes("missing"));
            }
        }

        [Fact]
        public void SyncBookkeeping_OfOneTable_LeavesTheOtherTablesAlone()
        {
            using (var db = new ProjectDbContext(TestDb.NewFile()))
            {
                db.NodesMge.AddRange(new[] { Node("a", "root", 1), Node("b", "root", 2) });
                db.SyncDataMge.Add(new DbProjectSyncData { Id = "s1", NodeId = "a", TableName = "DbProjectNodes" });
                db.SyncDataMge.Add(new DbProjectSyncData { Id = "s2", NodeId = "a", TableName = "DbProjectDatas" });
                Assert.True(db.UpdateOrderId(new[] { Node("a", "root", 5) }));
                Func<string, int> moveOper = id => db.Database.SqlQuery<int>("SELECT MoveOper FROM DbProjectSyncData WHERE Id = @p0", id).Single();
                Assert.Equal((int)MoveOperationType.UpdateOrderId, moveOper("s1"));
                Assert.Equal(0, moveOper("s2"));

                // DataVersions already counts another table when the node triggers are made.
                Func<long> version = () => db.Database.SqlQuery<long>("SELECT Version FROM DataVersions WHERE TableName = 'DbProjectNodes'").SingleOrDefault();
                db.Database.ExecuteSqlCommand("INSERT INTO DataVersions(TableName,Version) VALUES('DbProjectDatas',7)");
                db.NodesMge.CreateTrigger();
                db.NodesMge.Add(Node("c", "root", 3));
                Assert.Equal(1, version());
                db.Database.ExecuteSqlCommand("DELETE FROM DataVersions WHERE TableName = 'DbProjectNodes'");
                db.NodesMge.Delete("b");
                Assert.Equal(1, version());
            }
        }

        [Fact]
        public void BatchUpdateAndDelete_ChangeExactlyTheMatchingRows()
        {
            using (var db = new ProjectDbContext(TestDb.NewFile()))
            {
                db.NodesMge.AddRange(new[] { Node("1", "r", 1, 1), Node("2", "r", 2, 2), Node("3", "r", 3, 2), Node("4", "r", 4, 3) });

                db.NodesMge.Update(n => n.TypeId == 2, n => new DbProjectNodes { Print = true, NodeName = "printed" });
                Assert.Equal(new[] { "2", "3" }, db.NodesMge.Get(n => n.Print).Select(n => n.Id).OrderBy(i => i));
                Assert.Equal(new[] { "1", "4" }, db.NodesMge.Get(n => n.NodeName != "printed").Select(n => n.Id).OrderBy(i => i));

                db.NodesMge.Delete(n => n.TypeId == 2);
                Assert.Equal(new[] { "1", "4" }, db.NodesMge.Get(n => true).Select(n => n.Id).OrderBy(i => i));
            }
        }

        [Fact]
        public void NodeSyncTriggers_CountChangesInDataVersions()
        {
            using (var db = new ProjectDbContext(TestDb.NewFile()))
            {
                Func<long> version = () => db.Database.SqlQuery<long>("SELECT Version FROM DataVersions WHERE TableName = 'DbProjectNodes'").SingleOrDefault();
                db.NodesMge.CreateTrigger();
                db.NodesMge.Add(Node("a", "r", 1));
                Assert.Equal(1, version());
                db.NodesMge.Add(Node("b", "r", 2));
                db.NodesMge.Delete("a");
                Assert.Equal(3, version());

                db.NodesMge.DropTrigger();
                db.NodesMge.Add(Node("c", "r", 3));
                Assert.Equal(3, version());
            }
        }

        [Fact]
        public void TableSyncTriggers_RecordInsertsUpdatesAndDeletes_UntilDropped()
        {
            using (var db = new ProjectDbContext(TestDb.NewFile()))
            {
                db.ProjectTreeMge.CreateTrigger();
                db.ProjectTreeMge.Add(new DbProjectProjectTree { Id = "t", ProjectName = "tower" });
                db.ProjectTreeMge.Update(new DbProjectProjectTree { Id = "t", ProjectName = "bridge" });
                db.ProjectTreeMge.Delete("t");
                Assert.Equal("ProjectTree", db.Database.SqlQuery<string>("SELECT Table_N FROM tbl_UpdateIndex WHERE Id = 't'").Single());

                db.DatasMge.CreateTrigger();
                db.DatasMge.Add(new DbProjectDatas { Id = "d", NodeId = "n" });
                db.DatasMge.Delete("d");
                db.DatasMge.DropTrigger();
                db.DatasMge.Add(new DbProjectDatas { Id = "e", NodeId = "n" });
                Assert.Equal(new[] { "INSERT d", "DELETE d" }, db.Database.SqlQuery<string>("SELECT ACTIONTYPE || ' ' || RECORDID FROM DbProjectDatasLOG").ToArray());
            }
        }
    }
}
