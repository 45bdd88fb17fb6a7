/*
 * Binds the generic repository to DbTemplateFormula rows keyed by strings, passing the query and
 * context straight to the base class.
 */
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.Template;

// ReSharper disable once CheckNamespace
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    public class FormulaMge : DbOperationBase<string, DbTemplateFormula>, IFormula
    {
        public FormulaMge(IQueryable<DbTemplateFormula> formula, DbContext context) : base(formula, context)
        {
        }
    }
}
