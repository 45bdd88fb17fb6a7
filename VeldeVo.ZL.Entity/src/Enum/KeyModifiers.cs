namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Modifier keys as uint bits: Alt 1, Ctrl 2, Shift 4 and Windows 8, so they combine with OR.
    /// For example, km_Shift_Alt is 4|1 = 5 and km_Shift_Alt_Ctrl is 4|1|2 = 7.
    /// </summary>
    public enum KeyModifiers : uint
    {
        km_Alt = 1,
        km_Ctrl = 2,
        km_Null = 0,
        km_Shift = 4,
        km_Shift_Alt = 5,
        km_Shift_Alt_Ctrl = 7,
        km_Windows = 8,
        None = km_Null,
        Alt = km_Alt,
        Control = km_Ctrl,
        Shift = km_Shift,
        Ctrl = km_Ctrl,
    }
}
