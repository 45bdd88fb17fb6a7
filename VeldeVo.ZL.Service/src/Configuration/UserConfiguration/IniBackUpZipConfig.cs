/*
 * Carries backup settings as plain values: a default-folder flag, a custom-folder flag, the custom
 * folder path, an auto-backup timer and a maximum backup amount. None of them has logic of its
 * own.
 */
using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.Service.Configuration.UserConfiguration
{
    public class IniBackUpZipConfig : IniConfigBase
    {
        /// <summary>
        /// IsDefaultDir and IsCustomDir are separate flags, and nothing here keeps them exclusive,
        /// so both or neither may be true.
        /// </summary>
        private bool _isDefaultDir;
        private bool _isCustomDir;
        private string _customDir;
        private int _autoBackUpTimer;
        private int _maxBackUpAmount;

        /// <summary>
        /// Passes Variable.UserConfigIniFile to IniConfigBase, the same path IniCADSetConfig
        /// passes.
        /// </summary>
        public IniBackUpZipConfig()
            : base(Variable.UserConfigIniFile)
        {
        }

        public bool IsDefaultDir
        {
            get { return _isDefaultDir; }
            set { _isDefaultDir = value; }
        }

        public bool IsCustomDir
        {
            get { return _isCustomDir; }
            set { _isCustomDir = value; }
        }

        public string CustomDir
        {
            get { return _customDir; }
            set { _customDir = value; }
        }

        /// <summary>
        /// 自动备份时间
        /// </summary>
        public int AutoBackUpTimer
        {
            get { return _autoBackUpTimer; }
            set { _autoBackUpTimer = value; }
        }

        public int MaxBackUpAmount
        {
            get { return _maxBackUpAmount; }
            set { _maxBackUpAmount = value; }
        }
        
    }
}
