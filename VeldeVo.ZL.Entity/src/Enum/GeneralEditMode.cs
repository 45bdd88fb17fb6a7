/*
 * Edit modes 0 to 4, with aliases on 0 to 3. Tree, Edit and EditProject all equal GemModified (3),
 * so they cannot be told apart at run time. View (4) has no alias.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum GeneralEditMode
    {
        GemModified = 3,
        GemNewFromExample = 2,
        GemNewFromSystem = 1,
        GemNone = 0,
        None = GemNone,
        New = GemNewFromSystem,
        CreateNew = GemNewFromSystem,
        CreateProject = GemNewFromSystem,
        OpenLocalTemplate = GemNewFromExample,
        Edit = GemModified,
        EditProject = GemModified,
        Tree = GemModified,
        View = 4,
    }
}
