/*
 * Declares a disposable SQLite manager over only the example tables. It holds the example manager
 * and its DbSet, the example-node mapping manager and its DbSet, the database file, and node-level
 * example lookup and insert. Like ICellConfigMge, IProjectMge and ITemplateMge, it inherits
 * ISqliteOperation's transaction and connection calls.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using System;
using System.Collections.Generic;
using System.Data.Entity;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// 用户模板操作接口封装
    /// </summary>
    public interface IUserTemplateMge : IDisposable, ISqliteOperation
    {
        /// <summary>
        /// 示例管理接口
        /// </summary>
        IExample ExampleMge { get; }

        /// <summary>
        /// 示例数据
        /// </summary>
        DbSet<DbTemplateExample> Example { get; set; }

        /// <summary>
        /// 示例与结点关系管理
        /// </summary>
        IExampleMappe ExampleMappeMge { get; }

        /// <summary>
        /// 示例与结点映射数据
        /// </summary>
        DbSet<DbTemplateExampleMappe> ExampleMappe { get; set; }

        string DbFile { get; }

        /// <summary>
        /// 返回ID节点下全部的示例
        /// </summary>
        /// <param name="nodeId">节点ID</param>
        /// <returns></returns>
        List<DbTemplateExample> GetExamplePath(string nodeId);

        /// <summary>
        /// Takes nodeId ahead of the same parameters as IExample.Add, and returns a string as that
        /// method does.
        /// </summary>
        string Add(string nodeId, int orderId, string examplateName, string examplePath, ExamplateType examplateType, string userName);
    }
}
