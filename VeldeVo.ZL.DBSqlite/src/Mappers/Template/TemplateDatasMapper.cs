using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.Mappers.Template
{
    /// <summary>
    /// Maps DbTemplateDatas with a string key into the TemplateDbContext.
    /// </summary>
    public class TemplateDatasMapper : EntityConfigurationBase<DbTemplateDatas, string>
    {
        public override Type DbContextType => typeof(DbContexts.Template.TemplateDbContext);
    }
}
