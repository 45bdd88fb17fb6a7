/*
 * Identifies messages passed between view models. Each member is a distinct power of two, from 1
 * up to 2048, so combined values stay unambiguous even though no Flags attribute is declared.
 */
namespace VeldeVo.SoldierCourse.MainFunction.AdjustBrickLength.Mediat
{
    /// <summary>
    /// 视图模型间的交流
    /// </summary>
    public enum ViewModelMessages
    {
        /// <summary>
        /// 已经废弃
        /// </summary>
        GetDisplaceBricks = 1,
        /// <summary>
        /// 使用小砖代替大砖--来dataview
        /// </summary>
        UseSmallBricksReplaceBigBricks = 1 << 1,
        /// <summary>
        /// 获取当前的大小数据
        /// </summary>
        GetAllResultBricks = 1 << 2,
        /// <summary>
        /// 获取原始宽度
        /// </summary>
        GetOriginWidth = 1 << 3,
        GetOriginMaterial = 1 << 4,
        GetOriginScale = 1 << 5,
        /// <summary>
        /// 更新大砖变小砖dataview视图
        /// </summary>
        UpdateBigForSmallDataView = 1 << 6,
        UseSmallBricksReplaceBigBricksForAdjustBrickForm = 1 << 7,
        RemoveAllBrickInBigForSmallBrickForm = 1 << 8,
        UpdateBigForSmallView = 1 << 9,
        RecordData = 1 << 10,
        /// <summary>
        /// The highest bit is 2048, so a new message should use 1 &lt;&lt; 12 to stay distinct.
        /// </summary>
        ExtractData = 1 << 11,

    }
}
