using System;
using System.Windows;
using VeldeVo.Common.CloudLink.Controls;

namespace VeldeVo.Common.CloudLink.Views
{
    /// <summary>
    /// 承载登录控件的WPF窗口
    /// </summary>
    public class LoginWindow : Window
    {
        private readonly LoginCtl loginCtl;
        private readonly bool allowAutoLogin;

        /// <summary>
        /// 上次登录时是否勾选了自动登录（LoginCtl.GetCacheValue从UIData.ini读出）
        /// </summary>
        public bool IsAutoLogin { get; set; }

        public LoginWindow(int softId, int moduleId, int areaId, string cloudFileSavePath, string lockFilePath, bool isSSOLogin, IntPtr handle, string title, bool allowAutoLogin)
        {
            this.allowAutoLogin = allowAutoLogin;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            loginCtl = new LoginCtl(softId, moduleId, areaId, cloudFileSavePath, lockFilePath, isSSOLogin, handle, title) { baseWindow = this };
            Content = loginCtl;
            Loaded += (s, e) =>
            {
                loginCtl.GetCacheValue();
                if (this.allowAutoLogin && IsAutoLogin)
                    loginCtl.Login();
            };
        }
    }
}
