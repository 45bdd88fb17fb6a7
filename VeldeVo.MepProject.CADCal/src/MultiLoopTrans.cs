using System.Collections.Generic;
using VeldeVo.Common.RevitClass.CADUtils;
using VeldeVo.MainModel.CADCal;
using VeldeVo.Common.CADBase;

namespace VeldeVo.MepProject.CADCal
{
    //所画回路的实体。
    /// <summary> 连续多回路相关数据结构 </summary>
    public class MultiLoopParam
    {
        /// <summary>
        /// Every field is left at its default here; lists and references are null until a caller
        /// assigns them.
        /// </summary>
        public FileRange FileRange;
        /// <summary> 回路层参数 </summary>
        public PickLayerColorData SymbolLayerParam;
        /// <summary> 连线层参数 </summary>
        public PickLayerColorData LineLayerParam;
        /// <summary> 配电箱数据，配电箱数据集合类 </summary>
        public NetEquipData DisBox;
        /// <summary> 用电器数据  回路链数据集合 </summary>
        public List<NetEquipData> EquipDatas;
        /// <summary> 层高 </summary>
        public double StoreyHeight;
        /// <summary> 安装层高 </summary>
        public double CurLevelHeight;
        /// <summary> false:不包括零层  true:包括零层 </summary>
        public bool IsContainZero;
        /// <summary> 配电箱及出线回路总数据集合 </summary>
        public NetDistributionBox BoxLoops;
    }

	public class TransLoop 
	{
		public TransLoop(){}
	}
}
