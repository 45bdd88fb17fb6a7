/*
 * Declares the int-keyed DbTemplateExampleMappe operations, plus an Add from a template node id
 * and example id, and the largest id.
 */
using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// 示例与结点关系管理
    /// </summary>
    public interface IExampleMappe : ITableOperationBase<int, DbTemplateExampleMappe>
    {
        int Add(string templateNodeId, string examplateId);
        int GetMaxId();
    }
}
