using System;
using System.ComponentModel;
using ProtoBuf;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 公司对象
    /// </summary>
    [ProtoContract]
    public sealed class CompanyDto
    {
        /// <summary>
        /// 公司ID
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public Int32 Id { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(2)]
        public String CompanyName { get; set; }
        /// <summary>
        /// 法人
        /// </summary>
        [ProtoMember(3)]
        [DefaultValue("")]
        public String LegalMan { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        [ProtoMember(4)]
        [DefaultValue("")]
        public String TelPhone { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        [ProtoMember(5)]
        [DefaultValue("")]
        public String ComAddress { get; set; }
        /// <summary>
        /// 区县代码清单
        /// </summary>
        [ProtoMember(6)]
        [DefaultValue("")]
        public String AreaCodes { get; set; }
    }
}
