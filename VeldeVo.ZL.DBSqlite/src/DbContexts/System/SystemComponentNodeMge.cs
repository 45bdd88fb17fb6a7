/*
 * Reads and writes component nodes through DbOperationBase with int keys, adding two lookups: the
 * current highest Id, and the highest OrderId among the nodes of one component type. Both return 0
 * when nothing matches.
 */
using System;
using System.Linq;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Mge;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Mge;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    public class SystemComponentNodeMge : DbOperationBase<int, DbSystemComponentNode>, ISystemComponentNodeMge
    {
        public SystemComponentNodeMge(IQueryable<DbSystemComponentNode> node, DbContext context)
            : base(node, context)
        {
        }

        /// <summary>
        /// 获取最大Id值
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Max throws on an empty sequence, so the count check lets an empty table return 0
            // instead.
            if (_Entities.Count() > 0)
            {
                return _Entities.Max(s => s.Id);
            }

            return 0;
        }

        /// <summary>
        /// 获取某父节点下最大节点排序
        /// </summary>
        /// <param name="parentId">父节点Id</param>
        /// <returns></returns>
        public int GetMaxOrderId(int parentId)
        {
            // The parentId is matched against ComponentTypeId; with OrderIds 1, 4 and 2 under that
            // type the result is 4.
            var nodes = Get(s => s.ComponentTypeId == parentId);
            if (nodes.Length > 0)
            {
                return nodes.Max(s => s.OrderId);
            }

            return 0;
        }
    }
}
