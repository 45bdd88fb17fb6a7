using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VeldeVo.MepProject.EntData;

namespace CyreFen.PmControlService
{
    /// <summary>
    /// 设备：所给类别中的族实例
    /// </summary>
    public class EquipmentControlService
    {
        private readonly UIApplication uiApp;

        public EquipmentControlService(UIApplication uiApp)
        {
            this.uiApp = uiApp;
        }

        /// <summary>
        /// 各设备的编号、名称、楼层、插入点（英尺）与转角（度）
        /// </summary>
        public List<EquipmentInstanceData> GetEquipmentInstanceS(BuiltInCategory[] categories)
        {
            Document doc = uiApp.ActiveUIDocument.Document;
            var ids = categories.Select(c => (int)c).ToList();
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(f => f.Category != null && ids.Contains(f.Category.Id.IntegerValue) && f.Location is LocationPoint)
                .Select(f => new EquipmentInstanceData
                {
                    Id = f.Id,
                    Name = f.Name,
                    LevelId = f.LevelId,
                    PtBase = ((LocationPoint)f.Location).Point,
                    RotationAngle = ((LocationPoint)f.Location).Rotation * 180 / System.Math.PI
                }).ToList();
        }
    }
}
