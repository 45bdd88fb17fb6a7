using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// Specialities.
    /// </summary>
    public interface ISystemSpecMge : ITableOperationBase<int, DbSystemSpec>
    {
    }
}
