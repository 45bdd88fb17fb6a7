/*
 * INI form of the measurement data settings: a decimal count and a flag beside it, the super
 * partial size, the random fluctuation range, the pop variation flag and automatic evaluation.
 * IniConfigBase stores each property under the IniLearnDataConfig section, keyed by the property
 * name.
 */
using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.Service.Configuration.UserConfiguration
{
    public class IniLearnDataConfig : IniConfigBase
    {
        /// <summary>
        /// Loaded with Convert.ChangeType, so text that is not an integer makes SetConfigData
        /// throw.
        /// </summary>
        private int _decimalsCount;
        /// <summary>
        /// A separate bool stored next to DecimalsCount; this class does not tie the two together.
        /// </summary>
        private bool _ctrdecimalsCount;
        private int _superPartialNumber;
        /// <summary>
        /// Kept as free text; any range syntax is interpreted elsewhere, not in this class.
        /// </summary>
        private string _dataGenerationRange;
        private bool _popVariableSet;
        private bool _autoEvaluation;

        /// <summary>
        /// Bound to the shared user INI file through Variable.UserConfigIniFile.
        /// </summary>
        public IniLearnDataConfig()
            : base(Variable.UserConfigIniFile)
        {
        }

        public int DecimalsCount
        {
            get { return _decimalsCount; }
            set { _decimalsCount = value; }
        }
        public bool CtrdecimalsCount
        {
            get { return _ctrdecimalsCount; }
            set { _ctrdecimalsCount = value; }
        }
        /// <summary>
        /// 超局部尺寸
        /// </summary>
        public int SuperPartialNumber
        {
            get { return _superPartialNumber; }
            set { _superPartialNumber = value; }
        }
        /// <summary>
        /// 随机波动
        /// </summary>
        public string DataGenerationRange
        {
            get { return _dataGenerationRange; }
            set { _dataGenerationRange = value; }
        }
        /// <summary>
        /// 是否开启/pop中的变化设置
        /// </summary>
        public bool PopVariableSet
        {
            get { return _popVariableSet; }
            set { _popVariableSet = value; }
        }
        /// <summary>
        /// 测量结果后自动评定
        /// </summary>
        public bool AutoEvaluation
        {
            get { return _autoEvaluation; }
            set { _autoEvaluation = value; }
        }
    }
}
