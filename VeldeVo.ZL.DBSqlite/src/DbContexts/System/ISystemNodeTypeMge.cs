using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// Node types of the tree.
    /// </summary>
    public interface ISystemNodeTypeMge : ITableOperationBase<int, DbSystemNodeType>
    {
    }
}
