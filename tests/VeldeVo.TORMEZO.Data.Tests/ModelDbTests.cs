using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using VeldeVo.TORMEZO.Data;
using Xunit;

namespace VeldeVo.TORMEZO.Data.Tests
{
    public class ModelDbTests
    {
        // A model database file made by the test, opened the way the viewers open it.
        static DbHelper NewDb(string sql)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            using (var conn = new SQLiteConnection("Data source=" + path))
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            return new DbHelper("System.Data.SQLite", "Data source=" + path);
        }

        const string Components = @"
            create table Floor(ID int primary key, ShowID int, LCMC text, LCXZ text, CS int, CG text, LDMBG int);
            insert into Floor values(1,2,'2F','1',2,'3000',3000),(2,1,'1F','1',1,'3300',0),(3,3,'B1','2',-1,'3600',-3600);
            create table Components(ID int primary key, ComName text, FloorID int, ComType int, Volume int, ComParms blob,
                QddeData blob, VctorParms blob, ShowID int, Bz text, EditMode int);
            insert into Components values(1,'KZ1',2,101,0,x'0102',null,null,1,null,0),(2,'KL1',2,202,0,null,null,null,2,null,0),
                (3,'KZ2',1,101,0,null,null,null,3,null,0);
            create table gjindexinfo(id int primary key, comid int, handle text, proid int, oldcomid int, gjcode text, rev int, delrev int);
            insert into gjindexinfo values(70,2,'1A2B',1,0,'',1,0),(71,3,'1A2C',1,0,'',1,0);";

        [Fact]
        public void FloorsAndComponentsComeBackFromTheModel()
        {
            DbHelper db = NewDb(Components);

            Assert.Equal(new[] { "1F", "2F", "B1" }, new DaoFloor(db).GetListOrderByShowId().Select(f => f.LCMC));

            var dao = new DaoComponents(db);
            ModelComponents kz = Assert.Single(dao.GetSegmentComponents(2, 101));
            Assert.Equal("KZ1", kz.ComName);
            Assert.Equal(new byte[] { 1, 2 }, kz.ComParms);
            Assert.Null(kz.QddeData);
            // The entity id of a picked object leads to its component through gjindexinfo.
            Assert.Equal("KL1", dao.GetComponentInfo(70).ComName);
            Assert.Equal(0, dao.GetComponentInfo(99).ID);
        }

        [Fact]
        public void ParametersOfAnObjectAreReadAsText()
        {
            DbHelper db = NewDb(Components + @"
                create table parmtextid(id int primary key, name text);
                insert into parmtextid values(1,'长度'),(2,'3000'),(3,'宽度'),(4,'400');
                create table gjparminfo(id int primary key, proid int, gjid int, parmtype int, parmnameid int, parmvalueid int);
                insert into gjparminfo values(1,1,70,1075,1,2),(2,1,70,1076,3,4),(3,1,71,1075,1,4);");
            var dao = new Daogjparminfo(db);

            var parms = dao.FindParmValue(70).OrderBy(p => p.parmtype);
            Assert.Equal(new[] { "1075 长度=3000", "1076 宽度=400" }, parms.Select(p => p.parmtype + " " + p.ParmName + "=" + p.ParmValue));
            var lengths = dao.FindParmValue("长度").Select(p => p.Handle + "=" + p.ParmValue).OrderBy(s => s);
            Assert.Equal(new[] { "1A2B=3000", "1A2C=400" }, lengths);
        }

        [Fact]
        public void PinsAreStoredAndTheCloudOnesSetApart()
        {
            DbHelper db = NewDb("create table t(a int);");
            new DaoModelPin(db).CreateModelPinTable();
            var crack = new ModelPinInfo { Name = "crack", Comid = "2", Handle = "1A2B", Position = "1,2,3", PositionType = 1, ModelPinType = 1, FloorName = "1", ProjectId = "p" };
            // As the viewer saves them: one DAO clears the pins of the update mode, then adds.
            Action<int, ModelPinInfo[]> save = (mode, pins) =>
            {
                var dao = new DaoModelPin(db);
                dao.ClearModelin(mode);
                dao.AddModelPins(pins.ToList());
            };
            save(0, new[] { crack,
                new ModelPinInfo { Name = "rail", Position = "4,5,6", ModelPinType = 2, FloorName = "1", Status = 1 },
                new ModelPinInfo { Name = "note", Position = "7,8,9", ModelPinType = 5, FloorName = "2" } });

            ModelPinInfo read = new DaoModelPin(db).GetModelPins().Single(p => p.Name == "crack");
            Assert.Equal(new object[] { "1A2B", "2", 1, 1 }, new object[] { read.Handle, read.Comid, read.PositionType, read.ModelPinType });
            Assert.Equal(new[] { "crack", "rail" }, new DaoModelPin(db).GetCloudModelPins().Select(p => p.Name).OrderBy(n => n));
            var stat = new DaoModelPin(db).GetModelPinStatis();
            Assert.Equal("1层", Assert.Single(stat.Rows.Cast<System.Data.DataRow>())["floorname"]);
            Assert.Equal(new object[] { 1L, 1L }, new[] { stat.Rows[0]["质量"], stat.Rows[0]["安全"] });

            // Mode 2 replaces the cloud pins (types below 5) and keeps the others.
            save(2, new[] { crack });
            Assert.Equal(new[] { "crack", "note" }, new DaoModelPin(db).GetModelPins().Select(p => p.Name).OrderBy(n => n));
        }

        [Fact]
        public void ScheduleFunctionsGiveStatusColourAndDates()
        {
            DbHelper db = NewDb(@"
                create table ComponentEntity(ObjID int, SubProjectSeq int, EntityID text);
                insert into ComponentEntity values(10,1,'E10'),(11,1,'E11');
                create table EntityQuantityDetail(SubProjectSeq int, EntityID text, PlanID int, Flag int);
                insert into EntityQuantityDetail values(1,'E10',100,2),(1,'E11',101,2);
                create table PlanInfo(PlanID int, TaskStart text, TaskFinish text, TaskActualStart text, TaskActualFinish text);
                insert into PlanInfo values(100,'2020-03-01','2020-05-01','2020-03-05','2020-05-10'),(101,'2020-03-01','2020-04-01',null,null);");
            var dao = new DaoSimEntExtInfo(db);
            dao.CreateSimEntExtInfoTable();
            dao.ExecuteNonQuery("insert into SimEntExtInfo(ObjID, FloorID, ComType) values(10,1,101),(11,1,101)");

            dao.UpdateEntDate(1);

            var rows = dao.ExecuteDataSet("select * from SimEntExtInfo order by ObjID").Tables[0].Rows;
            // 10 finished late: done (3), finished after plan (2), coloured.
            Assert.Equal(new object[] { 3, 2, "255_204_0", "2020-03-01", "2020-05-10" },
                new[] { rows[0]["Status"], rows[0]["AnmStatus"], rows[0]["AnmColor"], rows[0]["StartDate"], rows[0]["ActualFinishDate"] });
            // 11 never started: overdue (2), not started (6), no colour, no actual date.
            Assert.Equal(new object[] { 2, 6, "", DBNull.Value, 1 },
                new[] { rows[1]["Status"], rows[1]["AnmStatus"], rows[1]["AnmColor"], rows[1]["ActualStartDate"], rows[1]["FloorID"] });
            Assert.Equal(Tuple.Create(new DateTime(2020, 3, 1), new DateTime(2020, 5, 1)), dao.GetDateRange(1));
        }

        static string PathOf(DbHelper db)
        {
            return db.ConnectionString.Substring("Data source=".Length);
        }

        [Fact]
        public void AnEntityStartedOnPlanIsInProgress()
        {
            // Planned start 3-01, actual start 3-01, not finished yet.
            Assert.Equal(4, new DaoSimEntExtInfo.GetEntStatus().Invoke(new object[] { "2020-03-01", "2020-04-01", "2020-03-01", null, 0 }));
        }

        [Fact]
        public void ExtendDataTakesTheFloorOfItsOwnSubProject()
        {
            // Sub-projects 1 and 2 both have a floor 1, at floor index 3 and 7.
            DbHelper db = NewDb(@"
                create table ComponentEntity(ObjID int, SubProjectSeq int, EntityID text, ComID int, Handle text, ComType int, FloorID int);
                insert into ComponentEntity values(10,1,'E10',1,'1A',101,1),(20,2,'E20',2,'2A',101,1);
                create table FloorInfo(FloorID int, SubProjectSeq int, FloorIndex int);
                insert into FloorInfo values(1,1,3),(1,2,7);");
            DbHelper extend = NewDb("create table t(a int);");
            new DaoSimEntExtInfo(extend).CreateSimEntExtInfoTable();
            using (var conn = db.CreateConnection())
            {
                db.AttachDatabase(conn, PathOf(extend), "extend");
                var dao = new DaoSimEntExtInfo(db) { DbConnection = conn };
                dao.CreateCompnonentTmpTable(new List<ModelComponentTmpType> { new ModelComponentTmpType { MajorType = 1, ComType = 101, ComName = "柱" } });

                dao.CompleSimEntExtInfo(1);
            }

            var row = Assert.Single(extend.ExecuteDataSet(System.Data.CommandType.Text, "select ObjID, FloorID from SimEntExtInfo").Tables[0].Rows.Cast<System.Data.DataRow>());
            Assert.Equal(new object[] { 10, 3 }, row.ItemArray);
        }

        [Fact]
        public void EntitiesAreFoundByWholeWorkSegmentIds()
        {
            DbHelper db = NewDb("create table t(a int);");
            var dao = new DaoSimEntExtInfo(db);
            dao.CreateSimEntExtInfoTable();
            dao.ExecuteNonQuery("insert into SimEntExtInfo(ObjID, FloorID, WorkSegmentIDs, ComType, Status) values(1,3,'12',101,1),(2,3,'3_1',101,1),(3,3,'0',101,1)");
            using (var conn = db.CreateConnection())
            {
                dao.DbConnection = conn;
                Func<int, IEnumerable<object>> find = ws => dao.GetEntities(new[] { 1 }, new[] { 101 }, new[] { 3 }, new[] { ws }).Rows.Cast<System.Data.DataRow>().Select(r => r["ObjID"]);

                // Segment 1 is in "3_1" but not in "12"; the viewer asks again on the same connection.
                Assert.Equal(new object[] { 2 }, find(1));
                Assert.Equal(new object[] { 3 }, find(0));
            }
        }

        [Fact]
        public void TheLatestShowEntitiesOfAProjectAreTakenApart()
        {
            DbHelper db = NewDb(@"
                create table showenttable(id int primary key, proid int, gjid int, buffer blob, modelext blob, privategj int, rev int, delrev int);
                insert into showenttable values(1,1,7,x'01',x'02',0,0,0),(2,1,8,null,null,0,0,0),(3,1,8,null,null,0,2,0),(4,2,9,null,null,0,0,0);
                create table RevsionSetting(rev int);");
            var dao = new Daoshowenttable(db);
            using (var conn = db.CreateConnection())
            {
                dao.DbConnection = conn;
                dao.CreateTempGjIndexInfo(1);

                Assert.Equal(new object[] { 7 }, dao.ExecuteDataSet("select gjid from TempGjEntInfo").Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
            }
            // No revision recorded yet: the first version.
            Assert.Equal(1, dao.GetMaxVer(db));
        }

        [Fact]
        public void SettingAnElevationKeepsTheOtherHandlesOfTheComponent()
        {
            DbHelper db = NewDb(@"
                create table gjjminfo_5D(comid int, cadhandle text, floorid int, dingbg text, dibg text);
                insert into gjjminfo_5D values(1,'1A',1,'3','0'),(1,'1B',1,'3','0');");

            Assert.Equal(1, new Daogjjminfo5D(db).Set(new Modelgjjminfo5D { comid = 1, cadhandle = "1B", floorid = 1, dingbg = "6", dibg = "3" }));
            Assert.Equal(1, new VeldeVo.TORMEZO.Old.Data.Daogjjminfo5D(db).Set(new VeldeVo.TORMEZO.Old.Data.Modelgjjminfo5D { comid = 1, cadhandle = "1A", floorid = 1, dingbg = "4", dibg = "0" }));

            Assert.Equal(new[] { "1A 4", "1B 6" }, new Daogjjminfo5D(db).Get().Select(g => g.cadhandle + " " + g.dingbg).OrderBy(s => s));
        }

        [Fact]
        public void ChangedComponentsOfAProjectAreFoundInTheNewerModel()
        {
            const string Index = "create table gjindexinfo(id int, floorid int, comid int, handle text, comtype int, proguid text, oldcomid int, gjcode text, rev int, delrev int);";
            // Project q holds the same component (oldcomid 5, handle 1A) at the same rev.
            DbHelper db = NewDb(Index + @"
                insert into gjindexinfo values(1,1,1,'1A',101,'p',5,'a',1,0),(2,1,1,'1A',101,'q',5,'z',1,0);
                create table gjjminfo_5D(comid int, cadhandle text, floorid int, dingbg text, dibg text);
                insert into gjjminfo_5D values(5,'1A',1,'3','0');");
            DbHelper bb = NewDb(Index + "insert into gjindexinfo values(10,1,1,'1A',101,'p',5,'b',2,0);");
            using (var conn = db.CreateConnection())
            {
                db.AttachDatabase(conn, PathOf(bb), "BB");
                var dao = new VeldeVo.TORMEZO.Old.Data.Daogjindexinfo(db) { DbConnection = conn };
                dao.CreateTempGjIndexInfo("p");

                Assert.Equal("a", Assert.Single(dao.GetTempList()).gjcode);
                var changed = Assert.Single(dao.FinUpdateInfo(conn, "p"));
                Assert.Equal(new object[] { 10, "b", "3" }, new object[] { changed.OldObjId, changed.NewGjCode, changed.TopElevation });
                Assert.Equal("b", Assert.Single(dao.FinUpdateInfoWithElevaiton(conn, "p")).NewGjCode);
            }
        }

        [Fact]
        public void TheLatestEntitiesOfAFloorAreReadWithTheirWorkSegments()
        {
            DbHelper db = NewDb(@"
                create table SimFloorEnt_1(ID int, ObjID int, Tag int, EntInfo blob, Rev int, DelRev int);
                insert into SimFloorEnt_1 values(1,1,0,null,1,0),(2,1,0,null,2,0),(3,2,0,null,1,0);
                create table SimFloor_1(ObjID int, ComID int, ProGuid text);
                insert into SimFloor_1 values(1,1,'p'),(2,1,'p');
                create table Components(ID int, ComType int, FloorID int);
                insert into Components values(1,101,1);");
            DbHelper slave = NewDb("create table EntAndWorksegement(ObjID int, WorkSegments text, MajorType int); insert into EntAndWorksegement values(1,'3',1);");
            var rows = new List<string>();
            using (var conn = db.CreateConnection())
            {
                db.AttachDatabase(conn, PathOf(slave), "slave");
                var dao = new DaoSimFloorEntX(db) { DbConnection = conn };
                using (var reader = dao.GetAllEntByFloorId(1, "p", "ObjID, Rev, MajorType", true, null, 0))
                {
                    while (reader.Read())
                    {
                        rows.Add(reader[0] + " " + reader[1] + " " + reader[2]);
                    }
                }
            }

            Assert.Equal(new[] { "1 2 1", "2 1 0" }, rows.OrderBy(s => s));
        }

        [Fact]
        public void OldModelComponentsAreCopiedToAnotherFloor()
        {
            DbHelper db = NewDb(Components);
            var dao = new VeldeVo.TORMEZO.Old.Data.DaoComponents(db);
            ModelComponents kz = Assert.Single(dao.GetSegmentComponents(2, 101));

            Assert.Equal(4, dao.CopyFloorCom(kz, 3));

            ModelComponents copy = Assert.Single(dao.GetSegmentComponents(3, 101));
            Assert.Equal(new object[] { 4, 4, "KZ1" }, new object[] { copy.ID, copy.ShowID, copy.ComName });
            Assert.Equal(new byte[] { 1, 2 }, copy.ComParms);
        }

        [Fact]
        public void EntityInfoIsStoredAsBytes()
        {
            DbHelper db = NewDb("create table SimFloorEnt_1(ObjId int, Tag int, EntInfo blob); insert into SimFloorEnt_1 values(9,0,null);");

            Assert.Equal(1, new DaoSimFloorEntX(db).CustomSet(1, 5, new byte[] { 1, 2, 0, 200 }, 9));

            Assert.Equal(new byte[] { 1, 2, 0, 200 }, db.ExecuteScalar("select EntInfo from SimFloorEnt_1"));
        }

        [Fact]
        public void ZonesOfASegmentAreCopiedToAnotherFloor()
        {
            DbHelper db = NewDb(Components + @"
                insert into Components values(4,'分区1',2,818,0,null,null,null,4,null,0),(5,'分区1',3,818,0,null,null,null,5,null,0);
                create table BasementEnt_X(ID int primary key, ProId int, FloorID int, ComID int, ComName text, EntInfo text);
                insert into BasementEnt_X values(1,1,2,4,'分区1','a'),(2,1,2,4,'分区1','b');");
            var dao = new DaoBasementEntX(db);

            Assert.Equal(2, dao.CopyFloorBasementEntX(2, 4, 5, 3));

            var copies = dao.GetBasementEntXByFloorID(3, 818).OrderBy(z => z.ID);
            Assert.Equal(new[] { "3 5 a", "4 5 b" }, copies.Select(z => z.ID + " " + z.ComID + " " + z.EntInfo));
        }

        [Fact]
        public void SettingAParameterKeepsTheOtherParameters()
        {
            DbHelper db = NewDb(@"
                create table ComParmsSet_Handle(ComID int, Handle text, SubComType int, ParmName text, ParmValue text, InvalidMsg text);
                insert into ComParmsSet_Handle values(1,'1A2B',0,'长度','3000',null),(1,'1A2B',0,'宽度','400',null),(1,'1A2C',0,'长度','3000',null);
                create table ComParmsSet_ComID(ComID int, SubComType int, ParmName text, ParmValue text, InvalidMsg text);
                insert into ComParmsSet_ComID values(1,0,'长度','3000',null),(1,0,'宽度','400',null);");

            Assert.Equal(1, new DaoComParmsSetHandle(db).Set(new ModelComParmsSetHandle { ComID = 1, Handle = "1A2B", ParmName = "长度", ParmValue = "3600" }));
            Assert.Equal(1, new DaoComParmsSetComID(db).Set(new ModelComParmsSetComID { ComID = 1, ParmName = "宽度", ParmValue = "500" }));

            Assert.Equal(new[] { "1A2B 宽度=400", "1A2B 长度=3600", "1A2C 长度=3000" },
                new DaoComParmsSetHandle(db).Get().Select(p => p.Handle + " " + p.ParmName + "=" + p.ParmValue).OrderBy(s => s));
            Assert.Equal(new[] { "宽度=500", "长度=3000" },
                new DaoComParmsSetComID(db).Get().Select(p => p.ParmName + "=" + p.ParmValue).OrderBy(s => s));
        }

        [Fact]
        public void PinsThatCannotBeSavedAreReported()
        {
            // A database without the ModelPin table: nothing is saved, and the caller is told.
            DbHelper db = NewDb("create table t(a int);");

            Assert.ThrowsAny<Exception>(() => new DaoModelPin(db).AddModelPins(new List<ModelPinInfo> { new ModelPinInfo { Name = "crack", Position = "1,2,3", ModelPinType = 1 } }));
        }
    }
}
