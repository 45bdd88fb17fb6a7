using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.Mappers.System
{
    /// <summary>
    /// Maps DbSystemComponentNode with an int key into the UserConfigDbContext.
    /// </summary>
    public class SystemComponentNodeMapper : EntityConfigurationBase<DbSystemComponentNode, int>
    {
        public override Type DbContextType => typeof(DbContexts.System.UserConfigDbContext);
    }
}
