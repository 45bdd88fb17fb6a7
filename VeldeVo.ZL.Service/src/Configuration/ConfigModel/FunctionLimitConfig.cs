/*
 * Holds feature switches, the date news was last shown and the main window's saved column widths,
 * as observable properties that the base config loads from and saves to an IniFunctionLimitConfig.
 * The constructor turns on six of the switches, while OpenElePigeonhole, OpenEleSignature and
 * OpenCellDelayedLoadByUploadCloud start off. The widths start at 0 and the news date at null.
 * Those constructor values are also what InitSystemConfig restores, since it copies a new
 * instance's mapped ini object over this one.
 */
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System;

namespace VeldeVo.ZL.Service.Configuration.ConfigModel
{
    /// <summary>
    /// 功能限制配置
    /// </summary>
    public class FunctionLimitConfig : SystomBaseConfig
    {
        public FunctionLimitConfig()
        {
            // Fields are set directly, so construction raises no PropertyChanged events.
            openWeatherFunc = true;
            openWarnFunc = true;
            openDDService = true;
            openCloudDataSy = true;
            openShutCutTool = true;
            openMainWindowColumnWidth = true;
        }

        private bool openShutCutTool;

        public bool OpenShutCutTool
        {
            get { return openShutCutTool; }
            set { Set(ref openShutCutTool, value, nameof(OpenShutCutTool)); }
        }

        private bool openElePigeonhole;

        public bool OpenElePigeonhole
        {
            get { return openElePigeonhole; }
            set { Set(ref openElePigeonhole, value, nameof(OpenElePigeonhole)); }
        }

        private bool openEleSignature;

        public bool OpenEleSignature
        {
            get { return openEleSignature; }
            set { Set(ref openEleSignature, value, nameof(OpenEleSignature)); }
        }

        private bool openWeatherFunc;

        public bool OpenWeatherFunc
        {
            get { return openWeatherFunc; }
            set { Set(ref openWeatherFunc, value, nameof(OpenWeatherFunc)); }
        }

        private bool openWarnFunc;

        public bool OpenWarnFunc
        {
            get { return openWarnFunc; }
            set { Set(ref openWarnFunc, value, nameof(OpenWarnFunc)); }
        }

        private bool openDDService;

        public bool OpenDDService
        {
            get { return openDDService; }
            set { Set(ref openDDService, value, nameof(OpenDDService)); }
        }

        private bool openCloudDataSy;

        public bool OpenCloudDataSy
        {
            get { return openCloudDataSy; }
            set { Set(ref openCloudDataSy, value, nameof(OpenCloudDataSy)); }
        }

        /// <summary>
        /// Holds a yyyy-MM-dd string that NeedShowNews compares with today; it is null on a new
        /// instance, so NeedShowNews then returns true.
        /// </summary>
        private string lastShowNewsDate;

        public string LastShowNewsDate
        {
            get { return lastShowNewsDate; }
            set { Set(ref lastShowNewsDate, value, nameof(LastShowNewsDate)); }
        }

        /// <summary>
        /// Returns true unless LastShowNewsDate equals today's date, taken from the local clock and
        /// formatted as yyyy-MM-dd. The comparison is ordinal and exact, so null, an empty string,
        /// another day, or the same day written as yyyy/MM/dd all give true. Storing today's date
        /// in that exact format makes it return false for the rest of that day.
        /// </summary>
        public bool NeedShowNews()
        {
            return !string.Equals(LastShowNewsDate, DateTime.Now.ToString("yyyy-MM-dd"));
        }

        private bool openMainWindowColumnWidth;

        public bool OpenMainWindowColumnWidth
        {
            get { return openMainWindowColumnWidth; }
            set { Set(ref openMainWindowColumnWidth, value, nameof(OpenMainWindowColumnWidth)); }
        }

        /// <summary>
        /// Both widths are plain doubles with no range check here, and they start at 0.0 on a new
        /// instance and after a reset.
        /// </summary>
        private double mainWindowProjectTreeWidth;

        public double MainWindowProjectTreeWidth
        {
            get { return mainWindowProjectTreeWidth; }
            set { Set(ref mainWindowProjectTreeWidth, value, nameof(MainWindowProjectTreeWidth)); }
        }

        private double mainWindowCellWidth;

        public double MainWindowCellWidth
        {
            get { return mainWindowCellWidth; }
            set { Set(ref mainWindowCellWidth, value, nameof(MainWindowCellWidth)); }
        }

        private bool _openCellDelayedLoadByUploadCloud;

        public bool OpenCellDelayedLoadByUploadCloud
        {
            get { return _openCellDelayedLoadByUploadCloud; }
            set { Set(ref _openCellDelayedLoadByUploadCloud, value, nameof(OpenCellDelayedLoadByUploadCloud)); }
        }

        /// <summary>
        /// 获取对应的 ini 类型
        /// </summary>
        /// <returns></returns>
        protected override Type GetIniType()
        {
            return typeof(IniFunctionLimitConfig);
        }

        /// <summary>
        /// 转换到 ini 对象
        /// </summary>
        /// <returns></returns>
        protected override IniConfigBase ToIniObject()
        {
            return AutoMapper.Mapper.Map<FunctionLimitConfig, IniFunctionLimitConfig>(this);
        }

        /// <summary>
        /// 复制属性
        /// </summary>
        /// <param name="obj"></param>
        protected override void CopyProperties(object obj)
        {
            // Receives either the object SetConfigData loaded or a default instance's mapped one
            // from InitSystemConfig, and copies its values onto this instance.
            DeepCopier.Copier.Copy<IniFunctionLimitConfig, FunctionLimitConfig>(obj as IniFunctionLimitConfig, this);
        }
    }
}
