using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Sample types of project data.
    /// </summary>
    public interface IProjectDataSampTypeMge : ITableOperationBase<string, DbProjectDataSampType>, IProjectTrigger
    {
    }
}
