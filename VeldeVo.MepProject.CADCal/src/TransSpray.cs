using System.Collections.Generic;
using VeldeVo.Common.CADBase;
using VeldeVo.Common.RevitClass.CADUtils;
using VeldeVo.MainModel.CADCal;

namespace VeldeVo.MepProject.CADCal
{
    /// <summary>
    /// Nothing is initialised; SourceEquipDatas and the layer settings are null until a caller
    /// assigns them.
    /// </summary>
    public class TransSprayParam
    {
        /// <summary> 传递文件范围到转换层 </summary>
        public FileRange FileRange;
        /// <summary> 喷头层典型例参数 </summary>
        public PickLayerColorData HeadLayerParam;
        /// <summary> 退水管典型例参数 </summary>
        public PickLayerColorData SymbolLayerParam;
        /// <summary> 退水管横管典型例参数 </summary>
        public PickLayerColorData LineLayerParam;
        /// <summary> 源设备信息 </summary>
        public List<NetEquipData> SourceEquipDatas;
    }

    /// <summary> 喷淋解析层和几何层转换类 </summary>
    public class CTransSpray
    {
        /// <summary>
        /// Holds no state.
        /// </summary>
        public CTransSpray() { }
    }

}
