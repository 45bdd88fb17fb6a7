/*
 * Provides static numeric and geometric helpers: rounding, absolute value, powers of ten,
 * tolerance-based comparison, perpendicularity, angle normalization and range overlap. Each helper
 * forwards its arguments directly to a single Module1 function and adds no logic of its own. The
 * only work done here is type conversion at the boundary. Bool arguments are converted to bytes
 * before each call, and byte results are converted back to bool.
 */
using System;
using System.Runtime.InteropServices;


namespace VeldeVo.Common.CADBase
{
    public class ComnFun
    {
        /// <summary>
        /// 取“num”位近似值
        /// </summary>
        static public double GetNear(double src1, int num)
        {
            // Passes num through unchanged to Module1 and returns its double result.
            return Module1.RoundHalfAwayFromZero(src1, num);
        }
        /// <summary>
        /// 取整
        /// </summary>
        /// <param name="src1">浮点型double</param>
        /// <returns>整型</returns>
        static public int GetNear(double src1)
        {
            return Module1.RoundHalfAwayFromZero(src1);
        }

        /// <summary>
        /// 取绝对值
        /// </summary>
        static public double GetAbs(double src)
        {
            return Module1.AbsoluteValue(src);
        }


        /// <summary>
        /// 取10的次方值
        /// </summary>
        static public long PowTen(int num)
        {
            return Module1.PowerOfTen(num);
        }

        /// <summary>
        /// 实数大小比较,判断大小
        /// </summary>
        /// <returns>相等返回0,大于返回1,小于返回-1</returns>
        static public int CompareDbl(double src1, double src2, double dTol)
        {
            return Module1.CompareWithTolerance(src1, src2, dTol);
        }


        /// <summary>
        /// Overload without an explicit tolerance that calls the two-argument form of
        /// CompareWithTolerance.
        /// </summary>
        static public int CompareDbl(double src1, double src2)
        {
            return Module1.CompareWithTolerance(src1, src2);
        }


        /// <summary>
        /// 判断是否垂直
        /// </summary>
        /// <returns>返回是垂直</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        static public bool IsPerpendicular(CVector3d v1, CVector3d v2, double tol)
        {
            unsafe
            {
                // Passes the native pointers of both vectors; Convert.ToBoolean turns any nonzero
                // byte result into true.
                return Convert.ToBoolean(Module1.IsPerpendicularImp(v1.m_pImp, v2.m_pImp, tol));
            }
        }


        /// <summary>
        /// 把角度从-180度到+180度变到0度到360度（不包括360度）的范围内
        /// </summary>
        static public double GetRationalAngle(double angle)
        {
            // Returns whatever Module1.NormalizeDegrees produces, with no range check on this
            // side.
            return Module1.NormalizeDegrees(angle);
        }

        /// <summary>
        /// 判断range有无交叉，bInsectPriority:交叉优先，false:包含优先
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        static public bool IsRangeInsect(double xDes1, double xDes2, double xSrc1, double xSrc2, [MarshalAs(UnmanagedType.U1)] bool bInsectPriority, double kTol)
        {
            // The priority flag becomes 1 or 0, and any nonzero native result is read as true.
            return Convert.ToBoolean(Module1.IsRangeInsectImp(xDes1, xDes2, xSrc1, xSrc2, Convert.ToByte(bInsectPriority), kTol));
        }
    }
}
