/*
 * Runs a start window for launching Revit. It loads a MainData object as its binding context and
 * lists the Revit versions the user supports. It also shows the recent projects that the selected
 * version can open. The selected version, read through RevitNum, drives the recent-file list,
 * MainData's start version and the product name set on closing. Each file action (new, open, drop,
 * double-click) saves MainData first, then passes the path, an action code, the clear-mode flag
 * and the version to MainWindowCmdManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Diagnostics;
using VeldeVo.Optimization.WinFormOptControl;
using System.Reflection;
using System.Windows.Resources;
using System.Windows.Markup;
using System.IO;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Microsoft.Win32;

namespace VeldeVo.MainModel.StartUI
{
    public partial class NewMainWindow : Window
    {
        /// <summary>
        /// Holds the recent-project list for the selected version; SetRecentProject replaces it on
        /// every selection change, and a failed double-click removes entries from it in place.
        /// </summary>
        private MainWindowCmdManager _manager = new MainWindowCmdManager();
        private MainData _mainData;

        public NewMainWindow()
        {
            InitializeComponent();
            // Read runs before DataContext is assigned so bindings see the loaded values from the
            // start.
            _mainData = new MainData();
            _mainData.Read();
            DataContext = _mainData;

            // Registered in the constructor so any later failed assembly load in this AppDomain is
            // retried from the data folder.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        private void btnCheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://updates.example/SoftIndex_1_0_1.aspx");
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            AssemblyName myAssemblyName = new AssemblyName(args.Name);

            // Only the simple name is used, so a request for "Foo, Version=..." resolves to the
            // data path plus "2016\Foo.dll", whatever version or culture was asked for.
            string assemblyPath = System.IO.Path.Combine(SettingPath.GetSysDataPath, "2016", myAssemblyName.Name + ".dll");
            if (!System.IO.File.Exists(assemblyPath))
            {
                // Returning null lets the runtime report the load failure as usual.
                return null;
            }
            return System.Reflection.Assembly.LoadFrom(assemblyPath);
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btn_jc_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(SettingPath.ReadConfigWWWLink_video());
        }

        private void btn_help_Click(object sender, RoutedEventArgs e)
        {
            string path = SettingPath.GetSysDataPath;
            // The help file is the software name plus a fixed suffix, placed directly in the
            // system data folder.
            string helpPath = string.Format(@"{0}\{1}帮助文档.chm", path, MainWindowCmdManager.SoftName);
            if (System.IO.File.Exists(helpPath))
            {
                Process.Start(helpPath);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("没有找到帮助文档，请重新安装软件！");
            }
        }
        private void btn_ask_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(SettingPath.ReadConfigWWWLink_ask());
        }

        private void btn_qq_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(SettingPath.ReadConfigWWWLink_qqHelp());
        }

        private void btn_trial_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(SettingPath.ReadConfigWWWLink_trial());
        }

        private void btn_Cancle_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #region 设置搜索路径
        /// <summary>
        /// Adds "Revit " plus each supported version and selects the item whose text equals the
        /// last selected value. If several items match, the last one wins. If none matches, the
        /// last item is selected: versions ["2016","2018"] with last "Revit 2019" selects index 1.
        /// Setting SelectedIndex raises SelectionChanged, which loads the recent projects.
        /// </summary>
        private void SetUserSupportRevits()
        {
            cb_RevitList.Items.Clear();
            string lastSelected = MainWindowCmdManager.GetLastSelectedVersion();
            List<string> versions = _mainData.UserSupportRevitVersions;
            for (int i = 0; i < versions.Count; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = "Revit " + versions[i];
                cb_RevitList.Items.Add(item);
                if (item.Content.ToString() == lastSelected)
                {
                    cb_RevitList.SelectedIndex = i;
                }
            }
            if (cb_RevitList.SelectedIndex < 0)
            {
                cb_RevitList.SelectedIndex = cb_RevitList.Items.Count - 1;
            }
        }
        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                #region 设置是否加密狗、服务器和ip地址
                // The network-dongle radio is checked when MainData is not in single-dongle mode;
                // SetIPEnable then syncs the IP fields to that mode.
                rbNetDog.IsChecked = !_mainData.IsSingleDog;
                SetUserSupportRevits();
                SetIPEnable();
                #endregion
            }
            catch (Exception ex)
            {

                // A setup failure is shown to the user instead of escaping the Loaded handler.
                MessageBox.Show(ex.Message, "品茗提示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // A selection of "Revit 2018" becomes "Autodesk Revit 2018"; with nothing selected the
            // fallback gives "Autodesk Revit 2016".
            SettingPath.ProductName = "Autodesk Revit " + RevitNum;
        }

        /// <summary>
        /// Takes the last four characters of the selected item's text, so "Revit 2017" yields
        /// "2017". With no selection or blank text it returns "2016". SetRecentProject parses this
        /// value as an integer.
        /// </summary>
        private string RevitNum
        {
            get
            {
                if (cb_RevitList.SelectedItem != null)
                {
                    string selectedVersion = Convert.ToString((cb_RevitList.SelectedItem as ComboBoxItem).Content);
                    if (!string.IsNullOrWhiteSpace(selectedVersion))
                    {
                        return selectedVersion.Substring(selectedVersion.Length - 4);
                    }
                }
                return "2016";
            }
        }

        private void cb_RevitList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The recent list is rebuilt before MainData is told the new version.
            SetRecentProject();
            _mainData.SetCurrentStartRevitNum(RevitNum);
        }

        #region 设置最近文件列表
        /// <summary>
        /// Looks only at the first GetRecentProjectCount stored paths. Missing files among them are
        /// skipped, so fewer items may appear. A file is shown when its version check fails or its
        /// version is not newer than the selected one: with 2017 selected, a 2018 file is hidden
        /// and a 2016 file is shown.
        /// </summary>
        public void SetRecentProject()
        {
            string revitVersion = RevitNum;
            _manager.RecentOpenProjectStr = MainWindowCmdManager.ConvertStringToList(SettingPath.GetRecentProjectStringByVersion(revitVersion));
            ls_FileList.Items.Clear();
            if (_manager.RecentOpenProjectStr != null)
            {
                //* 取得当前版本的int
                int currentRvtversion = int.Parse(revitVersion);
                // Passed by ref to the version check, which may set it per file; when the check
                // returns false the comparison is short-circuited and the value is not read.
                int fileVersionInt = 2016;
                string path;
                for (int i = 0; i < (_manager.RecentOpenProjectStr.Count > SettingPath.GetRecentProjectCount ? SettingPath.GetRecentProjectCount : _manager.RecentOpenProjectStr.Count); i++)
                {
                    path = _manager.RecentOpenProjectStr[i];
                    if (System.IO.File.Exists(path))
                    {
                        if (!RvtFileVersion.CheckRteFileVersion(path, ref fileVersionInt) || fileVersionInt <= currentRvtversion)
                        {
                            // Tag keeps the full path for the double-click handler, while Content
                            // shows only the file name.
                            ListBoxItem item = new ListBoxItem() { Content = System.IO.Path.GetFileName(path), ToolTip = path, Tag = path };
                            ls_FileList.Items.Add(item);
                        }
                    }
                }
            }
        }
        #endregion

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                // Lets the borderless window be dragged from any point that receives the press.
                DragMove();
            }
        }

        private void Window_Drop(object sender, DragEventArgs e)
        {
            // Only the first dropped file is used, and it is opened only if CheckAskOpenFile
            // approves it for the current version.
            Array files = (Array)e.Data.GetData(DataFormats.FileDrop);
            string file = files.GetValue(0).ToString();
            if (MainWindowCmdManager.CheckAskOpenFile(RevitNum, file, this))
            {
                _mainData.Save();
                _manager.CheckOpenFile(file, RevitNum, this);
            }
        }

        private void Window_DragEnter(object sender, DragEventArgs e)
        {
            // The Link cursor is shown only for file drops; any other data is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effects = DragDropEffects.Link;
            else
                e.Effects = DragDropEffects.None;
        }

        #region 列表中项目的选择操作

        private void ListBoxItem_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            _mainData.Save();
            ListBoxItem item = sender as ListBoxItem;
            string tag = (item.Tag as string).Trim();
            // The placeholder item is skipped; MainData was already saved above regardless.
            if (tag == "最近工程...")
            {
                return;
            }

            if (_manager.CanOpenFile(tag))
            {
                // Action code "2" marks opening an existing file, while new projects use "1". The
                // clear flag is inverted, so an unchecked or null box passes true.
                _manager.SaveOpenFileSet(false, tag, "2", !(cb_ClearMode.IsChecked??false), RevitNum,this);
            }
            else
            {
                System.Windows.MessageBox.Show("无法打开当前文件！当前文件不存在或文件格式不正确！(后缀名以.rvt;.rfa;.adsk;.rte结尾)");
                // An unopenable path is dropped from both the manager's list and the visible list.
                _manager.RecentOpenProjectStr.Remove(tag);
                ls_FileList.Items.Remove(item);
            }
        }
        #endregion

        #region 打开文件操作
        private void btn_NewProject_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _mainData.Save();

                string file;
                string tempFile;
                // The dialog yields both a template file and a target file; nothing is opened if
                // it returns false.
                if (MainWindowCmdManager.OpenNewProjectDialog(RevitNum, out tempFile, out file))
                {
                    _manager.SaveOpenFileSet(true, file, "1", !(cb_ClearMode.IsChecked ?? false), RevitNum, this, tempFile);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("新建出错" + ex.Message, "品茗提示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btn_OpenProject_Click(object sender, RoutedEventArgs e)
        {
            _mainData.Save();
            string file = "";
            if (MainWindowCmdManager.OpenProjectDialog(this, RevitNum, out file))
            {
                _manager.SaveOpenFileSet(false, file, "2", !(cb_ClearMode.IsChecked ?? false), RevitNum, this);
            }
        }
        #endregion

        private void cb_ClearMode_IsChecked(object sender, RoutedEventArgs e)
        {
            // The state comes from MainData's IsClearMode, the bound value, rather than from the
            // sender.
            bool state = _mainData.IsClearMode;
            _manager.SetClearState(state);
        }

        private void rbNetDog_Checked(object sender, RoutedEventArgs e)
        {
            SetIPEnable();
        }

        private void rbNetDog_Unchecked(object sender, RoutedEventArgs e)
        {
            SetIPEnable();
        }
        private void SetIPEnable()
        {
            // The address and port fields are editable only in network-dongle mode and always
            // share one enabled state.
            tbIpAddress.IsEnabled = !_mainData.IsSingleDog;
            tbIpPort.IsEnabled = tbIpAddress.IsEnabled;
        }

        private void Canvas_Loaded(object sender, RoutedEventArgs e)
        {
            // The background is loaded from the Image folder at the application's site of origin,
            // the icon through a relative URI.
            backimage.Source = new BitmapImage(new Uri(@"pack://siteoforigin:,,,/Image/土建.png"));
            imgIco.Source = new BitmapImage(new Uri("Image/土建logo.png", UriKind.Relative));
            SetCheckBoxVisible();
        }
        private void SetCheckBoxVisible()
        {
            // All four module check boxes are hidden, not collapsed, so the layout keeps their
            // space.
            cb_Cal.Visibility = System.Windows.Visibility.Hidden;
            cb_Civil.Visibility = System.Windows.Visibility.Hidden;
            cb_Draw.Visibility = System.Windows.Visibility.Hidden;
            cb_Mep.Visibility = System.Windows.Visibility.Hidden;
        }
    }
}
