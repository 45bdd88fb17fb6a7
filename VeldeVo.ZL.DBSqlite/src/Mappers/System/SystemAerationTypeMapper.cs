using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.Mappers.System
{
    /// <summary>
    /// Maps DBSystemAerationType with an int key into the SystemDbContext.
    /// </summary>
    public class SystemAerationTypeMapper : EntityConfigurationBase<DBSystemAerationType, int>
    {
        public override Type DbContextType => typeof(DbContexts.System.SystemDbContext);
    }
}
