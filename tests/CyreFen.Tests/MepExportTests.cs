using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using FenleVio.QDDE;
using RevitHost;
using VeldeVo.MainModel.EntData.CalcModel;
using VeldeVo.MainModel.Service;
using VeldeVo.MepProject.EntData;
using Xunit;

namespace CyreFen.Tests
{
    public class MepExportTests
    {
        /// <summary>
        /// The sample model with its MEP part (two DN100 water pipes of 10 ft, a wash basin at the first pipe, an 18 ft duct), saved in a new folder.
        /// </summary>
        internal static UIApplication Model(out string dir)
        {
            dir = Path.Combine(Path.GetTempPath(), "cyrefen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Document doc = SampleModel.Build(new Application("2018"), false);
            SampleModel.AddMep(doc);
            doc.SaveAs(Path.Combine(dir, "办公楼.rvt"));
            var uiapp = new UIApplication(doc.Application);
            uiapp.ActivateDocument(doc);
            return uiapp;
        }

        /// <summary>
        /// BimMepExport as the add-in runs it: levels confirmed, export clicked, the file chosen.
        /// </summary>
        internal static string Export(UIApplication uiapp, string dir)
        {
            string pbim = Path.Combine(dir, "安装.pbim");
            using (new DialogUser(new Queue<string>(new[] { pbim })))
            {
                Assert.Equal(Result.Succeeded, new BimMepExport(new ExternalCommandData(uiapp)).Run());
            }
            return pbim;
        }

        private static List<string[]> Rows(string db, string sql)
        {
            var rows = new List<string[]>();
            using (var c = new SQLiteConnection("Data Source=" + db))
            {
                c.Open();
                using (var r = new SQLiteCommand(sql, c).ExecuteReader())
                    while (r.Read()) rows.Add(Enumerable.Range(0, r.FieldCount).Select(i => Convert.ToString(r.GetValue(i), System.Globalization.CultureInfo.InvariantCulture)).ToArray());
            }
            return rows;
        }

        [Fact]
        public void TheMepExportWritesThePipesWithTheirTypeEndsAndSize()
        {
            UIApplication uiapp = Model(out string dir);
            string pbim = Export(uiapp, dir);
            var pipes = new FilteredElementCollector(uiapp.ActiveUIDocument.Document).OfClass(typeof(Autodesk.Revit.DB.Plumbing.Pipe)).ToElementIds().ToList();

            // Both pipes are entities of one water-pipe component (511) on floor 1; the basin takes the water system (501) from its pipe.
            var entities = Rows(pbim, "select g.handle, c.ComType, c.FloorID, c.ComName from gjindexinfo g join components c on c.ID = g.comid");
            Assert.Equal(new[] { "511", "511" }, pipes.Select(id => entities.Single(e => e[0] == id.IntegerValue.ToString())[1]));
            Assert.All(entities.Where(e => e[1] == "511"), e => Assert.Equal("1", e[2]));
            Assert.Contains(entities, e => e[3] == "洗脸盆" && e[1] == "501");
            Assert.Contains(entities, e => e[3] == "矩形风管" && e[1] == "514");

            // The first pipe: from (2,2,8) ft to (12,2,8) ft in mm, 100 mm wide, in the water supply system.
            var parms = Rows(pbim, "select pn.name, pv.name from gjparminfo d join parmtextid pn on pn.id = d.parmnameid join parmtextid pv on pv.id = d.parmvalueid"
                + " join gjindexinfo g on g.id = d.gjid where g.handle = '" + pipes[0].IntegerValue + "'")
                .ToDictionary(p => p[0], p => p[1]);
            Assert.Equal(new[] { 609.6, 609.6, 2438.4 }, parms["20004"].Split(',').Select(double.Parse).Select(v => Math.Round(v, 6)));
            Assert.Equal(new[] { 3657.6, 609.6, 2438.4 }, parms["20005"].Split(',').Select(double.Parse).Select(v => Math.Round(v, 6)));
            Assert.Equal(100, double.Parse(parms["40043"]), 6);
            Assert.Equal("给水系统", parms["50027"]);
            Assert.Equal(new[] { "1F", "2F" }, Rows(pbim, "select LCMC from floor order by ID").Select(r => r[0]));
        }

        [Fact]
        public void AFixtureWithoutLevelGoesToTheFloorOfItsHeightAndOneBelowAllFloorsIsSkipped()
        {
            UIApplication uiapp = Model(out string dir);
            Document doc = uiapp.ActiveUIDocument.Document;
            // Two more basins with no level: one at 12 ft (2F is at 10 ft), one at -3 ft (below 1F).
            FamilySymbol basin = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().Single(s => s.FamilyName == "洗脸盆");
            FamilyInstance upper = doc.AddFamilyInstance(basin, new XYZ(5, 5, 12), null);
            doc.AddFamilyInstance(basin, new XYZ(5, 8, -3), null);
            string pbim = Export(uiapp, dir);

            var entities = Rows(pbim, "select g.handle, c.FloorID, c.ComName from gjindexinfo g join components c on c.ID = g.comid");
            Assert.Equal("2", entities.Single(e => e[0] == upper.Id.IntegerValue.ToString())[1]);
            // The basin on 1F is still exported; the one below 1F is not.
            Assert.Equal(2, entities.Count(e => e[2] == "洗脸盆"));
        }

        [Fact]
        public void TheQddeExportGivesTheQuantitiesOfTheProjectRules()
        {
            UIApplication uiapp = Model(out string dir);
            string pbim = Export(uiapp, dir);
            // The project database: the sub-types in use and their rules (pipes by length, ducts by surface, basins by count).
            string project = Path.Combine(dir, "project.pmdb");
            PmSQLiteTable.Write(project, "pm_comtype", new[] { new PmComType { TypeCode = 501, Name = "给水", Level = 0 },
                new PmComType { TypeCode = 511, Name = "给水管", Level = 1 }, new PmComType { TypeCode = 514, Name = "风管", Level = 1 } }, true);
            PmSQLiteTable.Write(project, "pmaz_qdderule", new[] {
                new PmQDDERule { ComType = 511, Calitemid = "0101", CalitemName = "管道长度", QDDECode = "031001001", QDDEName = "镀锌钢管", Unit = "m" },
                new PmQDDERule { ComType = 514, Calitemid = "0201", CalitemName = "风管面积", QDDECode = "030702001", QDDEName = "碳钢通风管道", Unit = "m2" },
                new PmQDDERule { ComType = 501, Calitemid = "0301", CalitemName = "洗脸盆", QDDECode = "031004003", QDDEName = "洗脸盆", Unit = "组" } }, true);

            Qdde.ExportQdde(pbim, uiapp);

            var rows = PmSQLiteTable.Read<PmExportQDDEData>(pbim, "pmaz_com_qdde");
            // Pipes: 10 ft = 3.048 m each; the duct: 18 ft x 2 x (1.0 + 0.5) m; the basin is of type 501 (Level 0), which is not exported.
            Assert.Equal(new[] { 3.048, 3.048 }, rows.Where(r => r.QDDECode == "031001001").Select(r => Math.Round(r.Quantity, 6)));
            Assert.Equal(5.4864 * 3.0, rows.Single(r => r.QDDECode == "030702001").Quantity, 6);
            Assert.DoesNotContain(rows, r => r.QDDECode == "031004003");
            // Each row keeps the component id of its export-floor setting.
            var components = PmSQLiteTable.Rows<PmExportFloor>(PmSQLiteTable.Select(pbim, "gjindexinfo", "select handle as Handle, comid as ComId from gjindexinfo"));
            Assert.All(rows, r => Assert.Equal(components.Single(c => c.Handle == r.Handle).ComId, r.ComId));
        }
    }
}
