namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Views a template action can start from, numbered 0 to 2, with display text on the originals.
    /// New, Old and Tree all alias 0, and List and RadiogramNormal alias 1, so each group compares
    /// equal.
    /// </summary>
    public enum TemplateViewSourceType
    {
        [Description("云模板列表页面")]
        TemplateListView = 1,
        [Description("主页面添加模板包")]
        MainViewAddTempaltePack = 2,
        [Description("新建工程页面")]
        NewProjectStepOneView = 0,
        List = TemplateListView,
        RadiogramNormal = TemplateListView,
        New = NewProjectStepOneView,
        Old = NewProjectStepOneView,
        Tree = NewProjectStepOneView,
    }
}
