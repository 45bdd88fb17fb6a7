using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Node types of the project tree.
    /// </summary>
    public interface IProjectNodeTypeMge : ITableOperationBase<int, DbProjectNodeType>
    {
    }
}
