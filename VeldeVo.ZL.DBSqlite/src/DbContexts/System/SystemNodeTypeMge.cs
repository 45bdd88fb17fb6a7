using System.Linq;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Mge;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Mge;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// 系统节点类型信息管理
    /// </summary>
    public class SystemNodeTypeMge : DbOperationBase<int, DbSystemNodeType>, ISystemNodeTypeMge
    {
        /// <summary>
        /// 构造实例
        /// </summary>
        /// <param name="nodeTypes">节点类型集合</param>
        /// <param name="context"></param>
        public SystemNodeTypeMge(IQueryable<DbSystemNodeType> nodeTypes, DbContext context) : base(nodeTypes, context)
        {
        }
    }
}
