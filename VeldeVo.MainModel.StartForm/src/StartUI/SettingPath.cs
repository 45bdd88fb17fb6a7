using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace VeldeVo.MainModel.StartUI
{
    //
    // 启动器的路径和运行参数，保存在 <SysData>\config\config.ini，Revit插件启动后从同一文件读取
    //
    public static class SettingPath
    {
        static private readonly string kRunSection = "RunCAD";
        static private readonly string kRecentSection = "RecentProject";
        static private readonly string kShortcutsSection = "LoadPMShortcuts";
        static private readonly string kAddinSection = "Addin";
        static private readonly string kLinkSection = "WWWLink";

        #region 路径
        // 启动程序所在的文件夹，插件（<版本>\*.dll）、AddIn、快捷键、SysData 都在其下
        public static string GetSysDataPath
        {
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        public static string ConfigIniFile
        {
            get { return Path.Combine(GetSysDataPath, "config", "config.ini"); }
        }

        // 当前用户的Revit插件目录，以分隔符结尾，调用处直接接上版本号
        public static string GetRevitAddminPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk", "Revit", "Addins") + Path.DirectorySeparatorChar; }
        }

        // 默认的快捷键文件，用户没有时复制过去
        public static string KeyboardShortcutsPath
        {
            get { return Path.Combine(GetSysDataPath, "快捷键", "KeyboardShortcuts.xml"); }
        }

        public static string GetProjectTemplatePath(string strRevitNum)
        {
            return Path.Combine(GetSysDataPath, "SysData", string.Format("HiBIM样板{0}.rte", strRevitNum));
        }
        #endregion

        #region 运行参数
        public static string RunParam { get; private set; }

        public static void SetRunParam(string strArgs)
        {
            RunParam = strArgs;
            Config.Write(kRunSection, "RunParam", strArgs);
        }

        public static string[] GetSupportRevitVersion
        {
            get { return Read(kRunSection, "SupportRevitVersion", "2016;2017;2018;2019").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries); }
        }

        //
        // 注册表中安装过的Revit：键如"Revit 2018"，值为Revit.exe的全路径
        //
        public static Dictionary<string, string> GetRevitAllVersion()
        {
            Dictionary<string, string> versions = new Dictionary<string, string>();
            using (RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                if (uninstall == null) { return versions; }
                foreach (string name in uninstall.GetSubKeyNames())
                {
                    using (RegistryKey key = uninstall.OpenSubKey(name))
                    {
                        Match match = Regex.Match(Convert.ToString(key?.GetValue("DisplayName")), "^Autodesk Revit ([2][0][0-9][0-9])$");
                        string strExe = Path.Combine(Convert.ToString(key?.GetValue("InstallLocation")), "Revit.exe");
                        if (match.Success && File.Exists(strExe))
                        {
                            versions["Revit " + match.Groups[1].Value] = strExe;
                        }
                    }
                }
            }
            return versions;
        }

        public static string RevitStartPath
        {
            get { return Read(kRunSection, "RevitStartPath", ""); }
            set { Config.Write(kRunSection, "RevitStartPath", value); }
        }

        // 上次启动的产品，如"Autodesk Revit 2018"
        public static string ProductName
        {
            get { return Read(kRunSection, "ProductName", ""); }
            set { Config.Write(kRunSection, "ProductName", value); }
        }

        public static string SoftName
        {
            get { return Read(kRunSection, "SoftName", ""); }
            set { Config.Write(kRunSection, "SoftName", value); }
        }

        public static string HiBIMVersion
        {
            get { return Read(kRunSection, "HiBIMVersion", "V3.3"); }
        }

        // 1新建，2打开，3土建模型
        public static string OpenRevitModel
        {
            get { return Read(kRunSection, "OpenRevitModel", ""); }
            set { Config.Write(kRunSection, "OpenRevitModel", value); }
        }

        public static string OpenProject
        {
            get { return Read(kRunSection, "OpenProject", ""); }
            set { Config.Write(kRunSection, "OpenProject", value); }
        }

        public static string TemplateFile
        {
            get { return Read(kRunSection, "TemplateFile", ""); }
            set { Config.Write(kRunSection, "TemplateFile", value); }
        }

        public static bool IsNewPMSLProject
        {
            get { return ReadBool(kRunSection, "IsNewPMSLProject", false); }
            set { Config.Write(kRunSection, "IsNewPMSLProject", value); }
        }

        public static bool IsHiBIMOpen
        {
            get { return ReadBool(kRunSection, "IsHiBIMOpen", false); }
            set { Config.Write(kRunSection, "IsHiBIMOpen", value); }
        }

        // false 为纯净模式：Revit启动时不加载菜单
        public static bool IsRevitLoadMenu
        {
            get { return ReadBool(kRunSection, "IsRevitLoadMenu", true); }
            set { Config.Write(kRunSection, "IsRevitLoadMenu", value); }
        }

        public static string GetAllMenu
        {
            get { return Read(kRunSection, "AllMenu", "土建;机电;出图;优化;算量"); }
        }

        public static string LoadMenuItems
        {
            get { return Read(kRunSection, "LoadMenuItems", ""); }
            set { Config.Write(kRunSection, "LoadMenuItems", value); }
        }
        #endregion

        #region 插件
        // 只加载HiBIM，其他addin改名备份
        public static bool IsOnlyHiBIM
        {
            get { return ReadBool(kAddinSection, "IsOnlyHiBIM", false); }
        }

        public static string GetStopProductAddin
        {
            get { return Read(kAddinSection, "StopProductAddin", ""); }
            set { Config.Write(kAddinSection, "StopProductAddin", value); }
        }

        public static string GetAllowProductAddin
        {
            get { return Read(kAddinSection, "AllowProductAddin", ""); }
            set { Config.Write(kAddinSection, "AllowProductAddin", value); }
        }

        public static bool GetLoadPMShortcutsSetting(string strRevitNum)
        {
            return ReadBool(kShortcutsSection, strRevitNum, true);
        }

        public static void SetLoadPMShortcutsSetting(string strRevitNum, bool loadShortcuts)
        {
            Config.Write(kShortcutsSection, strRevitNum, loadShortcuts);
        }
        #endregion

        #region 最近工程，按版本分开保存，以';'分隔
        public static int GetRecentProjectCount
        {
            get { int nCount; return int.TryParse(Read(kRecentSection, "Count", "5"), out nCount) ? nCount : 5; }
        }

        public static string GetRecentProjectStringByVersion(string strRevitNum)
        {
            return Read(kRecentSection, strRevitNum, "");
        }

        public static void SetRecentProjectStringByVersion(string strRevitNum, string strProjects)
        {
            Config.Write(kRecentSection, strRevitNum, strProjects);
        }
        #endregion

        #region 网站链接
        public static string ReadConfigWWWLink_ask()
        {
            return Read(kLinkSection, "ask", "http://software.example/forum_3_8_0_1.aspx");
        }

        public static string ReadConfigWWWLink_qqHelp()
        {
            return Read(kLinkSection, "qqHelp", "https://wpa.b.qq.com/cgi/wpa.php?ln=1&key=YOUR_QQ_WPA_KEY");
        }

        public static string ReadConfigWWWLink_trial()
        {
            return Read(kLinkSection, "trial", "http://software.example/");
        }

        public static string ReadConfigWWWLink_video()
        {
            return Read(kLinkSection, "video", "http://software.example/video_8_0_0_1.aspx");
        }
        #endregion

        private static IniFile Config
        {
            get
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ConfigIniFile));
                return new IniFile(ConfigIniFile);
            }
        }

        private static string Read(string strSection, string strKey, string strDefault)
        {
            string strValue = Config.ReadString(strSection, strKey);
            return string.IsNullOrEmpty(strValue) ? strDefault : strValue;
        }

        private static bool ReadBool(string strSection, string strKey, bool bDefault)
        {
            bool bValue;
            return bool.TryParse(Config.ReadString(strSection, strKey), out bValue) ? bValue : bDefault;
        }
    }
}
