/*
 * View model for the login window. The constructor reads the saved login settings or creates
 * defaults and keeps the remembered password for comparison later. Login checks the input and
 * calls the cloud login service. On success it saves the settings, announces the login, queues a
 * load of the most recent project once per run, and closes the window captured by Loaded. Loaded
 * must therefore run before a successful Login.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using GalaSoft.MvvmLight.Messaging;
    using VeldeVo.ZL.Bussiness;
    using VeldeVo.ZL.Bussiness.Message;
    using VeldeVo.ZL.Entity.Constant;
    using VeldeVo.ZL.Library.IO;
    using VeldeVo.ZL.GARTEREL.Bussiness;
    using VeldeVo.ZL.Service;
    using VeldeVo.ZL.Service.Configuration.ConfigModel;
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// ViewModelSource.Create builds a generated subclass in which the virtual properties raise
    /// change notifications; the constructor is protected so that instances come from Create.
    /// </summary>
    [POCOViewModel]
    public class LoginViewModel
    {
        /// <summary>
        /// The stored password value, kept only when the user is remembered; it is compared with
        /// the current entry to tell whether a new password was typed.
        /// </summary>
        private string _lastUserPassword;
        private Window _winView;
        public virtual string ErrorInfo { get; set; }
        public virtual LoginConfig Config { get; set; }
        public virtual string VerName { get; set; }

        protected LoginViewModel()
        {
            Config = new LoginConfig();
            // Whether the config file exists decides between reading saved values and creating
            // defaults.
            if (File.Exists(Variable.UserConfigIniFile))
            {
                Config.SetConfigData();
            }
            else
            {
                Config.InitSystemConfig();
            }
            if (Config.RememberUser)
            {
                _lastUserPassword = Config.LastUserPassword;
            }
            VerName = "V" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public static LoginViewModel Create()
        {
            return ViewModelSource.Create(() => new LoginViewModel());
        }
        public void Loaded(RoutedEventArgs e)
        {
            // Throws InvalidCastException if the event source is not a Window.
            _winView = (Window)e.Source;
        }


        public void AutoLoginCheck()
        {
            // Turning auto-login on also turns on remembering the user; turning it off changes
            // nothing.
            if (Config.AutoLogin)
            {
                Config.RememberUser = true;
            }
        }

        public void Login()
        {
            //验证数据
            string userName = Config.LastUserName?.Trim();
            // The password is not trimmed, unlike the user name.
            string userPassword = Config.LastUserPassword;
            if (string.IsNullOrEmpty(userName))
            {
                ErrorInfo = "请输入用户名！";
                return;
            }
            if (string.IsNullOrEmpty(userPassword))
            {
                ErrorInfo = "请输入密码！";
                return;
            }
            // True when the entry still equals the remembered stored value, which tells the
            // service the password is that unchanged value.
            bool isNotChangePassword = !string.IsNullOrEmpty(_lastUserPassword) && _lastUserPassword.Equals(userPassword);
            string errInfo = null;

            //验证登录
            if (ModuleService.Current.CloudService.Login(userName, userPassword, isNotChangePassword, out errInfo))
            {
                // 发送神策埋点
                SoftService.SensorsFuncCommand("软件进入", "方案");

                SaveConfig();
                Messenger.Default.Send<LoginSuccessMessage>(new LoginSuccessMessage());
                // A static flag, so the default project is queued at most once per run; it is set
                // inside the UI callback.
                if (!ProjectHistoryService.IsLoadDefaultProject)
                {
                    // Takes the first history entry; a null or empty list, or a blank path, skips
                    // the load.
                    var defalutProject = ProjectHistoryService.Current.GetProjectHistoryList()?.FirstOrDefault();
                    if (defalutProject != null && !string.IsNullOrEmpty(defalutProject.ProjectPath))
                    {
                        // When Login runs on the UI thread, Invoke cannot run the callback until
                        // this method has returned, so the load message is sent after the login
                        // window closes.
                        Task.Run(() =>
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {

                                ProjectHistoryService.IsLoadDefaultProject = true;
                                Messenger.Default.Send<LoadPackMessage>(new LoadPackMessage() { PackFile = defalutProject.ProjectPath }, Constant.MessageTokens.LoadProjectMessageToken);
                            });
                        });
                    }
                }
                // Needs _winView from Loaded; if Loaded never ran, a NullReferenceException
                // results here.
                _winView.DialogResult = true;
                _winView.Close();
            }
            else
            {
                // A failed login shows the service's message and keeps the window open.
                ErrorInfo = errInfo;
                return;
            }
        }


        #region 内部方法
        /// <summary>
        /// 保存配置
        /// </summary>
        private void SaveConfig()
        {
            // Not null here, because Login rejects an empty name before saving.
            Config.LastUserName = Config.LastUserName.Trim();
            // Recomputed with the same rule as in Login.
            bool isNotChangePassword = !string.IsNullOrEmpty(_lastUserPassword) && _lastUserPassword.Equals(Config.LastUserPassword);
            // Auto-login implies remembering the user.
            if (Config.AutoLogin && !Config.RememberUser)
            {
                Config.RememberUser = true;
            }
            if (Config.RememberUser && !isNotChangePassword)
            {
                // Only a newly typed password is hashed. A remembered value kept unchanged is
                // saved as it is, so it is never hashed twice.
                Config.LastUserPassword = FileHelper.StrToMD5(Config.LastUserPassword);
            }
            // Forgetting the user clears both the name and the password before the settings are
            // written.
            if (!Config.RememberUser)
            {
                Config.LastUserName = string.Empty;
                Config.LastUserPassword = string.Empty;
            }
            Config.SaveConfigData();
        }
        #endregion

    }
}
