/*
 * Declares the int-keyed DbSystemPositionStore operations, plus the largest Id and the largest
 * order id under a parent.
 */
using VeldeVo.ZL.Entity.Entities.System;
using System.Linq.Expressions;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// 部位结点数据表
    /// </summary>
    public interface ISystemPositionStoreMge : ITableOperationBase<int, DbSystemPositionStore>
    {
        int GetMaxId();

        int GetMaxOrderId(int parentId);
    }
}
