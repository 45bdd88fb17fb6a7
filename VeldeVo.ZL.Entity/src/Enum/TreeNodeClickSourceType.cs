namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Where a tree click came from, 1 to 3. Project, Template and TemplateTreeNode are aliases,
    /// while PackTabControl (3) is not.
    /// </summary>
    public enum TreeNodeClickSourceType
    {
        ProjectTree = 1,
        TemplateTree = 2,
        Project = ProjectTree,
        Template = TemplateTree,
        TemplateTreeNode = TemplateTree,
        PackTabControl = 3,
    }
}
