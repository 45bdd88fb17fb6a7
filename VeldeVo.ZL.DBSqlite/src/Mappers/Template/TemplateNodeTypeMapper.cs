using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.Mappers.Template
{
    /// <summary>
    /// Maps DbTemplateNodeType with an int key into the TemplateDbContext.
    /// </summary>
    public class TemplateNodeTypeMapper : EntityConfigurationBase<DbTemplateNodeType, int>
    {
        public override Type DbContextType => typeof(DbContexts.Template.TemplateDbContext);
    }
}
