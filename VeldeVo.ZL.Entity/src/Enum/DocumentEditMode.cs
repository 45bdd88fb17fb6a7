/*
 * Document edit modes with four values, 0 to 3. Most members are aliases, so a switch may use only
 * one name per value; for example Edit, 校审 and CloudEdit all equal 2.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum DocumentEditMode
    {
        DemEdit = 2,
        DemNone = 0,
        DemPreview = 1,
        None = DemNone,
        ReadOnly = DemPreview,
        Edit = DemEdit,
        校审 = DemEdit,
        CloudEdit = DemEdit,
        模板设计 = 3,
        Normal = 模板设计,
        TemplateEdit = 模板设计,
        模板查看 = DemPreview,
        Documentation = DemPreview,
    }
}
