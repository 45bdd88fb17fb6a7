/*
 * Drives a launcher window that lets the user pick an installed Revit version, shows recent
 * projects for it and starts work from a new, opened, double-clicked or dropped file.
 * Window_Loaded runs IniVersion, SetRecentProject and IniUI in that order. IniVersion fills
 * cb_RevitList with versions that are both supported and recorded in _hasRevitVersion. The combo's
 * selection feeds _revitNum, which then picks the recent-project list, the template and the
 * product name. _selItems is read from a ';'-joined setting in IniUI, toggled by the menu canvas,
 * and written back to SettingPath.LoadMenuItems on close, cancel or the design path. Each
 * file-opening handler ends in _manager.SaveOpenFileSet with the path, the version and the negated
 * clear-mode checkbox.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using System.Linq;
using ComboBox = System.Windows.Controls.ComboBox;
using DataFormats = System.Windows.DataFormats;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using Button = System.Windows.Controls.Button;
using TextBox = System.Windows.Controls.TextBox;
using ToolTip = System.Windows.Controls.ToolTip;
using Image = System.Windows.Controls.Image;


namespace VeldeVo.MainModel.StartUI
{
    public partial class MainWindow
    {
        #region 参数

        /// <summary>
        /// Names of menu items currently ticked; it is filled only in IniUI, so the menu toggles
        /// and the close handlers need IniUI to have run first.
        /// </summary>
        private List<string> _selItems;
        /// <summary>
        /// Every menu name, in display order; its index decides each item's horizontal slot in
        /// IniMenuTab.
        /// </summary>
        private string[] _menuItems;

        /// <summary>
        /// Maps a display name of the form "Revit " plus version to a value that is stored as
        /// SettingPath.RevitStartPath; it is replaced wholesale in IniVersion.
        /// </summary>
        private Dictionary<string, string> _hasRevitVersion = new Dictionary<string, string>();
        MainWindowCmdManager _manager = new MainWindowCmdManager();

        #endregion
        public MainWindow()
        {
            InitializeComponent();
        }

        #region 初始化
        //初始化版本
        private void IniVersion()
        {
            List<string> showVersionList;
            string[] supVersionAry = SettingPath.GetSupportRevitVersion;//支持的版本
            string lastVersion = MainWindowCmdManager.GetLastSelectedVersion();//上一次登陆时选择的版本
            _hasRevitVersion = SettingPath.GetRevitAllVersion();//获取注册表中记录的版本

            // showVersionList comes back in the order of the supported array, so the combo lists
            // versions in that order and not in registry order.
            var isHasVersion = IsHasVersion(supVersionAry, _hasRevitVersion, out showVersionList);

            // Falls here when nothing is recorded or no recorded version is supported; only when
            // no start path file exists yet does it call TakeRevitExe and stop, otherwise the
            // combo is simply left empty.
            if (_hasRevitVersion.Count == 0 || !isHasVersion)
            {
                if (!File.Exists(SettingPath.RevitStartPath))//从来没有获取过Revit版本
                {
                    _manager.TakeRevitExe();//获取Revit的版本路径
                    return;
                }
            }
            else//下拉框板块
            {
                BindCombox(showVersionList);//绑定下拉框板块.

                // Setting Text or SelectedIndex below raises cb_RevitList_SelectionChanged, which
                // reloads recent projects for the chosen version.
                if (_hasRevitVersion.ContainsKey(lastVersion))//如果系统中存在对应版本
                {
                    SettingPath.RevitStartPath = _hasRevitVersion[lastVersion];
                    cb_RevitList.Text = lastVersion;
                }
                else//最近打开的文件不在我们支持的范围之内
                {
                    // The last item is taken as the newest because the supported array order is
                    // kept; the lookup on the next line relies on Text matching a dictionary key
                    // exactly.
                    cb_RevitList.SelectedIndex = cb_RevitList.Items.Count - 1;//选择最新的一个版本
                    SettingPath.RevitStartPath = _hasRevitVersion[cb_RevitList.Text];
                }
            }
        }

        //初始化一些ui界面显示信息
        private void IniUI()
        {
            if (!_manager.IsHiBIM)    //不是相应的产品
                btn_Design.Visibility = Visibility.Hidden;

            //加载版本号
            lbVersion.Content = SettingPath.HiBIMVersion;

            // GetDogSetting fills these through ref; model value 1 checks rbNetDog, and any other
            // value checks rbSingleDog.
            string ip = string.Empty, port = string.Empty;
            int model=0;
            DogSetting.GetDogSetting(ref ip, ref port, ref model);
            if (model == 1)
            {
                rbSingleDog.IsChecked = false;
                rbNetDog.IsChecked = true;
            }
            else
            {
                rbSingleDog.IsChecked = true;
                rbNetDog.IsChecked = false;
            }
            this.tbIpAddress.Text = ip;
            this.tbIpPort.Text = port;

            //记录的最近的工程文档为0
            if (ls_FileList.Items.Count <= 0)
            {
                lbl_Project.Visibility = Visibility.Collapsed;
                ls_FileList.Visibility = Visibility.Collapsed;
                b_Line.Visibility = Visibility.Collapsed;
                cb_ClearMode.Visibility = Visibility.Collapsed;
            }
            else
            {
                lbl_Project.Visibility = Visibility.Visible;
                ls_FileList.Visibility = Visibility.Visible;
                cb_ClearMode.Visibility = Visibility.Visible;
                // The checkbox means "do not load the menu", so it shows the inverse of
                // IsRevitLoadMenu; handlers negate it again before passing it on.
                cb_ClearMode.IsChecked = !SettingPath.IsRevitLoadMenu;
            }

            // A trailing ';' in the setting would add an empty name to the list.
            _selItems = SettingPath.LoadMenuItems.Split(';').ToList();
            _menuItems = SettingPath.GetAllMenu.Split(';');
        }
        //绑定版本列表
        private void BindCombox(List<string> showVersionList)
        {
            // Rebuilds the list from scratch, so repeated calls never duplicate entries; each
            // item's text is "Revit " plus the version, which _revitNum later cuts back.
            cb_RevitList.Items.Clear();
            ComboBoxItem comboBoxItem;
            for (int i = 0; i < showVersionList.Count; i++)
            {
                comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = "Revit " + showVersionList[i];
                cb_RevitList.Items.Add(comboBoxItem);
            }
        }

        //获取按照版本顺序排列的版本号
        private bool IsHasVersion(string[] supVersionAry, Dictionary<string, string> hasVersionDic, out List<string> showVersionList)
        {
            // Returns true as soon as one supported version appears as a "Revit "-prefixed key;
            // the dictionary's own order is ignored.
            showVersionList = new List<string>();
            bool isHasVersion = false;
            for (int i = 0; i < supVersionAry.Length; i++)
            {
                if (hasVersionDic.ContainsKey("Revit " + supVersionAry[i]))
                {
                    showVersionList.Add(supVersionAry[i]);
                    isHasVersion = true;
                }
            }

            return isHasVersion;
        }

        //获取最近打开的工程
        public void SetRecentProject()
        {
            // Reads the stored list for the version selected right now, so a change of version
            // shows a different list.
            _manager.RecentOpenProjectStr = MainWindowCmdManager.ConvertStringToList(SettingPath.GetRecentProjectStringByVersion(_revitNum));
            ls_FileList.Items.Clear();
            if (_manager.RecentOpenProjectStr != null)
            {
                // Checks at most GetRecentProjectCount entries, and missing files inside that
                // window are skipped rather than replaced; for example 10 stored paths, a cap of 6
                // and two missing among the first six show 4 items.
                for (int i = 0; i < (_manager.RecentOpenProjectStr.Count > SettingPath.GetRecentProjectCount ? SettingPath.GetRecentProjectCount : _manager.RecentOpenProjectStr.Count); i++)
                {
                    if (File.Exists(_manager.RecentOpenProjectStr[i]))
                    {
                        ListBoxItem lbi = new ListBoxItem() { Content = _manager.RecentOpenProjectStr[i], ToolTip = _manager.RecentOpenProjectStr[i] };
                        ls_FileList.Items.Add(lbi);
                    }
                }
            }
        }


        /// <summary>
        /// 返回值为2014格式
        /// </summary>
        private string _revitNum
        {
            get
            {
                // With no selection, or blank content, the fixed default below is returned instead
                // of throwing.
                if (cb_RevitList.SelectedItem != null)
                {
                    string revitVersion = Convert.ToString((cb_RevitList.SelectedItem as ComboBoxItem).Content);//Revit 2014

                    if (!string.IsNullOrWhiteSpace(revitVersion))//如果不为空
                    {
                        // Keeps the last four characters, so content of "Revit " plus a four-digit
                        // version yields just those digits.
                        return revitVersion.Substring(revitVersion.Length - 4);//从2014版本开始，截取后四位
                    }
                }

                return "2016";//默认返回2016
            }
        }

        #endregion

        #region Click事件
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set before IniVersion so the tooltip exists even if a later step throws into the
                // catch below.
                string toolTip = string.Format("启动Revit本身时不加载{0}", MainWindowCmdManager.SoftName);
                cb_ClearMode.ToolTip = toolTip;
                _manager.DelSysName();
                // Any exception from these three steps ends the rest of loading and shows only its
                // message, so later steps do not run.
                IniVersion();
                SetRecentProject();
                IniUI();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "品茗提示", MessageBoxButton.OK, MessageBoxImage.Error);
            }


        }

        /// <summary>
        /// Unlike the other start paths it does not call SaveOpenFileSet; it stores settings, moves
        /// addin files for the selected version, hides the window and queues DelayClose on a
        /// delegate's BeginInvoke so this handler returns at once.
        /// </summary>
        private void btn_Design_Click(object sender, RoutedEventArgs e)
        {
            //切换插件加载目录
            MainWindowCmdManager.IniAddin();

            MainWindowCmdManager.OpenRevitFile(string.Empty);

            SettingPath.OpenRevitModel = "3";//土建模型
            SettingPath.IsNewPMSLProject = false;

            SettingPath.ProductName = "Autodesk Revit " + _revitNum;

            // Persists the menu choice before the window hides, because Window_Closing does not
            // run on Hide.
            SettingPath.LoadMenuItems = string.Join(";", _selItems);//存当前加载的菜单项

            //更改addin文件
            string addinFileList = @"THSware_uniBIMForRevit.addin;BIMCloud.RAC.addin;CreateUI.addin;HiBIMFamily.addin";
            string standardAddin = "";
            AddinFileManager.MoveFile(addinFileList, standardAddin, _revitNum);

            //隐藏该窗口
            Hide();

            MainWindowCmdManager.NewThread nt = AddinFileManager.DelayClose;
            nt.BeginInvoke(null, null);
        }



        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is held, so a released-state event is
            // ignored.
            if (e.ButtonState != MouseButtonState.Released)
            {
                DragMove();
            }
        }



        private void ListBoxItem_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            ListBoxItem lbi = sender as ListBoxItem;
            // The cast assumes each list item holds a string, as SetRecentProject adds them.
            string filePath = (lbi.Content as string).Trim();

            if (filePath == "最近工程...")
                return;
            // A file that cannot be opened is dropped from the visible list only; the stored
            // recent list is left as it is.
            if (_manager.CanOpenFile(filePath))
            {
                _manager.SaveOpenFileSet(false, filePath, "2", !cb_ClearMode.IsChecked.GetValueOrDefault(), _revitNum, this);
            }
            else
            {
                MessageBox.Show("无法打开当前文件！当前文件不存在或文件格式不正确！(后缀名以.rvt;.rfa;.adsk;.rte结尾)");
                ls_FileList.Items.Remove(lbi);

            }
        }

        private void btn_NewProject_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string newPath, reName;
                if (MainWindowCmdManager.OpenNewProjectDialog(_revitNum, out newPath, out reName))
                {
                    // The template path is rebuilt from _revitNum each time, so the check, the
                    // copy and the message all use the version selected at click time.
                    if (File.Exists(SettingPath.GetProjectTemplatePath(_revitNum)))
                    {
                        // Overwrites any existing file at newPath with the template before it is
                        // opened as a new project.
                        File.Copy(SettingPath.GetProjectTemplatePath(_revitNum), newPath, true);
                        _manager.SaveOpenFileSet(true, newPath, "1", !cb_ClearMode.IsChecked.GetValueOrDefault(), _revitNum, this);
                    }
                    else
                    {
                        MessageBox.Show(string.Format("当前路径下{0} 不存在品茗模版文件！", SettingPath.GetProjectTemplatePath(_revitNum)), "品茗提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show("新建出错" + ex.Message, "品茗提示", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void btn_OpenProject_Click(object sender, RoutedEventArgs e)
        {
            string openPath = "";
            if (MainWindowCmdManager.OpenProjectDialog(this, _revitNum, out openPath))
            {
                _manager.SaveOpenFileSet(false, openPath, "2", !cb_ClearMode.IsChecked.GetValueOrDefault(), _revitNum, this);
            }
        }

        private void btn_Cancle_Click(object sender, RoutedEventArgs e)
        {
            // Close below raises Window_Closing, which writes these same two settings again.
            SettingPath.ProductName = "Autodesk Revit " + _revitNum;//获取进行覆盖设置
            SettingPath.LoadMenuItems = string.Join(";", _selItems);//存当前加载的菜单项

            Close();
        }

        /// <summary>
        /// Every close path, including the title bar, saves the product name and the menu selection
        /// for the current version.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SettingPath.ProductName = "Autodesk Revit " + _revitNum;
            SettingPath.LoadMenuItems = string.Join(";", _selItems);//存当前加载的菜单项
        }
        #endregion

        #region UI交互 事件

        private void cb_RevitList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            SetRecentProject();

            // The start path changes only when the selected version has a recorded entry;
            // otherwise the previous path stays.
            if (_hasRevitVersion.ContainsKey("Revit " + _revitNum))
            {
                SettingPath.RevitStartPath = _hasRevitVersion["Revit " + _revitNum];
            }
        }



        //拖拽文件打开模型
        private void Window_Drop(object sender, DragEventArgs e)
        {
            // Only the first dropped file is used when several are dropped.
            string filePath = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();

            int index = filePath.LastIndexOf(".");
            // Requires a dot after the first character, so a name like ".rvt" with nothing before
            // the dot is ignored silently.
            if (!string.IsNullOrWhiteSpace(filePath) && index > 0)
            {
                if (_manager.CanOpenFile(filePath))
                {
                    _manager.SaveOpenFileSet(false, filePath, "2", !cb_ClearMode.IsChecked.GetValueOrDefault(), _revitNum, this);
                }
                else
                {
                    MessageBox.Show("无法打开当前文件！当前文件不存在或文件格式不正确！(后缀名以.rvt;.rfa;.adsk;.rte结尾)");
                }
            }
        }

        private void Window_DragEnter(object sender, DragEventArgs e)
        {

            // Link is shown only for file drops; anything else shows the no-drop cursor.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))//文件拖拽
            {
                e.Effects = DragDropEffects.Link;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        //黑色圆的显示和隐藏
        private void btn_MenuItem_MouseEnter(object sender, MouseEventArgs e)
        {
            menuBackImg.Visibility = Visibility.Visible;
        }

        private void btn_MenuItem_MouseLeave(object sender, MouseEventArgs e)
        {
            menuBackImg.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// After the first open the canvas stays Visible and is shown or hidden by opacity only;
        /// Tag holds the direction of the next click, so clicks alternate fade-out, fade-in and so
        /// on.
        /// </summary>
        private void btn_MenuItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (menuTab.Visibility == Visibility.Hidden)
            {
                menuTab.Visibility = Visibility.Visible;
                IniMenuTab(true);
                menuTab.Tag = false;
            }
            else
            {
                bool lastTimeIsShow = Convert.ToBoolean(menuTab.Tag);
                IniMenuTab(lastTimeIsShow);
                menuTab.Tag = !lastTimeIsShow;
            }
        }

        private void IniMenuTab(bool isShow)
        {
            // The items are built once, on the first call; later calls only run the fade
            // animation.
            if (menuTab.Children.Count == 0)
            {
                Image backimage = new Image() { Width = 24, Height = 24, Source = new BitmapImage(new Uri("pack://siteoforigin:,,,/Image/menuBackImg.png")) };
                menuTab.Children.Add(backimage);

                Label lbl;
                Image itemImage;
                Image itemBack;
                ToolTip tt;

                for (int i = 0; i < _menuItems.Length; i++)
                {
                    lbl = new Label() { Content = _menuItems[i], Foreground = Brushes.White, FontSize = 11 };
                    menuTab.Children.Add(lbl);//在菜单面板上添加菜单标签

                    // The check image carries the menu name in Name and its ticked state in Tag,
                    // which ItemBack_MouseDown reads and flips.
                    itemImage = new Image() { Name = _menuItems[i], Height = 13, Source = _selItems.Contains(_menuItems[i]) ? new BitmapImage(new Uri("pack://siteoforigin:,,,/Image/itemSel.png")) : new BitmapImage(new Uri("pack://siteoforigin:,,,/Image/itemUnSel.png")), Tag = _selItems.Contains(_menuItems[i]) };
                    menuTab.Children.Add(itemImage);//勾选图表

                    itemBack = new Image() { Height = 20, Source = new BitmapImage(new Uri("pack://siteoforigin:,,,/Image/itemBack.png")) };
                    itemBack.MouseEnter += ItemBack_MouseEnter;
                    itemBack.MouseLeave += ItemBack_MouseLeave;
                    itemBack.MouseDown += ItemBack_MouseDown;
                    tt = new ToolTip();
                    tt.VerticalOffset = -3;
                    tt.Content = GetToolTipContent(_menuItems[i]);
                    tt.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
                    itemBack.ToolTip = tt;
                    // The background image points to its check image through Tag, so a click on
                    // the larger hit area toggles the right item.
                    itemBack.Tag = itemImage;
                    menuTab.Children.Add(itemBack);//底框

                    // Items sit 57.5 apart from a left edge of 380, with the check image 34
                    // further right; item 2 has its label and background at 495 and its check at
                    // 529.
                    Canvas.SetLeft(itemBack, 380 + 57.5 * i);
                    Canvas.SetTop(itemBack, 2);
                    Canvas.SetLeft(lbl, 380 + 57.5 * i);

                    Canvas.SetLeft(itemImage, 380 + 57.5 * i + 34);
                    Canvas.SetTop(itemImage, 6);
                }
            }

            // A 300 ms opacity fade in one direction or the other; it does not change Visibility.
            DoubleAnimation da = isShow ? new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(300))) : new DoubleAnimation(1, 0, new Duration(TimeSpan.FromMilliseconds(300)));
            menuTab.BeginAnimation(Canvas.OpacityProperty, da);
        }


        private void ItemBack_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image backImage = sender as Image;
            if (backImage.Tag is Image)
            {
                Image img = backImage.Tag as Image;
                bool isSel = Convert.ToBoolean(img.Tag);//当前状态是否是选中

                // Ticking "算量" is refused unless "土建" or "机电" is already ticked; unticking is
                // never blocked.
                if (!isSel && img.Name == "算量")
                {
                    if (!_selItems.Exists(x => x == "土建" || x == "机电"))
                    {
                        MessageBox.Show("至少选择土建、机电的一种", "HiBIM提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }

                img.Source = isSel ? new BitmapImage(new Uri("pack://siteoforigin:,,,/Image/itemUnSel.png")) : new BitmapImage(new Uri("pack://siteoforigin:,,,/Image/itemSel.png"));
                img.Tag = !isSel;

                if (isSel)
                {
                    _selItems.Remove(img.Name);
                }
                else
                {
                    // Guards against a duplicate name if the setting already listed it.
                    if (!_selItems.Exists(x => x.Equals(img.Name)))
                    {
                        _selItems.Add(img.Name);
                    }
                }
            }
        }

        private void ItemBack_MouseEnter(object sender, MouseEventArgs e)
        {
            Image backImage = sender as Image;
            backImage.Source = new BitmapImage(new Uri("pack://siteoforigin:,,,/Image/itemBackMouseOver.png"));
        }

        private void ItemBack_MouseLeave(object sender, MouseEventArgs e)
        {
            Image backImage = sender as Image;
            backImage.Source = new BitmapImage(new Uri("pack://siteoforigin:,,,/Image/itemBack.png"));
        }
        /// <summary>
        /// Names other than the five listed get an empty tooltip.
        /// </summary>
        private string GetToolTipContent(string menuItem)
        {
            switch (menuItem)
            {
                case "土建": return "包含主体建模、二次结构与零星、土建转化";
                case "机电": return "包含给排水、暖通、电气";
                case "出图": return "包含标注出图";
                case "优化": return "包含模型优化";
                case "算量": return "根据前面选择的是土建还是机电对应";
            }

            return "";

        }


        #endregion

        private void cb_ClearMode_IsChecked(object sender, RoutedEventArgs e)
        {
            // An indeterminate checkbox counts as unchecked.
            bool condition = cb_ClearMode.IsChecked.GetValueOrDefault();
            _manager.SetClearState(condition);
        }

        private void btnCheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Opens a fixed web page through the shell, which hands it to the default browser.
            Process.Start("http://software.example/SoftIndex_1_0_1.aspx");
        }

        private void btn_jc_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://software.example/video_8_0_0_1.aspx");
        }

        private void btn_help_Click(object sender, RoutedEventArgs e)
        {
            string sysPath = SettingPath.GetSysDataPath;
            // The help file is expected in the system data folder, named from SoftName plus a
            // fixed suffix.
            string helpPath = sysPath + "\\" + MainWindowCmdManager.SoftName + "帮助文档.chm";
            if (File.Exists(helpPath))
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
            Process.Start("http://software.example/forum_3_8_0_1.aspx");
        }

        private void btn_QQ_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://wpa.b.qq.com/cgi/wpa.php?ln=1&key=YOUR_QQ_WPA_KEY");
        }

        private void btnCheckDog_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
