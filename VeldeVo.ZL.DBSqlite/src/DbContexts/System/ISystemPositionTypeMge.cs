/*
 * Declares the int-keyed DbSystemPositionType operations, plus the largest Id and the largest
 * order id.
 */
using VeldeVo.ZL.Entity.Entities.System;
using System.Linq.Expressions;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    public interface ISystemPositionTypeMge : ITableOperationBase<int, DbSystemPositionType>
    {
        int GetMaxId();

        int GetMaxOrderId();
    }
}
