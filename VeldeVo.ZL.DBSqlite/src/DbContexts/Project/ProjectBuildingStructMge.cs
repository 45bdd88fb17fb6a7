using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程建模结构管理类
    /// </summary>
    public class ProjectBuildingStructMge : DbOperationBase<string, DbProjectBuildingStruct>, IProjectBuildingStructMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="buildingStruct">建模结构集</param>
        /// <param name="context">上下文</param>
        public ProjectBuildingStructMge(IQueryable<DbProjectBuildingStruct> buildingStruct, global::System.Data.Entity.DbContext context) : base(buildingStruct, context) { }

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

        /// <summary>
        /// 根据模板Id获取项目建模结构
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="packGuid"></param>
        /// <returns></returns>
        public DbProjectBuildingStruct GetProjectBuildingStruct(string templateId, string packGuid)
        {
            // Both templateId and packGuid must match. Returns null when nothing matches or the
            // set is null; if several rows match, only the first is returned.
            return _Entities?.FirstOrDefault(p =>  p.TemplateId == templateId 
                                                && p.PackGuid == packGuid);
        }
    }
}
