using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using FenleVio.Data;
using FenleVio.DLLImportInterface;
using FenleVio.QDDE;
using RevitHost;
using VeldeVo.Common.CommonClass;
using VeldeVo.MainModel.EntData;
using VeldeVo.MainModel.EntData.CalcModel;
using VeldeVo.MainModel.EntData.Civil5D;
using VeldeVo.MainModel.Service;
using Xunit;

namespace FenleVio.Tests
{
    public class QddeTests
    {
        private class CalcItem
        {
            public string Calitemid { get; set; }
            public string CalitemName { get; set; }
        }

        /// <summary>
        /// The civil QDDE export: the project's quantities, less the deduction its rule names, land on the exported components.
        /// </summary>
        [Fact]
        public void TheCivilQddeExportDeductsByTheRuleAndKeepsTheExportedComponents()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fenlevio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Document doc = SampleModel.Build(new Application("2018"), false);
            doc.SaveAs(Path.Combine(dir, "办公楼.rvt"));
            var uiapp = new UIApplication(doc.Application);
            uiapp.ActivateDocument(doc);
            List<Wall> walls = new FilteredElementCollector(doc).OfClass(typeof(Wall)).Cast<Wall>().ToList();
            string Hex(Element e) => e.Id.IntegerValue.ToString("X");

            // The exported model: walls 0 and 1 are entities of component 103 (a masonry wall, 101) on floor 1.
            string pbim = Path.Combine(dir, "土建.pbim");
            Assert.Equal(0, CSDataSetExportInterface.ConnectDataBase(dir, pbim));
            int comId = 103, err = 0;
            CSDataSetExportInterface.RegGjAz("常规 - 200mm", 101, 1, "", new List<ParmInfo>(), ref comId);
            foreach (Wall w in walls.Take(2))
            {
                var parms = new CBim_DetailParmMap();
                CSDataSetExportInterface.AddSimEntInfo(1, 101, comId, w.Id.IntegerValue.ToString(), ref parms, ref err, false);
            }
            CSDataSetExportInterface.DisConnectDataBase();

            // The project's results (hex handles): wall 0 has a rule (101 + "01") deducting its sprinkler record; wall 1's item has
            // no rule; wall 3 was not exported.
            string project = Path.Combine(dir, "project.pmdb");
            PmSQLiteTable.Write(project, "pm_qddedata", new[] {
                new PmExportQDDEData { Handle = Hex(walls[0]), ComType = 101, Calitemid = "0101", QDDECode = "010401003", Quantity = 12.5, Unit = "m3" },
                new PmExportQDDEData { Handle = Hex(walls[1]), ComType = 101, Calitemid = "0201", QDDECode = "011201001", Quantity = 8, Unit = "m2" },
                new PmExportQDDEData { Handle = Hex(walls[3]), ComType = 101, Calitemid = "0101", QDDECode = "010401003", Quantity = 5, Unit = "m3" } }, true);
            PmSQLiteTable.Write(project, "pm_swldata", new[] { new PmExportQDDEData { Handle = Hex(walls[0]), CalitemName = "砌体扣减", Quantity = 2.5 } }, true);
            PmSQLiteTable.Write(project, "pm_calcitem", new[] { new CalcItem { Calitemid = "0101", CalitemName = "砌体墙体积" } }, true);
            PmSQLiteTable.Write(project, "pm_gjjminfo", new[] { new Gjjminfo5D { Cadhandle = Hex(walls[0]), Dibg = "-0", Dingbg = "3000", Floorid = 1 } }, true);
            ConfigPathManager.SysdataDBBase = Path.Combine(dir, "sysdata.pmdb");
            PmSQLiteTable.Write(ConfigPathManager.SysdataDBBase, "swlcomcalcrule", new[] { new SwlComCalcRuleData { ParmId = "10101", CalcProject = "砌体扣减" } }, true);

            Qdde.ExportTJQdde(pbim, uiapp);

            var rows = PmSQLiteTable.Read<PmExportQDDEData>(pbim, "pmaz_com_qdde").OrderBy(r => r.Calitemid).ToList();
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { walls[0].Id.IntegerValue.ToString(), walls[1].Id.IntegerValue.ToString() }, rows.Select(r => r.Handle));
            Assert.All(rows, r => Assert.Equal(103, r.ComId));
            Assert.Equal(12.5 - 2.5, rows[0].subQuantity, 9);
            Assert.Equal("砌体墙体积", rows[0].CalitemName);
            Assert.Equal(0, rows[1].subQuantity, 9);
            Assert.Equal(2, PmSQLiteTable.Read<PmExportQDDEData>(pbim, "swlresult5D").Count);
            Gjjminfo5D jm = PmSQLiteTable.Read<Gjjminfo5D>(pbim, "gjjminfo5d").Single();
            Assert.Equal(walls[0].Id.IntegerValue.ToString(), jm.Cadhandle);
            Assert.Equal(new object[] { 103, "0", "3000" }, new object[] { jm.Comid, jm.Dibg, jm.Dingbg });
        }

        /// <summary>
        /// The civil export command: the walls, floor, column, door, window, stairs and roof become components by the mapping rules.
        /// </summary>
        [Fact]
        public void TheCivilExportWritesTheComponentsByTheMappingRules()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fenlevio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Document doc = SampleModel.Build(new Application("2018"), false);
            doc.SaveAs(Path.Combine(dir, "办公楼.rvt"));
            var uiapp = new UIApplication(doc.Application);
            uiapp.ActivateDocument(doc);
            string pbim = Path.Combine(dir, "土建.pbim");
            string message = "";
            using (new DialogUser(new Queue<string>(new[] { pbim })))
            {
                Assert.Equal(Result.Succeeded, new Main.RevitExportUI().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            }
            var types = PmSQLiteTable.Select(pbim, "components", "select ComType, count(*) as n from components group by ComType").Rows.Cast<System.Data.DataRow>()
                .ToDictionary(r => Convert.ToInt32(r[0]), r => Convert.ToInt32(r[1]));
            Assert.Equal(new Dictionary<int, int> { { 101, 1 }, { 201, 1 }, { 301, 1 }, { 302, 1 }, { 401, 1 }, { 402, 1 }, { 601, 1 } }, types);
            Assert.Equal(10, PmSQLiteTable.Select(pbim, "gjindexinfo", "select * from gjindexinfo").Rows.Count);
            // The model had no project GUID: the export made one, kept it in the model and wrote it as the projectguid.
            string guid = VeldeVo.Common.RevitClass.DocumentGuidControl.GetGuid(doc);
            Assert.NotEmpty(guid);
            Assert.Equal(guid, PmSQLiteTable.Select(pbim, "ProjectCode", "select ParmValue from ProjectCode where ParmName = 'projectguid'").Rows[0][0]);
        }
    }
}
