/*
 * Declares the string-keyed DbTemplateReportManageMapper operations, plus a list lookup by one id.
 */
using VeldeVo.ZL.Entity.Entities.Template;
using System.Collections.Generic;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    public interface IReportManageMapperMge : ITableOperationBase<string, DbTemplateReportManageMapper>
    {
        List<DbTemplateReportManageMapper> GetReportManageMapperList(string id);
    }
}
