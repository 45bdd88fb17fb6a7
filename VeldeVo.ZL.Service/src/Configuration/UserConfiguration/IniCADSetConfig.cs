/*
 * Holds two plain CAD settings, a remember flag and a string id, in backing fields. It is tied to
 * the shared user ini path that IniBackUpZipConfig also passes to IniConfigBase.
 */
using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.Service.Configuration.UserConfiguration
{
    public class IniCADSetConfig : IniConfigBase
    {
        private bool _rememberOpenCAD;
        private string _cadOleId;

        public IniCADSetConfig()
            : base(Variable.UserConfigIniFile)
        {
        }

        /// <summary>
        /// 打开是否记住CAD
        /// </summary>
        public bool RememberOpenCAD
        {
            get { return _rememberOpenCAD; }
            set { _rememberOpenCAD = value; }
        }

        /// <summary>
        /// 基准CAD对象注册表键值
        /// </summary>
        public string CadOleId
        {
            get { return _cadOleId; }
            set { _cadOleId = value; }
        }
    }
}
