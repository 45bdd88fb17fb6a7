/*
 * Serializable row of an id, datatype and detail strings, and two raw byte arrays, modelext and
 * buffer, whose contents are not checked here.
 */
using System;

namespace VeldeVo.TORMEZO.Data
{
	/// <summary>
	/// refsourcetable_b:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class Modelrefsourcetable
	{

        public int id
		{
			get;
			set;
		}

        public string datatype
		{
			get;
			set;
		}

		public Byte[] modelext
		{
			get;
			set;
		}

		public Byte[] buffer
		{
			get;
			set;
		}

        public string detail
		{
			get;
			set;
		}
	}
}
