using System.Collections.Generic;
using VeldeVo.Common.CADBase;

namespace VeldeVo.MainModel.CADCal
{
    /// <summary>
    /// Column conversion settings. The existing comments describe TransType as 1, 2 or 4, which
    /// reads like separate flag bits that might combine.
    /// </summary>
    public class ColumnTransParam : NetTwoLayerSblTypesParam
    {
        /// <summary>
        /// 有无墙支座柱
        /// </summary>
        public bool IsTransNoSbl;

        /// <summary>
        /// 转换的类型--根据数值判断有无连接线
        ///<para>1:无连线 2：有连线图元 4：有连线点</para>
        /// </summary>
        public int TransType;

        /// <summary>
        /// 最大周长
        /// </summary>
        public int MaxPerimeter;

        /// <summary>
        /// 外扩/缩值
        /// </summary>
        public int ScaleOutValue;

        /// <summary>
        /// 数据库中取出的轴网线
        /// </summary>
        public List<CBorder> AxisLineList;

        /// <summary>
        /// 转换柱的数据
        /// </summary>
        public List<ColumnDefineNetData> ColumnDefPtrArr;

        /// <summary>
        /// 修正柱的数据
        /// </summary>
        public List<ColumnDefineNetData> RelevantEntPtrArr;

    }
}
