using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.Mappers.Template
{
    /// <summary>
    /// Maps DbTemplateNodes with a string key into the TemplateDbContext.
    /// </summary>
    public class TemplateNodesMapper : EntityConfigurationBase<DbTemplateNodes, string>
    {
        public override Type DbContextType => typeof(DbContexts.Template.TemplateDbContext);
    }
}
