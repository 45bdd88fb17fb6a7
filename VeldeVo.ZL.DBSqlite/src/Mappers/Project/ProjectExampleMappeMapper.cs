using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.Mappers.Project
{
    /// <summary>
    /// Maps DbProjectExampleMappe with an int key into the ProjectDbContext.
    /// </summary>
    public class ProjectExampleMappeMapper : EntityConfigurationBase<DbProjectExampleMappe, int>
    {
        public override Type DbContextType => typeof(DbContexts.Project.ProjectDbContext);
    }
}
