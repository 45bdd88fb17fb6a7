namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Node menu kinds 0 to 8, with no aliases. AllShow, not None, is 0, so an unset field reads as
    /// AllShow.
    /// </summary>
    public enum NodeMenuType
    {
        AllShow = 0,
        DifferentPackId = 4,
        ItemsNodeMenu = 3,
        OtherNodeMenu = 2,
        RootNodeMenu = 1,
        None = 5,
        SetSheetMenu = 6,
        SetDocMenu = 7,
        SetModuleMenu = 8,
    }
}
