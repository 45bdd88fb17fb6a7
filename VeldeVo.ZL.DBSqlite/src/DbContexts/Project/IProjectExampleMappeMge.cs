using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Links between project examples and nodes.
    /// </summary>
    public interface IProjectExampleMappeMge : ITableOperationBase<int, DbProjectExampleMappe>, IProjectTrigger
    {
    }
}
