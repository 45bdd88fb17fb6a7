namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Pack states. All is 0 and therefore the unset value; the others take 1 to 5, not in declared
    /// order.
    /// </summary>
    public enum PackStatus
    {
        All = 0,
        Locked = 3,
        Publishing = 5,
        Published = 2,
        Termination = 4,
        UnPublished = 1
    }
}
