/*
 * Protobuf contract that ties a node Guid to a data Guid, along with a default-edit flag and a
 * template data id; a sealed subclass adds node and data names.
 */
using ProtoBuf;
using VeldeVo.ZL.Objects;
using System;
using System.ComponentModel;


namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// protobuf-net skips writing a member whose value equals its DefaultValue, so IsDefault = true
    /// is never sent and comes back true only because of the = true initializer; tags 1 to 5 fix
    /// the wire layout.
    /// </summary>
    [ProtoContract]
    public class TempNodeMappeDto
    {
        /// <summary>
        /// 表结构系统主键
        /// </summary>
        [ProtoMember(1), DefaultValue(0)]
        public int Id { get; set; }

        /// <summary>
        /// 表访问关键字(树节点ID)
        /// </summary>
        [ProtoMember(2), DefaultValue((object)null)]
        public Guid? NodeId { get; set; }

        /// <summary>
        /// 数据对应系统主键
        /// </summary>
        [ProtoMember(3), DefaultValue((object)null)]
        public Guid? DataId { get; set; }

        /// <summary>
        /// 是否默认编辑可用
        /// </summary>
        [ProtoMember(4), DefaultValue(true)]
        public bool IsDefault { get; set; } = true;

        /// <summary>
        /// 用于模板引用的数据ID
        /// </summary>
        [ProtoMember(5), DefaultValue(0)]
        public int TempDataId { get; set; }
    }

    public sealed class TempNodeMappeExtDto : TempNodeMappeDto
    {
        public string NodeName { get; set; }
        public string DataName { get; set; }
    }
}
