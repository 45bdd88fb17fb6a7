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
            Assert.Equal(116361.81, data.Iy.Calc(), 2);

            var book = new CalcBookData();
            data.PrintProcess(book);
            Assert.Contains(book.Paragraphs, p => p.Text.StartsWith("x1=") && p.Text.EndsWith("=16.67"));
        }
    }
}
