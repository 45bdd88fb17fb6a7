using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// System info-store rows.
    /// </summary>
    public interface ISystemInfoStoreMge : ITableOperationBase<string, DbSystemInfoStore>
    {
    }
}
