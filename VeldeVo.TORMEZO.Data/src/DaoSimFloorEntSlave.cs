using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 模型分析结果库(.slave)：按楼层分表的构件实体SimFloorEnt_{楼层ID}（脚手架为SimFloorEnt_AllFloor），
    /// 以及从模型复制来显示的showenttable
    /// </summary>
    public class DaoSimFloorEntSlave : DaoBasic
    {
        public DaoSimFloorEntSlave(DbHelper dbHelper)
        {
            this._dbHelper = dbHelper;
            this._tableName = "SimFloorEnt";
            this._primaryKey = "ID";
        }

        /// <summary>
        /// 从库showenttable的记录数，没有该表时为0
        /// </summary>
        public int GetShowEntTableCount()
        {
            if (!_dbHelper.IsExist("showenttable"))
            {
                return 0;
            }
            return ExecuteIntScalar("select count(*) from showenttable");
        }

        public void CreateShowEntTable()
        {
            ExecuteNonQuery("create table showenttable(id int primary key, proid int, gjid int, buffer blob, modelext blob, privategj int, rev int, delrev int)");
        }

        public bool IsExistSimFloorSlaveEnt(string floorid)
        {
            return _dbHelper.IsExist("SimFloorEnt_" + floorid);
        }

        public void CreateSimFloorEntTable(string floorid)
        {
            ExecuteNonQuery(string.Format(@"create table SimFloorEnt_{0}(ID int primary key, ObjID int, Tag int, EntInfo blob, FloorID int,
                ComType int, WorkSegmentID int, MajorType int, Rev int, DelRev int, BasePoint text)", floorid));
        }

        /// <summary>
        /// 保存一条分析结果；不处理施工段时施工段记为0
        /// </summary>
        public int SavePreProcResult(bool isNeedProcessWorkseg, ModelSimFloorEntX model)
        {
            string sql = string.Format(@"insert into SimFloorEnt_{0}(ID, ObjID, Tag, EntInfo, FloorID, ComType, WorkSegmentID, MajorType, Rev, DelRev, BasePoint)
                values(@ID, @ObjID, @Tag, @EntInfo, @FloorID, @ComType, @WorkSegmentID, @MajorType, @Rev, @DelRev, @BasePoint)", model.FloorID);
            DbParameter[] ps =
            {
                _dbHelper.GetParam2("@ID", model.ID),
                _dbHelper.GetParam2("@ObjID", model.ObjID),
                _dbHelper.GetParam2("@Tag", model.Tag),
                _dbHelper.GetParam("@EntInfo", DbType.Binary, model.EntInfo),
                _dbHelper.GetParam2("@FloorID", model.FloorID),
                _dbHelper.GetParam2("@ComType", model.ComType),
                _dbHelper.GetParam2("@WorkSegmentID", isNeedProcessWorkseg ? model.WorkSegmentID : 0),
                _dbHelper.GetParam2("@MajorType", model.MajorType),
                _dbHelper.GetParam2("@Rev", model.Rev),
                _dbHelper.GetParam2("@DelRev", model.DelRev),
                _dbHelper.GetParam2("@BasePoint", (object)model.BasePoint ?? DBNull.Value)
            };
            return ExecuteNonQuery(sql, ps);
        }

        /// <summary>
        /// 构件的专业和施工段；没有记录时为(0,0)
        /// </summary>
        public Tuple<int, int> GetEntMajorTypeAndWorkseg(int floorid, string objid)
        {
            string sql = string.Format("select MajorType, WorkSegmentID from SimFloorEnt_{0} where ObjID=@ObjID limit 1", floorid);
            DataTable dt = ExecuteDataSet(sql, _dbHelper.GetParam2("@ObjID", objid)).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return new Tuple<int, int>(0, 0);
            }
            return new Tuple<int, int>(Convert.ToInt32(dt.Rows[0]["MajorType"]), Convert.ToInt32(dt.Rows[0]["WorkSegmentID"]));
        }

        /// <summary>
        /// 楼层中的构件按专业、施工段、基点分组，Num为各组的实体数
        /// </summary>
        public DataTable GetEntGroups(int floorid)
        {
            return ExecuteDataSet(string.Format("select MajorType, WorkSegmentID, BasePoint, count(1) Num from SimFloorEnt_{0} group by MajorType, WorkSegmentID, BasePoint", floorid)).Tables[0];
        }

        /// <summary>
        /// 一组构件实体(ObjID, ComType, Tag, EntInfo)，读取器由调用者关闭
        /// </summary>
        public DbDataReader GetEnts(DbConnection conn, int floorid, int majorType, int workSegmentID, object basePoint)
        {
            string sql = string.Format("select ObjID, ComType, Tag, EntInfo from SimFloorEnt_{0} where MajorType=@MajorType and WorkSegmentID=@WorkSegmentID and BasePoint is @BasePoint", floorid);
            return _dbHelper.ExecuteReader(conn, CommandType.Text, sql, _dbHelper.GetParam2("@MajorType", majorType),
                _dbHelper.GetParam2("@WorkSegmentID", workSegmentID), _dbHelper.GetParam2("@BasePoint", basePoint));
        }

        /// <summary>
        /// 所选楼层、工程、构件类型的构件ObjID；连接上附加了模型库(model)和分析结果库(slave)
        /// </summary>
        public List<string> GetComAllEnts(List<ModelProjectModelCoordinate> coords, IEnumerable<int> floorIds, IEnumerable<int> components)
        {
            var proGuids = new HashSet<string>(coords.Select(item => item.ProGuid ?? ""));
            var comTypes = new HashSet<int>(components);
            var list = new List<string>();
            foreach (int floorId in floorIds)
            {
                if (!IsExistAttached("slave", "SimFloorEnt_" + floorId) || !IsExistAttached("model", "SimFloor_" + floorId))
                {
                    continue;
                }
                string sql = string.Format("select distinct e.ObjID, e.ComType, ifnull(sf.ProGuid, '') ProGuid from slave.SimFloorEnt_{0} e inner join model.SimFloor_{0} sf on sf.ObjID = e.ObjID", floorId);
                list.AddRange(ExecuteDataSet(sql).Tables[0].Rows.Cast<DataRow>()
                    .Where(row => comTypes.Contains(Convert.ToInt32(row["ComType"])) && proGuids.Contains(row["ProGuid"].ToString()))
                    .Select(row => row["ObjID"].ToString()));
            }
            return list.Distinct().ToList();
        }

        /// <summary>
        /// 同GetComAllEnts，只取开始日期(scheduleType 1计划 2实际)不晚于date的构件；工期取自业务库
        /// </summary>
        public List<string> GetComEntsOnDate(int subProjSeq, int scheduleType, DateTime date, List<ModelProjectModelCoordinate> coords,
            IEnumerable<int> floorIds, IEnumerable<int> components)
        {
            string sql = string.Format(@"select ce.ObjID from ComponentEntity ce
                inner join EntityQuantityDetail eqd on eqd.SubProjectSeq = ce.SubProjectSeq and eqd.EntityID = ce.EntityID
                inner join PlanInfo p on p.PlanID = eqd.PlanID
                where eqd.Flag = 2 and ce.SubProjectSeq = @SubProjectSeq
                group by ce.ObjID having min(p.{0}) <= @Date", scheduleType == 2 ? "TaskActualStart" : "TaskStart");
            var started = new HashSet<string>(ExecuteDataSet(sql, _dbHelper.GetParam2("@SubProjectSeq", subProjSeq),
                _dbHelper.GetParam2("@Date", date.ToString("yyyy-MM-dd"))).Tables[0].Rows.Cast<DataRow>().Select(row => row["ObjID"].ToString()));
            return GetComAllEnts(coords, floorIds, components).Where(started.Contains).ToList();
        }

        private bool IsExistAttached(string aliasName, string tableName)
        {
            string sql = string.Format("select count(1) from {0}.sqlite_master where type='table' and lower(name)=@name", aliasName);
            return ExecuteIntScalar(sql, _dbHelper.GetParam2("@name", tableName.ToLower())) > 0;
        }

        /// <summary>
        /// 楼层中所有构件实体的ObjID
        /// </summary>
        public List<string> GetEnts(int floorid)
        {
            var list = new List<string>();
            foreach (DataRow dr in ExecuteDataSet(string.Format("select distinct ObjID from SimFloorEnt_{0}", floorid)).Tables[0].Rows)
            {
                list.Add(dr["ObjID"].ToString());
            }
            return list;
        }
    }
}
