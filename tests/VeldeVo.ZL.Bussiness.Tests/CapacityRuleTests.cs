using VeldeVo.ZL.Bussiness.CapacityExpression;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class CapacityRuleTests
    {
        [Theory]
        [InlineData(3, 6)]   // 3*2 lies inside the bounds
        [InlineData(1, 5)]   // 2 is raised to the lower bound 5
        [InlineData(30, 40)] // 60 is cut to the upper bound 40
        public void ConditionRule_ClampsTheValueIntoItsBounds(double capacity, double expected)
        {
            bool special;
            Assert.Equal(expected, new PiecewiseParser().Calculate("Y=X*2NY>=5NY<=40", capacity, out special));
        }

        [Theory]
        [InlineData(8, 5)]   // first piece: a fixed count
        [InlineData(30, 8)]  // second piece: 30/4 = 7.5, any fraction rounds up
        [InlineData(60, 0)]  // no piece covers the capacity
        public void PiecewiseRule_TakesThePieceThatHoldsTheCapacity(double capacity, double expected)
        {
            bool special;
            Assert.Equal(expected, new PiecewiseParser().Calculate("0<x<=10#5,10<x<=50;#X/4", capacity, out special));
        }

        [Fact]
        public void ConditionRule_WithoutAnEqualsPart_IsRefused()
        {
            bool special;
            Assert.ThrowsAny<System.Exception>(() => new PiecewiseParser().Calculate("Y>=5NY<=40", 3, out special));
        }
    }
}
