using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程节点管理类
    /// </summary>
    public class ProjectNodeTypeMge : DbOperationBase<int, DbProjectNodeType>, IProjectNodeTypeMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="nodeType">节点类型</param>
        /// <param name="context">数据库上下文</param>
        public ProjectNodeTypeMge(IQueryable<DbProjectNodeType> nodeType, global::System.Data.Entity.DbContext context) : base(nodeType, context) { }
    }
}
