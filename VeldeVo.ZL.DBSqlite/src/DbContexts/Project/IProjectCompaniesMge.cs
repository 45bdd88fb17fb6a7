using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Companies of the project.
    /// </summary>
    public interface IProjectCompaniesMge : ITableOperationBase<string, DbProjectCompanies>, IProjectTrigger
    {
    }
}
