using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程公司管理类
    /// </summary>
    public class ProjectCompaniesMge : DbOperationBase<string, DbProjectCompanies>, IProjectCompaniesMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="companies">公司集</param>
        /// <param name="context">数据库上下文</param>
        public ProjectCompaniesMge(IQueryable<DbProjectCompanies> companies, global::System.Data.Entity.DbContext context) : base(companies, context) { }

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
            // Must use the same name as CreateTrigger so that the drop finds the trigger that was
            // created.
            base.DropTrigger(TableName);
        }
    }
}
