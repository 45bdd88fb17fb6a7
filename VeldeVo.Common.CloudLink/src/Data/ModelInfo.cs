using System.Collections.ObjectModel;
using System.Windows.Media;
using VeldeVo.CloudAccess;

namespace VeldeVo.Common.CloudLink.Data
{
    /// <summary>
    /// 模型复用树的一行：项目、软件分组或可复用的子项目（带modelData）
    /// </summary>
    public class ModelInfo
    {
        public string rootId { get; set; }
        public string parrentId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public SubProjectReusedModel modelData { get; set; }
        public ObservableCollection<ModelInfo> Children { get; set; } = new ObservableCollection<ModelInfo>();
        public bool IsExpanded { get; set; }
        public Brush BackgroudColor { get; set; }
    }
}
