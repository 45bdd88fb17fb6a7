/*
 * Declares the DbProjectInfoStore operations with trigger calls, plus the largest order id under a
 * parent id.
 */
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public interface IProjectInfoStoreMge : ITableOperationBase<string, DbProjectInfoStore>, IProjectTrigger
    {
        int GetMaxOrderId(string parentId);
    }
}
