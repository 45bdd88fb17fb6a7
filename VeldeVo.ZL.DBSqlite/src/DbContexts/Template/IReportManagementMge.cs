/*
 * Declares the string-keyed DbTemplateReportManagement operations, plus the full list and a single
 * default entry.
 */
using VeldeVo.ZL.Entity.Entities.Template;
using System.Collections.Generic;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    public interface IReportManagementMge : ITableOperationBase<string, DbTemplateReportManagement>
    {
        /// <summary>
        /// 获取报告单管理列表
        /// </summary>
        /// <returns></returns>
        List<DbTemplateReportManagement> GetReportManagementList();

        DbTemplateReportManagement GetDefaultReportManagement();
    }
}
