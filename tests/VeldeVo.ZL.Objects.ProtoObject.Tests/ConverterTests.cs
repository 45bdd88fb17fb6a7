using System;
using System.Collections.Generic;
using System.IO;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Objects.ProtoObject;
using Xunit;

namespace VeldeVo.ZL.Objects.ProtoObject.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void ProtoRoundTripKeepsNestedMembers()
        {
            var dto = new AddUserDto
            {
                UserInfo = new UserDto { Id = 3, UserName = "li", IsLock = true, CreateTime = new DateTime(2020, 5, 6, 7, 8, 9) },
                AreaPowers = new List<UserAreaPower> { new UserAreaPower { AreaId = 11, IsAllow = false } }
            };

            var back = Converter<AddUserDto>.ProtoDeserialize(Converter<AddUserDto>.ProtoSerialize(dto));
            Assert.Equal("li", back.UserInfo.UserName);
            Assert.True(back.UserInfo.IsLock);
            Assert.Equal(dto.UserInfo.CreateTime, back.UserInfo.CreateTime);
            Assert.Equal(11, back.AreaPowers[0].AreaId);
            Assert.False(back.AreaPowers[0].IsAllow);

            // The stream overloads rewind before writing and before reading.
            Stream ms = new MemoryStream();
            Converter<AddUserDto>.ProtoSerialize(dto, ref ms);
            Assert.Equal(3, Converter<AddUserDto>.ProtDeserialize(ms).UserInfo.Id);
        }

        [Fact]
        public void ProtoRoundTripKeepsDefaultValuedMembersAndCarriesResults()
        {
            var pack = Converter<TempPacksDto>.ProtoDeserialize(Converter<TempPacksDto>.ProtoSerialize(new TempPacksDto { PackId = 5, TypeId = 1, PackStatus = 1 }));
            Assert.Equal(1, pack.TypeId);
            Assert.Equal(1, pack.PackStatus);

            var mappe = Converter<TempNodeMappeDto>.ProtoDeserialize(Converter<TempNodeMappeDto>.ProtoSerialize(new TempNodeMappeDto { Id = 2, IsDefault = true }));
            Assert.True(mappe.IsDefault);

            var result = Converter<OperationResult>.ProtoDeserialize(Converter<OperationResult>.ProtoSerialize(new OperationResult(OperationResultType.Warning, "check")));
            Assert.Equal(OperationResultType.Warning, result.ResultType);
            Assert.Equal("check", result.Message);
        }
    }
}
