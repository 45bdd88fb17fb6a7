/*
 * Reads report-to-function mapping rows, keyed by string IDs, through the shared data-operation
 * base class. It offers one lookup that filters the mapping rows by report ID.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System.Collections.Generic;
    using global::System.Data.Entity;
    using global::System.Linq;
    using DbInterface.Template;
    using VeldeVo.ZL.Entity.Entities.Template;

    public class ReportManageMapperMge
        : DbOperationBase<string, DbTemplateReportManageMapper>,
            IReportManageMapperMge
    {
        public ReportManageMapperMge(
            IQueryable<DbTemplateReportManageMapper> reportManageMapper,
            DbContext context
        )
            : base(reportManageMapper, context)
        { }

        #region 报表功能关系相关操作
        /// <summary>
        /// 根据报表ID获取报表功能映射集
        /// </summary>
        /// <param name="id">报表ID</param>
        /// <returns>报表功能映射集</returns>
        public List<DbTemplateReportManageMapper> GetReportManageMapperList(string id)
        {
            // Matches rows whose ReportId equals the given id exactly. It returns an empty list,
            // never null, when nothing matches or when _Entities is null.
            return _Entities?
                    .Where(x => x.ReportId == id)?
                    .ToList() ?? new List<DbTemplateReportManageMapper>();
        }
        #endregion
    }
}
