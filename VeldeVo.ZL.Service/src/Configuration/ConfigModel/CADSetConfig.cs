/*
 * Holds the CAD-related user settings as observable properties and plugs them into the base
 * config's load, save and reset cycle. Loading fills these fields from an IniCADSetConfig, and
 * saving maps them back into a new one. With no constructor, a reset through InitSystemConfig
 * leaves RememberOpenCAD false and CadOleId null.
 */
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System;

namespace VeldeVo.ZL.Service.Configuration.ConfigModel
{
    public class CADSetConfig : SystomBaseConfig
    {
        private bool rememberOpenCAD;

        public bool RememberOpenCAD
        {
            get { return rememberOpenCAD; }
            // Set from the MVVM Light ObservableObject stores the value and raises PropertyChanged
            // only when it differs from the current one.
            set { Set(ref rememberOpenCAD, value, nameof(RememberOpenCAD)); }
        }

        private string cadOleId;

        public string CadOleId
        {
            get { return cadOleId; }
            set { Set(ref cadOleId, value, nameof(CadOleId)); }
        }

        /// <summary>
        /// 获取对应的 ini 类型
        /// </summary>
        /// <returns></returns>
        protected override Type GetIniType()
        {
            return typeof(IniCADSetConfig);
        }

        /// <summary>
        /// 转换到 ini 对象
        /// </summary>
        /// <returns></returns>
        protected override IniConfigBase ToIniObject()
        {
            return AutoMapper.Mapper.Map<CADSetConfig, IniCADSetConfig>(this);
        }

        /// <summary>
        /// 复制属性
        /// </summary>
        /// <param name="obj"></param>
        protected override void CopyProperties(object obj)
        {
            DeepCopier.Copier.Copy<IniCADSetConfig, CADSetConfig>(obj as IniCADSetConfig, this);
        }
    }
}
