namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Row operations as the bits 1, 2, 4 and 8, which can be OR-ed; for example, New | Modify is
    /// 3. No member is 0.
    /// </summary>
    public enum TableDataOperType
    {
        Delete = 4,
        DeleteRestore = 8,
        Modify = 2,
        New = 1
    }
}
