using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.Mappers.System
{
    /// <summary>
    /// Maps DbSystemSpec with an int key into the SystemDbContext.
    /// </summary>
    public class SystemSpecMapper : EntityConfigurationBase<DbSystemSpec, int>
    {
        public override Type DbContextType => typeof(DbContexts.System.SystemDbContext);
    }
}
