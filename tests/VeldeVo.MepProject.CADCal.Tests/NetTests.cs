using System.Collections.Generic;
using VeldeVo.MepProject.CADCal;
using Xunit;

namespace VeldeVo.MepProject.CADCal.Tests
{
    public class NetTests
    {
        [Fact]
        public void GetLinkedPipeFindsThePipesOfAnEquipment()
        {
            var net = new NetWaterSystemData
            {
                PipeDatas = new List<NetWaterPipeData>
                {
                    new NetWaterPipeData { Guid = 1, Name = "a" },
                    new NetWaterPipeData { Guid = 2, Name = "b" },
                    new NetWaterPipeData { Guid = 3, Name = "c" },
                }
            };
            // 0 means no link and 9 is no pipe of the net
            var equip = new NetEquipData { LinkedWaterPipeSegGuidArr = new List<int> { 3, 0, 9, 1 } };
            var found = net.GetLinkedPipe(equip);
            Assert.Equal(new[] { "c", "a" }, found.ConvertAll(p => p.Name));
            Assert.Null(net.GetLinkedPipe(new NetEquipData()));
        }

        [Fact]
        public void GetLinkedEquipmentElementIdFindsTheEquipmentOfAPipeEnd()
        {
            var net = new NetWaterSystemData { EquipDatas = new List<NetEquipData> { new NetEquipData { Guid = 5, ElementId = 501 } } };
            Assert.Equal(501, net.GetLinkedEquipmentElementId(new NetPipeLinkedData { LinkedType = NetPipeLinkedType.NPLT_EQUIP, LinkedGuid = 5 }));
            // a pipe-to-pipe link names a pipe, not an equipment
            Assert.Equal(0, net.GetLinkedEquipmentElementId(new NetPipeLinkedData { LinkedType = NetPipeLinkedType.NPLT_LINE, LinkedGuid = 5 }));
        }
    }
}
