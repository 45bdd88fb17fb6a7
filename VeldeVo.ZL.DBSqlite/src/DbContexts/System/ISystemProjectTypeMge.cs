using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// Project types.
    /// </summary>
    public interface ISystemProjectTypeMge : ITableOperationBase<int, DbSystemProjectType>
    {
    }
}
