/*
 * INI form of the login settings, with flags for remembering the user and automatic login, plus
 * the last user name and password as strings. IniConfigBase reads and writes these under the
 * IniLoginConfig section, one key per property.
 */
using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.Service.Configuration.UserConfiguration
{
    public class IniLoginConfig : IniConfigBase
    {
        /// <summary>
        /// RememberUser and AutoLogin are independent fields, and nothing in this class makes one
        /// depend on the other.
        /// </summary>
        private bool _rememberUser;
        private string _lastUserName;
        private string _lastUserPassword;
        private bool _autoLogin;

        /// <summary>
        /// Every instance uses the path in Variable.UserConfigIniFile.
        /// </summary>
        public IniLoginConfig()
            : base(Variable.UserConfigIniFile)
        {
        }

        public bool RememberUser
        {
            get { return _rememberUser; }
            set { _rememberUser = value; }
        }

        public string LastUserName
        {
            get { return _lastUserName; }
            set { _lastUserName = value; }
        }

        public string LastUserPassword
        {
            get { return _lastUserPassword; }
            set { _lastUserPassword = value; }
        }

        public bool AutoLogin
        {
            get { return _autoLogin; }
            set { _autoLogin = value; }
        }
    }
}
