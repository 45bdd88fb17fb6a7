using System.Linq;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Mge;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Mge;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// 系统单位管理
    /// </summary>
    public class SystemCompanyItemMge : DbOperationBase<string, DbSystemCompanyItem>, ISystemCompanyItemMge
    {
        /// <summary>
        /// 构造实例
        /// </summary>
        /// <param name="companyItems"></param>
        /// <param name="context"></param>
        public SystemCompanyItemMge(IQueryable<DbSystemCompanyItem> companyItems, DbContext context) : base(companyItems, context)
        {
        }
    }
}
