/*
 * Declares the string-keyed DbProjectProjectTree operations with trigger calls, plus the largest
 * order id under a parent and GetAll.
 */
using VeldeVo.ZL.Entity.Entities.Project;
using System.Collections.Generic;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public interface IProjectTreeMge : ITableOperationBase<string, DbProjectProjectTree>, IProjectTrigger
    {
        int GetMaxOrderId(string parentId);

        List<DbProjectProjectTree> GetAll();
    }
}
