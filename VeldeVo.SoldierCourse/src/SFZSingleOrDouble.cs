using System;

namespace VeldeVo.SoldierCourse
{
    /// <summary>
    /// 顺砖单摆 双摆
    /// </summary>
    public enum SFZSingleOrDouble
    {
        /// <summary>
        /// Single is value 0 and so the default.
        /// </summary>
        Single,
        Double
    }
}
