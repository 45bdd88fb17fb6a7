using ProtoBuf;
using Newtonsoft.Json;
using System.ComponentModel;


namespace VeldeVo.ZL.Objects.ProtoObject
{
	/// <summary>
	/// 规格表
	/// </summary>
	[ProtoContract]
	public sealed class SpecDto 
    {	
		/// <summary>
		/// ID
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
        public int Id { get; set; }

		/// <summary>
		/// 规格编码
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(2)]
        public string SpecCode { get; set; }

		/// <summary>
		/// 规格名称
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(3)]
        public string SpecName { get; set; }

	}
}
