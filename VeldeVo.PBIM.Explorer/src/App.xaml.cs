/*
 * Wires two application handlers in the constructor. Startup stores the first command-line
 * argument in DllImport.FileName, and any unhandled dispatcher exception is logged and then ends
 * the process.
 */
using System;
using System.Windows;

namespace VeldeVo.PBIM.Explorer
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App:Application
    {
        public App()
        {
            this.Startup += new StartupEventHandler(Application_Startup);
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            VeldeVo.Log.PmLog.Instance.Error(this.GetType(), e.Exception);
            // FailFast ends the process at once without running finally blocks, so the logged
            // error is the last record written.
            Environment.FailFast(e.Exception.Message, e.Exception);
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length > 0)
                DllImport.FileName = e.Args[0];
        }
    }
}
