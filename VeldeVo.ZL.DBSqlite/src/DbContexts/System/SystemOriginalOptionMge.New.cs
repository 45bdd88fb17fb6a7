using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// 结点初始选项管理服务
    /// </summary>
    public class SystemOriginalOptionMge : DbOperationBase<string, DbSystemOriginalOption>, ISystemOriginalOption
    {
        /// <summary>
        /// 初始化仓储
        /// </summary>
        /// <param name="originalOption">初始选项对象</param>
        /// <param name="context">数据操作上下文</param>
        public SystemOriginalOptionMge(IQueryable<DbSystemOriginalOption> originalOption, DbContext context) : base(originalOption, context) { }
    }
}
