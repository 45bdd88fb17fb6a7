namespace VeldeVo.SoldierCourse
{
    /// <summary>
    /// 窗上一下一两个尺寸 自动是350 250 自定义是自己设置的
    /// </summary>
    public enum QTQSizeModes
    {
        /// <summary>
        /// IsDefault is value 0 and so the initial mode.
        /// </summary>
        IsDefault,
        IsCustom
    }
}
