namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// DemNone is zero, so an unset mode is neither preview nor edit.
    /// </summary>
    public enum DocumentEditMode
    {
        DemEdit = 2,
        DemNone = 0,
        DemPreview = 1
    }
}
