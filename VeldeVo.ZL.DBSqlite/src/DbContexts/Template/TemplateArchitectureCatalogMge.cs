/*
 * Gives DbTemplateArchitectureCatalog records, with a string first type argument, the
 * DbOperationBase operations behind ITemplateArchitectureCatalogMge; only the constructor is
 * declared.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using VeldeVo.ZL.Entity.Entities.Template;
    using global::System.Data.Entity;
    using global::System.Linq;

    public class TemplateArchitectureCatalogMge : DbOperationBase<string, DbTemplateArchitectureCatalog>, ITemplateArchitectureCatalogMge
    {
        public TemplateArchitectureCatalogMge(IQueryable<DbTemplateArchitectureCatalog> entities, DbContext context) : base(entities, context)
        {

        }
    }
}
