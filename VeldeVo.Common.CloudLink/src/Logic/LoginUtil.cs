using System;
using System.IO;
using VeldeVo.Common.CloudLink.Views;

namespace VeldeVo.Common.CloudLink.Logic
{
    /// <summary>
    /// 宿主程序（CAD插件等）弹出登录窗口的入口。配置文件（[ComponentUrl]等）默认为本程序集目录下的config\config.ini，
    /// 登录缓存放在本程序集目录下的CloudFile里；宿主事先设置了CloudOperateClass的p_LockFilePath、CloudFileSavePath时用宿主的
    /// </summary>
    public class LoginUtil
    {
        private static LoginUtil instance;
        private IntPtr ownerHandle;
        private string title;
        private bool allowAutoLogin;

        private LoginUtil()
        {
        }

        public static LoginUtil GetInstance(IntPtr ownerHandle, string title, bool allowAutoLogin)
        {
            if (instance == null)
                instance = new LoginUtil();
            instance.ownerHandle = ownerHandle;
            instance.title = title;
            instance.allowAutoLogin = allowAutoLogin;
            return instance;
        }

        /// <summary>
        /// 模态显示登录窗口；登录成功后窗口自行关闭，结果见UserTicket.Current.IsLogined
        /// </summary>
        public void ShowDialog()
        {
            string folder = Path.GetDirectoryName(typeof(LoginUtil).Assembly.Location);
            string lockFilePath = CloudOperateClass.p_LockFilePath ?? folder + @"\config\config.ini";
            string savePath = CloudOperateClass.CloudFileSavePath ?? folder;
            using (LoginForm form = new LoginForm(CloudOperateClass.SoftId, CloudOperateClass.ModuleId, CloudOperateClass.AreaId, savePath, lockFilePath, false, ownerHandle, title, allowAutoLogin))
            {
                form.ShowDialog(new OwnerHandle(ownerHandle));
            }
        }

        private class OwnerHandle : System.Windows.Forms.IWin32Window
        {
            public OwnerHandle(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
