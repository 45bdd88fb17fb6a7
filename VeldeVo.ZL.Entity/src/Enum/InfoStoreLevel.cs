namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Storage levels as a short, from 0 to 4. ROOT, PROJECT and PROJECT_ITEMS alias levels 1 to 3,
    /// IfSituation aliases LvlNull (0), and Cld (4) stands alone.
    /// </summary>
    public enum InfoStoreLevel : short
    {
        LvlMainProject = 1,
        LvlNull = 0,
        LvlProject = 2,
        LvlSubProject = 3,
        Project = LvlProject,
        Cld = 4,
        ROOT = LvlMainProject,
        PROJECT = LvlProject,
        PROJECT_ITEMS = LvlSubProject,
        IfSituation = LvlNull,
    }
}
