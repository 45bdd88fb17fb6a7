using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程架构组件管理类
    /// </summary>
    public class ProjectArchitecturePartsMge : DbOperationBase<string, DbProjectArchitectureParts>, IProjectArchitecturePartsMge
    {
        /// <summary>
        /// 工程架构组件管理类
        /// </summary>
        /// <param name="entities">工程架构组件</param>
        /// <param name="context">上下文</param>
        public ProjectArchitecturePartsMge(IQueryable<DbProjectArchitectureParts> entities, global::System.Data.Entity.DbContext context) : base(entities, context) { }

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
