using System;
using VeldeVo.TORMEZO.CloudSynchronous;
using Xunit;

namespace VeldeVo.TORMEZO.CloudSynchronous.Tests
{
    public class DateProcessTests
    {
        [Fact]
        public void ACompactDateIsRead()
        {
            Assert.Equal(new DateTime(2008, 10, 1), DateProcess.ToDateTime("20081001"));
            Assert.Equal(new DateTime(2008, 10, 1), DateProcess.ToDateTime("2008/10/1"));
        }

        [Fact]
        public void SecondsFromBeginToALaterEndArePositive()
        {
            Assert.Equal(90, DateProcess.DateDiffToSecond(new DateTime(2008, 10, 1, 8, 0, 0), new DateTime(2008, 10, 1, 8, 1, 30)));
        }
    }
}
