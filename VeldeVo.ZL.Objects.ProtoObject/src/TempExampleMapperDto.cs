using ProtoBuf;
using Newtonsoft.Json;
using System.ComponentModel;


namespace VeldeVo.ZL.Objects.ProtoObject
{
	/// <summary>
	/// 实例模板对应表
	/// </summary>
	[ProtoContract]
	public sealed class TempExampleMapperDto 
    {	
		/// <summary>
		/// 类型ID
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
        public int Id { get; set; }

		/// <summary>
		/// 实例
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(2)]
        public string ExampleId { get; set; }

		/// <summary>
		/// 模板
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(3)]
        public string NodeId { get; set; }

	}
}
