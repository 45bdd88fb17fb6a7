/*
 * Keeps the login choices and the last user's name and password as observable properties that the
 * base config loads from and saves to an IniLoginConfig. There is no constructor, so a new
 * instance, and any reset through InitSystemConfig, has RememberUser and AutoLogin false and both
 * strings null.
 */
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System;

namespace VeldeVo.ZL.Service.Configuration.ConfigModel
{
    public class LoginConfig : SystomBaseConfig
    {
        private bool rememberUser;

        public bool RememberUser
        {
            get { return rememberUser; }
            set { Set(ref rememberUser, value, nameof(RememberUser)); }
        }

        private bool autoLogin;

        public bool AutoLogin
        {
            get { return autoLogin; }
            set { Set(ref autoLogin, value, nameof(AutoLogin)); }
        }

        private string lastUserName;

        public string LastUserName
        {
            get { return lastUserName; }
            set { Set(ref lastUserName, value, nameof(LastUserName)); }
        }

        private string lastUserPassword;

        public string LastUserPassword
        {
            get { return lastUserPassword; }
            set { Set(ref lastUserPassword, value, nameof(LastUserPassword)); }
        }

        /// <summary>
        /// 获取对应的 ini 类型
        /// </summary>
        /// <returns></returns>
        protected override Type GetIniType()
        {
            return typeof(IniLoginConfig);
        }

        /// <summary>
        /// 转换到 ini 对象
        /// </summary>
        /// <returns></returns>
        protected override IniConfigBase ToIniObject()
        {
            // SaveConfigData saves whatever this mapping returns, so this mapping alone decides
            // which of these four values reach IniLoginConfig's storage.
            return AutoMapper.Mapper.Map<LoginConfig, IniLoginConfig>(this);
        }

        /// <summary>
        /// 复制属性
        /// </summary>
        /// <param name="obj"></param>
        protected override void CopyProperties(object obj)
        {
            // Fed by SetConfigData once the ini object has loaded.
            DeepCopier.Copier.Copy<IniLoginConfig, LoginConfig>(obj as IniLoginConfig, this);
        }
    }

}
