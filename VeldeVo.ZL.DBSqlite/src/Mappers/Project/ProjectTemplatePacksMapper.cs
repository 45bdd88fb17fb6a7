/*
 * Registers DbProjectTemplatePacks, keyed by string, with ProjectDbContext; because there is no
 * ToTable call, Entity Framework's naming convention chooses the table.
 */
using System;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.Mappers.Project
{
    public class ProjectTemplatePacksMapper : EntityConfigurationBase<DbProjectTemplatePacks, string>
    {
        public override Type DbContextType => typeof(DbContexts.Project.ProjectDbContext);
    }
}
