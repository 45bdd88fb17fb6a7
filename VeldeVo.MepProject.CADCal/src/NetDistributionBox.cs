using System.Collections.Generic;

namespace VeldeVo.MepProject.CADCal
{
    /// <summary>配电箱及出线回路结构</summary>
    public class NetDistributionBox
    {
        /// <summary> 标注信息名名称 </summary>
	    public string BoxName;					// C1，C2，C3...及CG等等
	    /// <summary> 配电箱及出线回路数据集合 </summary>
        public List<NetElecLoop> LoopList;						// 回路标注列表
    };
}
