/*
 * Main-window view model built on MVVM Light. It exposes the greeting text, the login state and
 * the menu commands for login, logout, system settings, help, web links, the about box and the
 * update check. Once Register is called, it reacts to messenger messages that show or close the
 * wait splash, react to login or logout, and resize columns. The view must first assign GridMain
 * and CellContentGrid with two column definitions each, plus ExampleGridSplitter, because the
 * handlers index columns 0 and 1 directly. The remembered widths are shared by the width handlers,
 * the config load and the config save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration;
using GalaSoft.MvvmLight.Messaging;
using DXSplashScreen = VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;
using UserConfigService = VeldeVo.ZL.Service.Configuration.UserConfigService;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class MainViewModel : ViewModelBase, IMessageRegistor
    {
        /// <summary>
        /// Backing field for Logined. The constructor writes it directly, so no messages are sent
        /// at startup.
        /// </summary>
        private bool _logined;
        private string _helloWorld;

        /// <summary>
        /// Layout elements are not created here. The view hands them in through the public
        /// properties below. GridMain holds the project tree in column 0 and the cell area in
        /// column 1.
        /// </summary>
        private Grid _gridMain;
        private Grid _cellContentGrid;
        private GridSplitter _exampleGridSplitter;

        private ICommand _setSystemConfigCommand;
        private ICommand _userLoginCommand;
        private ICommand _logoutCommand;
        private ICommand _openHelpCommand;
        private ICommand _openStudyVideoCommand;
        private ICommand _openSupportUrlCommand;
        private ICommand _openHomePageCommand;
        private ICommand _checkAutoupdateCommand;
        private ICommand _openAboutCommand;

        /// <summary>
        /// Static flag, so every instance shares it. SetExampleWidth overwrites it with the last
        /// requested project-tree visibility.
        /// </summary>
        public static bool IsDisplayProjectTreeContainer = true;


        /// <summary>
        /// A Value of -1 means no width has been recorded yet. RecoveryMainWindowWidth,
        /// SetExampleWidth and the cell-width logic test for -1 and fall back to default star
        /// sizes.
        /// </summary>
        private GridLength _gLeftWidth = new GridLength(-1);
        private GridLength _gRightWidth = new GridLength(-1);
        private GridLength _gRigthCellWidth = new GridLength(-1);

        /// <summary>
        /// 初始化一个<see cref="MainViewModel"/>类型的新实例。
        /// </summary>
        public MainViewModel()
        {
            // Assigned through the property so that bindings receive a change notification.
            HelloWorld = "绿源污染控制云";
            _logined = false;
            // The generic command takes the Window from the command parameter and passes it on to
            // SetSystemConfig as the dialog owner.
            _setSystemConfigCommand = new RelayCommand<Window>(SetSystemConfig);
            _userLoginCommand = new RelayCommand(UserLogin);
            _logoutCommand = new RelayCommand(Logout);
            _openHelpCommand = new RelayCommand(OpenHelp);
            _openStudyVideoCommand = new RelayCommand(OpenStudyVideo);
            _openSupportUrlCommand = new RelayCommand(OpenSupportUrl);
            _openHomePageCommand = new RelayCommand(OpenHomePage);
            _checkAutoupdateCommand = new RelayCommand(CheckAutoupdate);
            _openAboutCommand = new RelayCommand(OpenAbout);
        }

        /// <summary>
        /// 主界面表格
        /// </summary>
        public Grid GridMain
        {
            get { return _gridMain; }
            set { _gridMain = value; }
        }

        /// <summary>
        /// CellContentGrid
        /// </summary>
        public Grid CellContentGrid
        {
            get { return _cellContentGrid; }
            set { _cellContentGrid = value; }
        }

        /// <summary>
        /// 三分栏GridSplitter
        /// </summary>
        public GridSplitter ExampleGridSplitter
        {
            get { return _exampleGridSplitter; }
            set { _exampleGridSplitter = value; }
        }
        #region 命令属性
        /// <summary>
        /// 系统配置命令属性
        /// </summary>
        public System.Windows.Input.ICommand SetSystemConfigCommand
        {
            get
            {
                return _setSystemConfigCommand;
            }
        }

        /// <summary>
        /// 登录命令属性
        /// </summary>
        public System.Windows.Input.ICommand UserLoginCommand
        {
            get
            {
                return _userLoginCommand;
            }
        }

        /// <summary>
        /// 退出登录命令属性
        /// </summary>
        public System.Windows.Input.ICommand LogoutCommand
        {
            get
            {
                return _logoutCommand;
            }
        }

        /// <summary>
        /// 打开帮助文档命令属性
        /// </summary>
        public System.Windows.Input.ICommand OpenHelpCommand
        {
            get
            {
                return _openHelpCommand;
            }
        }

        /// <summary>
        /// 打开学习视频命令属性
        /// </summary>
        public System.Windows.Input.ICommand OpenStudyVideoCommand
        {
            get
            {
                return _openStudyVideoCommand;
            }
        }

        /// <summary>
        /// 打开网页支持命令属性
        /// </summary>
        public System.Windows.Input.ICommand OpenSupportUrlCommand
        {
            get
            {
                return _openSupportUrlCommand;
            }
        }

        /// <summary>
        /// 检查更新命令属性
        /// </summary>
        public System.Windows.Input.ICommand CheckAutoupdateCommand
        {
            get
            {
                return _checkAutoupdateCommand;
            }
        }

        /// <summary>
        /// 打开关于弹窗命令属性
        /// </summary>
        public System.Windows.Input.ICommand OpenAboutCommand
        {
            get
            {
                return _openAboutCommand;
            }
        }

        /// <summary>
        /// 打开主页命令属性
        /// </summary>
        public System.Windows.Input.ICommand OpenHomePageCommand
        {
            get
            {
                return _openHomePageCommand;
            }
        }

        #endregion

        /// <summary>
        /// 欢迎信息
        /// </summary>
        public string HelloWorld
        {
            get
            {
                return _helloWorld;
            }

            set
            {
                _helloWorld = value;
                // Raises the notification on every assignment, even when the text is unchanged.
                RaisePropertyChanged("HelloWorld");
            }
        }

        /// <summary>
        /// 是否已登录
        /// </summary>
        public bool Logined
        {
            get
            {
                return _logined;
            }

            set
            {
                _logined = value;
                // Each assignment, including one with an unchanged value, both raises the
                // notification and sends a null string on the project-history token. Logout and a
                // received LogoutMessage therefore each trigger that reload.
                RaisePropertyChanged("Logined");
                Messenger.Default.Send<string>(null, Constant.MessageTokens.SetProjectHistoryBarToken); // 重新加载项目列表
            }
        }

        /// <summary>
        /// 视图注册消息事件
        /// </summary>
        public void Register()
        {

            // Register must be called before layout or login messages can reach this instance. The
            // three layout messages are bound to specific tokens, so only senders that use the
            // same token are heard.
            Messenger.Default.Register<WaitViewMessage>(this, Constant.MessageTokens.MainViewWaitMessageToken,
                                                     ShowWaitView);
            Messenger.Default.Register<SetExampleContainerWidthMessage>(this, Constant.MessageTokens.SetConatinerWidthMessageToken,
                                                     SetExampleWidth);
            Messenger.Default.Register<ContrastDisplayExampleMessage>(this, Constant.MessageTokens.ContrastDisplayExampleMessageToken,
                                                     ConstrastDisplayExample);


            // These two registrations use no token, so they receive LoginSuccessMessage and
            // LogoutMessage sent without a token.
            Messenger.Default.Register<LoginSuccessMessage>(this, LoginSuccess);
            Messenger.Default.Register<LogoutMessage>(this, ProcessLogout);
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        /// <param name="obj"></param>
        private void ProcessLogout(LogoutMessage obj)
        {
            // Only clears the flag. Unlike the Logout command, this handler neither calls the
            // cloud service nor shuts the application down.
            Logined = false;
        }

        /// <summary>
        /// 反注册消息事件
        /// </summary>
        public void Unregister()
        {

            // Token and handler must match the ones passed to Register for the registration to be
            // removed.
            Messenger.Default.Unregister<WaitViewMessage>(this, Constant.MessageTokens.MainViewWaitMessageToken,
                                                       ShowWaitView);
            Messenger.Default.Unregister<SetExampleContainerWidthMessage>(this, Constant.MessageTokens.SetConatinerWidthMessageToken,
                                                     SetExampleWidth);

            // Unregistering by type and recipient alone removes every registration of that message
            // type held by this instance.
            Messenger.Default.Unregister<LoginSuccessMessage>(this);
            Messenger.Default.Unregister<LogoutMessage>(this);
        }

        /// <summary>
        /// 主工程三分栏对比
        /// </summary>
        public void ConstrastDisplayExample(ContrastDisplayExampleMessage msg)
        {
            // Each column becomes a star or a pixel length depending on the message flags. For
            // example, isLeftStar true with LeftWidth 1 gives 1*, while isRightStar false with
            // RightWidth 200 gives 200 pixels.
            GridMain.ColumnDefinitions[0].Width = msg.isLeftStar
                                                      ? new GridLength(msg.LeftWidth, GridUnitType.Star)
                                                      : new GridLength(msg.LeftWidth);
            GridMain.ColumnDefinitions[1].Width = msg.isRightStar
                                                      ? new GridLength(msg.RightWidth, GridUnitType.Star)
                                                      : new GridLength(msg.RightWidth);
            // Recording the applied widths means a later RecoveryMainWindowWidth restores this
            // split instead of the earlier one.
            _gLeftWidth = GridMain.ColumnDefinitions[0].Width;
            _gRightWidth = GridMain.ColumnDefinitions[1].Width;
        }
        /// <summary>
        /// 设置主界面实例容器宽度
        /// </summary>
        public void SetExampleWidth(SetExampleContainerWidthMessage msg)
        {
            #region 保存原来项目树、实例的宽度，原来有大于0值才保存
            // The current split is captured and persisted only when column 0's value is not one of
            // 0, 3 or 30, compared as exact doubles. This keeps the collapsed tree (0*, set below)
            // and the 3* fallback from overwriting remembered user widths.
            if (!new List<double>() { 0, 3, 30 }.Contains(GridMain.ColumnDefinitions[0].Width.Value))
            {
                _gLeftWidth = GridMain.ColumnDefinitions[0].Width;
                _gRightWidth = GridMain.ColumnDefinitions[1].Width;
                // SaveMainProjectWidth also writes the two fields again, and only when both values
                // are positive and the config option is on.
                SaveMainProjectWidth(_gLeftWidth, _gRightWidth);//保存用户设置
            }
            #endregion
            //设置表格宽度
            if (msg.IsDisplayProjectTree)
            {
                // Shows the tree again using remembered widths, or 3*:7* if none are known.
                RecoveryMainWindowWidth();
            }
            else
            {
                // Hides the tree by giving it 0* width. The cell column's new star value is the
                // sum of the remembered values, for example 3 + 7 gives 10*. If nothing is
                // remembered it becomes 100*. Because column 0 is 0*, column 1 fills the whole
                // width in either case.
                GridMain.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                GridMain.ColumnDefinitions[1].Width = _gLeftWidth.Value != -1
                                                          ? new GridLength(_gLeftWidth.Value + _gRightWidth.Value,
                                                                           GridUnitType.Star)
                                                          : new GridLength(100, GridUnitType.Star);
            }

            //是否显示项目树
            IsDisplayProjectTreeContainer = msg.IsDisplayProjectTree;

            #region 保存和恢复原来实例的宽度，原来有大于0值才保存
            // Skipping a zero width keeps the collapsed state set below from replacing the last
            // visible width of the right cell column.
            if (CellContentGrid.ColumnDefinitions[1].Width.Value != 0)
            {
                _gRigthCellWidth = CellContentGrid.ColumnDefinitions[1].Width;
            }
            #endregion
            //设置实例列宽度
            if (msg.IsChangeExampleWidth)
            {
                // Width is compared as the string "0". Any other value only shows the splitter and
                // restores a width. The number it holds is not used here.
                if (msg.Width == "0")
                {
                    CellContentGrid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                    ExampleGridSplitter.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ExampleGridSplitter.Visibility = Visibility.Visible;
                    // In half mode only column 1 is set to the average of both values: with 2* and
                    // 1* it becomes 1.5*, while column 0 stays 2*. Otherwise the last remembered
                    // right width is restored, or 1* if none was recorded.
                    GridLength aa = msg.IsHalfCellWidth
                                       ? new GridLength(
                                             (CellContentGrid.ColumnDefinitions[0].Width.Value +
                                              CellContentGrid.ColumnDefinitions[1].Width.Value)/2, GridUnitType.Star)
                                       : _gRigthCellWidth.Value != -1
                                             ? _gRigthCellWidth
                                             : new GridLength(1, GridUnitType.Star);
                    CellContentGrid.ColumnDefinitions[1].Width = aa;
                }
            }
            else
            {
                // Without a width change, half mode gives both columns the same averaged star
                // value, for example 2* and 1* become 1.5* each. This splits the cell area evenly
                // and shows the splitter.
                if (msg.IsHalfCellWidth)
                {
                    GridLength aa = new GridLength(
                        (CellContentGrid.ColumnDefinitions[0].Width.Value +
                         CellContentGrid.ColumnDefinitions[1].Width.Value)/2, GridUnitType.Star);
                    CellContentGrid.ColumnDefinitions[0].Width = aa;
                    CellContentGrid.ColumnDefinitions[1].Width = aa;
                    ExampleGridSplitter.Visibility = Visibility.Visible;
                }
            }


        }

        /// <summary>
        /// 恢复主窗体尺寸
        /// </summary>
        private void RecoveryMainWindowWidth()
        {
            // Falls back to a 3*:7* split, that is 30% tree and 70% cells, for whichever side has
            // no recorded width.
            GridMain.ColumnDefinitions[0].Width = _gLeftWidth.Value != -1
                                                      ? _gLeftWidth
                                                      : new GridLength(3, GridUnitType.Star);
            GridMain.ColumnDefinitions[1].Width = _gRightWidth.Value != -1
                                                      ? _gRightWidth
                                                      : new GridLength(7, GridUnitType.Star);
        }

        /// <summary>
        /// 主工程试图加载配置
        /// </summary>
        public void InitMainProjectWidth()
        {

            // Only runs when the user config enables remembered column widths. Saved values that
            // are zero or negative fall back to 3 and 7. All values are read back as star units.
            if (UserConfigService.FunctionLimitConfigService.Current.Config.OpenMainWindowColumnWidth)
            {
                _gLeftWidth = new GridLength(UserConfigService.FunctionLimitConfigService.Current.Config.MainWindowProjectTreeWidth > 0
                                                 ? UserConfigService.FunctionLimitConfigService.Current.Config.
                                                       MainWindowProjectTreeWidth
                                                 : 3, GridUnitType.Star);
                _gRightWidth = new GridLength(UserConfigService.FunctionLimitConfigService.Current.Config.MainWindowCellWidth > 0
                                                  ? UserConfigService.FunctionLimitConfigService.Current.Config.MainWindowCellWidth
                                                  : 7, GridUnitType.Star);

                // Applies the loaded widths at once, so the layout matches the config when the
                // view is loaded.
                RecoveryMainWindowWidth();
            }
        }

        /// <summary>
        /// 保存主界面宽度
        /// </summary>
        public void SaveMainProjectWidth(GridLength projectTreeWidth, GridLength cellWidth)
        {
            // Stores only each GridLength's Value and not its unit, so InitMainProjectWidth later
            // reads saved numbers back as star sizes.
            if (UserConfigService.FunctionLimitConfigService.Current.Config.OpenMainWindowColumnWidth)
            {
                if (projectTreeWidth.Value > 0 && cellWidth.Value > 0)
                {
                    _gLeftWidth = projectTreeWidth;
                    _gRightWidth = cellWidth;

                    UserConfigService.FunctionLimitConfigService.Current.Config.MainWindowProjectTreeWidth = _gLeftWidth.Value;
                    UserConfigService.FunctionLimitConfigService.Current.Config.MainWindowCellWidth = _gRightWidth.Value;
                    // Writes the updated config to storage on every successful save, which
                    // includes each width change handled by SetExampleWidth.
                    UserConfigService.FunctionLimitConfigService.Current.SaveConfigData();
                }
            }
        }

        /// <summary>
        /// 登录
        /// </summary>
        public void UserLogin()
        {
            // Records the click through SoftService, then blocks on a modal login window owned by
            // the main window. A successful login comes back through the LoginSuccess handler
            // registered in Register.
            SoftService.SensorsFuncCommand("主工程界面", "点击登录");
            WindowsLoadManager.CreateWindow<LoginView>(Application.Current.MainWindow).ShowDialog();
        }

        /// <summary>
        /// 退出程序
        /// </summary>
        public void Logout()
        {
            SoftService.SensorsFuncCommand("主工程界面", "点击退出登录");
            // Signs out from the cloud service, then clears Logined, which also triggers the
            // project-list reload message.
            ModuleService.Current.CloudService.Logout();
            Logined = false;
            // The application shuts down only when LockManager reports that no lock exists.
            // Otherwise it stays open in the logged-out state.
            if (LockManager.Instance.LockExist() == false)
                Application.Current.Shutdown();
        }

        /// <summary>
        /// 加载等待窗体
        /// </summary>
        /// <param name="msg"></param>
        private void ShowWaitView(WaitViewMessage msg)
        {
            // A true Visible flag shows the shared splash with the message text. Any other message
            // closes it.
            if (msg.Visible)
            {
                DXSplashScreen.WaitingView.Show(msg.Message);
            }
            else
            {
                DXSplashScreen.WaitingView.Close();
            }
        }

        /// <summary>
        /// 设置系统配置
        /// </summary>
        /// <param name="view"></param>
        public void SetSystemConfig(Window view)
        {
            // The window from the command parameter becomes the owner of the modal settings
            // dialog.
            WindowsLoadManager.CreateWindowAndShowDialog<UserConfigView>(view);
        }

        /// <summary>
        /// 登录成功
        /// </summary>
        /// <param name="message"></param>
        private void LoginSuccess(LoginSuccessMessage message)
        {
            // The flag is set first, so the project-list reload is requested before the greeting
            // is rebuilt from the user name the cloud service returns at that moment.
            Logined = true;
            HelloWorld = string.Format("欢迎您：{0}",
                                       ModuleService.Current.CloudService.GetUserInfo().UserName);
        }

        /// <summary>
        /// 打开主页
        /// </summary>
        private void OpenHomePage()
        {
            OpenUrl(ConfigurationManager.SoftInfomation.HomePage);
        }

        /// <summary>
        /// 打开Url
        /// </summary>
        /// <param name="url"></param>
        private void OpenUrl(string url)
        {
            // The string is used as the process file name with no arguments, so the same helper
            // opens both web addresses and the local help file. Exceptions from Start are not
            // caught here.
            Process cmd = new Process();
            cmd.StartInfo.FileName = url;
            cmd.Start();
        }

        /// <summary>
        /// 打开网页支持
        /// </summary>
        private void OpenSupportUrl()
        {
            OpenUrl(ConfigurationManager.SoftInfomation.SupportUrl);
        }

        /// <summary>
        /// 打开学习视频
        /// </summary>
        private void OpenStudyVideo()
        {
            OpenUrl(ConfigurationManager.SoftInfomation.StudyVideoUrl);
        }

        /// <summary>
        /// 打开帮助文档
        /// </summary>
        private void OpenHelp()
        {
            // Existence is checked first. A missing help file shows an OK-only notice instead of
            // attempting to start it.
            if (File.Exists(Variable.HelpFilePath))
            {
                OpenUrl(Variable.HelpFilePath);
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Ok, "帮助文档路径不存在，请确认是否已下载安装！");
            }
        }

        /// <summary>
        /// 打开关于弹窗
        /// </summary>
        private void OpenAbout()
        {
            WindowsLoadManager.CreateWindow<AboutView>(Application.Current.MainWindow).ShowDialog();
        }
        /// <summary>
        /// 检查更新命令
        /// </summary>
        private void CheckAutoupdate()
        {
            // The main window's native handle is passed as an int, together with the software and
            // area ids from configuration.
            int hwnd = new System.Windows.Interop.WindowInteropHelper(Application.Current.MainWindow).Handle.ToInt32();
            int updateResult = SoftService.CheckUpdate(hwnd, ConfigurationManager.SoftInfomation.SoftId,
                                               ConfigurationManager.SoftInfomation.AreaId, false);
            // Only a result of 0 is handled here, by reporting that initialization failed. Any
            // other return value leads to no action in this method.
            if (updateResult == 0)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Ok, "初始化配置中间件失败！");
            }
        }
    }
}
