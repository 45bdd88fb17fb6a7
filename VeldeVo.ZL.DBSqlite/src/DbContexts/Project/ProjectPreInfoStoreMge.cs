using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程数据存储信息管理类
    /// </summary>
    public class ProjectPreInfoStoreMge : DbOperationBase<string, DbProjectPreInfoStore>, IProjectPreInfoStoreMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="preInfoStores">存储信息集</param>
        /// <param name="context">上下文</param>
        public ProjectPreInfoStoreMge(IQueryable<DbProjectPreInfoStore> preInfoStores, global::System.Data.Entity.DbContext context) : base(preInfoStores, context) { }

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
