/*
 * Declares the int-keyed operations on DbVarConfig rows: the shared base set plus the largest id
 * and lookup by Id.
 */
using VeldeVo.ZL.Entity.Entities.CellConfig;

namespace VeldeVo.ZL.DBSqlite.DbContexts.CellConfig
{
    /// <summary>
    /// 变量配置接口
    /// </summary>
    public interface IVarConfigMge : ITableOperationBase<int, DbVarConfig>
    {
        /// <summary>
        /// 获取最大的id
        /// </summary>
        /// <returns></returns>
        int GetMaxId();

        DbVarConfig GetById(int Id);
    }
}
