namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Default button choice, either OkButton (1) or CancelButton (2). Cancel, No,
    /// DefaultButtonIsNo and Second all alias 2, and no member is 0.
    /// </summary>
    public enum MessageBoxDefaultButtonType
    {
        CancelButton = 2,
        OkButton = 1,
        Cancel = CancelButton,
        No = CancelButton,
        DefaultButtonIsNo = CancelButton,
        Second = CancelButton,
    }
}
