using Autodesk.Revit.DB;
using VeldeVo.MainModel.EntData;

namespace VeldeVo.MepProject.EntData
{
    /// <summary>
    /// 工程的构件类型：类型号、名称、级别（0 为大类）
    /// </summary>
    public class PmComType
    {
        public int TypeCode { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
    }

    /// <summary>
    /// 导出层设置：模型中一个构件（句柄）所属的构件编号与楼层
    /// </summary>
    public class PmExportFloor
    {
        public string Handle { get; set; }
        public int ComId { get; set; }
        public int FloorId { get; set; }
    }

    /// <summary>
    /// 模型中的构件实体：句柄与构件编号
    /// </summary>
    public class PmExportGjindexinfo
    {
        public string handle { get; set; }
        public int comid { get; set; }
    }

    /// <summary>
    /// 模型中的构件（类型）：编号与类型号
    /// </summary>
    public class PmExportComponent
    {
        public int id { get; set; }
        public int comtype { get; set; }
    }

    public class EquipmentFamilyData : FamilyData
    {
    }

    /// <summary>
    /// 一个设备：插入点（英尺）、转角、相对楼层的偏移（毫米）及其类型的导出数据
    /// </summary>
    public class EquipmentInstanceData : PmBaseData
    {
        public ElementId Id { get; set; }
        public string Name { get; set; }
        public ElementId LevelId { get; set; }
        public XYZ PtBase { get; set; }
        public double RotationAngle { get; set; }
        public int Offset { get; set; }
        public EquipmentFamilyData EquipmentFamilySymbolData { get; set; }
    }
}
