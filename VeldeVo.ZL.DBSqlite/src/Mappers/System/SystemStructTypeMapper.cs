using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.Mappers.System
{
    /// <summary>
    /// Maps DbSystemStructType with an int key into the SystemDbContext.
    /// </summary>
    public class SystemStructTypeMapper : EntityConfigurationBase<DbSystemStructType, int>
    {
        public override Type DbContextType => typeof(DbContexts.System.SystemDbContext);
    }
}
