using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace VeldeVo.Common.RevitClass.CommonRevitClass
{
    public static partial class RevitCommon
    {
        /// <summary>
        /// 构件的实体（含族实例中的实体，已变换到模型坐标），体积为 0 的不取
        /// </summary>
        public static List<Solid> GetElementSolids(Element element)
        {
            List<Solid> solids = new List<Solid>();
            AddSolids(element.get_Geometry(new Options()), solids);
            return solids;
        }

        private static void AddSolids(GeometryElement geometry, List<Solid> solids)
        {
            if (geometry == null)
            {
                return;
            }
            foreach (GeometryObject obj in geometry)
            {
                Solid solid = obj as Solid;
                if (solid != null && solid.Volume > 0)
                {
                    solids.Add(solid);
                }
                else if (obj is GeometryInstance)
                {
                    AddSolids((obj as GeometryInstance).GetInstanceGeometry(), solids);
                }
            }
        }
    }

    public static class RevitComMethod
    {
        /// <summary>
        /// 参数值的文字：文字参数取原文，其余取显示值；没有值时为空串
        /// </summary>
        public static string GetElementValue(Parameter parameter)
        {
            string value = parameter.StorageType == StorageType.String ? parameter.AsString() : parameter.AsValueString();
            return value ?? "";
        }
    }
}
