/*
 * Kinds of project, with Default at 0 so that an unset field reads as Default. The other five take
 * 1 to 5.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum AssProjectType
    {
        AllowableDeviation = 2,
        BasicProject = 1,
        CommonControl = 5,
        Default = 0,
        EnsureControl = 3,
        MasterControl = 4
    }
}
