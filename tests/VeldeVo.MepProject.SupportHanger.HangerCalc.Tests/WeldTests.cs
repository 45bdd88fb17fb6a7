using System.Linq;
using VeldeVo.MepProject.EntData.HangerTableData;
using VeldeVo.MepProject.SupportHanger.HangerCalc.CalcBook;
using VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.RigidWelding.WeldData.Data;
using VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.RigidWelding.WeldData.Factorys;
using Xunit;

namespace VeldeVo.MepProject.SupportHanger.HangerCalc.Tests
{
    public class WeldTests
    {
        [Fact]
        public void AngleSectionWeldGivesTheHandComputedCentroidAndInertia()
        {
            // L50x5, weld leg hf 6, throat he 0.7 * 6
            var data = new AngleSteelCalcData(new AngleIronParameters { b = 50, d = 5 }, 0) { He = 4.2, Hf = 6 };
            new Angle { CData = data }.Calculate(new WeldData());

            // x1 = sum of the four weld areas' first moments / their total area 4.2 * (4 * 50 - 2 * 5 - 4 * 6)
            Assert.Equal(16.666024, data.x1.Calc(), 5);
            Assert.Equal(50 + 4.2 - 6 - 16.666024, data.x2.Calc(), 5);
            // Iy = sum over the four welds of own inertia + area * (centroid - x1)^2; the inner
            // weld along the leg, 4.2 x (50 - 5 - 6), lies from d + he = 9.2 to 48.2, centroid 28.7
            Assert.Equal(138767.22, data.Iy.Calc(), 2);

            var book = new CalcBookData();
            data.PrintProcess(book);
            Assert.Contains(book.Paragraphs, p => p.Text.StartsWith("x1=") && p.Text.EndsWith("=16.67"));
        }

        [Fact]
        public void AngleSideWeldGivesTheHandComputedCentroidAndInertia()
        {
            // end weld 4.2 x (50 + 2 * 4.2) at x 0..4.2, two side welds 4.2 x (80 - 6) at x 4.2..78.2
            var data = new AngleSteelCalcData(new AngleIronParameters { b = 50, d = 5 }, 80) { He = 4.2, Hf = 6 };
            new Angle { CData = data }.Calculate(new WeldData { IsSideWeld = true });

            // x1 = (245.28 * 2.1 + 621.6 * 41.2) / 866.88
            Assert.Equal(30.136822, data.x1.Calc(), 5);
            // 58.4 * 4.2^3 / 12 + 245.28 * (x1 - 2.1)^2 + 2 * 4.2 * 74^3 / 12 + 621.6 * (41.2 - x1)^2
            Assert.Equal(552903.04, data.Iy.Calc(), 2);
        }
    }
}
