using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.Mappers.Project
{
    /// <summary>
    /// Maps DbProjectComanyItem with a string key into the ProjectDbContext.
    /// </summary>
    public class ProjectCompanyItemMapper : EntityConfigurationBase<DbProjectComanyItem, string>
    {
        public override Type DbContextType => typeof(DbContexts.Project.ProjectDbContext);
    }
}
