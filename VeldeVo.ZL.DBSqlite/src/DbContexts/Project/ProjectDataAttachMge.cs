using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程数据附件管理类
    /// </summary>
    public class ProjectDataAttachMge : DbOperationBase<string, DbProjectDataAttach>, IProjectDataAttachMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="entities">工程数据附件</param>
        /// <param name="context">上下文</param>
        public ProjectDataAttachMge(IQueryable<DbProjectDataAttach> entities, global::System.Data.Entity.DbContext context) : base(entities, context) { }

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
            // Uses the same table name as CreateTrigger, so a create followed by a drop removes
            // the same trigger.
            base.DropTrigger(TableName);
        }
    }
}
