/*
 * Template sources numbered 1 to 4. None of them is 0, which is the default of an unset field.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum ExamplateType
    {
        Cloud = 3,
        SystemDefault = 1,
        User = 2,
        SpecialTemplate = 4,
    }
}
