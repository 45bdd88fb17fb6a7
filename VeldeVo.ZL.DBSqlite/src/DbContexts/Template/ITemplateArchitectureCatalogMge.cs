using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// Architecture catalog of the template.
    /// </summary>
    public interface ITemplateArchitectureCatalogMge : ITableOperationBase<string, DbTemplateArchitectureCatalog>
    {
    }
}
