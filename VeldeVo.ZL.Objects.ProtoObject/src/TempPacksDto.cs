using Newtonsoft.Json;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 模板导航
    /// </summary>
    [ProtoBuf.ProtoContract]
    public sealed class TempPacksDto
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public int PackId { set; get; }

        /// <summary>
        /// 节点名称
        /// </summary>
        [ProtoBuf.ProtoMember(2), System.ComponentModel.DefaultValue("")]
        public string PackName { set; get; }

        /// <summary>
        /// 专业Id
        /// </summary>
        [ProtoBuf.ProtoMember(3), System.ComponentModel.DefaultValue(0)]
        public int SpecId { set; get; }

        /// <summary>
        /// 分类Id
        /// </summary>
        [ProtoBuf.ProtoMember(4), System.ComponentModel.DefaultValue(0)]
        public int AreaId { set; get; }

        /// <summary>
        /// 软件Id
        /// </summary>
        [ProtoBuf.ProtoMember(5), System.ComponentModel.DefaultValue(0)]
        public int SoftId { set; get; }

        /// <summary>
        /// 模板版本
        /// </summary>
        [ProtoBuf.ProtoMember(6), System.ComponentModel.DefaultValue(0)]
        public int PackVersion { set; get; }

        /// <summary>
        /// 模板编号
        /// </summary>
        [ProtoBuf.ProtoMember(7), System.ComponentModel.DefaultValue("")]
        public string NumberCode { set; get; }

        /// <summary>
        /// 分类类型
        /// </summary>
        [ProtoBuf.ProtoMember(8), System.ComponentModel.DefaultValue(1)]
        public int TypeId { set; get; } = 1;

        /// <summary>
        /// 模板状态
        /// </summary>
        [ProtoBuf.ProtoMember(9), System.ComponentModel.DefaultValue(1)]
        public int PackStatus { set; get; } = 1;
    }
}
