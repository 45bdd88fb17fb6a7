/*
 * Declares the int-keyed DbSystemComponentNode operations, plus the largest Id and the largest
 * order id under a parent.
 */
using VeldeVo.ZL.Entity.Entities.System;
using System.Linq.Expressions;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// 部件分布节点表
    /// </summary>
    public interface ISystemComponentNodeMge : ITableOperationBase<int, DbSystemComponentNode>
    {
        int GetMaxId();

        int GetMaxOrderId(int parentId);
    }
}
