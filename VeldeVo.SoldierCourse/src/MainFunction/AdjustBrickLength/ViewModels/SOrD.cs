/*
 * Members are distinct bits from 1 to 8, so a default value of 0 matches none.
 */
using System.Windows;

namespace VeldeVo.SoldierCourse.MainFunction.AdjustBrickLength.ViewModels
{
    /// <summary>
    /// 确认是大砖还是小砖
    /// </summary>
    public enum SOrD
    {
        unknow = 1 ,
        S = 1 << 1,
        D = 1<<2,
        L = 1<<3
    }
}
