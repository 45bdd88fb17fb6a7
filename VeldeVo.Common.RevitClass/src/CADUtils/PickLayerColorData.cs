using System.Collections.Generic;

namespace VeldeVo.Common.RevitClass.CADUtils
{
    /// <summary>
    /// 典型例参数：在图纸上拾取的典型图元所在的图层与颜色
    /// </summary>
    public class PickLayerColorData
    {
        /// <summary> 图层名 </summary>
        public List<string> LayerNames = new List<string>();
        /// <summary> 颜色索引 </summary>
        public List<int> ColorIndexs = new List<int>();
    }
}
