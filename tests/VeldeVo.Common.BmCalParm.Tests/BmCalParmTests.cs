using VeldeVo.Common.BmCalParm;
using VeldeVo.Common.CADBase;
using Xunit;

namespace VeldeVo.Common.BmCalParm.Tests
{
    public class BmCalParmTests
    {
        /// <summary>
        /// Reads the native parameter object back through the class's own Init.
        /// </summary>
        private class AreaCom : CBmAreaComParm
        {
            public void ReadBack() { Init(); }
        }

        private class Liang : CBmLiangParm
        {
            public void ReadBack() { Init(); }
        }

        [Fact]
        public void SerializedValuesAreReadBack()
        {
            using (var parm = new AreaCom { Area = 12.5, Length = 3.25, Actype = 257, BlRadiusA = 1.5, BlRingWid = 0.2, ComId = 7 })
            {
                parm.Serialize();
                parm.Area = 0; parm.Length = 0; parm.Actype = 0; parm.BlRadiusA = 0; parm.BlRingWid = 0;
                parm.ReadBack();
                Assert.Equal(12.5, parm.Area);
                Assert.Equal(3.25, parm.Length);
                // the type is written as one byte, so 257 comes back as 1
                Assert.Equal(1, parm.Actype);
                Assert.Equal(1.5, parm.BlRadiusA);
                Assert.Equal(0.2, parm.BlRingWid);
            }

            using (var liang = new Liang())
            {
                // the common mirror flag is written by the base and read by the beam's own getter
                ((CBmEntParm)liang).IsMirror = true;
                liang.Serialize();
                liang.ReadBack();
                Assert.True(liang.IsMirror);
                // never written, so read back as zero
                Assert.Equal(0, liang.JMWidth);
            }
        }

        [Fact]
        public void DisposingAJoinedParmTwiceFreesItOnce()
        {
            var joined = new CBmParmJoined();
            joined.Dispose();
            joined.Dispose();
        }

        [Fact]
        public void DisposingPlaneBoundsOrABjmItemTwiceFreesItOnce()
        {
            var bounds = new MtjcJointParm.PlaneBoundsParm();
            bounds.Dispose();
            bounds.Dispose();
            var item = new MtjcBjmItem();
            item.Dispose();
            item.Dispose();
        }

        [Fact]
        public void StripsAddedThroughTheFloorAreTheOnesTheBaseHolds()
        {
            using (var floor = new CBmFloorParm())
            {
                var strip = new CPolyline();
                floor.ArrBD.Add(strip);
                Assert.Equal(new[] { strip }, ((CBmEntParm)floor).ArrBD);
            }
        }
    }
}
