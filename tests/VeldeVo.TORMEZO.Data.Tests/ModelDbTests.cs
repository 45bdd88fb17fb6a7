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
    }
}
