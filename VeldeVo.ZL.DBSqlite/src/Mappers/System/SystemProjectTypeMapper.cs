using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.Mappers.System
{
    /// <summary>
    /// Maps DbSystemProjectType with an int key into the SystemDbContext.
    /// </summary>
    public class SystemProjectTypeMapper : EntityConfigurationBase<DbSystemProjectType, int>
    {
        public override Type DbContextType => typeof(DbContexts.System.SystemDbContext);
    }
}
