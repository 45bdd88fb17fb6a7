using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.Mappers.System
{
    /// <summary>
    /// Maps DbSystemPrintOption with a string key into the UserConfigDbContext.
    /// </summary>
    public class SystemPrintOptionMapper : EntityConfigurationBase<DbSystemPrintOption, string>
    {
        public override Type DbContextType => typeof(DbContexts.System.UserConfigDbContext);
    }
}
