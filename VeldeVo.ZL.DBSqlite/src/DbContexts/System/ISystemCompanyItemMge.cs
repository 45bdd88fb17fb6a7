using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// Company items offered for new projects.
    /// </summary>
    public interface ISystemCompanyItemMge : ITableOperationBase<string, DbSystemCompanyItem>
    {
    }
}
