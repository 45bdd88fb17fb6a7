/*
 * Chooses single or double layout; Single, with value zero, is the default.
 */
using System;

namespace VeldeVo.SoldierCourse.MainFunction.Functions.SoldierCourse.SCForManyWall.Layout.SFZLayoutFunc
{
    /// <summary>
    /// 单摆还是双摆:是否是双摆の？
    /// </summary>
    public enum SFZLayoutSingleOrDouble
    {
        Single,
        Double
    }
}
