using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// Template formulas.
    /// </summary>
    public interface IFormula : ITableOperationBase<string, DbTemplateFormula>
    {
    }
}
