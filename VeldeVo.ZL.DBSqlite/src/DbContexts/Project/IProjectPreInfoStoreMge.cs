using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Preset info-store rows of the project.
    /// </summary>
    public interface IProjectPreInfoStoreMge : ITableOperationBase<string, DbProjectPreInfoStore>, IProjectTrigger
    {
    }
}
