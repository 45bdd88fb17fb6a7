/*
 * Declares the int-keyed DbSystemSoftInfo operations, plus the largest Id.
 */
using VeldeVo.ZL.Entity.Entities.System;
using System.Linq.Expressions;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// 软件信息表
    /// </summary>
    public interface ISystemSoftInfoMge : ITableOperationBase<int, DbSystemSoftInfo>
    {
        int GetMaxId();
    }
}
