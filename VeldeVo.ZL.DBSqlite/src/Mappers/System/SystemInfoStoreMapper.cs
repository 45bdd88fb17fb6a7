using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.Mappers.System
{
    /// <summary>
    /// Maps DbSystemInfoStore with a string key into the SystemDbContext.
    /// </summary>
    public class SystemInfoStoreMapper : EntityConfigurationBase<DbSystemInfoStore, string>
    {
        public override Type DbContextType => typeof(DbContexts.System.SystemDbContext);
    }
}
