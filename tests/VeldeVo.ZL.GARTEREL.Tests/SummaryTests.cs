using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.TreeListOper;
using Xunit;
using Constant = VeldeVo.ZL.Entity.Constant.Constant;

namespace VeldeVo.ZL.GARTEREL.Tests
{
    public class SummaryTests
    {
        static SummaryTests()
        {
            TestApp.Start();
        }

        /// <summary>
        /// A template pack in the app's template folder whose backstage folder (type 16) holds the
        /// unit-project total table (type 502) with its sheet.
        /// </summary>
        private static string NewTemplatePack()
        {
            string name = "pack" + Guid.NewGuid().ToString("N");
            string file = Functions.GetTemplateDbFilePath(name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var db = new TemplateDbContext(file))
            {
                db.PackInfoMge.Add(new DbTemplatePackInfo { Id = 1, PackGuid = name, PackName = name, PackVersion = 1 });
                var ids = Enumerable.Range(0, 4).Select(i => Guid.NewGuid().ToString()).ToArray();
                db.NodeMge.AddRange(new[]
                {
                    new DbTemplateNodes { Id = ids[0], NodeId = 1, ParentId = -1, NodeName = "模板", TypeId = 11 },
                    new DbTemplateNodes { Id = ids[1], NodeId = 2, ParentId = 1, NodeName = "后台", TypeId = 16 },
                    new DbTemplateNodes { Id = ids[2], NodeId = 3, ParentId = 2, NodeName = "单位工程总表", TypeId = 502 }
                });
                db.DataMge.Add(new DbTemplateDatas { Id = ids[3], CellPath = "total.cll" });
                db.NodeMappeMge.Add(new DbTemplateNodeMappe { Id = 1, NodeId = ids[2], DataId = ids[3], IsDefault = true });
            }
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(file), "total.cll"), "total sheet");
            return name;
        }

        private static string Tree(IProjectMge mge, string parentId) =>
            string.Join(",", mge.NodesMge.GetChildNodes(parentId).OrderBy(n => n.NodeName).Select(n => n.NodeName + ":" + n.TypeId + (mge.NodesMge.GetChildNodes(n.NodeId).Any() ? "(" + Tree(mge, n.NodeId) + ")" : "")));

        /// <summary>
        /// The ribbon's 汇总 runs ProjectSummaryController on the project root: every project level
        /// gets its statistics container and the total tables the pack's backstage folder holds.
        /// Running it again finds the containers and adds nothing twice.
        /// </summary>
        [Fact]
        public void Summary_AddsStatisticsNodesWithTheTemplateTables_OnceOnly()
        {
            string file = Path.Combine(Path.GetDirectoryName(VeldeVo.ZL.DBSqlite.Tests.TestDb.NewFile()), Guid.NewGuid().ToString("N"), "p.zlp");
            string pack = NewTemplatePack();
            Assert.Equal(1, ProjectOperation.CreateProject(file));
            var root = new ProjectTreeNode { Id = Guid.NewGuid(), NodeId = "root", NodeName = "主工程", TypeId = 1, ProjectId = "P0" };
            using (var mge = new ProjectDbContext(file))
            {
                mge.TemplatePacksMge.Add(new DbProjectTemplatePacks { Id = "t1", PackGuid = pack, PackName = pack });
                mge.NodesMge.Add(new DbProjectNodes { Id = root.Id.ToString(), NodeId = "root", NodeName = "主工程", TypeId = 1, ProjectId = "P0", PackId = pack });
                mge.NodesMge.Add(new DbProjectNodes { Id = Guid.NewGuid().ToString(), NodeId = "u1", ParentId = "root", NodeName = "一号楼", TypeId = 2, ProjectId = "P0", PackId = pack, OrderId = 1 });
            }

            var op = new ProjectOperation();
            op.OpenProject(file);
            root.ProjectMge = op.ProjectMge;
            var progress = new List<OperationParam>();
            Messenger.Default.Register<OperationParam>(this, Constant.MessageTokens.ProjectDataGridSummaryOpeToken, progress.Add);
            try
            {
                new ProjectSummaryController(op, root, SummaryType.AllSummarize).DoWork();
                Assert.True(progress.Last().IsFinished);
                Assert.Equal("汇总完成.", progress.Last().Message);
                const string expected = "一号楼:2(一号楼统计:514(单位工程总表:502)),主工程统计:513";
                Assert.Equal(expected, Tree(op.ProjectMge, "root"));

                var table = op.ProjectMge.NodesMge.Get(n => n.TypeId == 502).Single();
                var data = op.ProjectMge.DatasMge.Get(d => d.NodeId == table.Id).Single();
                Assert.Equal("total sheet", File.ReadAllText(ProjectOper.GetDataPath(file, data.CellPath)));

                new ProjectSummaryController(op, root, SummaryType.AllSummarize).DoWork();
                Assert.Equal(expected, Tree(op.ProjectMge, "root"));
            }
            finally
            {
                Messenger.Default.Unregister<OperationParam>(this);
                op.ProjectMge.Dispose();
            }
        }
    }
}
