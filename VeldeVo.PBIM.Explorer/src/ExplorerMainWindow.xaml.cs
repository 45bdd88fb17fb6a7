/*
 * Hosts a Hoops model view. Once the view control has loaded, the path stored in
 * DllImport.FileName at startup is passed to LoadHoops, which skips missing, blank,
 * already-loading or same-file requests before loading. Double-clicking an entity requests its
 * attributes by object and floor ID, and unloading the window closes the view.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using VeldeVo.Common;
using VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs;

namespace VeldeVo.PBIM.Explorer
{
    /// <summary>
    /// ExplorerMainWindow.xaml 的交互逻辑
    /// </summary>
    [Serializable]
    public partial class ExplorerMainWindow : Window
    {
        public ExplorerMainWindow()
        {
            InitializeComponent();
        }

        public void LoadHoops(string modelFile)
        {
            if (File.Exists(modelFile) == false)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(ExplorerMainWindow), "Invoke LoadHoops,return because modelfile is not found");
                return;
            }

            // While the view reports a load in progress, the call returns and the new file is
            // dropped, not queued.
            if (string.IsNullOrWhiteSpace(modelFile) || this.MyHoopsView.LoadStatus == (int)VeldeVo.TORMEZO.HoopsShow.HoopViewLoadStatus.Loading)
            {
                if (string.IsNullOrWhiteSpace(modelFile))
                {
                    VeldeVo.Log.PmLog.Instance.Debug(typeof(ExplorerMainWindow), "Invoke LoadHoops,return because modelfile is null");
                    return;
                }

                VeldeVo.Log.PmLog.Instance.Debug(typeof(ExplorerMainWindow), "Invoke LoadHoops,return because GetHoopsStatus == l");
                return;
            }

            // If IsSameFileName matches the file the view already holds, nothing is reloaded.
            if (FilePubfun.IsSameFileName(MyHoopsView.GetModelFile(), modelFile))
            {
                VeldeVo.Log.PmLog.Instance.Debug(typeof(ExplorerMainWindow), "Invoke LoadHoops,return because SameFileName and SameFileMd5");
                return;
            }

            VeldeVo.Log.PmLog.Instance.Debug(typeof(ExplorerMainWindow), "Invoke LoadHoops before load");

            try
            {
                MyHoopsView.Load(modelFile);
                VeldeVo.Log.PmLog.Instance.Debug(typeof(ExplorerMainWindow), "Invoke LoadHoops load finished");
            }
            catch (System.Exception e)
            {
                // Load failures are logged with the path and exception and not rethrown, so they
                // never reach the application's FailFast handler.
                VeldeVo.Log.PmLog.Instance.Error(typeof(ExplorerMainWindow), "Exception to LoadHoops({0}),message:{1}", modelFile, e);
            }
        }
      
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
          
        }

        private void MyHoopsView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading waits for the view control's Loaded event, and it is skipped unless the
            // command line gave a path to an existing file.
            if (!File.Exists(DllImport.FileName))
                return;

            LoadHoops(DllImport.FileName);
        }

        private void MyHoopsView_HoopsEntDoubleClicked(object sender, HoopsViewElementHittedEventArgs e)
        {
            MyHoopsView.GetEntObjAttritues(e.EntityInfo.ObjID, e.EntityInfo.FLoorID);
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            MyHoopsView.Close();
        }

       
    }
}
