/*
 * Administrative-division record serialized with protobuf-net, where each property is bound to a
 * fixed field number, so renumbering a member breaks reading of data written earlier.
 */
using System.ComponentModel;
using ProtoBuf;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// Only Id is marked required, and the string members declare an empty string as their default,
    /// which protobuf-net treats as a value it need not write.
    /// </summary>
    [ProtoContract]
    public sealed class AreaDto
    {
        /// <summary>
        /// 行政区划、
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public int Id { get; set; }
        /// <summary>
        /// 行政区划编码
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false)]
        public string AreaCode { get; set; }
        /// <summary>
        /// 上级行政区划编码
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false)]
        public string PAreaCode { get; set; }
        /// <summary>
        /// 行政区划名称
        /// </summary>
        [ProtoMember(4)]
        [DefaultValue("")]
        public string AreaName { get; set; }
        /// <summary>
        /// 行政区划简称
        /// </summary>
        [ProtoMember(5)]
        [DefaultValue("")]
        public string AliasName { get; set; }
    }
}
