/*
 * Row edit modes with five values, 0 to 4, onto which the many aliases fold. For example, Reject
 * equals EmDelete (3) and Browse equals EmNone (0). EmAddOrDeleteRow (4) has no alias.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum EditMode
    {
        EmAdd = 1,
        EmAddOrDeleteRow = 4,
        EmDelete = 3,
        EmModify = 2,
        EmNone = 0,
        None = EmNone,
        Browse = EmNone,
        Add = EmAdd,
        ADDED = EmAdd,
        NEW = EmAdd,
        Created = EmAdd,
        AutoAdd = EmAdd,
        Edit = EmModify,
        Edited = EmModify,
        Modified = EmModify,
        AutoUpdate = EmModify,
        Delete = EmDelete,
        Reject = EmDelete,
    }
}
