using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Project example rows.
    /// </summary>
    public interface IProjectExampleMge : ITableOperationBase<string, DbProjectExample>, IProjectTrigger
    {
    }
}
