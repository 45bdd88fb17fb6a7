using System;
namespace VeldeVo.TORMEZO.Data
{
	/// <summary>
	/// ModelTransParm:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class ModelTransValue
	{

        /// <summary>
        /// 楼层ID 对应值 (ModelTransType.FloorInfo) 时 用
        /// </summary>
        public int FloorID { get; set; }

        /// <summary>
        /// 构件类型 ComType
        /// </summary>
        public int ComType { get; set; }

        public string ParmName
        {
            get;
            set;
        }

        public string ParmValue
        {
            get;
            set;
        }
	}
}
