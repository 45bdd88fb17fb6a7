namespace VeldeVo.ZL.Objects.Enu
{
    /// <summary>
    /// 节点移动类型（上移、下移、缩进，拖放时作为子节点、前、后）
    /// </summary>
    public enum MoveType
    {
        Up = 1,
        Down = 2,
        In = 3,
        Child = 4,
        Prev = 5,
        Next = 6
    }
}
