using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.Mappers.System
{
    /// <summary>
    /// Maps DbSystemComponentType with an int key into the UserConfigDbContext.
    /// </summary>
    public class SystemComponentTypeMapper : EntityConfigurationBase<DbSystemComponentType, int>
    {
        public override Type DbContextType => typeof(DbContexts.System.UserConfigDbContext);
    }
}
