/*
 * Shows a sign-in form inside a WinForms LoginForm or WPF LoginWindow host. It signs in through
 * CloudOperateClass and keeps the result in UserTicket and in an UIData.ini file under the cloud
 * save folder. The constructor sets CloudOperateClass's static settings and creates that folder.
 * GetCacheValue refills the fields from the ini file, and Login (from the OK button or the Return
 * key) checks the input, signs in, picks a company, saves the form's values and closes the host.
 * The fields coid, name and password use the string "true" to mean "no value yet", and the cache
 * load, the user-name handler and Login all share them. When sign-in fails with one particular
 * error code, the control offers to run a Winsock reset through cmd and then force a reboot with
 * the shutdown privilege enabled.
 */
using VeldeVo.Common.CloudLink.Logic;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Common.CloudLink.Views;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudClient.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;

using System.Windows.Media.Animation;
using VeldeVo.Log;

namespace VeldeVo.Common.CloudLink.Controls
{
    /// <summary>
    /// LoginCtl.xaml 的交互逻辑
    /// </summary>
    public partial class LoginCtl : UserControl
    {
        /// <summary>
        /// Raised from the session-lost handler that Login registers; that handler runs inside a
        /// started Task, so subscribers are called off the UI thread.
        /// </summary>
        [Description("登录被挤事件")]
        public event Action OnLogOut;
        /// <summary>
        /// The host that holds this control. Every show, hide, close and drag step uses baseForm
        /// when it is not null and baseWindow otherwise, so at least one must be set before those
        /// paths run.
        /// </summary>
        public LoginForm baseForm;
        public LoginWindow baseWindow;
        /// <summary>
        /// Bound two-way to cbAutoLogin in the constructor. Changing it from code raises no change
        /// notice, which is why GetCacheValue also sets cbAutoLogin.IsChecked itself.
        /// </summary>
        [Description("是否自动登录")]
        public bool IsAutoLogin { get; set; }
        #region 属性

        /// <summary>
        /// Selected company id as text. "true" means none known, and "-1" is the ini default when
        /// no id was stored. It is written by the model's ChangedCompany event, by GetCacheValue
        /// and by Login.
        /// </summary>
        private string coid = "true";
        /// <summary>
        /// Saved user name read from the ini file; "true" means none was loaded.
        /// </summary>
        private string name = "true";
        /// <summary>
        /// Saved password after decryption. It is empty when remember-password was off and "true"
        /// when nothing was loaded; txt_userName_TextChanged puts it back when the saved name is
        /// typed again.
        /// </summary>
        private string password = "true";
        /// <summary>
        /// The control's DataContext; holds the company list and the selected company shown in the
        /// switch area.
        /// </summary>
        LoginModel model;

        #endregion

        #region 属性
        /// <summary>
        /// When true, Login shows a "login succeeded" box after closing the host.
        /// </summary>
        [Description("是否显示登录成功的提示")]
        public bool IsShowLoginSuccessMsg = false;

        /// <summary>
        /// softId软件号（VeldeVo.Common.LockSoftConst）， moduleId模块号(VeldeVo.Common.LockModuleConst)，AreaId地区号(VeldeVo.Common.LockAreaConst)，CloudFileSavePath云端工程保存路径，LockFilePath加密锁文件路径，IsSSOLogin是否是sso登录
        /// </summary>
        [Description("softId软件号（VeldeVo.Common.LockSoftConst）， moduleId模块号(VeldeVo.Common.LockModuleConst)，AreaId地区号(VeldeVo.Common.LockAreaConst)，CloudFileSavePath云端工程保存路径，LockFilePath加密锁文件路径，IsSSOLogin是否是sso登录")]
        public LoginCtl(int softId, int moduleId, int AreaId, string CloudFileSavePath, string LockFilePath, bool IsSSOLogin, IntPtr handle, string title="示  例  软  件")
        {
            // Any exception is rethrown unchanged, so the host gets no control when setup fails.
            try
            {
                IsAutoLogin = false;
                _isSSOLogin = IsSSOLogin;
                // Lets CloudOperateClass load from the lock file before any of its members are
                // read or set below.
                CloudOperateClass.CurrentClass().InitData(LockFilePath);
                model = new LoginModel();
                // Keeps coid in step with the company the user picks in the model.
                model.ChangedCompany += new Action<string>(s => { coid = s; });

                // Appends "\\CloudFile" unless that text already appears anywhere in the path. For
                // example, "D:\\Data" becomes "D:\\Data\\CloudFile", while "D:\\CloudFiles\\x" is
                // left as is because Contains matches the substring.
                if (!CloudFileSavePath.Contains("\\CloudFile"))
                    CloudFileSavePath += "\\CloudFile";

                // These are static, so they are shared by every LoginCtl, and a later instance
                // overwrites them. IsExsitLoginForm stays true until Login succeeds, and while it
                // is true the session-lost handler does nothing.
                CloudOperateClass.IsExsitLoginForm = true;
                CloudOperateClass.p_LockFilePath = LockFilePath;
                CloudOperateClass.SoftId = softId;
                CloudOperateClass.AreaId = AreaId;
                CloudOperateClass.ModuleId = moduleId;
                CloudOperateClass.CloudFileSavePath = CloudFileSavePath;

                // The folder must exist before SaveLoginInfo writes UIData.ini into it.
                if (!System.IO.Directory.Exists(CloudFileSavePath))
                    System.IO.Directory.CreateDirectory(CloudFileSavePath);

                // Builds the XAML elements; the named controls used on the next lines do not exist
                // before this call.
                InitializeComponent();
                this.DataContext = model;
                // Binds the checkbox to IsAutoLogin on this control rather than on the model,
                // which is the DataContext.
                cbAutoLogin.SetBinding(CheckBox.IsCheckedProperty, new Binding()
                               {
                                   Source = this,
                                   Path = new PropertyPath("IsAutoLogin"),
                                   Mode = BindingMode.TwoWay,
                                   UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                               });
                // Puts the cursor in the user-name box when the control first shows.
                txt_userName.Focus();
                lblTitle.Content = title;
                // Wraps the host window handle so the session-lost message box can be owned by
                // that window.
                cHandle = new winHandle(handle);
            }
            catch
            {
                // A control whose set-up failed is not handed to its host half-built.
                throw;
            }
        }
        /// <summary>
        /// Reads baseForm.Visible or baseWindow.IsVisible. It returns false when the read throws,
        /// for example when both hosts are null, so callers then try ShowLogin.
        /// </summary>
        bool IsBaseFormVisible
        {
            get
            {
                try
                {
                    if (baseForm != null)
                    {
                        return baseForm.Visible;
                    }
                    else
                    {
                        return baseWindow.IsVisible;
                    }
                }catch
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Brings the host back as a topmost window; any exception is swallowed, so this never
        /// fails the caller.
        /// </summary>
        void ShowLogin()
        {
            try
            {
                if (baseForm != null)
                {
                    baseForm.TopMost = true;
                    baseForm.Show();
                }
                else
                {
                    baseWindow.Topmost = true;
                    baseWindow.Show();
                }
            }
            catch { }
        }
        /// <summary>
        /// Refills the form from the LoginFormUIData section of UIData.ini. Each GetString default
        /// of "true" marks a missing key. bool.Parse throws on any text other than True or False,
        /// and the outer catch then ends the method, leaving the fields not yet set as they were.
        /// </summary>
        public void GetCacheValue()
        {
            try
            {
                // Without the file, only the auto-login check at the end runs.
                if (File.Exists(CloudOperateClass.CloudFileSavePath + "\\UIData.ini"))
                {
                    IniFileHelp ini = new IniFileHelp(CloudOperateClass.CloudFileSavePath + "\\UIData.ini");
                    name = ini.GetString("LoginFormUIData", "UserName", "true");
                    this.IsAutoLogin = bool.Parse(ini.GetString("LoginFormUIData", "IsAutoLogin", "false"));
                    // Copies the loaded flag to whichever host exists so the host can act on
                    // auto-login.
                    if (baseForm != null)
                        baseForm.IsAutoLogin = this.IsAutoLogin;
                    if (baseWindow != null)
                        baseWindow.IsAutoLogin = this.IsAutoLogin;
                    password = ini.GetString("LoginFormUIData", "Password", "true");

                    // Decrypts only when remember-password was saved as true; otherwise password
                    // becomes empty, so retyping the name later restores nothing.
                    if (bool.Parse(ini.GetString("LoginFormUIData", "IsRemenberPassword", "false")))
                        password = CloudOperateClass.CurrentClass().helper.Decrypt(password);
                    else
                        password = "";

                    // Setting Text raises txt_userName_TextChanged, which clears the password box,
                    // so the name is set before the password below.
                    if (name != "true")
                        txt_userName.Text = name;                    

                    // The remember flag is read again from the file; the remember checkbox follows
                    // the stored value.
                    if (bool.Parse(ini.GetString("LoginFormUIData", "IsRemenberPassword", "false")))
                    {
                        try
                        {
                            // Leaves the box empty when no password was loaded; an exception while
                            // setting it also leaves it empty.
                            if (password != "true")
                                txt_password.Password = password;
                        }
                        catch
                        {
                            txt_password.Password = "";
                        }
                        cbRemenber.IsChecked = true;
                    }
                    else
                        cbRemenber.IsChecked = false;

                    // A stored company id, or "-1" when the key is missing.
                    coid = ini.GetString("LoginFormUIData", "UserCompanyId", "-1");
                    // Companies are stored as "name|id" pairs joined by commas. For example,
                    // "A|12,B|34" adds A with coid "12" and B with coid "34". An item without "|"
                    // makes strs[1] throw, which ends the method through the outer catch.
                    string coname = ini.GetString("LoginFormUIData", "Companys", "true");
                    if (coname != "true")
                    {
                        string[] names = coname.Split(',');
                        foreach (var item in names)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                string[] strs = item.Split('|');
                                model.UserCompanys.Add(new mUserCompany()
                                {
                                    coid = strs[1],
                                    coname = strs[0]
                                });
                            }
                        }
                    }

                    // Selects the stored company when it is in the list and the first company
                    // otherwise. With no companies at all the method returns here, skipping both
                    // lblSwitch and the auto-login checkbox.
                    if (coid != "-1")
                    {
                        int index = model.UserCompanys.ToList().FindIndex(p => p.coid == coid);
                        if (index != -1)
                            model.SelectedCompany = model.UserCompanys[index];
                        else
                        {
                            if (model.UserCompanys.Count > 0)
                                model.SelectedCompany = model.UserCompanys[0];
                            else
                                return;
                        }

                        // A visible lblSwitch marks that a saved company applies; ShowCompanyList
                        // and txt_userName_TextChanged both test this.
                        lblSwitch.Visibility = Visibility.Visible;
                    }
                }
                // Needed because the binding does not see IsAutoLogin changes made in code.
                if (IsAutoLogin)
                    cbAutoLogin.IsChecked = true;
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// Closes whichever host exists; baseWindow is used when baseForm is null.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (baseForm == null)
                baseWindow.Close();
            else
                baseForm.Close();
        }

        /// <summary>
        /// Passed to CloudOperateClass.Login on every attempt.
        /// </summary>
        bool _isSSOLogin = false;

        /// <summary>
        /// Used by the drag handler to send a message to the WinForms host's handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int IParam);

        /// <summary>
        /// Queried by IsConnectedInternet.
        /// </summary>
        [DllImport("wininet")]
        private static extern bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        /// <summary>
        /// A WPF host is dragged with DragMove. A WinForms host gets a message sent to its handle
        /// with the values shown. Errors are ignored so a click never throws.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (baseForm == null)
                {
                    baseWindow.DragMove();

                }
                else
                {
                    LoginCtl.SendMessage(baseForm.Handle, 0x0201, 1, -10000);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Opens the company selection grid.
        /// </summary>
        private void btnSwitch_Click(object sender, RoutedEventArgs e)
        {
            grid_Sel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Always clears the password box. Once a company and a saved name are known, typing any
        /// other name hides lblSwitch, and typing the saved name again restores the saved password
        /// and shows lblSwitch.
        /// </summary>
        private void txt_userName_TextChanged(object sender, TextChangedEventArgs e)
        {
            txt_password.Clear();
            var tbUserName = sender as TextBox;
            if (coid != "true")
            {
                if (name != "true")
                {
                    if (tbUserName.Text != name)
                    {
                        lblSwitch.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        txt_password.Password = password;
                        lblSwitch.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Hides any earlier warning before a new attempt.
            txtWarn.Visibility = Visibility.Hidden;
            Login();
        }
        /// <summary>
        /// 网络检查
        /// </summary>
        /// <returns></returns>
        private bool IsConnectedInternet()
        {
            // Returns the API result as is; the connection description flags are not used.
            int Desc = 0;
            if (InternetGetConnectedState(out Desc, 0))
                return true;
            else
                return false;
        }
        #region 还原winsock设置

        /// <summary>
        /// 执行Dos命令还原winsock设置
        /// </summary>
        /// <param name="cmd">dos命令</param>
        private void ExcuteDosCommandToResetWinsock(string cmd= "netsh winsock reset")
        {
            // The catch shows a command error, and it also receives exceptions thrown by Reboot
            // when the reboot calls fail.
            try
            {
                // Set here so the output handler stays idle; the exit code of the command decides
                // between reboot and failure.
                isExcute = true;
                // Runs cmd with no window and redirected streams, and feeds the command through
                // standard input.
                Process sortProcess = new Process();
                sortProcess.StartInfo.FileName = "cmd";                       //设置需打开的文件名
                sortProcess.StartInfo.UseShellExecute = false;                //因为需要读取输出值，所以使用系统外壳程序启动该程序必须禁用
                sortProcess.StartInfo.RedirectStandardInput = true;            //开启重定向输入
                sortProcess.StartInfo.RedirectStandardOutput = true;           //开启重定向输出
                sortProcess.StartInfo.RedirectStandardError = true;            //开启重定向异常信息
                sortProcess.StartInfo.CreateNoWindow = true;                   //不显示dos命令行窗口
                sortProcess.OutputDataReceived += new DataReceivedEventHandler(sortProcess_OutputDataReceived);
                sortProcess.Start();
                StreamWriter sortStreamWriter = sortProcess.StandardInput;

                sortProcess.BeginOutputReadLine();                            //启动异步输出读

                // With an empty command, only the input is closed; cmd then exits at end of input
                // and succeeded stays false.
                if (!string.IsNullOrEmpty(cmd))
                {
                    sortStreamWriter.WriteLine(cmd);                //往cmd窗口写入命令
                    // Makes cmd exit with the command's own error level, so ExitCode below
                    // reflects the reset command.
                    sortStreamWriter.WriteLine("exit %errorlevel%");
                }
                //只有设置前面的进程退出，下面的程序才会继续
                //注意：CMD打开以后，设置这个就达不到效果了。
                sortStreamWriter.Close();
                // cmd exits at the exit line, or at end of input on the closed writer. Only then
                // does WaitForExit return.
                sortProcess.WaitForExit();
                // Success needs a non-empty command and exit code 0. For example, netsh returning
                // 1 leads to the failure box instead of a reboot.
                bool succeeded = !string.IsNullOrEmpty(cmd) && sortProcess.ExitCode == 0;

                sortProcess.Close();
                // Reboot uses its default force = true, so open programs are not asked to save.
                if (succeeded)
                    Reboot();
                else
                    System.Windows.MessageBox.Show("处理失败！", "示例软件", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.OK);
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("执行命令失败，请检查输入的命令是否正确！");
            }
        }

        /// <summary>
        /// 使用异步方式(线程)输出时需要建立的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void sortProcess_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Runs on a thread-pool thread. The reset sets isExcute before starting, so output
            // lines are only drained here.
            if (this.isExcute) return;
            // Only reached when isExcute was false on entry; it then handles just the first line,
            // rebooting on text and showing failure on an empty line.
            this.isExcute = true;
                if (!String.IsNullOrEmpty(e.Data))
                    Reboot();
                else
                    System.Windows.MessageBox.Show("处理失败！", "示例软件", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.OK);
        }

        #region 关机
        // Imported   function from   user32.dll   
        [DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool ExitWindowsEx(int flg, int rea);
        
        /// <summary>
        /// A pseudo-handle to this process, used to open its access token.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr   GetCurrentProcess();
        
        /// <summary>
        /// Opens this process's token with the access rights passed in acc.
        /// </summary>
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);
        
        /// <summary>
        /// Finds the local id (LUID) of a privilege by name; a null host means the local system.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);
        
        /// <summary>
        /// Matches the Windows TOKEN_PRIVILEGES layout with one privilege entry. Pack = 1 puts Luid
        /// at offset 4 straight after Count, with Attr at offset 12, for 16 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public int Attr;
        }

        /// <summary>
        /// Enables or disables privileges in the token according to newst.
        /// </summary>
        [DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall,ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);
        
        /// <summary>
        /// Flags combined with bitwise OR. For example, EWX_REBOOT | EWX_FORCE is 0x2 | 0x4 = 0x6.
        /// </summary>
        const int SE_PRIVILEGE_ENABLED = 0x00000002;
        const int TOKEN_QUERY = 0x00000008;
        const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
        const int EWX_LOGOFF = 0x00000000;
        const int EWX_SHUTDOWN = 0x00000001;
        const int EWX_REBOOT = 0x00000002;
        const int EWX_FORCE = 0x00000004;
        const int EWX_POWEROFF = 0x00000008;
        const int EWX_FORCEIFHUNG = 0x00000010;
        /// <summary>
        /// Adapts a raw window handle to IWin32Window so a WinForms MessageBox can take it as its
        /// owner.
        /// </summary>
        private class winHandle : System.Windows.Forms.IWin32Window
        {
            private IntPtr handle;
            public winHandle(IntPtr handle)
            {
                this.handle = handle;
            }

            /// <summary>
            /// Gets the handle.
            /// </summary>
            /// <returns>Returns the window handle.</returns>
            /// <value>The handle.</value>
            public IntPtr Handle
            {
                get
                {
                    return handle;
                }
            }
        }
        /// <summary>
        /// Follows the usual order for a shutdown call: open this process's token, look up
        /// SeShutdownPrivilege, enable it, then call ExitWindowsEx with the given flags. Any
        /// failing step throws a plain Exception naming that step, and later steps do not run.
        /// </summary>
        public static void DoExitWin(int flg)
        {
            bool ok;
            TokPriv1Luid tp;
            IntPtr hproc = GetCurrentProcess();
            IntPtr htok = IntPtr.Zero;
            ok = OpenProcessToken(hproc, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref htok);
            if (!ok)
                throw new Exception("Open Process Token fail");
            // One privilege in the structure, enabled by the attribute value.
            tp.Count = 1;
            tp.Luid = 0;
            tp.Attr = SE_PRIVILEGE_ENABLED;
            ok = LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref tp.Luid);
            if (!ok)
                throw new Exception("Lookup Privilege Value fail");
            // disall false keeps the other privileges as they are. Length 0 and null pointers mean
            // the previous state is not returned.
            ok = AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
            if (!ok)
                throw new Exception("Adjust Token Privileges fail");
            // The second argument is the shutdown reason; 0 is passed.
            ok = ExitWindowsEx(flg, 0);
            if (!ok)
                throw new Exception("Exit Windows fail");
        }
        /// <summary>
        /// Forced reboot with flags 0x6 (REBOOT | FORCE). With force false it uses 0x12 (REBOOT |
        /// FORCEIFHUNG). Both callers here use the default.
        /// </summary>
        private void Reboot(bool force=true)
        {
            if (force)
                DoExitWin(EWX_REBOOT | EWX_FORCE);
            else
                DoExitWin(EWX_REBOOT | EWX_FORCEIFHUNG);
        }
        /// <summary>
        /// Set in the constructor from the host handle; null only if the constructor failed.
        /// </summary>
        winHandle cHandle;
        #endregion 关机
        #endregion
        /// <summary>
        /// Set true by ExcuteDosCommandToResetWinsock before cmd starts and by the output handler;
        /// nothing here sets it back to false.
        /// </summary>
        bool isExcute = false;
        /// <summary>
        /// Asks first, then runs the default Winsock reset, which reboots on success.
        /// </summary>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (System.Windows.MessageBoxResult.Yes == System.Windows.MessageBox.Show("是否重置网络配置并重启电脑？", "示例软件", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.Yes))
            {
                ExcuteDosCommandToResetWinsock();
            }
        }
        /// <summary>
        /// Checks that both fields are filled, signs in, and then handles either failure (message,
        /// optional company list, host shown again) or success (session-lost handler, permission,
        /// company choice, saved values, host closed). Errors not caught inside are logged and
        /// shown, and the host is shown again.
        /// </summary>
        [Description("登录")]
        public void Login()
        {
            try
            {
                txtWarn.Visibility = Visibility.Hidden;
                this.spToolTip.Visibility = Visibility.Hidden;

                //验证
                if (string.IsNullOrEmpty(txt_userName.Text))
                {
                    // An empty name stops here with no server call; the host is shown again if it
                    // was hidden.
                    ShowWarn("警告：用户名不能为空");
                    txt_userName.Focus();
                    if (!IsBaseFormVisible)
                        ShowLogin();
                    return;
                }
                if (string.IsNullOrEmpty(txt_password.Password))
                {
                    // Same rule for an empty password.
                    ShowWarn("警告：密码不能为空");
                    txt_password.Focus();
                    if (!IsBaseFormVisible)
                        ShowLogin();
                    return;
                }
                string msg = string.Empty;
                int err;

                // On failure, msg holds the text to show and err the error code that picks the
                // branch below.
                if (!CloudOperateClass.CurrentClass().Login(this.txt_userName.Text, this.txt_password.Password, _isSSOLogin, out msg, out err))
                {
                    try
                    {
                        // Only this code leads to the network-reset offer.
                        if (err == 65531)
                        {
                            if (System.Windows.MessageBoxResult.Yes == System.Windows.MessageBox.Show("您的网络配置有问题。是否重置配置并重启电脑？", "示例软件", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.Yes))
                                ExcuteDosCommandToResetWinsock();
                        }
                        else
                        {
                            // Every other code shows the server message. Code 22 also shows the
                            // session user's company list when it has one; the remaining codes
                            // write a log line.
                            new PMMessageBox(msg).ShowDialog();
                            if (err == 22)
                            {
                                if (((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).UserCompanys != null)
                                {
                                    if (((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).UserCompanys.Count > 0)
                                    {
                                        ShowCompanyList(((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).UserCompanys);
                                    }
                                }
                            }
                            else
                            {
                                PmLog.Instance.Error(typeof(LoginCtl), string.Format("登陆异常信息：软件号{0}、模块号{1}、当前登录企业（{2}）", CloudOperateClass.SoftId, CloudOperateClass.ModuleId, ((mCloudUserExt)GlobalClientObject.Session.CurrentLoginUser).CompanyName));
                            }
                        }
                    }
                    catch { }

                    // Whatever branch ran, the host is shown again and the ticket is marked as not
                    // logged in.
                    if (!IsBaseFormVisible)
                        ShowLogin();
                    UserTicket.Current.IsLogined = false;
                }
                else
                {
                    try
                    {
                        // From now on the session-lost handler is allowed to act.
                        CloudOperateClass.IsExsitLoginForm = false;
                        CloudOperateClass.IsCloudConnect = true;//设置为已连接网络
                        CloudOperateClass.CurrentClass().AddIsLoginEvent();
                        CloudOperateClass.SetUnAuthorizedDelegate evt = null;
                        // evt is declared null first so the lambda can unsubscribe itself. When
                        // CloudOperateClass reports an unauthorized session, a Task starts. Unless
                        // a login form exists again, it unsubscribes, clears the ticket flags,
                        // raises OnLogOut and shows a message box owned by the host handle when
                        // there is one.
                        evt = new CloudOperateClass.SetUnAuthorizedDelegate(() => {
                            try
                            {
                                new Task(new Action(() =>
                                {
                                    if (CloudOperateClass.IsExsitLoginForm) return;
                                    CloudOperateClass.SetUserUnAuthorizedHandle -= evt;

                                    UserTicket.Current.IsLogined = false;
                                    UserTicket.Current.IsAccessCloudValidate = false;
                                    if (null != OnLogOut)
                                        OnLogOut();
                                    if (cHandle != null)
                                        System.Windows.Forms.MessageBox.Show(cHandle, "会话丢失！请重新登录。", "示例云");
                                    else
                                        System.Windows.Forms.MessageBox.Show("会话丢失！请重新登录。", "示例云");
                                })).Start();
                            }
                            catch { }
                        });
                        CloudOperateClass.SetUserUnAuthorizedHandle -= evt;
                        CloudOperateClass.SetUserUnAuthorizedHandle += evt;

                        try
                        {
                            // A failure here is logged, and IsAccessCloudValidate keeps its
                            // earlier value.
                            UserTicket.Current.IsAccessCloudValidate = CloudOperateClass.CurrentClass().HasCloudPermission;
                        }
                        catch (Exception ex)
                        {
                            PmLog.Instance.Error(typeof(LoginCtl), "检验授权异常：" + ex.ToString());
                        }
                        try
                        {
                            // With no companies, coid becomes "true" and the ticket and user
                            // company ids are cleared. Otherwise the ticket's company is kept if
                            // it is in the list, and the first company is used if not. For
                            // example, ticket 34 with ids "12" and "34" gives "34", while ticket
                            // 99 gives "12".
                            if (((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).UserCompanys.Count ==0)
                            {
                                coid = "true";
                                UserTicket.Current.CompanyId = null;
                                ((mCloudUser)VeldeVo.CloudClient.BLL.GlobalClientObject.Session.CurrentLoginUser).CoId = null;
                            }
                            else
                            {
                                int index = ((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).UserCompanys.FindIndex(p => p.coid == UserTicket.Current.CompanyId.ToString());
                                if (index == -1)
                                    coid = ((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).UserCompanys.FirstOrDefault().coid;
                                else
                                    coid = UserTicket.Current.CompanyId.ToString();
                            }
                        }
                        catch(Exception ex)
                        {
                            PmLog.Instance.Error(typeof(LoginCtl), "获取企业异常：" + ex.ToString());
                        }
                        try
                        {
                            int tempId;
                            // Switches only for a numeric id, so the "true" marker skips the
                            // switch.
                            if (int.TryParse(coid, out tempId))
                            {
                                CloudOperateClass.CurrentClass().SwitchmUserCompany(int.Parse(coid));
                            }
                        }
                        catch (Exception ex)
                        {
                            PmLog.Instance.Error(typeof(LoginCtl), "切换企业异常：" + ex.ToString());
                        }
                        try
                        {
                            // Fills the model with the session's companies; failures are logged
                            // and do not stop the login.
                            ShowCompanyList(((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).UserCompanys);
                        }
                        catch (Exception ex)
                        {
                            PmLog.Instance.Error(typeof(LoginCtl), "显示企业异常：" + ex.ToString());
                        }
                        // Saved before the host closes, while the form fields still hold the
                        // values that were used.
                        SaveLoginInfo();

                        if (baseForm == null)
                            baseWindow.Close();
                        else
                            baseForm.Close();

                        // Shown after the host has closed.
                        if (IsShowLoginSuccessMsg)
                        {
                            new PMMessageBox("登录成功!", 3).ShowDialog();

                        }
                    }
                    catch (Exception ex)
                    {
                        PmLog.Instance.Error(typeof(LoginCtl), "登陆异常：" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // The host is hidden before the error box and shown again after it.
                if (baseForm == null)
                    baseWindow.Hide();
                else
                    baseForm.Hide();
                PmLog.Instance.Error(typeof(LoginCtl), "登陆异常：" + ex.ToString());
                new PMMessageBox("登陆失败!" + ex.Message).ShowDialog();
                if (!IsBaseFormVisible)
                    ShowLogin();
            }
        }
        /// <summary>
        /// Hides the tooltip panel so only the warning text shows.
        /// </summary>
        private void ShowWarn(string warnStr)
        {
            this.spToolTip.Visibility = Visibility.Hidden;

            txtWarn.Visibility = Visibility.Visible;
            txtWarn.Text = warnStr;
        }

        /// <summary>
        /// The password is written, encrypted, only when remember-password is checked; otherwise
        /// an empty value is written.
        /// </summary>
        void SaveLoginInfo()
        {
            try
            {
                // Same file GetCacheValue reads, so the next start refills the form from these
                // values.
                IniFileHelp ini = new IniFileHelp(CloudOperateClass.CloudFileSavePath + "\\UIData.ini");
                // A failure writing the user fields is swallowed, and the company and token writes
                // still run.
                try
                {
                    ini.WriteValue("LoginFormUIData", "IsAutoLogin", this.IsAutoLogin.ToString());
                    ini.WriteValue("LoginFormUIData", "UserName", txt_userName.Text);
                    if (cbRemenber.IsChecked == true)
                        ini.WriteValue("LoginFormUIData", "Password", CloudOperateClass.CurrentClass().helper.Encrypt(txt_password.Password));
                    else
                        ini.WriteValue("LoginFormUIData", "Password", "");
                    // Null ticket values are written as empty strings. GetCacheValue does not read
                    // these two keys.
                    ini.WriteValue("LoginFormUIData", "UserId", UserTicket.Current.UserId ?? "");
                    ini.WriteValue("LoginFormUIData", "UserTrueName", UserTicket.Current.UserName ?? "");

                    // Written as "True" or "False", which GetCacheValue's bool.Parse accepts.
                    ini.WriteValue("LoginFormUIData", "IsRemenberPassword", cbRemenber.IsChecked.ToString());
                }
                catch
                {

                }

                // With no companies, both company keys are emptied; GetCacheValue then adds no
                // companies.
                if (((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).UserCompanys.Count == 0)
                {
                    ini.WriteValue("LoginFormUIData", "UserCompanyId", "");
                    ini.WriteValue("LoginFormUIData", "Companys", "");
                }
                else
                {

                    if (model.UserCompanys != null)
                    {

                        if ((cb_switch.DataContext as LoginModel).UserCompanys.Count > 0)
                        {
                            string strs = "";
                            // Builds the same format that GetCacheValue splits, with IndexOf
                            // finding the first item. For example, A with id 12 and B with id 34
                            // give "A|12,B|34".
                            foreach (var item in model.UserCompanys)
                            {
                                if (model.UserCompanys.IndexOf(item) == 0)
                                    strs = string.Format("{0}|{1}", item.coname, item.coid);
                                else
                                    strs += string.Format(",{0}|{1}", item.coname, item.coid);
                            }
                            ini.WriteValue("LoginFormUIData", "Companys", strs);
                        }

                        // When the save-company box is not checked, "true" is written. On the next
                        // load that is not "-1", matches no id, and so the first company is
                        // selected. When the box is checked, the stored value is left as it is.
                        if (cbSaveCo.IsChecked != true)
                        {
                            ini.WriteValue("LoginFormUIData", "UserCompanyId", "true");
                        }
                    }
                }

                // A null token leaves any earlier Token value in the file and writes a log line.
                if (UserTicket.Current.Token != null)
                    ini.WriteValue("LoginFormUIData", "Token", UserTicket.Current.Token);
                else
                    PmLog.Instance.Error(typeof(LoginCtl), "登陆信息获取异常：VeldeVo.CloudClient.BLL.GlobalClientObject.Session.SSOUserToken 值为空");
            }
            catch
            {
            }
        }
        /// <summary>
        /// 显示可选公司列表
        /// </summary>
        /// <param name="companys"></param>
        void ShowCompanyList(List<mUserCompany> companys)
        {
            // A null or empty list returns at once and leaves the model's companies unchanged.
            if (companys == null || companys.Count < 1)
                return;
            try
            {
                // Replaces the model's list with the session's companies.
                this.model.UserCompanys.Clear();
                companys.ForEach(p => model.UserCompanys.Add(p));

                // Only a Collapsed lblSwitch opens the selection grid and selects the first
                // company when none is selected. GetCacheValue and txt_userName_TextChanged set it
                // to Visible or Hidden, never Collapsed.
                if (lblSwitch.Visibility == Visibility.Collapsed)
                {
                    grid_Sel.Visibility = Visibility.Visible;
                    if ((this.DataContext as LoginModel).SelectedCompany == null)
                    {
                        if ((this.DataContext as LoginModel).UserCompanys.Count > 0)
                            (this.DataContext as LoginModel).SelectedCompany = (this.DataContext as LoginModel).UserCompanys[0];
                    }
                    return;
                }
                else
                {
                    // Otherwise the server-side company is switched to coid. int.Parse throws on
                    // the "true" marker, and the catch swallows that.
                    if (coid != "-1")
                    {                        
                        CloudOperateClass.CurrentClass().SwitchmUserCompany(int.Parse(coid));
                    }
                    else
                    {
                        if ((this.DataContext as LoginModel).SelectedCompany != null)
                            (this.DataContext as LoginModel).SelectedCompany = companys[0];
                    }
                }
            }
            catch
            {
            }
        }

        #region 键盘事件

        /// <summary>
        /// Dispatches on which element was clicked. The register and forgot-password links read
        /// their URL from the WWWLink section of the lock file ini and open it with the shell. An
        /// empty or missing URL makes Process.Start throw, which shows the config error and logs
        /// the expected ini entry.
        /// </summary>
        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender == txtRegist)
            {
                try
                {
                    IniFileHelp ini = new IniFileHelp(CloudOperateClass.p_LockFilePath);
                    string linkURL = ini.GetString("WWWLink", "RegistUrl", "");
                    System.Diagnostics.Process.Start(linkURL);//默认浏览器访问   
                }
                catch
                {
                    System.Windows.MessageBox.Show("配置文件出错", "示例");
                    PmLog.Instance.Error(typeof(LoginCtl), "配置文件出错：" + string.Format("{0}\n未配置\n[WWWLink]\nRegistUrl=http://portal.example/front/reg/go_reg.htm 节点", CloudOperateClass.p_LockFilePath));
                }
            }
            else if (sender == txtforgetPass)
            {
                try
                {
                    IniFileHelp ini = new IniFileHelp(CloudOperateClass.p_LockFilePath);
                    string linkURL = ini.GetString("WWWLink", "FindPasswordUrl", "");
                    System.Diagnostics.Process.Start(linkURL);//默认浏览器访问
                    
                }
                catch
                {
                    System.Windows.MessageBox.Show("配置文件出错", "示例");
                    PmLog.Instance.Error(typeof(LoginCtl), "配置文件出错：" + string.Format("{0}{1}\n未配置\n[WWWLink]\nFindPasswordUrl=http://portal.example/front/forget/go_forget.htm 节点", CloudOperateClass.p_LockFilePath, "\\config\\config.ini"));
                }
            }
            else if (sender == tbReturn)
            {
                (((sender as TextBlock).Parent as Grid)).Visibility = Visibility.Collapsed;
            }
            else if (sender == lblSwitch)
            {
                // Same as btnSwitch_Click: opens the company selection grid.
                grid_Sel.Visibility = Visibility.Visible;
            }
            else if (sender == txtFailed)
            {
                // Swaps the warning text for the tooltip panel.
                this.spToolTip.Visibility = Visibility.Visible;
                txtWarn.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Return acts like clicking OK.
        /// </summary>
        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btnOk_Click(btn_Login, new System.Windows.RoutedEventArgs());
                // Removes this handler from the control's own KeyDown event after the first
                // Return.
                this.KeyDown -= Grid_KeyDown;
            }
        }

        #endregion

    }
}
