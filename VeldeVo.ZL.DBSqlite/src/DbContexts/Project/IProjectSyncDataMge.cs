/*
 * Declares the string-keyed DbProjectSyncData operations, plus ClearData and SetUpdateOper over an
 * id and a table name.
 */
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public interface IProjectSyncDataMge : ITableOperationBase<string, DbProjectSyncData>
    {
        void ClearData();

        bool SetUpdateOper(string id, string tableName);

    }
}
