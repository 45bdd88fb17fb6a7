namespace VeldeVo.SoldierCourse
{
    /// <summary>
    /// 横砖空腔的砌法 自动或者平铺
    /// </summary>
    public enum SFZLayingModes
    {
        /// <summary>
        /// Members mirror Modes in the same order, values 0 and 1.
        /// </summary>
        Auto,
        Tiled
    }
}
