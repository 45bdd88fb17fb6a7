/*
 * Turns per-floor version comparisons into plain lists of component object IDs, and looks up a
 * component's major type and work segment. Each of the three diff methods builds a DaoSimFloorEntX
 * over the model database helper given at construction. It asks for the deleted, added or updated
 * entries of one floor between versions v1 and v2, then projects each entry to its ObjID, keeping
 * the order and any repeats returned.
 */
using VeldeVo.TORMEZO.Old.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Model
{
    /// <summary>
    /// 构件服务
    /// </summary>
    public class CompentEntService
    {
        /// <summary>
        /// Model database helper that all three diff lookups hand to DaoSimFloorEntX; the
        /// parameterless constructor leaves it null.
        /// </summary>
        protected DbHelper _modelDbHelper = null;
        protected DbHelper _businessDbHelper = null;
        public CompentEntService(DbHelper modelHelper, DbHelper businessHelper)
        {
            this._modelDbHelper = modelHelper;
            _businessDbHelper = businessHelper;
        }

        public CompentEntService()
        {
        }

        public List<int> GetDelDiffEnts(int floorid, int v1, int v2)
        {
            var daoCompent = new DaoSimFloorEntX(_modelDbHelper);
            var comentList = daoCompent.GetDelDiffEnts(floorid, v1, v2); //获取两版本差异细节的删除构件数据
            return comentList.Select(item => item.ObjID).ToList();
        }

        public List<int> GetAddDiffEnts(int floorid, int v1, int v2)
        {
            var daoCompent = new DaoSimFloorEntX(_modelDbHelper);
            var comentList = daoCompent.GetAddDiffEnts(floorid, v1, v2); //获取两版本差异细节的新增构件数据
            return comentList.Select(item => item.ObjID).ToList();
        }

        public List<int> GetUpdateDiffEnts(int floorid, int v1, int v2)
        {
            var daoCompent = new DaoSimFloorEntX(_modelDbHelper);
            var comentList = daoCompent.GetUpdateDiffEnts(floorid, v1, v2); //获取两版本差异细节的修改构件数据
            return comentList.Select(item => item.ObjID).ToList();
        }

        /// <summary>
        /// Unlike the diff methods, this uses the helper passed in on each call rather than the
        /// stored ones, and returns the slave DAO's tuple for the floor and object ID as is.
        /// </summary>
        public Tuple<int, int> GetEntMajorAndWorkSeg(int floorid, string objid,DbHelper helper)
        {
            var simSlaveEntDao=new DaoSimFloorEntSlave(helper);
            return simSlaveEntDao.GetEntMajorTypeAndWorkseg(floorid, objid);
        }
    }
}
