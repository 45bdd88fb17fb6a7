using System;
using System.IO;
using System.Linq;
using VeldeVo.ZL.Architecture.Function;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.Tests;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.GARTEREL.Pack;
using Xunit;

namespace VeldeVo.ZL.Architecture.Tests
{
    public class CatalogTests
    {
        private static DbProjectArchitectureCatalog Catalog(string id, string parentNodeId, int orderId, int typeId) =>
            new DbProjectArchitectureCatalog { Id = id, NodeId = "n" + id, ParentId = parentNodeId, NodeName = id, OrderId = orderId, TypeId = typeId, ProjectId = "p" };

        [Fact]
        public void DeletedSection_TakesItsSubtreeAndPartsAndHandsOnTheNextSibling()
        {
            using (var db = new ProjectDbContext(TestDb.NewFile()))
            {
                db.ArchitectureCatalogMge.AddRange(new[]
                {
                    Catalog("root", "00000000-0000-0000-0000-000000000000", 1, 1),
                    Catalog("s1", "nroot", 1, 30), Catalog("sub", "ns1", 1, 31), Catalog("entry", "nsub", 1, 33),
                    Catalog("s2", "nroot", 2, 30)
                });
                db.ArchitecturePartsMge.AddRange(new[]
                {
                    new DbProjectArchitectureParts { Id = "part1", ArchitectureId = "entry", PartName = "墙" },
                    new DbProjectArchitectureParts { Id = "part2", ArchitectureId = "s2", PartName = "柱" }
                });

                Assert.Equal("s2", new ArchitetureDbOper(db).DeleteCatalog("s1"));

                Assert.Equal(new[] { "root", "s2" }, db.ArchitectureCatalogMge.Entities.Select(c => c.Id).OrderBy(i => i));
                Assert.Equal(new[] { "part2" }, db.ArchitecturePartsMge.Entities.Select(p => p.Id));
            }
        }

        /// <summary>
        /// The capacity commands open a template's cell configuration and release it when done; the
        /// working copy unpacked beside the cell file goes with it.
        /// </summary>
        [Fact]
        public void CellConfig_ReleasesTheUnpackedCopyOfItsCellFile()
        {
            var builder = AopClassBuilder.GetInstance();
            builder.RegisterTypeAsImplement<PMCell, IPMCell>("WinCell");
            builder.Build();
            string dir = Path.Combine(Path.GetDirectoryName(TestDb.NewFile()), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var cell = new PMCell();
            using (var stream = new MemoryStream())
            {
                cell.New(stream);
                cell.LoadData(stream.ToArray());
            }
            cell.Save(Path.Combine(dir, "t.cll"));
            string packFile = CellPack.Create(Path.Combine(dir, "t.cll"));

            using (new CellConfigOper(packFile))
            {
                Assert.True(Directory.Exists(Path.Combine(dir, ".celldata", "t")));
            }
            Assert.False(Directory.Exists(Path.Combine(dir, ".celldata", "t")));
        }
    }
}
