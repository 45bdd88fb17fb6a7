using Autodesk.Revit.DB;
using VeldeVo.MainModel.EntData;
using VeldeVo.MainModel.RevitControlService.CommonClass;

namespace VeldeVo.CivilProject.Calc.Common.CivilRFactory
{
    public static class FactoryDirector
    {
        /// <summary>
        /// 构件的土建构件类型：先看构件，再看其类型；都没有时返回 false
        /// </summary>
        public static bool GetComTypeId(Document doc, Element element, ref PmComTypeEnum comType)
        {
            int value = RevitElementCommon.ReadRarm(element);
            if (value == 0)
            {
                value = RevitElementCommon.ReadRarm(doc.GetElement(element.GetTypeId()));
            }
            comType = (PmComTypeEnum)value;
            return value != 0;
        }
    }
}
