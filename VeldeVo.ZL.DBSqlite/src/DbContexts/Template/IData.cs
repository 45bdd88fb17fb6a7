using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// Template data rows binding cells to values and formulas.
    /// </summary>
    public interface IData : ITableOperationBase<string, DbTemplateDatas>
    {
    }
}
