using System;
using VeldeVo.Common.CADBase;


namespace VeldeVo.MainModel.CADCal
{
    /// <summary>
    /// Range, InsertPoint and the names start null or zero.
    /// </summary>
    public class SplitRefData
    {
        /// <summary>
        /// Readonly and created up front, so Grid is never null, though its lists inside start out
        /// null.
        /// </summary>
        public readonly GridRefData Grid = new GridRefData();             //标准层图纸用到的轴网数据
        public BoundRange Range;                      //标准层图纸范围 用于计算基准点
        public CPoint3d InsertPoint;      //图名自定义的位置 图纸坐标
        public string DrawingName;       //图名
        public string FloorTableHor;       //水平表
        public string FloorTableVer;       //垂直表

        public int GridNO;                //GroupNO与 GridNO唯一对应 只有24种
        public int DrawingType;             //0 GC_PMT_PLAN_DRAWING_TYPE_SINGLE_FLOOR 1 GC_PMT_PLAN_DRAWING_TYPE_STD_FLOOR
    }

}
