using System;
using System.Linq;
using VeldeVo.ZL.DBSqlite.DbContexts.CellConfig;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.DBSqlite.DbHelper;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using Xunit;

namespace VeldeVo.ZL.DBSqlite.Tests
{
    public class ConfigAndTemplateDbTests
    {
        [Fact]
        public void NewSystemDatabase_HoldsTheRowsReadAtStart_OnlyOnce()
        {
            var file = TestDb.NewFile();
            using (var db = new SystemDbContext(file))
            {
                var soft = db.SystemSoftInfoMge.Get(s => true).ToDictionary(s => s.Key, s => s.Value);
                Assert.StartsWith("http://127.0.0.1", soft["CloudUrl"]);
                Assert.Equal(1, Convert.ToInt32(soft["SoftId"]));
                Assert.Equal("True", db.SystemConfigMge.Get("AutoFillPart").Value);
                Assert.Equal(2, db.NodeTypeMge.Get(t => t.ParentTypeId == 1).Single().TypeId);
            }
            using (var db = new SystemDbContext(file))
            {
                Assert.Equal(18, db.SystemSoftInfoMge.GetMaxId());
                Assert.Equal(18, db.SystemSoftInfoMge.Get(s => true).Length);
            }
        }

        [Fact]
        public void NewUserConfigDatabase_HoldsOnePrintOption()
        {
            using (var db = new UserConfigDbContext(TestDb.NewFile()))
            {
                Assert.Single(db.PrintOptionsMge.Get(p => true));
                Assert.Equal(0, db.SystemPositionTypeMge.GetMaxOrderId());
            }
        }

        [Fact]
        public void TemplateTree_JoinsEachNodeWithItsDefaultData()
        {
            var file = TestDb.NewFile();
            using (var db = new TemplateDbContext(file))
            {
                db.PackInfoMge.Add(new DbTemplatePackInfo { Id = 1, PackGuid = "g", PackName = "pack", PackVersion = 4 });
                db.NodeMge.AddRange(new[]
                {
                    new DbTemplateNodes { Id = "t", NodeId = 1, ParentId = -1, NodeName = "template" },
                    new DbTemplateNodes { Id = "x", NodeId = 2, ParentId = 1, NodeName = "table", OrderId = 1 },
                    new DbTemplateNodes { Id = "y", NodeId = 3, ParentId = 1, NodeName = "folder", OrderId = 2, TypeId = 33 }
                });
                db.DataMge.AddRange(new[] { new DbTemplateDatas { Id = "d1", CellPath = "x.cll" }, new DbTemplateDatas { Id = "d2", CellPath = "old.cll" } });
                db.NodeMappeMge.AddRange(new[]
                {
                    new DbTemplateNodeMappe { Id = 1, NodeId = "x", DataId = "d2", IsDefault = false },
                    new DbTemplateNodeMappe { Id = 2, NodeId = "x", DataId = "d1", IsDefault = true }
                });

                var root = db.GetCldTreeNodes(-1).Single();
                Assert.True(root.HasChildren);
                Assert.Equal("g", root.PackGuid);
                var children = db.GetCldTreeNodes(1);
                Assert.Equal(new[] { "x", "y" }, children.Select(c => c.Id));
                Assert.Equal("x.cll", children[0].CellPath);
                Assert.Equal(Guid.Empty.ToString(), children[1].DataId);
                Assert.Equal(new[] { "x" }, db.GetCldTreeNodes(1, c => c.TypeId != 33).Select(c => c.Id));
                Assert.Equal("d1", db.GetTreeNode(2).DataId);
                Assert.Equal("g", db.GetFirstPackInfo().PackGuid);
            }

            // The pack details are also read without Entity Framework.
            var helper = new TemplateDbHelper(file);
            Assert.Equal(4, helper.GetPackVersion());
            Assert.Equal("pack", helper.GetPackName());
        }

        [Fact]
        public void UserTemplate_AddsAnExampleLinkedToTheNode()
        {
            using (var db = new UserTemplateDbContext(TestDb.NewFile()))
            {
                var id = db.Add("node", 1, "example", @"examples\a.cll", ExamplateType.User, "me");
                Assert.False(string.IsNullOrEmpty(id));

                db.ExampleMge.UpdateName(id, "renamed", "me");
                var example = db.GetExamplePath("node").Single();
                Assert.Equal(id, example.Id);
                Assert.Equal(@"examples\a.cll", example.ExamplePath);
                Assert.Equal("renamed", db.ExampleMge.Get(id).ExampleName);
            }
        }

        [Fact]
        public void CellConfig_FindsItemsByNameAndNextId()
        {
            using (var db = new CellConfigDbContext(TestDb.NewFile()))
            {
                Assert.Equal(0, db.ItemConfigMge.GetMaxId());
                db.ItemConfigMge.Add(new DbItemConfig { Id = 7, ItemName = "slump", CellSigns = "A1" });
                Assert.Equal(7, db.ItemConfigMge.GetMaxId());
                Assert.Equal("A1", db.ItemConfigMge.GetByItemName("slump").CellSigns);
                Assert.Null(db.ItemConfigMge.GetByItemName("other"));
            }
        }
    }
}
