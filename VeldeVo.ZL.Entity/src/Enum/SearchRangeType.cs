namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Search scopes 1 to 3. ProjectRange and TemplateRange alias the two tree scopes, and File has
    /// no alias.
    /// </summary>
    public enum SearchRangeType
    {
        File = 3,
        ProjectTree = 1,
        TemplateTree = 2,
        ProjectRange = ProjectTree,
        TemplateRange = TemplateTree,
    }
}
