/*
 * Revit add-in entry point that sets up the exam environment at startup. OnStartup reads and
 * clears the exam ini path handed over in a fixed temporary ini, then stores it in sProjectIniPath
 * for the scoring command and event. It reads the tab name and TestMode from a config ini and adds
 * ribbon buttons according to the mode. With an exam path it runs in student mode: it shows
 * Form_Monitor, publishes its window handle and process id in the exam ini, and may show a
 * countdown. OnShutdown clears those entries and closes the windows.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Media.Imaging;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using VeldeVo.Common.MFCDll;
using VeldeVo.MainModel.MainUI;
using VeldeVo.MainModel.MainUI.CommonMethod;
using ProjectAutoScore.Countdown;

namespace ProjectAutoScore
{
    [Transaction(TransactionMode.Manual)]
    public class ModelExportUI : IExternalApplication
    {
        /// <summary>
        /// Created only in student mode and closed at shutdown.
        /// </summary>
        protected Form_Monitor monitorForm;
        /// <summary>
        /// Set only when an exam ini path was handed over, so OnShutdown knows to clear hWnd and
        /// processId.
        /// </summary>
        protected bool IsStudentCmpMode;
        /// <summary>
        /// Static so the commands can reach it through SetCountdownFormShow; it stays null unless
        /// an end time was handed over.
        /// </summary>
        private static CountdownForm countdownWin;

        // The INI functions of PMProcessCommLib (managed, the same calls as the Win32 profile functions,
        // which take a backslash as a path separator on every system).
        protected static int GetPrivateProfileString(string section, string key, string def, StringBuilder returnvalue, int buffersize, string filepath)
            => (int)PMProcessCommLib.Common.GetPrivateProfileString(section, key, def, returnvalue, buffersize, filepath.Replace('\\', Path.DirectorySeparatorChar));

        public static bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName)
            => PMProcessCommLib.Common.WritePrivateProfileString(lpAppName, lpKeyName, lpString, lpFileName.Replace('\\', Path.DirectorySeparatorChar));

        /// <summary>
        /// Config value: 1 turns on test mode, and any other value means normal mode.
        /// </summary>
        public static string sTestMode { get; set; }

        /// <summary>
        /// Set once by OnStartup; empty means no exam is linked, which DoCommand refuses.
        /// </summary>
        public static string sProjectIniPath { get; set; }

        // 设置倒计时窗口显示状态
        public static void SetCountdownFormShow(bool bShow)
        {
            if (null == countdownWin)
            {
                return;
            }
            countdownWin.Visible = bShow;
        }

        // 读取ini文件
        public static void GetIniFileValue(string IniFilePath, string section, string key, out string value)
        {
            // Values longer than the 1024-character buffer are cut off, and a missing key yields
            // the empty default.
            StringBuilder sbValue = new StringBuilder(1024);
            GetPrivateProfileString(section, key, "", sbValue, 1024, IniFilePath);
            value = sbValue.ToString();
        }

        // 写入ini文件
        public static void SetIniFileValue(string IniFilePath, string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, IniFilePath);
        }

        protected static string GetSysDataPath()
        {
            string sAssemblyPath = Assembly.GetExecutingAssembly().Location;
            // Goes two directory levels up from the assembly; for example, a dll in Root\Bin gives
            // Root, where config\config.ini is then looked up.
            return Path.GetDirectoryName(Path.GetDirectoryName(sAssemblyPath));
        }

        // 删除其他插件的加载文件
        private void DeleteAddIn()
        {
            // Any failure while deleting, such as missing rights, is ignored so that startup
            // continues.
            try
            {
                string sAddInPath = Path.Combine(IniAddressInfo.GetRevitAddminPath, "HiBIM.addin");
                if (File.Exists(sAddInPath))
                {
                    File.Delete(sAddInPath);
                }
                sAddInPath = Path.Combine(IniAddressInfo.GetRevitAddminPath, "PM1XExamPlatform.addin");
                if (File.Exists(sAddInPath))
                {
                    File.Delete(sAddInPath);
                }
            }
            catch (Exception)
            {
            }
        }

        public Result OnStartup(UIControlledApplication application)
        {
            // Fixed handoff file whose FilePath key names the exam ini for this session.
            string sTempIniPath = "C:\\Temp\\simProjectInfo.ini";
            string sFilePath = "";
            GetIniFileValue(sTempIniPath, "AppInfo", "FilePath", out sFilePath);
            AutoUpdate();
            sProjectIniPath = sFilePath;
            // The key is cleared right after reading, so a later Revit start without a new handoff
            // runs outside student mode.
            SetIniFileValue(sTempIniPath, "AppInfo", "FilePath", "");

            // 读取配置
            string sConfigPath = GetSysDataPath() + "\\config\\config.ini";
            string sPlaneName = "";
            string sMode = "";
            GetIniFileValue(sConfigPath, "Exam", "PlaneName", out sPlaneName);
            GetIniFileValue(sConfigPath, "Exam", "TestMode", out sMode);
            sTestMode = sMode;
            // Outside test mode, the add-in manifests of two other plug-ins are removed from the
            // Revit add-in folder.
            if ("1" != sTestMode)
            {
                DeleteAddIn();
            }

            // 创建按钮
            RibbonPanel ribbonPanel = null;
            // The save button appears in test mode or when no exam is linked, so a student in an
            // exam session does not get it.
            if ("1" == sTestMode || sFilePath.Length <= 0)
            {
                application.CreateRibbonTab(sPlaneName);
                ribbonPanel = application.CreateRibbonPanel(sPlaneName, sPlaneName);
                PushButton saveButton = ribbonPanel.AddItem(new PushButtonData("保存实操题答案", "保存实操题答案",
                    Path.Combine(IniAddressInfo.ButtonAssemblyPath, "ProjectAutoScore.dll"),
                    "ProjectAutoScore.AutoScoreSaveCommand")) as PushButton;
                // The image is made in a method of its own: where the host has no image support, only the
                // image is lost and the button stays.
                try { SetSaveImage(); } catch (Exception) { }
                void SetSaveImage()
                {
                Uri saveImageUri = new Uri(Path.Combine(GlobleVariable.BaseParentPath, "Image\\BeamImage.png"));
                BitmapImage saveImage = new BitmapImage(saveImageUri);
                saveButton.LargeImage = saveImage;
                }
            }
            // The sync button is added in test mode only.
            if ("1" == sTestMode)
            {
                // The tab and panel are created only once, and both buttons share them when the
                // save button already made them.
                if (null == ribbonPanel)
                {
                    application.CreateRibbonTab(sPlaneName);
                    ribbonPanel = application.CreateRibbonPanel(sPlaneName, sPlaneName);
                }
                PushButton cmpButton = ribbonPanel.AddItem(new PushButtonData("同步模型", "同步模型",
                    Path.Combine(IniAddressInfo.ButtonAssemblyPath, "ProjectAutoScore.dll"),
                    "ProjectAutoScore.AutoScoreCmpCommand")) as PushButton;
                try { SetCmpImage(); } catch (Exception) { }
                void SetCmpImage()
                {
                Uri cmpImageUri = new Uri(Path.Combine(GlobleVariable.BaseParentPath, "Image\\BeamImage.png"));
                BitmapImage cmpImage = new BitmapImage(cmpImageUri);
                cmpButton.LargeImage = cmpImage;
                }
            }

            // 学生考试模式，启动监听窗口
            if (sFilePath.Length > 0)
            {
                IsStudentCmpMode = true;
                monitorForm = new Form_Monitor();
                monitorForm.InitExternalEvent();
                monitorForm.Show();
                // The handle and process id are published in the exam ini and cleared again in
                // OnShutdown.
                SetIniFileValue(sFilePath, "AppInfo", "hWnd", monitorForm.Handle.ToInt32().ToString());
                SetIniFileValue(sFilePath, "AppInfo", "processId", Process.GetCurrentProcess().Id.ToString());
                string sExamTimeEnd = "";
                GetIniFileValue(sTempIniPath, "AppInfo", "ExamTimeEnd", out sExamTimeEnd);
                // ExamTimeEnd is read and cleared; when set, the countdown to it is shown.
                SetIniFileValue(sTempIniPath, "AppInfo", "ExamTimeEnd", "");
                if (sExamTimeEnd.Length > 0)
                {
                    countdownWin = new CountdownForm(sExamTimeEnd);
                    countdownWin.Show();
                }
            }
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            // Clearing these keys keeps the exam ini from naming a window and process that no
            // longer exist.
            if (IsStudentCmpMode)
            {
                SetIniFileValue(sProjectIniPath, "AppInfo", "hWnd", "");
                SetIniFileValue(sProjectIniPath, "AppInfo", "processId", "");
            }
            if (null != countdownWin)
            {
                countdownWin.Hide();
            }
            if (null != monitorForm)
            {
                monitorForm.Close();
            }
            return Result.Succeeded;
        }

        // 自动更新
        private static void AutoUpdate()
        {
            // Passes Revit's main window handle and this assembly's path to the update tool.
            IntPtr mainHandle = Process.GetCurrentProcess().MainWindowHandle;
            string sAssemblyPath = Assembly.GetExecutingAssembly().Location;
            CPmAutoUpdate.StartAutoUploadTool(mainHandle, sAssemblyPath);
        }
    }
}
