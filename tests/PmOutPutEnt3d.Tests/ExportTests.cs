using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using PmOutPutEnt3d;
using Xunit;

namespace PmOutPutEnt3d.Tests
{
    public class ExportTests
    {
        [Fact]
        public void ExportWritesTheWallWithItsBoxInMillimetresAndItsMaterial()
        {
            var app = new Application("2018");
            Document doc = app.NewProjectDocument("");
            Level level = doc.AddLevel("1F", 0);
            Material brick = doc.AddMaterial("砖", new Color(178, 34, 34));
            WallType type = doc.AddWallType("常规 - 300mm", 1);
            doc.AddWall(type, level, new XYZ(0, 0, 0), new XYZ(10, 0, 0), 10, brick).SetName(type.Name);
            doc.AddView3D("{三维}");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pbim");

            string err = "";
            Assert.True(new OutPutEnt3d().DoOutPutEnt(doc, null, path, ref err));

            using (var conn = new SQLiteConnection("Data Source=" + path))
            {
                conn.Open();
                var rows = Query(conn, "select c.ComName, c.ComType, s.buffer from components c join gjindexinfo g on g.comid = c.ID join showenttable s on s.gjid = g.id");
                object[] wall = Assert.Single(rows);
                Assert.Equal("常规 - 300mm", wall[0]);
                // The category (墙) is base type 3000000; the wall's type is its first sub-type.
                Assert.Equal(3000001L, Convert.ToInt64(wall[1]));

                // One shell per face of the box: 6 faces of 2 triangles, points in feet with scale 304.8.
                List<string[]> shells = ((string)wall[2]).Split('\n').Select(l => l.Split('\t')).ToList();
                Assert.Equal(6, shells.Count);
                var points = new HashSet<string>();
                foreach (string[] shell in shells)
                {
                    Assert.Equal("CShellStruct", shell[0]);
                    Assert.Equal("304.8", shell[2]);
                    Assert.Equal(8, shell[4].Split(',').Length);
                    double[] xyz = shell[3].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture) * 304.8).ToArray();
                    for (int i = 0; i < xyz.Length; i += 3)
                        points.Add(string.Format(CultureInfo.InvariantCulture, "{0:0.#},{1:0.#},{2:0.#}", xyz[i], xyz[i + 1], xyz[i + 2]));
                }
                var corners = from x in new[] { "0", "3048" } from y in new[] { "-152.4", "152.4" } from z in new[] { "0", "3048" } select x + "," + y + "," + z;
                Assert.Equal(corners.OrderBy(c => c), points.OrderBy(c => c));

                // Every face shows the wall's material.
                Assert.Single(shells.Select(s => s[1]).Distinct());
                object[] material = Assert.Single(Query(conn, "select name, red, green, blue from materialinfo where id = " + shells[0][1]));
                Assert.Equal(new object[] { "砖", 178L, 34L, 34L }, material.Select(v => v is string ? v : (object)Convert.ToInt64(v)));
            }
        }

        [Fact]
        public void AModelWithoutA3DViewIsRefusedWithItsMessage()
        {
            Document doc = new Application("2018").NewProjectDocument("");
            doc.AddLevel("1F", 0);
            string err = "";
            Assert.False(new OutPutEnt3d().DoOutPutEnt(doc, null, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pbim"), ref err));
            Assert.Equal("Revit没有默认三维实体", err);
        }

        [Fact]
        public void TheFamilyFileExportTypesTheWallByItsCategoryAndName()
        {
            var app = new Application("2018");
            Document doc = app.NewProjectDocument("");
            Level level = doc.AddLevel("1F", 0);
            WallType type = doc.AddWallType("常规 - 300mm", 1);
            doc.AddWall(type, level, new XYZ(0, 0, 0), new XYZ(10, 0, 0), 10, doc.AddMaterial("砖", new Color(178, 34, 34))).SetName(type.Name);
            View3D view = doc.AddView3D("{三维}");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pbim");

            // As the exam's answer export runs it.
            var export = new CPMModelExportForRfaFile { m_view3d = view };
            export.SetData(doc, path, true, 2, "", false, false);
            new CustomExporter(doc, export) { IncludeGeometricObjects = false, ShouldStopOnError = false }.Export(view);
            PMOutPutInterface.FinishOutPut();

            using (var conn = new SQLiteConnection("Data Source=" + path))
            {
                conn.Open();
                // Typed under its category (墙, 3000000), not under 其他.
                object wall = Assert.Single(Query(conn, "select c.ComType from components c join gjindexinfo g on g.comid = c.ID"))[0];
                Assert.Equal(3000001L, Convert.ToInt64(wall));
            }
        }

        private static List<object[]> Query(SQLiteConnection conn, string sql)
        {
            var rows = new List<object[]>();
            using (var cmd = new SQLiteCommand(sql, conn))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            return rows;
        }
    }
}
