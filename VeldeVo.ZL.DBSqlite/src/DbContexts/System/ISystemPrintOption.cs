using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// Print options of the user configuration.
    /// </summary>
    public interface ISystemPrintOption : ITableOperationBase<string, DbSystemPrintOption>
    {
    }
}
