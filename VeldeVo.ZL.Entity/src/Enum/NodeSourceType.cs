namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// How a node was created, 1 or 2. The value 0 names no member.
    /// </summary>
    public enum NodeSourceType
    {
        PlanCreate = 2,
        TemplateCreate = 1
    }
}
