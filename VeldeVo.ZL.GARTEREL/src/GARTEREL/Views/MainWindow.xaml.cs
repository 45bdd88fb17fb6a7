/*
 * Code-behind for the main ribbon window. It hands named XAML controls to its view models, then
 * runs start-up on load: it resets the temp folder, registers the view models, applies permission
 * gating, checks the lock and the network, and either logs in automatically or shows the login
 * dialog. The window observes the lock monitor, so a lock change refreshes the title and status
 * text and re-notifies the permission subject. The Register calls made on Loaded are matched by
 * Unregister calls, observer detachment and hot-key removal on Unloaded. Closing asks for
 * confirmation and, if accepted, sends a save message and stops the backup timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.HotKeyFounction;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.CloudService;
using VeldeVo.ZL.CloudService.Services;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Core.Observable;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.CommonView;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service.Configuration.UserConfigService;
using UserConfigService = VeldeVo.ZL.Service.Configuration.UserConfigService;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : DXRibbonWindow, VeldeVo.ZL.Core.Observable.IObserver<LockStateInfo>
    {
        /// <summary>
        /// 主窗口构造函数，系统添加的
        /// </summary>
        public MainWindow()
        {
            // InitializeComponent must run first, because every later line reads named elements it
            // creates; without it the view models would receive null controls.
            InitializeComponent();
            //设置主题，让当前窗口的主题和操作系统一致
            ThemeLoader.SetTheme(this);
            // The view models receive the tree lists, popup menus, grids and content controls
            // directly, so their code can drive these controls without going through bindings.
            this.ProjectPackViewModel.TreeListControl = this.TvProject;
            this.ProjectPackViewModel.ProjectPopupMenu = this.ProjectRightMenu;
            this.TemplatePackViewModel.TreeListControl = this.TvTemplate;
            this.TemplatePackViewModel.TemplatePopupMenu = this.TemplatePopupMenu;
            this.DocumentViewModel.MainView = this;
            // DocumentViewModel raises this event when it wants every open ribbon sub-menu popup
            // closed; the handler walks the visual tree, below.
            this.DocumentViewModel.ClosedAllMainSubItemMenu += OnClosedAllMainSubItemMenu;
            this.DocumentViewModel.CellContentWidth = this.CellContentWidth;
            this.DocumentViewModel.ProjectTreeWidth = this.ProjectTreeWidth;
            this.DocumentViewModel.CellContentGrid = this.CellContentGrid;
            this.DocumentViewModel.ContentControl = this.CellContentControl;
            this.DocumentViewModel.ContentControl2 = this.ExampleContentControl;
            this.ViewModel.GridMain = GridMain;
            this.ViewModel.CellContentGrid = CellContentGrid;
            this.ViewModel.ExampleGridSplitter = ExampleGridSplitter;
            // Runs only after GridMain, CellContentGrid and ExampleGridSplitter have been assigned
            // on the lines above, since it works on those references.
            this.ViewModel.InitMainProjectWidth();
            // Subscribes this window to lock changes so that Update is called; it is detached
            // again in MainWindow_OnUnloaded.
            LockMinotor.Instance.Attach(this);
        }

        #region 初始化

        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            PmLogFactory.Instance.Info("程序开启");
            // The temp folder is deleted as a whole and then recreated empty, so nothing from an
            // earlier session survives; the project folder is only created when missing and is
            // never cleared.
            FileHelper.DeleteDirectoryAll(Variable.TempFloder);
            if (!Directory.Exists(Variable.TempFloder)) Directory.CreateDirectory(Variable.TempFloder);
            if (!Directory.Exists(Variable.ProjectFolder)) Directory.CreateDirectory(Variable.ProjectFolder);
            //加载菜单popup组件内容
            DXSplashScreen.Close();
            // Each view model registers here and unregisters in MainWindow_OnUnloaded; a view
            // model added to this list needs both calls.
            this.ProjectPackViewModel.Register();
            this.ViewModel.Register();
            this.TemplatePackViewModel.Register();
            this.DocumentViewModel.Register();
            this.projectRightKeyViewModel.Register();
            this.EditRibbonPageViewModel.Register();
            this.ProjectRibbonPageViewModel.Register();
            this.ProjectRibbonPageViewModel.ProjectHistoryPopupMenu = RecentProjectMenu;
            // The lock state is read once and reused for the title, the status text, the start-up
            // check and the lock name sent to statistics.
            bool lockExist = LockManager.Instance.LockExist();
            // Permission items are collected from the window and then from the right-click project
            // menu, after which lock, editor and project permissions all start switched off.
            AuthorityController.Instance.LoadAuthorityItems(this);
            LoadAuthorityPopupItems();
            AuthorityController.Instance.EnableLockAuthority(false);
            AuthorityController.Instance.EnableEditorAuthority(false);
            AuthorityController.Instance.EnableProjectAuthority(false);
            this.Title = lockExist ? ConfigurationManager.SoftInfomation.SoftName : $"{ConfigurationManager.SoftInfomation.SoftName}-未激活";
            this.TxtLockStatus.Text = lockExist ? " 按键加密锁已连接" : " 按键加密锁未连接 ";
            // CheckNet runs before both HasNet reads below, so those reads see the result of this
            // check.
            ModuleService.Current.CloudService.CheckNet();
            DocumentViewModel.InitializationContentControl();
            // The application stops only when both the lock and the network are missing; either
            // one on its own is enough to continue.
            if (!lockExist && !ModuleService.Current.CloudService.HasNet)
            {
                MessageBoxView view = WindowsLoadManager.CreateWindow<MessageBoxView>();
                view.ViewModel.BoxType = MessageBoxType.Error;
                view.ViewModel.Message = "当前客户端未检测到锁且没有联网，请检查按键锁或互联网至少一点畅通后再使用此软件.";
                view.Topmost = true;
                view.ShowDialog();
                Application.Current.Shutdown();
            }

            // When the user config file is absent, SetConfigData is skipped and LoginConfig keeps
            // its constructor defaults.
            var initialed = File.Exists(Variable.UserConfigIniFile);
            if (ModuleService.Current.CloudService.HasNet)
            {
                Boolean isAutoLogin = false;
                LoginConfig loginConfig = new LoginConfig();
                if (initialed)
                {
                    loginConfig.SetConfigData();
                }
                string message = "";
                // Login is attempted only when AutoLogin and RememberUser are both true, because
                // && short-circuits; the message it returns is not used.
                if (loginConfig.AutoLogin && loginConfig.RememberUser && ModuleService.Current.CloudService.Login(loginConfig.LastUserName, loginConfig.LastUserPassword, true, out message))
                {
                    isAutoLogin = true;
                    Messenger.Default.Send(new LoginSuccessMessage());
                }

                // The login dialog is opened from a background task that sleeps 500 ms and then
                // invokes onto the UI thread, so this Loaded handler does not wait for the dialog.
                if (!isAutoLogin)
                {
                    //自动登陆失败，打开登陆界面
                    var t = new Task(() =>
                    {
                        System.Threading.Thread.Sleep(500);
                        Application.Current.Dispatcher.Invoke(new Action(()=> {
                            bool? enter = WindowsLoadManager.CreateWindow<LoginView>(Application.Current.MainWindow).ShowDialog();
                            // Only an explicit false result shuts the application down; true or
                            // null lets it keep running.
                            if (enter != null && enter == false)
                            {
                                Application.Current.Shutdown();
                            }
                        }));
                    });
                    t.Start();
                }

                // The static IsLoadDefaultProject flag limits the automatic opening of the latest
                // project to once; it is set on the UI thread right before the load message is
                // sent.
                if (isAutoLogin && !ProjectHistoryService.IsLoadDefaultProject)
                {
                    //自动登陆成功，打开最近一次的工程
                    var historyList = ProjectHistoryService.Current.GetProjectHistoryList();
                    // The first history entry is the one opened; a null list, an empty list or an
                    // entry with an empty path skips the automatic load.
                    ProjectHistoryInfo defalutProject = historyList?.FirstOrDefault();
                    if (defalutProject != null && !string.IsNullOrEmpty(defalutProject.ProjectPath))
                    {
                        // Task.Run followed by Dispatcher.Invoke queues the load message on the UI
                        // thread after this handler has carried on, not inside it.
                        Task.Run(() =>
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                ProjectHistoryService.IsLoadDefaultProject = true;
                                Messenger.Default.Send(new LoadPackMessage() { PackFile = defalutProject.ProjectPath }, Constant.MessageTokens.LoadProjectMessageToken);
                            });
                        });
                    }
                }
            }
            // A null string sent on this token asks its listeners to refresh the project history
            // bar; it is sent whether or not there is a network.
            Messenger.Default.Send((string)null, Constant.MessageTokens.SetProjectHistoryBarToken);
            //检查软件更新
            SoftService.CheckUpdate(new WindowInteropHelper(this).Handle.ToInt32(), ConfigurationManager.SoftInfomation.SoftId,
                    ConfigurationManager.SoftInfomation.AreaId, true);

            //神策统计，程序开启
            int lockType = LockManager.Instance.SoftLockExist() ? 1 : 0;
            // The lock name is asked for only when a lock exists, otherwise an empty string is
            // sent; lockType comes from a separate SoftLockExist check and is either 1 or 0.
            string lockName = lockExist ? LockManager.Instance.GetLockName() : "";
            SoftService.InitSensors(lockType, lockName, LoginStatus.Instance.UserId, LoginStatus.Instance.UserName, "pMStone三维云");

            //检测是否有升级信息
            var func = UserConfigService.FunctionLimitConfigService.Current.Config;
            // The news window needs both OpenDDService and NeedShowNews; it opens 60 seconds later
            // as a non-modal window owned by this one, and today's date is then saved in
            // yyyy-MM-dd form in the function-limit config.
            if (func.OpenDDService && func.NeedShowNews())
            {
                Task.Run(() =>
                {
                    Thread.Sleep(60000);
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        var view = WindowsLoadManager.CreateWindow<ShowNewsView>(this);
                        view.ShowInTaskbar = true;
                        view.Show();
                        //记录上次弹窗日期
                        UserConfigService.FunctionLimitConfigService.Current.Config.LastShowNewsDate =
                            DateTime.Now.ToString("yyyy-MM-dd");
                        UserConfigService.FunctionLimitConfigService.Current.SaveConfigData();
                    });
                });
            }

            //加载快捷键
            this.LoadHotKey();
        }

        #endregion

        #region 加载popup功能按钮的权限信息

        /// <summary>
        /// Gathers every permission-aware item from the project right-click menu, including nested
        /// sub-menus, and registers them with AuthorityController; the empty arrays are replaced by
        /// the out results.
        /// </summary>
        private void LoadAuthorityPopupItems()
        {
            var lockArray = new ILockAuthority[0];
            var editorArray = new IEditorAuthority[0];
            GetAuthorityPopupItems(this.ProjectRightMenu, out lockArray, out editorArray);
            AuthorityController.Instance.AddEditorAuthorityItems(editorArray);
            AuthorityController.Instance.AddLockAuthorityItems(lockArray);
        }

        /// <summary>
        /// One item can land in both lists when it implements both interfaces. A BarSubItem is
        /// searched through the overload below. Each BarItem placed directly in the popup,
        /// sub-menus included, gets a BeforeCommandExecute handler that reports the click to
        /// statistics with the item name and its content text.
        /// </summary>
        private void GetAuthorityPopupItems(PopupMenu menu, out ILockAuthority[] locks, out IEditorAuthority[] editors)
        {
            List<ILockAuthority> lockAuthority = new List<ILockAuthority>();
            List<IEditorAuthority> editorAuthority = new List<IEditorAuthority>();
            locks = new ILockAuthority[0];
            editors = new IEditorAuthority[0];
            foreach (var item in menu.Items)
            {
                ILockAuthority authLocker = item as ILockAuthority;
                if (authLocker != null)
                {
                    lockAuthority.Add(authLocker);
                }
                IEditorAuthority authEditor = item as IEditorAuthority;
                if (authEditor != null)
                {
                    editorAuthority.Add(authEditor);
                }

                BarSubItem subItem = item as BarSubItem;
                if (subItem != null)
                {
                    ILockAuthority[] menuLocks = new ILockAuthority[0];
                    IEditorAuthority[] menuEditors = new IEditorAuthority[0];
                    GetAuthorityPopupItems(subItem, out menuLocks, out menuEditors);
                    lockAuthority.AddRange(menuLocks);
                    editorAuthority.AddRange(menuEditors);
                }

                BarItem barItem = item as BarItem;
                if (barItem != null)
                {
                    barItem.BeforeCommandExecute += (sender, args) =>
                    {
                        SoftService.SensorsFuncCommand($"点击{args.Item.BarItemName}按钮", args.Item.Content.ToString());
                    };
                }
            }
            locks = lockAuthority.ToArray();
            editors = editorAuthority.ToArray();
        }
        /// <summary>
        /// Same collection for sub-menu contents, recursing once per nesting level; items found
        /// here do not get the click-reporting handler.
        /// </summary>
        private void GetAuthorityPopupItems(BarSubItem menu, out ILockAuthority[] locks, out IEditorAuthority[] editors)
        {
            List<ILockAuthority> lockAuthority = new List<ILockAuthority>();
            List<IEditorAuthority> editorAuthority = new List<IEditorAuthority>();
            locks = new ILockAuthority[0];
            editors = new IEditorAuthority[0];
            foreach (var item in menu.Items)
            {
                ILockAuthority authLocker = item as ILockAuthority;
                if (authLocker != null)
                {
                    lockAuthority.Add(authLocker);
                }
                IEditorAuthority authEditor = item as IEditorAuthority;
                if (authEditor != null)
                {
                    editorAuthority.Add(authEditor);
                }

                BarSubItem subItem = item as BarSubItem;
                if (subItem != null)
                {
                    ILockAuthority[] menuLocks = new ILockAuthority[0];
                    IEditorAuthority[] menuEditors = new IEditorAuthority[0];
                    GetAuthorityPopupItems(subItem, out menuLocks, out menuEditors);
                    lockAuthority.AddRange(menuLocks);
                    editorAuthority.AddRange(menuEditors);
                }
            }
            locks = lockAuthority.ToArray();
            editors = editorAuthority.ToArray();
        }

        #endregion

        /// <summary>
        /// Undoes what the constructor and Loaded set up: the view models unregister, the window
        /// detaches from the lock monitor and the hot keys are removed.
        /// </summary>
        private void MainWindow_OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.ProjectPackViewModel.Unregister();
            this.ViewModel.Unregister();
            this.TemplatePackViewModel.Unregister();
            this.DocumentViewModel.Unregister();
            this.projectRightKeyViewModel.Unregister();
            this.EditRibbonPageViewModel.Unregister();
            this.ProjectRibbonPageViewModel.Unregister();
            LockMinotor.Instance.Detach(this);
            this.UnloadHotKey();
        }

        /// <summary>
        /// 锁信息变更时，更新窗口说明
        /// </summary>
        /// <param name="item"></param>
        public void Update(LockStateInfo item)
        {
            // The passed item is not read; a background task waits one second and then queries the
            // lock again on the UI thread before it updates the title and status and notifies the
            // pack permission subject.
            Task.Run(() =>
            {
                System.Threading.Thread.Sleep(1000);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    bool isLockExist = LockManager.Instance.LockExist();
                    this.Title = isLockExist ? ConfigurationManager.SoftInfomation.SoftName : $"{ConfigurationManager.SoftInfomation.SoftName}-未激活";
                    this.TxtLockStatus.Text = isLockExist ? " 按键加密锁已连接" : " 按键加密锁未连接 ";
                    AuthoritySubjectMan.PackAuthoritySubject.Notify();
                });
            });
        }

        /// <summary>
        /// Called for every close, including the one from MainView_KeyDown; if the user confirms, a
        /// save message is sent and the backup timer stopped, otherwise e.Cancel keeps the window
        /// open.
        /// </summary>
        private void MainView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (PmShowBox.ShowChooseMessageBox("确定关闭程序吗？"))
            {
                Messenger.Default.Send(new SaveCellMessage(), Constant.MessageTokens.SaveDataMessageToken);
                ProjectBackupTimerOper.Current.Stop();

            }
            else
            {
                e.Cancel = true;
            }
        }


        #region 快捷键设置
        /// <summary>
        /// Each HotKey pairs a button name with a modifier and a key code, and the if chain below
        /// maps that name to a control; the names don't always match the control names
        /// (ICellPrinterInstButton goes to BtnPrintGroup). A list entry with no matching branch is
        /// silently ignored.
        /// </summary>
        private void LoadHotKey()
        {
            HotKeyOper hotKeyOper = new HotKeyOper();
            List<HotKey> hotKeyList = new List<HotKey>()
            {
                new HotKey() {ButtonName= "RButtonNewProject", Mod =KeyModifiers.Ctrl,vk= 57 },
                new HotKey() {ButtonName= "RButtonOpenProject", Mod =KeyModifiers.Ctrl ,vk= 58},
                new HotKey() {ButtonName= "RButtonSearchCell", Mod =KeyModifiers.Ctrl ,vk= 49},
                new HotKey() {ButtonName= "RButtonNewCell", Mod =KeyModifiers.Ctrl ,vk= 53},
                new HotKey() {ButtonName= "ICellPrinterInstButton", Mod =KeyModifiers.Ctrl ,vk= 59},
                new HotKey() {ButtonName= "ICellPrinterPreviewGroup", Mod =KeyModifiers.Alt ,vk= 59},
                new HotKey() {ButtonName= "BtnRename", Mod =KeyModifiers.None ,vk= 91},
                new HotKey() {ButtonName= "BtnDelete", Mod =KeyModifiers.None ,vk= 32},
                new HotKey() {ButtonName= "BtnQuickNewCell", Mod =KeyModifiers.Ctrl ,vk= 54},
                new HotKey() {ButtonName= "BtnQuickSubNewCell", Mod =KeyModifiers.Alt ,vk= 54},
            };
            foreach (var hotKey in hotKeyList)
            {
                if (hotKey.ButtonName.Equals("RButtonNewProject"))
                {
                    hotKeyOper.UpdateHotKey(BtnNewProject, hotKey);
                }
                else if (hotKey.ButtonName.Equals("RButtonOpenProject"))
                {
                    hotKeyOper.UpdateHotKey(BtnOpenProject, hotKey);
                }
                else if (hotKey.ButtonName.Equals("RButtonSearchCell"))
                {
                    hotKeyOper.UpdateHotKey(BtnSearchCell, hotKey);
                }
                else if (hotKey.ButtonName.Equals("RButtonNewCell"))
                {
                    hotKeyOper.UpdateHotKey(BtnNewCell, hotKey);
                }
                else if (hotKey.ButtonName.Equals("ICellPrinterInstButton"))
                {
                    hotKeyOper.UpdateHotKey(BtnPrintGroup, hotKey);
                }
                else if (hotKey.ButtonName.Equals("ICellPrinterPreviewGroup"))
                {
                    hotKeyOper.UpdateHotKey(BtnPrintPreview, hotKey);
                }
                else if (hotKey.ButtonName.Equals("BtnRename"))
                {
                    hotKeyOper.UpdateHotKey(RkRename, hotKey);
                }
                else if (hotKey.ButtonName.Equals("BtnDelete"))
                {
                    hotKeyOper.UpdateHotKey(RkDelete, hotKey);
                }
                else if (hotKey.ButtonName.Equals("BtnQuickNewCell"))
                {
                    hotKeyOper.UpdateHotKey(RkQuickAddCell, hotKey);
                }
                else if (hotKey.ButtonName.Equals("BtnQuickSubNewCell"))
                {
                    hotKeyOper.UpdateHotKey(RkSubentryQuickAddCell, hotKey);
                }
            }
        }
        /// <summary>
        /// Removes hot keys from the same ten controls that LoadHotKey binds; a control added there
        /// has to be added here too.
        /// </summary>
        private void UnloadHotKey()
        {
            HotKeyOper hotKeyOper = new HotKeyOper();
            hotKeyOper.RemoveHotKey(BtnNewProject);
            hotKeyOper.RemoveHotKey(BtnOpenProject);
            hotKeyOper.RemoveHotKey(BtnSearchCell);
            hotKeyOper.RemoveHotKey(BtnNewCell);
            hotKeyOper.RemoveHotKey(BtnPrintGroup);
            hotKeyOper.RemoveHotKey(BtnPrintPreview);
            hotKeyOper.RemoveHotKey(RkRename);
            hotKeyOper.RemoveHotKey(RkDelete);
            hotKeyOper.RemoveHotKey(RkQuickAddCell);
            hotKeyOper.RemoveHotKey(RkSubentryQuickAddCell);
        }
        #endregion

        /// <summary>
        /// F4 closes the window unless the exact modifier state is Alt; closing still goes through
        /// the confirmation in MainView_Closing.
        /// </summary>
        private void MainView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F4 && e.KeyboardDevice.Modifiers != ModifierKeys.Alt)
            {
                this.Close();
            }
        }


        /// <summary>
        /// Searches the whole visual tree of the window twice, once for sub-item links and once for
        /// split-button links, and closes only the popups that are open; each null check covers a
        /// null result from GetVisualChildren.
        /// </summary>
        private void OnClosedAllMainSubItemMenu(object sender, EventArgs e)
        {
            var menus = LayoutTreeHelper.GetVisualChildren(this)
                ?.OfType<BarSubItemLinkControl>()
                .Where(x => x.IsPopupOpen)
                .ToList();
            if (menus != null)
            {
                foreach (BarSubItemLinkControl item in menus)
                {
                    item.ClosePopup();
                }
            }
            var splitButtonMenus = LayoutTreeHelper.GetVisualChildren(this)
                ?.OfType<BarSplitButtonItemLinkControl>()
                .Where(x => x.IsPopupOpen)
                .ToList();
            if (splitButtonMenus != null)
            {
                foreach (BarSplitButtonItemLinkControl item in splitButtonMenus)
                {
                    item.ClosePopup();
                }
            }
        }

        private void CellContentControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Saves the widths of the first two GridMain columns on every size change of the
            // content control, so a splitter drag that resizes it also causes saves.
            ViewModel.SaveMainProjectWidth(GridMain.ColumnDefinitions[0].Width, GridMain.ColumnDefinitions[1].Width);
        }
    }
}
