using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.Service.Configuration.UserConfiguration
{
    public class IniGraphicSignetConfig : IniConfigBase
    {
        private bool _originalEnableElectronicSignatures;

        public IniGraphicSignetConfig()
            : base(Variable.UserConfigIniFile)
        {
        }

        /// <summary>
        /// 生成原始记录后是否设置电子签章
        /// </summary>
        public bool OriginalEnableElectronicSignatures
        {
            get { return _originalEnableElectronicSignatures; }
            set { _originalEnableElectronicSignatures = value; }
        }
    }
}
