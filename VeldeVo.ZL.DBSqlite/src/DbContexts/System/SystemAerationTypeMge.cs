/*
 * Exposes the aeration type table, keyed by int, through the shared DbOperationBase operations,
 * adding nothing beyond passing its query and context to the base.
 */
using System.Linq;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Mge;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Mge;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    public class SystemAerationTypeMge : DbOperationBase<int, DBSystemAerationType>, ISystemAerationTypeMge
    {
        public SystemAerationTypeMge(IQueryable<DBSystemAerationType> area, DbContext context)
            : base(area, context)
        {
        }
    }
}
