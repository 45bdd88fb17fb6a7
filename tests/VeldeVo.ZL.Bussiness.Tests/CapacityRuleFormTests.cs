using VeldeVo.ZL.Bussiness.CapacityExpression;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class CapacityRuleFormTests
    {
        [Fact]
        public void ConditionRule_WhosePiecesStartWithTheirOperator_ClampsTheValue()
        {
            bool special;
            Assert.Equal(5, new PiecewiseParser().Calculate("=x*2N>=5N<=40", 1, out special));
        }

        [Fact]
        public void PiecewiseRule_PlainPieceUsesLowerCaseX()
        {
            bool special;
            Assert.Equal(8, new PiecewiseParser().Calculate("0<x<=10#5,10<x<=50;#x/4", 30, out special));
        }
    }
}
