using System.IO;
using System.Linq;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class ProjectTreeTests
    {
        [Fact]
        public void NewProject_TakesChildNodesInOrderUnderTheirParent()
        {
            string file = Path.Combine(TestFiles.NewDir(), "project", "p.db");
            Assert.Equal(1, ProjectOperation.CreateProject(file));
            Assert.Equal(-1, ProjectOperation.CreateProject(file));
            Assert.True(Directory.Exists(Path.Combine(Path.GetDirectoryName(file), VeldeVo.ZL.Library.IO.PathConst.DataResource)));

            using (var mge = new ProjectDbContext(file))
            {
                var op = new ProjectOperation(mge, null);
                mge.ProjectTreeMge.Add(new DbProjectProjectTree { Id = "P0", NodeId = "root", ProjectName = "主工程", TypeId = 1 });
                mge.NodesMge.Add(new DbProjectNodes { Id = "root", NodeId = "root", NodeName = "主工程", ProjectId = "P0", TypeId = 1, PackId = "pack" });

                var trees = new[]
                {
                    new DbProjectProjectTree { Id = "P1", ParentId = "P0", ProjectName = "一号楼", TypeId = 2 },
                    new DbProjectProjectTree { Id = "P2", ParentId = "P0", ProjectName = "二号楼", TypeId = 2 }
                };
                var nodes = op.CreateProjectNodes(trees);
                mge.NodesMge.AddRange(nodes.ToArray());

                Assert.Equal(new[] { "一号楼", "二号楼" }, nodes.Select(n => n.NodeName));
                Assert.All(nodes, n => Assert.Equal("root", n.ParentId));
                Assert.All(nodes, n => Assert.Equal("pack", n.PackId));
                Assert.Equal(new[] { 1, 2 }, nodes.Select(n => n.OrderId));
                Assert.All(nodes, n => Assert.Equal(NodeType.Project, n.TypeId));
            }
        }
    }
}
