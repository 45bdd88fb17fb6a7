/*
 * Two kinds of database file. System is 0 and is therefore the default.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum DataBaseFileType
    {
        System = 0,
        UserConfig = 1
    }
}
