using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程公司项管理类
    /// </summary>
    public class ProjectCompanyItemMge : DbOperationBase<string, DbProjectComanyItem>, IProjectCompanyItemMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="companyItems">公司项</param>
        /// <param name="context">数据库上下文</param>
        public ProjectCompanyItemMge(IQueryable<DbProjectComanyItem> companyItems, global::System.Data.Entity.DbContext context) : base(companyItems, context) { }

        /// <summary>
        /// 创建触发器
        /// </summary>
        public void CreateTrigger()
        {
            // The trigger is created for the entity's mapped table (TableName).
            base.CreateTrigger(TableName);
        }

        /// <summary>
        /// 删除触发器
        /// </summary>
        public void DropTrigger()
        {
            // Must use the same spelling as CreateTrigger so that the drop finds the trigger that
            // was created.
            base.DropTrigger(TableName);
        }
    }
}
