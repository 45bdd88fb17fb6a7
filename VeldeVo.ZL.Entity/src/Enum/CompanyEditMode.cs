/*
 * Company edit modes. CemNone is 0, the value an unset field holds.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum CompanyEditMode
    {
        CemAdd = 1,
        CemModify = 3,
        CemNone = 0,
        CemSelect = 2
    }
}
