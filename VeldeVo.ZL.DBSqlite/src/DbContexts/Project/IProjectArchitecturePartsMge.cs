using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Model parts of the project.
    /// </summary>
    public interface IProjectArchitecturePartsMge : ITableOperationBase<string, DbProjectArchitectureParts>, IProjectTrigger
    {
    }
}
