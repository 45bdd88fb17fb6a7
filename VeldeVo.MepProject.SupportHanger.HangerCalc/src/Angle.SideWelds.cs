/*
 * Builds weld-group section properties for an angle as NumExp expressions on CData: centroid
 * distances x1, x2, y1, y2 and inertias Ix and Iy. GetSideIy reads CData.x1, so GetSidex1x2 must
 * run first; welddata is not read here.
 */
using VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.Expression;

namespace VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.RigidWelding.WeldData.Factorys
{
	/// <summary>
	/// 角钢
	/// 
	/// </summary>
	public partial class Angle : AbstractWeldingDataFactory
    {
        /// <summary>
        /// 计算数据
        /// </summary>
        public AngleSteelCalcData CData { get; set; }

        protected void GetSectionx1x2Tri(Data.WeldData welddata)
        {
            var he = (NumExp)CData.He;
            var hf = (NumExp)CData.Hf;
            var b = (NumExp)CData.b;
            var d = (NumExp)CData.d;
            var h = (NumExp)CData.h;

            // y1 is a weighted average: each term is a strip's area times its centroid offset,
            // over the denominator.
            var numerator = (b - hf) * d * 0.5 * d + (h - d - hf) * d * (d + 0.5 * (h - d - hf));
            var denominator = d * (b + h - d - hf);

            CData.y1 = numerator / denominator;
            // y2 is the rest of h - hf, e.g. h=100, hf=6, y1=30 gives y2=64.
            CData.y2 = h - hf - CData.y1.Calc();
            var numerator2 = (b - hf) * he * (he + 0.5 * (b - hf)) + (h + he - hf) * he * 0.5 * he + (b - d - he - hf) * he * 0.5 * (b + 3 * he + d - hf) + he * (h - d - hf) * (1.5 * he + d);
            var denominator2 = he * (2 * h + 2 * b - 2 * d - 4 * hf);
            CData.x1 = numerator2 / denominator2;
            CData.x2 = b - hf - CData.x1.Calc();
        }

        /// <inheritdoc/>
        protected override void GetSideIx(Data.WeldData welddata)
        {
            var he = (NumExp)CData.He;
            var hf = (NumExp)CData.Hf;
            var b = (NumExp)CData.b;
            var d = (NumExp)CData.d;
            var a = (NumExp)CData.a;

            // Outer rectangle (a+he-hf) by (b+2he) minus inner rectangle (a-hf) by b, each width
            // times height cubed over 12.
            var ix = ((a + he - hf) * (b + 2 * he).Power(3) - (a - hf) * b.Power(3)) / 12;
            CData.Ix = ix;
        }

        /// <inheritdoc/>
        protected override void GetSideIy(Data.WeldData welddata)
        {
            var he = (NumExp)CData.He;
            var hf = (NumExp)CData.Hf;
            var b = (NumExp)CData.b;
            var d = (NumExp)CData.d;
            var a = (NumExp)CData.a;
            // Calc() takes the current value, so x1 must already be set or Iy is wrong.
            var x1 = (NumExp)CData.x1.Calc();

            var a1y = (2 * he * (a - hf).Power(3)) / 12;
            var a2y = ((b + 2 * he) * he.Power(3)) / 12;
            // Parallel-axis terms: each strip's area times the squared distance from its centroid
            // to x1, added to the own inertias above.
            var a3y = (2 * he * (a - hf) * (0.5 * (a - hf) + he - x1).Square());
            var a4y = (b + 2 * he) * he * (x1 - 0.5 * he).Square();
            var iy = a1y + a2y + a3y + a4y;
            CData.Iy = iy;
        }

        /// <inheritdoc/>
        protected override void GetSidex1x2(Data.WeldData welddata)
        {
            var he = (NumExp)CData.He;
            var hf = (NumExp)CData.Hf;
            var b = (NumExp)CData.b;
            var d = (NumExp)CData.d;
            var a = (NumExp)CData.a;

            var numerator = ((he * (b + 2 * he)) * 0.5 * he + (2 * he) * (a - hf) * (0.5 * (a - hf) + he));
            var denominator = ((b + 2 * he) * he + (2 * he) * (a - hf));
            // Strip he*(b+2he) at he/2 plus strip 2he*(a-hf) at he+(a-hf)/2, divided by their
            // total area.
            CData.x1 = numerator / denominator;
            CData.x2 = a + he - hf - CData.x1.Calc();
            // The y values reuse the x values, with no separate y calculation.
            CData.y1 = CData.x1;
            CData.y2 = CData.x2;
        }

    }
}
