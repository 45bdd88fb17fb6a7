/*
 * Protobuf contract with a single search criterion, an area code string, at tag 1.
 */
using ProtoBuf;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    [ProtoContract]
    public sealed class TemplateSearch
    {
        [ProtoMember(1)]
        public string AreaCode { get; set; }
    }
}
