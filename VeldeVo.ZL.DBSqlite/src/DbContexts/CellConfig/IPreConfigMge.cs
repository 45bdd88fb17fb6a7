/*
 * Declares the int-keyed operations on DbPreConfig rows: the shared base set plus lookup by item
 * name and the largest id.
 */
using VeldeVo.ZL.Entity.Entities.CellConfig;

namespace VeldeVo.ZL.DBSqlite.DbContexts.CellConfig
{
    /// <summary>
    /// 预设类别配置
    /// </summary>
    public interface IPreConfigMge : ITableOperationBase<int, DbPreConfig>
    {

        DbPreConfig GetByItemName(string itemName);

        /// <summary>
        /// 获取最大的id
        /// </summary>
        /// <returns></returns>
        int GetMaxId();

    }
}
