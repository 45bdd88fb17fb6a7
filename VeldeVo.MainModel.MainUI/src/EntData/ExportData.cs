using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace VeldeVo.MainModel.EntData
{
    /// <summary>
    /// 导出数据的基类：是否导出
    /// </summary>
    public class PmBaseData
    {
        public bool IsExport { get; set; }
    }

    /// <summary>
    /// 一个族类型在一个楼层上的导出数据：类别、类型、对应的算量构件类型与构件编号
    /// </summary>
    public class FamilyData : PmBaseData
    {
        public string Name { get; set; }
        public string CaragoryName { get; set; }
        public string FamilyTypeName { get; set; }
        /// <summary> 族类型的编号 </summary>
        public ElementId Id { get; set; }
        public ElementId LevelId { get; set; }
        public int ComType { get; set; }
        public int ComId { get; set; }
        public int FloorId { get; set; }
    }

    /// <summary>
    /// 楼层：标高的编号、名称、楼地面标高与层高（毫米）、导出的楼层号（从 1 起）
    /// </summary>
    public class LevelData
    {
        public ElementId Id { get; set; }
        public string Name { get; set; }
        public double ElevationOfGround { get; set; }
        public double Height { get; set; }
        public int FloorId { get; set; }
    }

    public static class PmEntityData
    {
        /// <summary>
        /// 标高的高度（毫米）；不是标高时为 0
        /// </summary>
        public static double GetLevelHeight(ElementId levelId, Document doc)
        {
            Level level = doc.GetElement(levelId) as Level;
            return level == null ? 0 : level.Elevation * 304.8;
        }
    }

    public static class PmDotEntData
    {
        /// <summary>
        /// 点构件插入点的高度（毫米）；没有插入点时为 0
        /// </summary>
        public static double GetDotEntHeightGround(ElementId id, Document doc)
        {
            Element e = doc.GetElement(id);
            LocationPoint lp = e == null ? null : e.Location as LocationPoint;
            return lp == null ? 0 : lp.Point.Z * 304.8;
        }
    }

    /// <summary>
    /// 水喷淋扣减规则：规则号（构件类型加计算项目号前两位）对应的计算项目
    /// </summary>
    public class SwlComCalcRuleData
    {
        public string ParmId { get; set; }
        public string CalcProject { get; set; }
    }

    /// <summary>
    /// 施工段：工程中定义的施工段
    /// </summary>
    public static class PmWorksegFamilyData
    {
        public static readonly List<string> Worksegs = new List<string>();
    }
}

namespace VeldeVo.MainModel.EntData.CalcModel
{
    /// <summary>
    /// 一条清单定额结果：构件（句柄、构件编号）、计算项目、清单定额编码与名称、工程量
    /// </summary>
    public class PmExportQDDEData
    {
        public string Handle { get; set; }
        public int ComId { get; set; }
        /// <summary> 构件类型号 </summary>
        public int ComType { get; set; }
        public string Calitemid { get; set; }
        public string CalitemName { get; set; }
        public string FamilyName { get; set; }
        public string MainMode { get; set; }
        public string Positions { get; set; }
        public string QDDECode { get; set; }
        public string QDDEName { get; set; }
        public double Quantity { get; set; }
        /// <summary> 扣减的水喷淋量 </summary>
        public double Swl_Quantity { get; set; }
        /// <summary> 扣减后的量 </summary>
        public double subQuantity { get; set; }
        public string Unit { get; set; }
        public string WorkSeg { get; set; }
        /// <summary> 项目特征 </summary>
        public string XMTZ { get; set; }
    }

    /// <summary>
    /// 定额对比：一个清单定额编码在工程中的总量
    /// </summary>
    public class PmComparisonQDDEData
    {
        public string QDDECode { get; set; }
        public string QDDEName { get; set; }
        public string Unit { get; set; }
        public double Quantity { get; set; }
    }
}

namespace VeldeVo.MainModel.EntData.Civil5D
{
    /// <summary>
    /// 构件的底、顶标高（5D 用）
    /// </summary>
    public class Gjjminfo5D
    {
        public string Cadhandle { get; set; }
        public int Comid { get; set; }
        public string Dibg { get; set; }
        public string Dingbg { get; set; }
        public int Floorid { get; set; }
    }
}
