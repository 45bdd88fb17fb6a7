using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// Preset info-store rows of the template.
    /// </summary>
    public interface IPreInfoStore : ITableOperationBase<string, DbTemplatePreInfoStore>
    {
    }
}
