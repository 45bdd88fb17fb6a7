/*
 * Declares the string-keyed DbTemplateExample operations, plus a rename that also takes a userName
 * and an Add built from separate field values.
 */
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using System.Linq.Expressions;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// 示例管理
    /// </summary>
    public interface IExample : ITableOperationBase<string, DbTemplateExample>
    {
        /// <summary>
        /// 重命名名称
        /// </summary>
        /// <param name="templateExampleId">ID</param>
        /// <param name="newExampleName">新的名称</param>
        /// <param name="userName"></param>
        /// <returns></returns>
        bool UpdateName(string templateExampleId, string newExampleName, string userName);

        /// <summary>
        /// Returns a string, the table's key type, like the base Add(TEntity). Here the caller
        /// passes order, name, path, ExamplateType and user instead of an entity.
        /// </summary>
        string Add(int orderId, string examplateName, string examplePath, ExamplateType examplateType, string userName);
    }
}
