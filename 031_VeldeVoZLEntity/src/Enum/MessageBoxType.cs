namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// There is no zero member, so a default-initialised value matches no box type.
    /// </summary>
    public enum MessageBoxType
    {
        MbtChoose = 4,
        MbtError = 2,
        MbtHint = 3,
        MbtSuccess = 1
    }
}
