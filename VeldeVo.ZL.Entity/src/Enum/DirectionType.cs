/*
 * Two directions, 1 and 2. No member is 0, so default(DirectionType) matches neither.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum DirectionType
    {
        Down = 1,
        Up = 2
    }
}
