namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Move operations, including UnKnow at -1. The values are -1, 0, 1, 2 and 4, and no member has
    /// 3.
    /// </summary>
    public enum MoveOperationType
    {
        None = 0,
        Modify = 1,
        Move = 2,
        UnKnow = -1,
        UpdateOrderId = 4
    }
}
