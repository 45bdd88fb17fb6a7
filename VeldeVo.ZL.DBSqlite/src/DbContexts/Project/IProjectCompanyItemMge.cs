using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Company detail rows of the project.
    /// </summary>
    public interface IProjectCompanyItemMge : ITableOperationBase<string, DbProjectComanyItem>, IProjectTrigger
    {
    }
}
