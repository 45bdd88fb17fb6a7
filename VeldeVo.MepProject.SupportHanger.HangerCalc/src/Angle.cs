/*
 * Computes weld-section properties for an angle. GetSectionx1x2 splits the weld into four
 * rectangular strips of throat thickness he, finds the centroid distance x1 as the strips' first
 * moment over their total area, and stores x1, x2, y1 and y2 in CData. GetSectionIy reads
 * CData.x1, so it must run after GetSectionx1x2. It sums each strip's own inertia plus its
 * parallel-axis term into CData.Iy.
 */
using VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.Expression;

namespace VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.RigidWelding.WeldData.Factorys
{
    public partial class Angle :AbstractWeldingDataFactory
    {
        protected override void GetSectionIy(Data.WeldData welddata)
        {
            NumExp he = (NumExp)CData.He;
            NumExp hf = (NumExp)CData.Hf;
            NumExp b = (NumExp)CData.b;
            NumExp d = (NumExp)CData.d;
            NumExp x1 = (NumExp)CData.x1.Calc();

            var d1 = b - hf;
            // Strips 1 and 2 lie across the axis, so their own inertia uses he cubed; strips 3 and
            // 4 use their length cubed.
            var I1 = d1 * EMath.Power(he, 3) / 12;
            var s1 = he * (b - hf);
            var e1 = x1 - 0.5 * he;
            var I1s1e1e1 = s1 * EMath.Square(e1);

            var d2 = (b - d - he) - hf;
            var I2 = d2 * EMath.Power(he, 3) / 12;
            var s2 = he * d2;
            var e2 = (x1 - d) - (1.5 * he);
            var I2s2e2e2 = s2 * EMath.Square(e2);

            var I3 = he * EMath.Power(b + he - hf, 3) / 12;
            var s3 = he * (b + he - hf);
            var e3 = 0.5 * (b + he - hf) - x1;
            var I3s3e3e3 = s3 * EMath.Square(e3);

            var I4 = he * EMath.Power((b - d) - hf, 3) / 12;
            var s4 = he * ((b - d) - hf);
            var e4 = 0.5 * ((b - d) - hf) + d + he - x1;
            var I4s4e4e4 = s4 * EMath.Square(e4);
            CData.Iy = I1 + I1s1e1e1 + I2 + I2s2e2e2 + I3 + I3s3e3e3 + I4 + I4s4e4e4;
        }

        /// <summary>
        /// 根据当前式子对新的型钢类型需要手动添加
        /// </summary>
        protected override void GetSectionx1x2(Data.WeldData welddata)
        {
            NumExp he = (NumExp)CData.He;
            NumExp hf = (NumExp)CData.Hf;
            NumExp b = (NumExp)CData.b;
            NumExp d = (NumExp)CData.d;

            Exp D = (b - hf) * he * 0.5 * he
                + ((b + he) - hf) * he * 0.5 * ((b + he) - hf)
                + (((b - d) - he) - hf) * he * (1.5 * he + d)
                + he * ((b - d) - hf) * 0.5 * (((b + 2 * he) + d) - hf);

            // This is the total strip area: the he terms in the four strip lengths cancel, leaving
            // he times (4b - 2d - 4hf).
            Exp x1d = he * (4 * b - 2 * d - 4 * hf);
            Exp x1x = D / x1d;
            CData.x1 = x1x;

            Exp x2 = (b + he - hf) - x1x.Calc();
            CData.x2 = x2;
            CData.y1 = x1x;
            CData.y2 = x2;
        }
    }
}
