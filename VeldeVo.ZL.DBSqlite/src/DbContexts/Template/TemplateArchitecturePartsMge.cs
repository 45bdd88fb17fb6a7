/*
 * Gives DbTemplateArchitectureParts records, with a string first type argument, the
 * DbOperationBase operations behind ITemplateArchitecturePartsMge; only the constructor is
 * declared.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using VeldeVo.ZL.Entity.Entities.Template;
    using global::System.Data.Entity;
    using global::System.Linq;

    public class TemplateArchitecturePartsMge : DbOperationBase<string, DbTemplateArchitectureParts>, ITemplateArchitecturePartsMge
    {
        public TemplateArchitecturePartsMge(IQueryable<DbTemplateArchitectureParts> entities, DbContext context) : base(entities, context)
        {

        }
    }
}
