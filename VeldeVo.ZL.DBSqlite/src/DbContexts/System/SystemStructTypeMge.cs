using System.Linq;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// 系统结构管理类
    /// </summary>
    public class SystemStructTypeMge : DbOperationBase<int, DbSystemStructType>, ISystemStructTypeMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="structTypes"></param>
        /// <param name="context"></param>
        public SystemStructTypeMge(IQueryable<DbSystemStructType> structTypes, global::System.Data.Entity.DbContext context) : base(structTypes, context) { }
    }
}
