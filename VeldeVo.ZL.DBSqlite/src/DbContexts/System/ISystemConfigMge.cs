using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// Configuration values keyed by name.
    /// </summary>
    public interface ISystemConfigMge : ITableOperationBase<string, DbSystemConfig>
    {
    }
}
