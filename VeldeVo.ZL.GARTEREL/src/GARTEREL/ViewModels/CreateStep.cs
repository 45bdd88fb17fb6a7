namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// Values run from CsNone upward, one per creation stage.
    /// </summary>
    public enum CreateStep
    {
        /// <summary>
        /// 初始未创建状态
        /// </summary>
        CsNone = 0,

        /// <summary>
        /// 创建单元格
        /// </summary>
        CsOne = 1,

        /// <summary>
        /// 创建子项
        /// </summary>
        CsTwo = 2
    }
}
