using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// Initial node options.
    /// </summary>
    public interface ISystemOriginalOption : ITableOperationBase<string, DbSystemOriginalOption>
    {
    }
}
