using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Project data rows, tracked by sync triggers.
    /// </summary>
    public interface IProjectDatasMge : ITableOperationBase<string, DbProjectDatas>, IProjectTrigger
    {
    }
}
