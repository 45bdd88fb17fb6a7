/*
 * Prepares the WPF start-up: the first command-line argument goes to SettingPath, the process
 * makes sure it runs with administrator rights, and only then is the main window chosen.
 * CheckAdministrator either returns in an elevated process or ends it, so the steps after it in
 * OnStartup run only in an elevated instance.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Diagnostics;

using VeldeVo.MainModel.StartUI;
using System.Security.Principal;

namespace VeldeVo.MainModel.StartForm
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            //加启动参数处理,为什么不在MainWindows中处理呢？它的启动
            //参数有个特点的和我们正常项目里定义的启动方式不一样
            string[] args = e.Args;
            // With no arguments an empty string is passed on, so SetRunParam always receives a
            // non-null value; only the first argument is used here.
            string strArgs = string.Empty;
            if (args != null && args.Length > 0)
            {
                strArgs = args[0];
            }

            SettingPath.SetRunParam(strArgs);

            CheckAdministrator();

            // 控制启动画面
            StartupUri = new System.Uri("NewMainWindow.xaml", System.UriKind.RelativeOrAbsolute);
        }

        //
        // 非管理员时，以管理员身份重新启动并退出当前进程
        //
        private void CheckAdministrator()
        {
            //获取当前用户标识
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            //来创建 WindowsPrincipal类的新实例
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            bool result = principal.IsInRole(WindowsBuiltInRole.Administrator);
            if (!result)
            {
                string strFileName = Assembly.GetExecutingAssembly().CodeBase;
                ProcessStartInfo psi = new ProcessStartInfo(strFileName);
                string[] cmdArgs = System.Environment.GetCommandLineArgs();
                // Index 0 of GetCommandLineArgs is the executable itself, so copying starts at 1;
                // each argument is wrapped in quotes and separated by spaces, e.g. a b becomes "a"
                // "b".
                for (int i = 1; i < cmdArgs.Length; i++)
                {
                    psi.Arguments += (i > 1 ? " " : "") + "\"" + cmdArgs[i] + "\"";
                }
                psi.UseShellExecute = true;
                // The "runas" verb with shell execute asks Windows for elevation. Refusing the
                // prompt makes Process.Start throw, and the current instance then exits.
                psi.Verb = "runas";
                try
                {
                    Process.Start(psi);
                }
                catch (Exception)
                {
                    System.Environment.Exit(0);
                }
                // Both branches exit with code 0: after a launch the elevated copy carries on, and
                // after a refusal nothing else runs.
                System.Environment.Exit(0);
            }
        }
    }
}
