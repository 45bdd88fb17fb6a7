using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PmOutPutEnt3d;
using RevitHost;
using VeldeVo.MainModel.Service;
using VeldeVo.TORMEZO.Data;
using VeldeVo.TORMEZO.HoopsShow;
using MajorType = VeldeVo.TORMEZO.HoopsShow.Enums.MajorType;
using VeldeVo.TORMEZO.HoopsShow.Service;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Model;
using Xunit;

namespace VeldeVo.HoopsShow.Tests
{
    public class HoopsShowTests
    {
        // A model database file made by the test, opened the way the viewers open it.
        static DbHelper NewDb(string sql, out string path)
        {
            path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            using (var conn = new SQLiteConnection("Data source=" + path))
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            return new DbHelper("System.Data.SQLite", "Data source=" + path);
        }

        static DbHelper Model(string version, bool withShowEntTable)
        {
            string path;
            return NewDb("create table ProjectCode(ParmName text, ParmValue text); insert into ProjectCode values('AppID','8'),('DefVersion','" + version + "');"
                + (withShowEntTable ? "create table showenttable(id int primary key, proid int, gjid int, buffer blob);" : ""), out path);
        }

        [Fact]
        public void ProxyOpensModelsBelowVersion2InTheOldViewerUnlessTheyHoldShowEntTable()
        {
            // HoopViewProxy.Load takes the old viewer below 2, the current one from 2 on.
            Assert.Equal(1, HoopsModelVersion.Get(Model("1", false)));
            Assert.Equal(2, HoopsModelVersion.Get(Model("1", true)));
            Assert.Equal(3, HoopsModelVersion.Get(Model("3", false)));
        }

        [Fact]
        public void ExplorerStartWindowIsWhereTheAppsStartupUriLooksForIt()
        {
            // App.xaml's StartupUri "ExplorerMainWindow.xaml" is looked up as explorermainwindow.baml
            // at the root of the program's resources.
            Assembly explorer = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VeldeVo.PBIM.Explorer.exe"));
            using (var resources = new ResourceReader(explorer.GetManifestResourceStream("VeldeVo.PBIM.Explorer.g.resources")))
            {
                Assert.Contains("explorermainwindow.baml", resources.Cast<DictionaryEntry>().Select(r => (string)r.Key));
            }
        }

        [Fact]
        public void ModelExportedByTheAddInOpensThroughTheProxysLoadPath()
        {
            // 053's export of a wall with its floors, as 040's commands run it in the example host.
            Document doc = new Application("2018").NewProjectDocument("");
            Level level = doc.AddLevel("1F", 0);
            WallType type = doc.AddWallType("常规 - 300mm", 1);
            Element wall = doc.AddWall(type, level, new XYZ(0, 0, 0), new XYZ(10, 0, 0), 10).SetName(type.Name);
            View3D view = doc.AddView3D("{三维}");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pbim");
            var export = new CPMModelExport { m_view3d = view };
            export.SetData(doc, path, true, 2, "", false, false);
            export.BuildFloorInfo(doc, null, 0);
            new CustomExporter(doc, export) { IncludeGeometricObjects = false }.Export(view);
            PMOutPutInterface.FinishOutPut();

            // The QDDE export then stamps the program that wrote it (3, the CAD host).
            MainModelServerFactory.GetOterDB(path).ModifiyProjectCodeAppId("3");

            // HoopViewProxy.Load picks the current viewer; its view model then opens the model.
            var db = new DbHelper("System.Data.SQLite", "Data source=" + path);
            Assert.Equal(2, HoopsModelVersion.Get(db));
            var service = new HoopsModelService();
            Assert.Equal(3, service.ReadAppId(db));
            bool isNeedPreProcess = false, isNeedProcessWorkseg = false;
            service.InitDataBase(0, 1, path, null, path + ".cache", path + ".slave", ref isNeedPreProcess, ref isNeedProcessWorkseg);
            Assert.True(isNeedPreProcess);
            Assert.Equal(1, service.GetMaxVer());
            service.InitOperData(path);
            Assert.Equal(new[] { "1F" }, service.GetShowFloors().Select(f => f.ItemName));
            Assert.Contains("常规 - 300mm(3000001)", service.GetShowComTypesByMajorType(MajorType.All).Select(t => t.ItemName));

            // The explorer's double click asks for the attributes of the entity, the host's search
            // highlights it by its handle.
            var attrs = service.GetEntObjAttrs(1);
            Assert.Equal(Tuple.Create("构件名称", "常规 - 300mm", "构件信息"), attrs[0]);
            Assert.Contains(attrs, a => a.Item1 == "楼层" && a.Item2.StartsWith("F1F/"));
            Assert.Equal(new[] { "1" }, service.GetComEntHighLight(new List<string> { wall.Id.IntegerValue.ToString() }, 1));
        }

        // The sample model of the example host (with its MEP part), saved, as the active document.
        static UIApplication SampleApp(bool mep, out string dir)
        {
            dir = Path.Combine(Path.GetTempPath(), "hoopsshow-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Document doc = SampleModel.Build(new Application("2018"), false);
            if (mep)
            {
                SampleModel.AddMep(doc);
            }
            doc.SaveAs(Path.Combine(dir, "办公楼.rvt"));
            var uiapp = new UIApplication(doc.Application);
            uiapp.ActivateDocument(doc);
            return uiapp;
        }

        // HoopViewProxy.Load's version check, then its view model's load: floors, type filter and the double-click
        // attributes of the entity of the element.
        static List<Tuple<string, string, string>> OpenAsTheProxy(string path, Element element, out List<string> floors, out List<string> types)
        {
            Assert.Equal(2, HoopsModelVersion.Get(new DbHelper("System.Data.SQLite", "Data source=" + path)));
            var service = new HoopsModelService();
            bool isNeedPreProcess = false, isNeedProcessWorkseg = false;
            service.InitDataBase(0, 1, path, null, path + ".cache", path + ".slave", ref isNeedPreProcess, ref isNeedProcessWorkseg);
            Assert.Equal(1, service.GetMaxVer());
            service.InitOperData(path);
            floors = service.GetShowFloors().Select(f => f.ItemName).ToList();
            types = service.GetShowComTypesByMajorType(MajorType.All).Select(t => t.ItemName).ToList();
            string objId = service.GetComEntHighLight(new List<string> { element.Id.IntegerValue.ToString() }, 1).Single();
            return service.GetEntObjAttrs(int.Parse(objId));
        }

        [Fact]
        public void CivilModelExportedBy052OpensThroughTheProxysLoadPath()
        {
            // 052's civil export command as the example host runs it (the file dialog answered with the model path).
            UIApplication uiapp = SampleApp(false, out string dir);
            string pbim = Path.Combine(dir, "土建.pbim"), message = "";
            using (new DialogUser(new Queue<string>(new[] { pbim })))
            {
                Assert.Equal(Result.Succeeded, new FenleVio.Main.RevitExportUI().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            }
            Wall wall = new FilteredElementCollector(uiapp.ActiveUIDocument.Document).OfClass(typeof(Wall)).Cast<Wall>().First();

            var attrs = OpenAsTheProxy(pbim, wall, out List<string> floors, out List<string> types);
            Assert.Equal(new[] { "1F", "2F" }, floors);
            Assert.Contains("砌体墙", types);
            Assert.Equal(Tuple.Create("大类/小类", "墙/砌体墙", "构件信息"), attrs[1]);
            Assert.Contains(attrs, a => a.Item1 == "楼层" && a.Item2.StartsWith("F1F/"));
            // Its parameters: the component type (4) among them.
            Assert.Contains(attrs, a => a.Item1 == "4" && a.Item2 == "101");
        }

        [Fact]
        public void MepModelExportedBy051OpensThroughTheProxysLoadPath()
        {
            // 051's MEP export as the example host runs it, then its report step (052's QDDE export stamps the AppID).
            UIApplication uiapp = SampleApp(true, out string dir);
            string pbim = Path.Combine(dir, "安装.pbim");
            using (new DialogUser(new Queue<string>(new[] { pbim })))
            {
                Assert.Equal(Result.Succeeded, new CyreFen.BimMepExport(new ExternalCommandData(uiapp)).Run());
            }
            FenleVio.QDDE.Qdde.ExportQdde(pbim, uiapp);
            Assert.Equal(3, new HoopsModelService().ReadAppId(new DbHelper("System.Data.SQLite", "Data source=" + pbim)));
            Element pipe = new FilteredElementCollector(uiapp.ActiveUIDocument.Document).OfClass(typeof(Autodesk.Revit.DB.Plumbing.Pipe)).First();

            var attrs = OpenAsTheProxy(pbim, pipe, out List<string> floors, out List<string> types);
            Assert.Equal(new[] { "1F", "2F" }, floors);
            Assert.Contains("给水管", types);
            Assert.Equal(Tuple.Create("大类/小类", "给水/给水管", "构件信息"), attrs[1]);
            Assert.Contains(attrs, a => a.Item1 == "楼层" && a.Item2.StartsWith("F1F/"));
            // Its parameters: the system of the pipe (50027) among them.
            Assert.Contains(attrs, a => a.Item1 == "50027" && a.Item2 == "给水系统");
        }

        [Fact]
        public void WorkSegmentFilterHoldsOnlyTheSegmentsOfWorkSegmentTypes()
        {
            // BasementEnt_X also holds rows of other component types (a wall, 101) beside the
            // civil (818) and MEP (5001) work segments.
            var service = new HoopsModelService();
            service.ShowWorksegments = new List<ModelBasementEntX>
            {
                new ModelBasementEntX { ComName = "未分区", ComType = 818 },
                new ModelBasementEntX { ComName = "一区", ComType = 101 },
                new ModelBasementEntX { ComName = "二区", ComType = 5001 }
            };
            var segments = service.GetShowWorkSegmentsByMajorType(MajorType.All);
            Assert.Equal(new[] { "土建", "安装", "未分区", "二区" }, segments.Select(s => s.ItemName));
            Assert.Equal(new[] { 1, 3, 4, 5 }, segments.Select(s => s.ItemID));
        }

        [Fact]
        public void OldViewerFindsTheEntitiesOfHandlesOnTheFloorShown()
        {
            string path;
            DbHelper db = NewDb(@"create table Floor(ID int primary key, ShowID int, LCMC text);
                insert into Floor values(5,2,'2F'),(6,3,'3F');
                create table SimFloor_5(ObjID int, ComID int, Handle text);
                insert into SimFloor_5 values(77,1,'1A'),(78,1,'1B'),(79,2,'1C');", out path);

            int floorId = new DaoFloor(db).GetFloorIDByShowID(2);
            Assert.Equal(5, floorId);
            Assert.Equal(new[] { "77", "79" }, new DaoSimFloorX(db).GetFloorIDListByHanldes(new[] { "1C", "1A", "9Z" }.ToList(), floorId.ToString()).OrderBy(s => s));
        }

        static void WriteString(BinaryWriter w, string text)
        {
            byte[] bytes = Encoding.GetEncoding("gb2312").GetBytes(text);
            w.Write(bytes.Length);
            w.Write(bytes);
        }

        [Fact]
        public void OldViewerSavesTheDividedComponentsOfTheRendererToTheSlave()
        {
            string modelPath, slavePath;
            DbHelper model = NewDb("create table SimFloorEnt_5(ID int, ObjID int, Tag int, EntInfo blob);", out modelPath);
            NewDb("create table t(a int); drop table t;", out slavePath);

            // The renderer's result file: one record, floor 5, object 77 (rev 3, major 1) cut into
            // two pieces in work segments 4 and -1.
            var payload = new MemoryStream();
            using (var w = new BinaryWriter(payload))
            {
                w.Write((short)0);
                w.Write(0);
                WriteString(w, "0,0,0");
                w.Write(1);
                w.Write(5);
                w.Write(2);
                w.Write(101);
                WriteString(w, "5_77_0_3_1");
                foreach (int seg in new[] { 4, -1 })
                {
                    w.Write(seg + 10);
                    w.Write(seg);
                    w.Write(2);
                    w.Write(new byte[] { 1, 2 });
                }
            }
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "beforecalbasement.dat");
            byte[] record = payload.ToArray();
            using (var w = new BinaryWriter(File.Create(file)))
            {
                w.Write(record.Length);
                w.Write(record);
            }
            long saved = 0;

            DbHelper slave = new WorkSegmentService(model, null).SavePreProcResult(slavePath, modelPath,
                new[] { new ItemObject { ItemID = 5 }, new ItemObject { ItemID = 6 } }, true, (len, total) => saved = len);

            Assert.False(File.Exists(file));
            Assert.Equal(record.Length, saved);
            // The viewer's highlight finds the major and work segment of the object there.
            Assert.Equal(Tuple.Create(1, 4), new CompentEntService().GetEntMajorAndWorkSeg(5, "77", slave));
            var rows = slave.ExecuteDataSet(System.Data.CommandType.Text, "select ObjID, Tag, WorkSegmentID, Rev, ComType from SimFloorEnt_5 order by ID").Tables[0].Rows;
            Assert.Equal(new object[] { 77, 14, 4, 3, 101 }, rows[0].ItemArray.Select(Convert.ToInt32).Cast<object>().ToArray());
            Assert.Equal(new object[] { 77, 9, 0, 3, 101 }, rows[1].ItemArray.Select(Convert.ToInt32).Cast<object>().ToArray());
            Assert.False(slave.IsExist("SimFloorEnt_6"));
        }
    }
}
