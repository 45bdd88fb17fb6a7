using System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.Mappers.Template
{
    /// <summary>
    /// Maps DbTemplateFormula with a string key into the TemplateDbContext.
    /// </summary>
    public class TemplateFormulaMapper : EntityConfigurationBase<DbTemplateFormula, string>
    {
        public override Type DbContextType => typeof(DbContexts.Template.TemplateDbContext);
    }
}
