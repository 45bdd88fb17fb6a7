using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System;

namespace VeldeVo.ZL.Service.Configuration.ConfigModel
{
    /// <summary>
    /// 电子签章设置，由 IniGraphicSignetConfig 读写
    /// </summary>
    public class GraphicSignetConfig : SystomBaseConfig
    {
        private bool originalEnableElectronicSignatures;

        /// <summary>
        /// 生成原始记录后是否设置电子签章
        /// </summary>
        public bool OriginalEnableElectronicSignatures
        {
            get { return originalEnableElectronicSignatures; }
            set { Set(ref originalEnableElectronicSignatures, value, nameof(OriginalEnableElectronicSignatures)); }
        }

        protected override Type GetIniType()
        {
            return typeof(IniGraphicSignetConfig);
        }

        protected override IniConfigBase ToIniObject()
        {
            return AutoMapper.Mapper.Map<GraphicSignetConfig, IniGraphicSignetConfig>(this);
        }

        protected override void CopyProperties(object obj)
        {
            DeepCopier.Copier.Copy<IniGraphicSignetConfig, GraphicSignetConfig>(obj as IniGraphicSignetConfig, this);
        }
    }
}
