using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace VeldeVo.Common.CloudLink.Data
{
    /// <summary>
    /// 云端项目（一级）或子项目（二级）在树中的一行
    /// </summary>
    public class VOCloudProject
    {
        public string Id { get; set; }
        /// <summary>
        /// 子项目所属项目的Id；项目行为空
        /// </summary>
        public string ParentId { get; set; }
        public string Text { get; set; }
        public DateTime? AddTime { get; set; }
        /// <summary>
        /// 1项目，2子项目
        /// </summary>
        public int Image { get; set; }
        public ObservableCollection<VOCloudProject> Children { get; set; } = new ObservableCollection<VOCloudProject>();
        public Brush BackgroudColor { get; set; }
        public Brush ForegroudColor { get; set; }
        public Thickness ItemTextMargin { get; set; }
        public double ItemHeight { get; set; }
        public bool IsExpanded { get; set; }
        public bool Enabled { get; set; }
    }
}
