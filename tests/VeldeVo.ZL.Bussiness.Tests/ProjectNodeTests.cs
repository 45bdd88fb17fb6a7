using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service.TreeListOper;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class ProjectNodeTests
    {
        /// <summary>
        /// A new project (p.zlp) holding root with a (whose child a1 has a table and its data file) and b.
        /// </summary>
        private static Dictionary<string, ProjectTreeNode> NewProject(string file)
        {
            ProjectOperation.CreateProject(file);
            var nodes = new Dictionary<string, ProjectTreeNode>();
            using (var mge = new ProjectDbContext(file))
            {
                foreach (var n in new[] { "root/", "a/root", "b/root", "a1/a" })
                {
                    string name = n.Split('/')[0], parent = n.Split('/')[1];
                    var node = new ProjectTreeNode { Id = Guid.NewGuid(), NodeId = name, ParentId = parent, NodeName = name, OrderId = nodes.Count, TypeId = 30, ProjectId = "P0" };
                    mge.NodesMge.Add(new DbProjectNodes { Id = node.Id.ToString(), NodeId = name, ParentId = parent, NodeName = name, OrderId = node.OrderId, TypeId = 30, ProjectId = "P0" });
                    nodes.Add(name, node);
                }
                mge.DatasMge.Add(new DbProjectDatas { Id = "d1", NodeId = nodes["a1"].Id.ToString(), DataName = "a1", CellPath = "d1.cll" });
            }
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(file), PathConst.DataResource, "d1.cll"), "sheet of a1");
            return nodes;
        }

        private static string Tree(IProjectMge mge, string parentId) =>
            string.Join(",", mge.GetCldTreeNodes(parentId).Select(n => n.NodeName + (n.HasChildren ? "(" + Tree(mge, n.NodeId) + ")" : "")));

        [Fact]
        public void ProjectNode_IsRenamedMovedAndDeletedWithItsSubtree()
        {
            string file = Path.Combine(TestFiles.NewDir(), "p.zlp");
            var nodes = NewProject(file);
            var op = new ProjectOperation();
            op.OpenProject(file);

            op.ProjectMge.UpdateProjectNode(nodes["b"].Id.ToString(), "b2");
            var b = nodes["b"];
            b.ParentId = "a";
            b.OrderId = 4;
            Assert.True(op.UpdateProjectNode(new List<ProjectTreeNode> { b }));
            Assert.Equal("a(a1,b2)", Tree(op.ProjectMge, "root"));

            op.DeleteProjectNode(nodes["a"]);
            Assert.Equal("", Tree(op.ProjectMge, "root"));
            Assert.Single(op.ProjectMge.NodesMge.Get(n => true));
            Assert.Empty(op.ProjectMge.DatasMge.Get(d => true));
            op.ProjectMge.Dispose();
        }

        /// <summary>
        /// Renaming a folder (ProjectRightKeyViewModel.Rename) runs in one transaction: the folder, each
        /// child it finds with the node manager's GetChildNodes under the folder's name, and the data
        /// rows of the folder, whose cell data is written back.
        /// </summary>
        [Fact]
        public void FolderRename_RenamesItsChildrenInOneTransaction()
        {
            string file = Path.Combine(TestFiles.NewDir(), "p.zlp");
            var nodes = NewProject(file);
            var op = new ProjectOperation();
            op.OpenProject(file);
            op.ProjectMge.DatasMge.Add(new DbProjectDatas { Id = "d2", NodeId = nodes["a"].Id.ToString(), DataName = "a", CellPath = "d2.cll" });

            op.ProjectMge.BeginTransation();
            op.ProjectMge.UpdateProjectNode(nodes["a"].Id.ToString(), "楼");
            foreach (var child in op.ProjectMge.NodesMge.GetChildNodes("a").ToList())
            {
                op.ProjectMge.UpdateProjectNode(child.Id, "楼_" + child.NodeName);
            }
            var data = op.ProjectMge.GetAllProjectDataByNodeId(nodes["a"].Id.ToString(), false).Single();
            data.CellData = "[]";
            op.ProjectMge.UpdateCellDataByData(data);
            op.ProjectMge.Commit();

            Assert.Equal("楼(楼_a1),b", Tree(op.ProjectMge, "root"));
            Assert.Equal("[]", op.ProjectMge.DatasMge.Get("d2").CellData);
            op.ProjectMge.Dispose();
        }

        /// <summary>
        /// Packing copies the project folder to a temp folder named after the project and compresses that
        /// (ProjectBackupTimerOper.ZipProject); unpacking extracts the archive into a folder of that name
        /// (RecoveryProject), where the project is opened again.
        /// </summary>
        [Fact]
        public void PackedProject_UnpacksToTheSameTree()
        {
            string dir = TestFiles.NewDir();
            string file = Path.Combine(dir, "work", "p.zlp");
            NewProject(file);
            string tree;
            using (var mge = new ProjectDbContext(file))
            {
                tree = Tree(mge, "root");
            }

            FileHelper.CopyDir(Path.GetDirectoryName(file), Path.Combine(dir, "temp", "p"));
            string archive = Path.Combine(dir, "backup", "p.zpj");
            var zip = new SharpCompressHelper();
            Assert.True(zip.CompressDirectory(Path.Combine(dir, "temp", "p"), archive) > 0);
            zip.DeCompressFileWithDir(archive, Path.Combine(dir, "restored", "p"));

            var op = new ProjectOperation();
            op.OpenProject(Path.Combine(dir, "restored", "p", "p.zlp"));
            Assert.Equal("a(a1),b", tree);
            Assert.Equal(tree, Tree(op.ProjectMge, "root"));
            Assert.Equal("sheet of a1", File.ReadAllText(Path.Combine(op.GetProjectDataDir(), op.ProjectMge.DatasMge.Get("d1").CellPath)));
            op.ProjectMge.Dispose();
        }
    }
}
