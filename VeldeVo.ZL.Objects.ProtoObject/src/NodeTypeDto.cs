/*
 * Protobuf-net contract for a node type record; the field numbers 1 to 4 fix the wire format, so
 * renumbering them breaks data serialized earlier.
 */
using System.ComponentModel;
using ProtoBuf;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 生成类型对象
    /// </summary>
    [ProtoContract]
    public sealed class NodeTypeDto
    {
        /// <summary>
        /// IsRequired makes Id serialized even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true)] public int Id { get; set; }

        [ProtoMember(2)]
        [DefaultValue(0)]
        public int TypeId { get; set; }

        /// <summary>
        /// With DefaultValue empty, an empty Descript may be left off the wire and read back as
        /// empty.
        /// </summary>
        [ProtoMember(3)]
        [DefaultValue("")]
        public string Descript { get; set; }

        [ProtoMember(4)]
        [DefaultValue("")]
        public string ICO { get; set; }
       
    }
}
