using System;
using ProtoBuf;
using Newtonsoft.Json;


namespace VeldeVo.ZL.Objects.ProtoObject
{
	/// <summary>
	/// 数据行表
	/// </summary>
	[ProtoContract]
	public sealed class TempDatasDto 
    {	
		/// <summary>
		/// 主键id
		/// </summary>
        public Guid Id { get; set; }

		/// <summary>
		/// 数据名称
		/// </summary>
        public string DataName { get; set; }

		/// <summary>
		/// 数据类型0array数据集合，1物理量
		/// </summary>
        public int DataType { get; set; }

		/// <summary>
		/// 创建者
		/// </summary>
        public string CreateName { get; set; }

		/// <summary>
		/// 创建时间
		/// </summary>
        public DateTime CreateDate { get; set; }

		/// <summary>
		/// 修改者
		/// </summary>
        public string ModifyName { get; set; }

		/// <summary>
		/// 修改时间
		/// </summary>
        public DateTime ModifyTime { get; set; }

		/// <summary>
		/// 绝对路径
		/// </summary>
        public string CellPath { get; set; }

		/// <summary>
		/// tempuase表主键
		/// </summary>
        public int TempDataId { get; set; }

	}
}
