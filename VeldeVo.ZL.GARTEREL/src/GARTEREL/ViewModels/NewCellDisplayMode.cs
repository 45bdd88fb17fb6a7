namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// Zero means no new cell is shown, the other values pick the display.
    /// </summary>
    public enum NewCellDisplayMode
    {
        /// <summary>
        /// 不显示
        /// </summary>
        NcmNone = 0,
        /// <summary>
        /// 常规
        /// </summary>
        NcmCommon = 1,
        /// <summary>
        /// 添加分部分项工程项目
        /// </summary>
        NcmParSubentry = 2
    }
}
