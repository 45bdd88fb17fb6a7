namespace VeldeVo.ZL.GARTEREL.Pack
{
    /// <summary>
    /// The values start at 1 to match the numbered move types in MoveNode's parameter note, so keep
    /// them stable.
    /// </summary>
    public enum MoveType
    {
        /// <summary>
        /// 上移
        /// </summary>
        Up = 1,
        /// <summary>
        /// 下移
        /// </summary>
        Down = 2,
        /// <summary>
        /// 缩进
        /// </summary>
        In = 3,
        Child = 4,
        Prev = 5,
        Next = 6
    }
}
