namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Three ways to create a cell, 1 to 3, each with two aliases. No member is 0, so
    /// default(NewCellType) has no name.
    /// </summary>
    public enum NewCellType
    {
        ProjectNew = 1,
        QuickNew = 2,
        TemplateNew = 3,
        NctNormal = ProjectNew,
        CreateCommNewCell = ProjectNew,
        NctQuickMappe = QuickNew,
        QuickAddCell = QuickNew,
        NctSQLCell = TemplateNew,
        CellType = TemplateNew,
    }
}
