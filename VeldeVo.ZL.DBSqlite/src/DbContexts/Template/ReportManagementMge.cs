/*
 * Reads report-management records through the shared data-operation base class. It gives either
 * the full set ordered for display or the single record marked as the default layout.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System.Collections.Generic;
    using global::System.Data.Entity;
    using global::System.Linq;
    using DbInterface.Template;
    using VeldeVo.ZL.Entity.Entities.Template;

    public class ReportManagementMge : DbOperationBase<string, DbTemplateReportManagement>,
        IReportManagementMge
    {
        public ReportManagementMge(
            IQueryable<DbTemplateReportManagement> reportManagement,
            DbContext context
        )
            : base(reportManagement, context)
        { }

        #region 标准功能相关操作
        /// <summary>
        /// 获取标准功能集
        /// </summary>
        /// <returns>标准功能集</returns>
        public List<DbTemplateReportManagement> GetReportManagementList()
        {
            // Sorts by OrderId ascending. Unlike the mapper lookup, this returns null rather than
            // an empty list when _Entities is null.
            return _Entities?.OrderBy(x => x.OrderId)?.ToList();
        }
        #endregion

        #region 报表整合布局
        /// <summary>
        /// 获取默认报表布局
        /// </summary>
        /// <returns>默认报表布局</returns>
        public DbTemplateReportManagement GetDefaultReportManagement()
        {
            // Takes the first record with IsDefault set, or null if none is flagged. With no
            // ordering, which of several flagged records comes back is not fixed.
            return _Entities?.Where(x => x.IsDefault)?.FirstOrDefault();
        }
        #endregion
    }
}
