using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using VeldeVo.MainModel.EntData;

namespace VeldeVo.CivilProject.Calc.Common.CivilData
{
    /// <summary>
    /// 模型的楼层：各标高按高度排列，楼层号从 1 起，层高为到上一标高的距离（最上层取 3000）
    /// </summary>
    public class RevitLevel
    {
        private const double TopFloorHeight = 3000;
        public List<LevelData> levelDataArr;

        public RevitLevel(Document doc)
        {
            levelDataArr = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>()
                .Select(l => new LevelData { Id = l.Id, Name = l.Name, ElevationOfGround = l.Elevation * 304.8 }).ToList();
            LevelIni();
        }

        /// <summary>
        /// 按 levelDataArr 重排楼层、编楼层号、算层高
        /// </summary>
        public void LevelIni()
        {
            levelDataArr = levelDataArr.OrderBy(l => l.ElevationOfGround).ToList();
            for (int i = 0; i < levelDataArr.Count; i++)
            {
                levelDataArr[i].FloorId = i + 1;
                levelDataArr[i].Height = i + 1 < levelDataArr.Count ? levelDataArr[i + 1].ElevationOfGround - levelDataArr[i].ElevationOfGround : TopFloorHeight;
            }
        }

        /// <summary>
        /// 高度（毫米）所在的楼层：楼地面不高于它的最高一层（容差 1mm）；低于最下层时为 -1
        /// </summary>
        public int GetLevelIndex(double dHeight)
        {
            return levelDataArr.FindLastIndex(l => l.ElevationOfGround <= dHeight + 1);
        }

        /// <summary>
        /// 构件高度（毫米）所在楼层，没有时为 null
        /// </summary>
        public LevelData GetLevelByGjGd(double dHeight)
        {
            int index = GetLevelIndex(dHeight);
            return index == -1 ? null : levelDataArr[index];
        }
    }
}
