using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class ComponentPositionTests
    {
        /// <summary>
        /// Letters written first ("A-B/1-2"), second section: each line spans the neighbouring letters
        /// at one axis number, so the letters stay inside A..B and every number 1..2 is used.
        /// </summary>
        [Fact]
        public void LettersFirstLines_StayInsideTheLetterRange()
        {
            Assert.Equal(new[] { "A～B～1", "A～B～2" }, Functions.LineSubsection(false, 1, 2, "A", "B", 2));
        }
    }
}
