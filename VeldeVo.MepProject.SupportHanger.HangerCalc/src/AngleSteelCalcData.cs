/*
 * Holds the dimensions of a selected angle steel, along with weld geometry values and expressions,
 * and writes them into a calculation book. The constructor copies d and b from the steel
 * parameters, stores the angle argument, and leaves Sita and the four x/y expressions for callers
 * to set afterwards. PrintProcess always writes h, d and b, then only the optional values that are
 * nonzero or non-null, and finally the base class output.
 */
using VeldeVo.MepProject.EntData.HangerTableData;
using VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.Expression;
using VeldeVo.MepProject.SupportHanger.HangerCalc.CalcBook;
using System;

namespace VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.RigidWelding.WeldData.Factorys
{
    /// <summary>
    /// 角钢factory所需有关焊缝的计算数据
    /// </summary>
    public class AngleSteelCalcData : CalcData
    {
        /// <summary>
        /// 选定的角钢的尺寸数据
        /// </summary>
        public AngleIronParameters Steel { get; private set; }

        /// <summary>
        /// h
        /// </summary>
        public double h { get; set; }

        /// <summary>
        /// d
        /// </summary>
        public double d { get; set; }

        /// <summary>
        /// b
        /// </summary>
        public double b { get; set; }

        /// <summary>
        /// 最右侧夹角
        /// </summary>
        public double Sita { get; set; }

        /// <summary>
        /// 角度
        /// </summary>
        public double a { get; set; }

        /// <summary>
        /// x1
        /// </summary>
        public Exp x1 { get; set; }

        /// <summary>
        /// x2
        /// </summary>
        public Exp x2 { get; set; }

        /// <summary>
        /// y1
        /// </summary>
        public Exp y1 { get; set; }

        /// <summary>
        /// y2
        /// </summary>
        public Exp y2 { get; set; }

        /// <summary>
        /// factory所需有关焊缝的计算数据
        /// </summary>
        public AngleSteelCalcData(AngleIronParameters steel, double aa)
        {
            Steel = steel;

            d = steel.d;
            b = steel.b;
            // h starts equal to the width b, so h and b print the same value unless a caller
            // assigns h later.
            h = steel.b;
            a = aa;
        }

        /// <summary>
        /// 打印过程
        /// </summary>
        /// <param name="book">计算书数据</param>
        public override void PrintProcess(CalcBookData book)
        {
            book.SetWritelnToEnd("焊缝验算数据：", CalcBookData.TypefaceEnum.Text);
            book.SetWritelnToEnd(string.Format("{0}={1};", "h", h), CalcBookData.TypefaceEnum.Text);
            book.SetWritelnToEnd(string.Format("{0}={1};", "d", d), CalcBookData.TypefaceEnum.Text);
            book.SetWritelnToEnd(string.Format("{0}={1};", "b", b), CalcBookData.TypefaceEnum.Text);
            // Sita is held in radians and printed in degrees, for example π/4 gives 180·0.7854/π =
            // 45°. A value of zero counts as unset, so a true zero angle is not printed.
            if (Sita != 0)
            {
                string strAngle = (180.0d * Sita / Math.PI).ToString() + "°";
                book.SetWritelnToEnd(string.Format("{0}={1}", "Sita", strAngle), CalcBookData.TypefaceEnum.Text);
            }

            if (a != 0)
            {
                book.SetWritelnToEnd(string.Format("{0}={1}", "a", a), CalcBookData.TypefaceEnum.Text);
            }

            if (x1 != null)
            {
                // Each expression is printed together with its evaluated value, formatted to two
                // decimals, so 3.14159 shows as "3.14".
                PrintExp(book, "x1", x1, x1.Calc().ToString("0.00"));
            }

            if (x2 != null)
            {
                PrintExp(book, "x2", x2, x2.Calc().ToString("0.00"));
            }

            if (y1 != null)
            {
                PrintExp(book, "y1", y1, y1.Calc().ToString("0.00"));
            }

            if (y2 != null)
            {
                PrintExp(book, "y2", y2, y2.Calc().ToString("0.00"));
            }

            // Base data are written after this block, so they appear below these lines in the
            // book.
            base.PrintProcess(book);
        }

    }
}
