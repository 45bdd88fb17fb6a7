using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// Node property mappings.
    /// </summary>
    public interface INodeMappe : ITableOperationBase<int, DbTemplateNodeMappe>
    {
    }
}
