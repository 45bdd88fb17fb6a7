namespace VeldeVo.SoldierCourse
{
    /// <summary>
    /// 带窗模式 自动或者自定义
    /// </summary>
    public enum DQSizeModes
    {
        /// <summary>
        /// Default is value 0 and so the initial mode.
        /// </summary>
        Default,
        Custom
    }
}
