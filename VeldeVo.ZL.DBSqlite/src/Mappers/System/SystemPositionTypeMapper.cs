using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.Mappers.System
{
    /// <summary>
    /// Maps DbSystemPositionType with an int key into the UserConfigDbContext.
    /// </summary>
    public class SystemPositionTypeMapper : EntityConfigurationBase<DbSystemPositionType, int>
    {
        public override Type DbContextType => typeof(DbContexts.System.UserConfigDbContext);
    }
}
