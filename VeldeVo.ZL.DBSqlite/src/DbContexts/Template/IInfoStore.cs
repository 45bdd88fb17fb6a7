using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// Template info-store rows.
    /// </summary>
    public interface IInfoStore : ITableOperationBase<string, DbTemplateInfoStore>
    {
    }
}
