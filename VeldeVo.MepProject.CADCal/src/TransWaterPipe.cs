using VeldeVo.Common.CADBase;
using VeldeVo.Common.RevitClass.CADUtils;
using VeldeVo.MainModel.CADCal;

namespace VeldeVo.MepProject.CADCal
{
    /// <summary> CAD界面上水管部分资料转入，包括：水管；连接件； </summary>
    
    /// <summary> 水管相关资料转入数据结构 </summary>
    public class TransWaterPipeParam
    {
        /// <summary> 文件范围 </summary>
        public FileRange FileRange;
        /// <summary> 系统图（竖管）典型例参数 </summary>
        public PickLayerColorData SymbolLayerParam;
        /// <summary> 水管管线层典型例参数 横管几种层的名字现在改成公用 </summary>
        public PickLayerColorData LineLayerParam;
        /// <summary> 水管立管（竖管section）层典型例参数 </summary>
        public PickLayerColorData VerLayerParam;
        /// <summary> 若水管无管径标注，使用默认管径 </summary>
        public string DefaultDia;							// 若水管无管径标注，使用默认管径

    }

    /// <summary> 水管解析层和几何层转换类 </summary>
    public class CTransWaterPipe
    {
        /// <summary>
        /// Holds no state.
        /// </summary>
        public CTransWaterPipe() { }
    }
}
