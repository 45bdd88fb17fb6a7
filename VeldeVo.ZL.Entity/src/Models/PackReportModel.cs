/*
 * Extends ReportModel with a pack name and two UI flags. All three go through Set, so change
 * notices fire only when a value actually differs.
 */
using VeldeVo.ZL.Entity.Models;

namespace VeldeVo.ZL.Entity.Models
{
    public class PackReportModel : ReportModel
    {
        private string _packName;
        private bool _isPopupOpen;
        private bool _isChanged;

        public string PackName
        {
            get { return _packName; }
            set { Set(ref _packName, value); }
        }

        /// <summary>
        /// 是否打开列表
        /// </summary>
        public bool IsPopupOpen
        {
            get { return _isPopupOpen; }
            set { Set(ref _isPopupOpen, value); }
        }

        /// <summary>
        /// 标记位信息已有变化
        /// </summary>
        public bool IsChanged
        {
            get { return _isChanged; }
            // This class only stores the flag and never sets it itself, so code that edits the
            // marker data has to raise it and clear it.
            set { Set(ref _isChanged, value); }
        }
    }
}
