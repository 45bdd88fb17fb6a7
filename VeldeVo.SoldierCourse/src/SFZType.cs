namespace VeldeVo.SoldierCourse
{
    /// <summary>
    /// 顺砖的类型 WSF 顶砖封 叠砖 自定义
    /// </summary>
    public enum SFZType
    {
        /// <summary>
        /// WSF is value 0 and so the default type.
        /// </summary>
        WSF,
        TopPlug,
        TopLaying,
        Custom
    }
}
