/*
 * INI form of the feature switches and main window layout values. IniConfigBase saves each public
 * property under the IniFunctionLimitConfig section, with the property name as key, and loads them
 * back the same way. Most members are on/off flags. There is also a text date, two double widths
 * and a flag for the cut image loading state.
 */
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Library.IO;

namespace VeldeVo.ZL.Service.Configuration.UserConfiguration
{
    public class IniFunctionLimitConfig : IniConfigBase
    {
        /// <summary>
        /// Bool flags are saved as "True" or "False" text and parsed back on load.
        /// </summary>
        private bool _openShutCutTool;
        private bool _openElePigeonhole;
        private bool _openEleSignature;
        private bool _openWeatherFunc;
        private bool _openWarnFunc;
        private bool _openDDService;
        private bool _openCloudDataSy;
        /// <summary>
        /// Held as a string; no date parsing or validation happens here.
        /// </summary>
        private string _lastShowNewsDate;

        /// <summary>
        /// The column width flag is stored separately from the two width values, and nothing in
        /// this class links them.
        /// </summary>
        private bool _openMainWindowColumnWidth;
        /// <summary>
        /// Doubles are written with ToString and read with Convert.ChangeType, and both use the
        /// current culture, so the decimal separator follows the machine settings.
        /// </summary>
        private double _mainWindowProjectTreeWidth;
        private double _mainWindowCellWidth;

        private bool _openCellDelayedLoadByUploadCloud;

        /// <summary>
        /// The file path comes from Variable.UserConfigIniFile and is fixed for each instance.
        /// </summary>
        public IniFunctionLimitConfig()
            : base(Variable.UserConfigIniFile)
        {
        }

        public bool OpenShutCutTool
        {
            get { return _openShutCutTool; }
            set { _openShutCutTool = value; }
        }

        public bool OpenElePigeonhole
        {
            get { return _openElePigeonhole; }
            set { _openElePigeonhole = value; }
        }

        public bool OpenEleSignature
        {
            get { return _openEleSignature; }
            set { _openEleSignature = value; }
        }
        public bool OpenWeatherFunc
        {
            get { return _openWeatherFunc; }
            set { _openWeatherFunc = value; }
        }
        public bool OpenWarnFunc
        {
            get { return _openWarnFunc; }
            set { _openWarnFunc = value; }
        }
        public bool OpenDDService
        {
            get { return _openDDService; }
            set { _openDDService = value; }
        }
        public bool OpenCloudDataSy
        {
            get { return _openCloudDataSy; }
            set { _openCloudDataSy = value; }
        }
        public string LastShowNewsDate
        {
            get { return _lastShowNewsDate; }
            set { _lastShowNewsDate = value; }
        }

        public bool OpenMainWindowColumnWidth
        {
            get { return _openMainWindowColumnWidth; }
            set { _openMainWindowColumnWidth = value; }
        }
        public double MainWindowProjectTreeWidth
        {
            get { return _mainWindowProjectTreeWidth; }
            set { _mainWindowProjectTreeWidth = value; }
        }
        public double MainWindowCellWidth
        {
            get { return _mainWindowCellWidth; }
            set { _mainWindowCellWidth = value; }
        }

        /// <summary>
        /// 切割图加载开启状态
        /// </summary>
        public bool OpenCellDelayedLoadByUploadCloud
        {
            get { return _openCellDelayedLoadByUploadCloud; }
            set { _openCellDelayedLoadByUploadCloud = value; }
        }
    }
}
