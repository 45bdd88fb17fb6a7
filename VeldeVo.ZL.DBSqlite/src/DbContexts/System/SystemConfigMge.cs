/*
 * Manages system configuration rows keyed by string purely through the inherited DbOperationBase
 * operations; the constructor hands its query and context straight to the base.
 */
using System.Linq;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Mge;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Mge;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// 系统配置管理类
    /// </summary>
    public class SystemConfigMge : DbOperationBase<string, DbSystemConfig>, ISystemConfigMge
    {
        public SystemConfigMge(IQueryable<DbSystemConfig> nodeTypes, DbContext context)
            : base(nodeTypes, context)
        {
        }
    }
}
