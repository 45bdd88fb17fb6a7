/*
 * Holds the inputs for reading duct drawings: a file range, layer and color picks for symbols,
 * lines and center lines, a default section height, pipe height and level type, a default-link
 * flag, and system and material text.
 */
using System;
using VeldeVo.Common.CADBase;
using VeldeVo.Common.RevitClass.CADUtils;
using VeldeVo.MainModel.CADCal;

namespace VeldeVo.MepProject.CADCal
{
	#region 暖通相关数据接口
	public class TransAirDuctParam
	{
		public FileRange FileRange;

		public PickLayerColorData SymbolLayerParam;
		public PickLayerColorData LineLayerParam;
		public PickLayerColorData CentLineLayerParam;

		//默认标高（用户没有设置时的默认值）
        /// <summary> 管道高度设置 </summary>
        public int DefaultSectionHeight;
        /// <summary> 管道高度设置 </summary>
        public double DefaultPipeHeight;
        /// <summary>  管道高度设置 </summary>
        public int DefaultLevelType;
		//是否使用默认的连接线
		public bool UseDefaultLink;

		//风管系统类型说明，如多联机空调室外机系统、冷媒系统、回气系统等
		public String AirDuctSystem;
		//风管材料说明，如镀锌钢板、薄三材料等
		public String DuctMaterial;
	}

	public class TransAirDuct
	{
		/// <summary>
		/// This empty constructor is the only member, so the class holds no state.
		/// </summary>
		public TransAirDuct(){}
	}
	#endregion
}
