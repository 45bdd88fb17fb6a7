/*
 * A repository for position store records that adds two helpers returning maximum values, each
 * falling back to 0 when there is nothing to measure.
 */
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// 结点存储位置管理
    /// </summary>
    public class SystemPositionStoreMge : DbOperationBase<int, DbSystemPositionStore>, ISystemPositionStoreMge
    {
        /// <summary>
        /// 初始化仓储
        /// </summary>
        /// <param name="node">结点对象</param>
        /// <param name="context">数据操作上下文</param>
        public SystemPositionStoreMge(IQueryable<DbSystemPositionStore> node, DbContext context) : base(node, context) { }

        /// <summary>
        /// 获取结点存储位置表中ID最大值
        /// </summary>
        /// <returns>返回结点存储位置ID最大值，若无记录返回0</returns>
        public int GetMaxId()
        {
            // Counting first avoids calling Max on an empty set, which throws for a non-nullable
            // int. For example, Ids 2, 5 and 8 give 8, and no rows give 0.
            if (_Entities.Count() > 0)
                return _Entities.Max(p => p.Id);
            else
                return 0;
        }

        /// <summary>
        /// 获取结点在指定目录下的最大排序号
        /// </summary>
        /// <returns>返回结点在指定目录下的排序号最大值，若无结点返回0</returns>
        public int GetMaxOrderId(int parentId)
        {
            // This filters on PositionId. For example, matching OrderIds 1 and 6 give 6, and no
            // match gives 0.
            var val = this.Get(a => a.PositionId == parentId);
            if (val.Length > 0)
                return val.Max(x => x.OrderId);
            else
                return 0;
        }
    }
}
