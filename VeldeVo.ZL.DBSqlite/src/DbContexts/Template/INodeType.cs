using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// Template node types.
    /// </summary>
    public interface INodeType : ITableOperationBase<int, DbTemplateNodeType>
    {
    }
}
