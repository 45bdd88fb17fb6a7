using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.Mappers.Template
{
    /// <summary>
    /// Maps DbTemplateBuildingStruct with a string key into the TemplateDbContext.
    /// </summary>
    public class TemplateBuildingStructMapper : EntityConfigurationBase<DbTemplateBuildingStruct, string>
    {
        public override Type DbContextType => typeof(DbContexts.Template.TemplateDbContext);
    }
}
