using System;

namespace VeldeVo.MepProject.CADCal
{
    /// <summary>电气系统图结构 </summary>
    public class NetElecLoop
	{
    /// <summary> 回路编号：N1  /AL1 </summary>
		public String Name;						// 回路编号：N1  /AL1
		/// <summary> 总线路：WDZN-BYJ-3×2.5-BC </summary>
		public String LineMainText;				// 总线路：WDZN-BYJ-3×2.8-BC
		/// <summary> 负荷标注 </summary>
		public Int32 LineNum;					// 线路数量 
		/// <summary> PG管 </summary>
		public String PgText;					// PG管
        /// <summary> 导线敷设方式及安装部位 </summary>
		public String FsfsText;					// 导线敷设方式及安装部位
		/// <summary> 大写A  用电设备电流 </summary>
		public String VoltageText;				// 大写A  
		/// <summary> WM  WL  LM 导线类型 </summary>
		public NET_ElecLineType LineType;		// WM  WL  LM 
		/// <summary> 备用1 </summary>
		public Int32 JxdzNum;					// 暂时不用
        /// <summary> 备用2 </summary>
		public String ReservedLength;			// 预留长度
        /// <summary> 设计高度 </summary>
		public String Height;					// 设计高度
		/// <summary> 备用4 </summary>
		public String Note;						// 备注【注1-1，注1-2……】
        /// <summary> 颜色索引 </summary>
		public Int32 ColorIndex;				// 颜色索引
        /// <summary> 箱柜名称：C1，C2，C3...及CG等等 </summary>
		public String BoxName;					// 箱柜名称：C1，C2，C3...及CG等等

        /// <summary> 构造函数 </summary>
		public NetElecLoop()
		{
			// String fields stay null until filled; LineType starts as unknown so an unparsed loop
			// is recognisable.
			LineNum = 0;
			LineType = NET_ElecLineType.NET_ELEC_LINE_UNKNOW;
			JxdzNum = 0;
			ColorIndex = 0;
		}
	};
}
