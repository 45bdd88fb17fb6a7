/*
 * Reads and writes component types through DbOperationBase with int keys, and reports the highest
 * Id and the highest OrderId across the whole table, each 0 when the table is empty.
 */
using System.Linq;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Mge;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Mge;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    public class SystemComponentTypeMge : DbOperationBase<int, DbSystemComponentType>, ISystemComponentTypeMge
    {
        public SystemComponentTypeMge(IQueryable<DbSystemComponentType> node, DbContext context)
            : base(node, context)
        {
        }

        /// <summary>
        /// 获取最大Id值
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Max throws on an empty sequence, so the count check lets an empty table give 0.
            if (_Entities.Count() > 0)
            {
                return _Entities.Max(s => s.Id);
            }

            return 0;
        }

        /// <summary>
        /// 获取最大节点排序
        /// </summary>
        /// <returns></returns>
        public int GetMaxOrderId()
        {
            // Unlike the node version, this ranges over every type rather than one parent.
            if (_Entities.Count() > 0)
            {
                return _Entities.Max(s => s.OrderId);
            }

            return 0;
        }

    }
}
