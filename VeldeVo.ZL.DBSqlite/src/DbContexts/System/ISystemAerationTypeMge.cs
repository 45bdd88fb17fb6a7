using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// Aeration types.
    /// </summary>
    public interface ISystemAerationTypeMge : ITableOperationBase<int, DBSystemAerationType>
    {
    }
}
