namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// EmNone is zero, so an unset mode means no edit.
    /// </summary>
    public enum EditMode
    {
        EmAdd = 1,
        EmAddOrDeleteRow = 4,
        EmDelete = 3,
        EmModify = 2,
        EmNone = 0
    }
}
