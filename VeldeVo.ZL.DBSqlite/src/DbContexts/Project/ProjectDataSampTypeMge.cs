using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程数据算例类型管理类
    /// </summary>
    public class ProjectDataSampTypeMge : DbOperationBase<string, DbProjectDataSampType>, IProjectDataSampTypeMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sampTypes"></param>
        /// <param name="context"></param>
        public ProjectDataSampTypeMge(IQueryable<DbProjectDataSampType> sampTypes, global::System.Data.Entity.DbContext context) : base(sampTypes, context) { }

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
