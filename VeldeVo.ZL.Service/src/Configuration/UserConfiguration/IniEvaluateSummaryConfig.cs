/*
 * INI form of the evaluation summary settings, stored in plain fields. IniConfigBase reads and
 * writes them under a section named IniEvaluateSummaryConfig, with one key per property name. This
 * class holds the settings for the numbers of comparison pictures, the result page flag, the
 * evaluation result range and the re-evaluation flag.
 */
using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.Service.Configuration.UserConfiguration
{
    /// <summary>
    /// 结论总结评定配置图片显示数量
    /// </summary>
    public class IniEvaluateSummaryConfig : IniConfigBase
    {
        /// <summary>
        /// Read through Convert.ChangeType, so a non-numeric value in the file makes loading throw.
        /// </summary>
        private int _enterpriseThanPic;
        private int _countryThanPic;
        private bool _resultPageDisplay;
        /// <summary>
        /// Kept as raw text; no format is parsed or checked in this class.
        /// </summary>
        private string _evaluateResultRange;
        private bool _afreshEvaluateResult;

        /// <summary>
        /// Every instance is bound to Variable.UserConfigIniFile, the same file used by the other
        /// INI settings classes.
        /// </summary>
        public IniEvaluateSummaryConfig()
            : base(Variable.UserConfigIniFile)
        {
        }

        /// <summary>
        /// 核心企业对比图显示数量
        /// </summary>
        public int EnterpriseThanPic
        {
            get { return _enterpriseThanPic; }
            set { _enterpriseThanPic = value; }
        }
        /// <summary>
        /// 国家标准对比图显示数量
        /// </summary>
        public int CountryThanPic
        {
            get { return _countryThanPic; }
            set { _countryThanPic = value; }
        }
        /// <summary>
        /// 是否仅仅在结论总结里计算
        /// </summary>
        public bool ResultPageDisplay
        {
            get { return _resultPageDisplay; }
            set { _resultPageDisplay = value; }
        }
        /// <summary>
        /// 评定结果范围
        /// </summary>
        public string EvaluateResultRange
        {
            get { return _evaluateResultRange; }
            set { _evaluateResultRange = value; }
        }
        /// <summary>
        /// 是否重新评定
        /// </summary>
        public bool AfreshEvaluateResult
        {
            get { return _afreshEvaluateResult; }
            set { _afreshEvaluateResult = value; }
        }
    }
}
