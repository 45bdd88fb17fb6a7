/*
 * Copies an H-shaped steel section's h, b, t1 and t2 into settable properties alongside a
 * caller-supplied a, then writes these values line by line into a calculation book before the base
 * class adds its own output. The constructor never sets Sita, so it stays zero and is left out of
 * the printout unless a caller assigns it.
 */
using VeldeVo.MepProject.EntData.HangerTableData;
using VeldeVo.MepProject.SupportHanger.HangerCalc.CalcBook;
using System;

namespace VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.RigidWelding.WeldData.Factorys
{
    public class HSteelCalcData : CalcData
    {
        public HShapedSteelParameters Steel { get; private set; }

        public double h { get; set; }
        public double b { get; set; }
        public double t1 { get; set; }
        public double t2 { get; set; }
        public double Sita { get; set; }
        public double a { get; set; }

        /// <summary>
        /// The dimensions are copied as plain doubles, so editing h, b, t1 or t2 later does not
        /// change Steel.
        /// </summary>
        public HSteelCalcData(HShapedSteelParameters steel, double aa)
        {
            this.Steel = steel;
            this.h = steel.h;
            this.b = steel.b;
            this.t1 = steel.t1;
            this.t2 = steel.t2;
            this.a = aa;
        }

        public override void PrintProcess(CalcBookData book)
        {
            book.SetWritelnToEnd("焊缝验算数据：", CalcBookData.TypefaceEnum.Text, AlignmentEnum.Left);

            book.SetWritelnToEnd($"h={h};", CalcBookData.TypefaceEnum.Text, AlignmentEnum.Left);
            book.SetWritelnToEnd($"b={b};", CalcBookData.TypefaceEnum.Text, AlignmentEnum.Left);
            book.SetWritelnToEnd($"t1={t1};", CalcBookData.TypefaceEnum.Text, AlignmentEnum.Left);
            book.SetWritelnToEnd($"t2={t2};", CalcBookData.TypefaceEnum.Text, AlignmentEnum.Left);
            // Sita is held in radians and printed in degrees: Sita = π/2 gives 180·(π/2)/π = 90°.
            if (Sita != 0)
            {
                book.SetWritelnToEnd($"Sita={((180 * Sita / Math.PI).ToString() + "°")}", CalcBookData.TypefaceEnum.Text, AlignmentEnum.Left);
            }
            // A zero a is treated as unset and not printed.
            if (a != 0)
            {
                book.SetWritelnToEnd($"a={a}", CalcBookData.TypefaceEnum.Text, AlignmentEnum.Left);
            }
            base.PrintProcess(book);
        }
    }
}
