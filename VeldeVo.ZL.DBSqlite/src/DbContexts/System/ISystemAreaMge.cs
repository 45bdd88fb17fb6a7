using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// Areas.
    /// </summary>
    public interface ISystemAreaMge : ITableOperationBase<int, DbSystemArea>
    {
    }
}
