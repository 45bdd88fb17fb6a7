using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// Architecture parts of the template.
    /// </summary>
    public interface ITemplateArchitecturePartsMge : ITableOperationBase<string, DbTemplateArchitectureParts>
    {
    }
}
