using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using VeldeVo.Common.CloudLink.Controls;

namespace VeldeVo.Common.CloudLink.Views
{
    /// <summary>
    /// 承载登录控件的WinForms窗口（所有者为宿主程序的窗口句柄）
    /// </summary>
    public class LoginForm : Form
    {
        private readonly LoginCtl loginCtl;
        private readonly bool allowAutoLogin;

        /// <summary>
        /// 上次登录时是否勾选了自动登录（LoginCtl.GetCacheValue从UIData.ini读出）
        /// </summary>
        public bool IsAutoLogin { get; set; }

        /// <summary>
        /// allowAutoLogin为true时，窗口显示后按上次的勾选自动登录（登出后重新登录时不自动登录）
        /// </summary>
        public LoginForm(int softId, int moduleId, int areaId, string cloudFileSavePath, string lockFilePath, bool isSSOLogin, IntPtr handle, string title, bool allowAutoLogin)
        {
            this.allowAutoLogin = allowAutoLogin;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(400, 320);
            loginCtl = new LoginCtl(softId, moduleId, areaId, cloudFileSavePath, lockFilePath, isSSOLogin, handle, title) { baseForm = this };
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = loginCtl });
            Shown += (s, e) =>
            {
                loginCtl.GetCacheValue();
                if (this.allowAutoLogin && IsAutoLogin)
                    loginCtl.Login();
            };
        }
    }
}
