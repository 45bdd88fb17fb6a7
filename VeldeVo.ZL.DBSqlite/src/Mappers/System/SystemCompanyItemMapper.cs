using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.Mappers.System
{
    /// <summary>
    /// Maps DbSystemCompanyItem with a string key into the SystemDbContext.
    /// </summary>
    public class SystemCompanyItemMapper : EntityConfigurationBase<DbSystemCompanyItem, string>
    {
        public override Type DbContextType => typeof(DbContexts.System.SystemDbContext);
    }
}
