/*
 * Declares the DbAssConfig table's int-keyed operations, plus lookup by Id and the largest Id.
 */
using VeldeVo.ZL.Entity.Entities.CellConfig;

namespace VeldeVo.ZL.DBSqlite.DbContexts.CellConfig
{
    /// <summary>
    /// 历史变量表
    /// </summary>
    public interface IAssConfigMge : ITableOperationBase<int, DbAssConfig>
    {
        DbAssConfig GetById(int Id);

        int GetMaxId();
    }
}
