using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// Structure types.
    /// </summary>
    public interface ISystemStructTypeMge : ITableOperationBase<int, DbSystemStructType>
    {
    }
}
