/*
 * Declares the int-keyed DbSystemPositionNode operations, plus the largest Id and the largest
 * order id under a parent.
 */
using VeldeVo.ZL.Entity.Entities.System;
using System.Linq.Expressions;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// 部位分布节点表
    /// </summary>
    public interface ISystemPositionNodeMge : ITableOperationBase<int, DbSystemPositionNode>
    {
        int GetMaxId();

        int GetMaxOrderId(int parentId);
    }
}
