/*
 * Declares the int-keyed DbSystemComponentType operations, plus the largest Id and the largest
 * order id.
 */
using VeldeVo.ZL.Entity.Entities.System;
using System.Linq.Expressions;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    public interface ISystemComponentTypeMge : ITableOperationBase<int, DbSystemComponentType>
    {
        int GetMaxId();

        int GetMaxOrderId();
    }
}
