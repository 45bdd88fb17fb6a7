using System.Linq;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VeldeVo.MainModel.EntData;
using VeldeVo.MainModel.EntData.Property;

namespace VeldeVo.MainModel.RevitControlService
{
    /// <summary>
    /// 构件类型的属性
    /// </summary>
    public class PropertyControl
    {
        /// <summary>
        /// 属性取自构件类型本身，不需要宿主界面；bEdit（可否修改）在导出时总是 false
        /// </summary>
        public PropertyControl(UIApplication uiapp, bool bEdit)
        {
        }

        /// <summary>
        /// 导出用：类型在每个楼层的属性，取类型上的各个参数（名称与显示值）
        /// </summary>
        public Dictionary<Level, PropertyS> GetElementTypePropertySForExport(ElementType elementType, PmComTypeEnum comType, List<Level> levels)
        {
            var result = new Dictionary<Level, PropertyS>();
            foreach (Level level in levels)
            {
                PropertyS ps = new PropertyS();
                foreach (Parameter p in elementType.Parameters)
                {
                    string value = p.StorageType == StorageType.String ? p.AsString() : p.AsValueString();
                    ps.Add(new PropertyRow { FieldName = p.Definition.Name, PropertyValue = value ?? "" });
                }
                result[level] = ps;
            }
            return result;
        }
    }
}

namespace VeldeVo.MainModel.RevitControlService.CommonClass
{
    public static partial class RevitElementCommon
    {
        /// <summary>
        /// 构件类型参数的名称
        /// </summary>
        public const string ComTypeParamName = "构件类型";

        /// <summary>
        /// 构件（或类型）上记录的构件类型；没有时为 0
        /// </summary>
        public static int ReadRarm(Element element)
        {
            if (element == null)
            {
                return 0;
            }
            Parameter p = element.LookupParameter(ComTypeParamName);
            if (p == null)
            {
                return 0;
            }
            int value;
            return p.StorageType == StorageType.Integer ? p.AsInteger() : int.TryParse(p.AsString(), out value) ? value : 0;
        }
    }
}

namespace VeldeVo.MainModel.RevitControlService.CommonClass
{
    using Autodesk.Revit.DB.Electrical;
    using Autodesk.Revit.DB.Mechanical;
    using VeldeVo.Common.RevitClass.CommonRevitClass;

    public static partial class RevitElementCommon
    {
        /// <summary>
        /// 管线的构件类型：记录在管线上的优先；否则风管、桥架（强电/弱电）按种类，管道按所属系统名称（排水、采暖，其余为给水）
        /// </summary>
        public static PmComTypeEnum GetParmType(MEPCurve mep)
        {
            int value = ReadRarm(mep);
            if (value != 0)
            {
                return (PmComTypeEnum)value;
            }
            if (mep is Duct)
            {
                return PmComTypeEnum.AirDuct;
            }
            if (mep is CableTray)
            {
                return RevitCommon.IsStrongElectricity(mep as CableTray) ? PmComTypeEnum.PowerCableTray : PmComTypeEnum.SimpleCableTray;
            }
            string system = mep.MEPSystem == null ? "" : mep.MEPSystem.Name;
            if (new[] { "排水", "污水", "废水", "雨水" }.Any(system.Contains))
            {
                return PmComTypeEnum.DrainagePipe;
            }
            if (new[] { "采暖", "供暖", "热水" }.Any(system.Contains))
            {
                return PmComTypeEnum.HeaterPipe;
            }
            return PmComTypeEnum.WaterPipe;
        }
    }
}
