namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Cell creation modes. None aliases NcmNone; both are 0, the unset default.
    /// </summary>
    public enum NewCellMode
    {
        NcmFromTemplate = 1,
        NcmNone = 0,
        None = NcmNone,
    }
}
