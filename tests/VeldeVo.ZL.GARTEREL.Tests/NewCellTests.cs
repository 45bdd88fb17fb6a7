using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service.TreeListOper;
using Xunit;

namespace VeldeVo.ZL.GARTEREL.Tests
{
    public class NewCellTests
    {
        static NewCellTests()
        {
            TestApp.Start();
        }

        private static string Tree(IProjectMge mge, string parentId) =>
            string.Join(",", mge.NodesMge.GetChildNodes(parentId).Select(n => n.NodeName + ":" + n.TypeId + (mge.NodesMge.GetChildNodes(n.NodeId).Any() ? "(" + Tree(mge, n.NodeId) + ")" : "")));

        /// <summary>
        /// The new-cell dialog's 确定 (NewCellViewModel.CreateCell) runs ProjectOperation.CreateCells for
        /// the table the user ticked, with the parts entered. Two tables of one template folder, added
        /// one after the other: the folder comes into the project once, each table with one node per
        /// part below it, and each part gets a copy of the table's sheet.
        /// </summary>
        [Fact]
        public void TablesOfOneTemplateFolder_AreAddedUnderOneCopyOfTheFolder()
        {
            string dir = Path.Combine(Path.GetDirectoryName(VeldeVo.ZL.DBSqlite.Tests.TestDb.NewFile()), Guid.NewGuid().ToString("N"));
            string templateFile = Path.Combine(dir, "template", "t.zlt");
            Directory.CreateDirectory(Path.GetDirectoryName(templateFile));
            var id = Enumerable.Range(0, 6).Select(i => Guid.NewGuid().ToString()).ToArray();
            var template = new TemplateDbContext(templateFile);
            template.PackInfoMge.Add(new DbTemplatePackInfo { Id = 1, PackGuid = "pack", PackName = "pack", PackVersion = 1 });
            template.NodeMge.AddRange(new[]
            {
                new DbTemplateNodes { Id = id[0], NodeId = 1, ParentId = -1, NodeName = "模板", TypeId = 11 },
                new DbTemplateNodes { Id = id[1], NodeId = 2, ParentId = 1, NodeName = "地基", TypeId = 30, OrderId = 1 },
                new DbTemplateNodes { Id = id[2], NodeId = 3, ParentId = 2, NodeName = "表一", TypeId = 34, OrderId = 1 },
                new DbTemplateNodes { Id = id[3], NodeId = 4, ParentId = 2, NodeName = "表二", TypeId = 34, OrderId = 2 }
            });
            template.DataMge.AddRange(new[] { new DbTemplateDatas { Id = id[4], CellPath = "t3.cll" }, new DbTemplateDatas { Id = id[5], CellPath = "t4.cll" } });
            // Entity Framework writes the empty times as '' here, which it can't read back.
            template.Database.ExecuteSqlCommand("UPDATE Datas SET CreatedTime = NULL, ModifyTime = NULL");
            template.NodeMappeMge.AddRange(new[]
            {
                new DbTemplateNodeMappe { Id = 1, NodeId = id[2], DataId = id[4], IsDefault = true },
                new DbTemplateNodeMappe { Id = 2, NodeId = id[3], DataId = id[5], IsDefault = true }
            });
            File.WriteAllText(ProjectOper.GetDataPath(templateFile, "t3.cll"), "sheet one");
            File.WriteAllText(ProjectOper.GetDataPath(templateFile, "t4.cll"), "sheet two");

            string file = Path.Combine(dir, "project", "p.pmzl");
            Assert.Equal(1, ProjectOperation.CreateProject(file));
            var op = new ProjectOperation();
            op.OpenProject(file);
            op.ProjectMge.NodesMge.Add(new DbProjectNodes { Id = "root", NodeId = "root", NodeName = "主工程", TypeId = 1, ProjectId = "P0", PackId = "pack" });
            try
            {
                foreach (var tableId in new[] { id[2], id[3] })
                {
                    var table = AutoMapper.Mapper.Map<DbTemplateTreeNode, TemplateTreeNode>(template.GetTreeNode(tableId));
                    table.TemplateMge = template;
                    var selected = new SelectedObject { TemplateNode = table, Parts = new ObservableCollection<string> { "一层" } };
                    selected.Nodes.Add(new SelectableTreeNode(table) { Selected = true });
                    Assert.True(op.CreateCells(new[] { selected }, "P0").Item1);
                }

                Assert.Equal("地基:30(表一:34(一层:34),表二:34(一层:34))", Tree(op.ProjectMge, "root"));
                var part = op.ProjectMge.NodesMge.GetChildNodes(op.ProjectMge.NodesMge.Get(n => n.NodeName == "表二").Single().NodeId).Single();
                var data = op.ProjectMge.DatasMge.Get(d => d.NodeId == part.Id).Single();
                Assert.Equal("sheet two", File.ReadAllText(ProjectOper.GetDataPath(file, data.CellPath)));
            }
            finally
            {
                op.ProjectMge.Dispose();
                template.Dispose();
            }
        }
    }
}
