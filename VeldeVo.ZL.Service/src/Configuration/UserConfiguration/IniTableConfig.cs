/*
 * INI form of the table settings: the inspected part row value, automatic report numbering,
 * automatic import of measurement data and the project inspection display. IniConfigBase saves
 * each property under the IniTableConfig section, with the property name as key.
 */
using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.Service.Configuration.UserConfiguration
{
    public class IniTableConfig : IniConfigBase
    {
        /// <summary>
        /// 检测件行数
        /// </summary>
        private string _inspectPartRow;
        private bool _autoFillNumber;
        private bool _autoImportLearnData;
        /// <summary>
        /// Plain text value; no allowed set of values is checked here.
        /// </summary>
        private string _projectInspectDisplay;

        /// <summary>
        /// Bound to Variable.UserConfigIniFile like the other INI settings classes.
        /// </summary>
        public IniTableConfig()
            : base(Variable.UserConfigIniFile)
        {
        }

        /// <summary>
        /// Kept as a string, so loading never fails on non-numeric text here.
        /// </summary>
        public string InspectPartRow
        {
            get { return _inspectPartRow; }
            set { _inspectPartRow = value; }
        }
        /// <summary>
        /// 自动填入报告编号
        /// </summary>
        public bool AutoFillNumber
        {
            get { return _autoFillNumber; }
            set { _autoFillNumber = value; }
        }

        public bool AutoImportLearnData
        {
            get { return _autoImportLearnData; }
            set { _autoImportLearnData = value; }
        }

        public string ProjectInspectDisplay
        {
            get { return _projectInspectDisplay; }
            set { _projectInspectDisplay = value; }
        }
    }
}
