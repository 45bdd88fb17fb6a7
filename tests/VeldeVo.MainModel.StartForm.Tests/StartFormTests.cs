using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using OpenMcdf;
using VeldeVo.MainModel.StartForm;
using VeldeVo.MainModel.StartUI;
using Xunit;

namespace VeldeVo.MainModel.StartForm.Tests
{
    // Each test gets its own %AppData% (XDG_CONFIG_HOME under Mono) and an empty config\config.ini.
    public class StartFormTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "startform-" + Guid.NewGuid().ToString("N"));
        private string AppData => Path.Combine(_dir, "appdata");

        public StartFormTests()
        {
            Directory.CreateDirectory(AppData);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            Directory.CreateDirectory(Path.GetDirectoryName(SettingPath.ConfigIniFile));
            File.Delete(SettingPath.ConfigIniFile);
        }

        public void Dispose()
        {
            File.Delete(SettingPath.ConfigIniFile);
            Directory.Delete(_dir, true);
        }

        private string MakeFile(string name, string text = "x")
        {
            string path = Path.Combine(_dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void StartupUriFindsTheStartWindowXaml()
        {
            Assembly exe = typeof(SettingPath).Assembly;
            using (Stream stream = exe.GetManifestResourceStream("VeldeVo.MainModel.StartForm.g.resources"))
            using (ResourceReader reader = new ResourceReader(stream))
            {
                string[] keys = reader.Cast<DictionaryEntry>().Select(x => (string)x.Key).ToArray();
                Assert.Contains("newmainwindow.baml", keys);
                Assert.Contains("mainwindow.baml", keys);
            }
        }

        [Fact]
        public void SelectRteFormListsTheTemplatesOfRevitIniAndReturnsTheChosenOne()
        {
            string structure = MakeFile("templates/结构.rte");
            string hibim = MakeFile("Revit/Templates/HiBIM.rte");
            // Revit.ini is UTF-16 with a byte-order mark; relative paths are taken from the host's folder.
            string ini = Path.Combine(AppData, "Autodesk", "Revit", "Autodesk Revit 2018", "Revit.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(ini));
            File.WriteAllText(ini, "[DirectoriesCHS]\r\nDefaultTemplate=结构样板=" + structure + ", HiBIM样板=Templates/HiBIM.rte, 丢失=Templates/none.rte\r\n", Encoding.Unicode);
            RteFileUtil.RevitFold = Path.Combine(_dir, "Revit") + "/";

            using (SelectRteForm form = new SelectRteForm { CurRevitVersion = 2018 })
            {
                string[] listed = null;
                object preselected = null;
                form.Shown += (s, e) =>
                {
                    ComboBox combo = (ComboBox)form.Controls.Find("comboBoxRteFile", true)[0];
                    listed = combo.Items.Cast<object>().Select(x => x.ToString()).ToArray();
                    preselected = combo.SelectedItem;
                    combo.SelectedIndex = 0;
                    ((Button)form.Controls.Find("buttonNext", true)[0]).PerformClick();
                };
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Equal(new[] { "结构样板", "HiBIM样板" }, listed);
                Assert.Equal(hibim, ((RetFileData)preselected).FullFileName);
                Assert.Equal(structure, form.TemplateFile);
            }
        }

        [Fact]
        public void TheChosenVersionPicksItsInstalledHostAndIsOfferedAgainNextStart()
        {
            // Mono keeps HKEY_LOCAL_MACHINE below MONO_REGISTRY_PATH, read once per process.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "startform-registry"));
            string host = MakeFile("Revit 2018/Revit.exe");
            string uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\StartFormTests";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(uninstall))
            {
                key.SetValue("DisplayName", "Autodesk Revit 2018");
                key.SetValue("InstallLocation", Path.GetDirectoryName(host));
            }
            try
            {
                new MainData().SetCurrentStartRevitNum("2019");
                Assert.Equal("", SettingPath.RevitStartPath);
                new MainData().SetCurrentStartRevitNum("2018");
                Assert.Equal(host, SettingPath.RevitStartPath);

                SettingPath.ProductName = "Autodesk Revit 2018";
                Assert.Equal("Revit 2018", MainWindowCmdManager.GetLastSelectedVersion());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(uninstall);
            }
        }

        [Fact]
        public void CleanModeRenamesTheOtherAddinsAndRestoresThem()
        {
            new IniFile(SettingPath.ConfigIniFile).Write("Addin", "IsOnlyHiBIM", true);
            string fold = SettingPath.GetRevitAddminPath + "2018";
            Directory.CreateDirectory(fold);
            foreach (string name in new[] { "HiBIM.addin", "RevitLookup.addin", "Other.addin" })
            {
                File.WriteAllText(Path.Combine(fold, name), "");
            }
            Func<string[]> files = () => Directory.GetFiles(fold).Select(Path.GetFileName).OrderBy(x => x).ToArray();

            AddinFileManager.MoveFile("Stop.addin", "", "2018");
            Assert.Equal(new[] { "HiBIM.addin", "Other.addin.pmsbak", "RevitLookup.addin" }, files());

            AddinFileManager.SaveBackAddin();
            Assert.Equal(new[] { "HiBIM.addin", "Other.addin", "RevitLookup.addin" }, files());
        }

        [Fact]
        public void DogSettingKeepsTheKeyModeInTheConfigIni()
        {
            MainData data = new MainData();
            data.Read();
            Assert.True(data.IsSingleDog);

            data.IsSingleDog = false;
            data.IpAddress = "127.0.0.1";
            data.IpPort = "7801";
            data.Save();

            IniFile ini = new IniFile(SettingPath.ConfigIniFile);
            Assert.Equal(1, ini.ReadInt("RunCAD", "LockMode"));
            Assert.Equal("http://127.0.0.1:7801", ini.ReadString("ComponentUrl", "LoadNetUrl"));
            MainData read = new MainData();
            read.Read();
            Assert.False(read.IsSingleDog);
            Assert.Equal("127.0.0.1", read.IpAddress);
            Assert.Equal("7801", read.IpPort);
        }

        [Fact]
        public void RecentProjectsAreKeptNewestFirstPerVersion()
        {
            MainWindowCmdManager manager = new MainWindowCmdManager();
            MethodInfo add = typeof(MainWindowCmdManager).GetMethod("AddRecentProject", BindingFlags.NonPublic | BindingFlags.Instance);
            add.Invoke(manager, new object[] { @"D:\a.rvt", "2018" });
            add.Invoke(manager, new object[] { @"D:\b.rvt", "2018" });
            add.Invoke(manager, new object[] { @"D:\a.rvt", "2018" });
            Assert.Equal(@"D:\a.rvt;D:\b.rvt", SettingPath.GetRecentProjectStringByVersion("2018"));
            Assert.Equal(@"D:\a.rvt", SettingPath.OpenProject);

            MainWindowCmdManager other = new MainWindowCmdManager();
            add.Invoke(other, new object[] { @"D:\c.rvt", "2019" });
            Assert.Equal(@"D:\c.rvt", SettingPath.GetRecentProjectStringByVersion("2019"));
            Assert.Equal(@"D:\a.rvt;D:\b.rvt", SettingPath.GetRecentProjectStringByVersion("2018"));
        }

        [Fact]
        public void RvtFileVersionReadsTheVersionTheFileWasSavedWith()
        {
            Func<string, string, string> build = (name, info) =>
            {
                string path = Path.Combine(_dir, name);
                using (RootStorage root = RootStorage.Create(path))
                using (CfbStream stream = root.CreateStream("BasicFileInfo"))
                {
                    byte[] text = new byte[] { 4, 0, 0 }.Concat(Encoding.Unicode.GetBytes(info)).ToArray();
                    stream.Write(text, 0, text.Length);
                }
                return path;
            };
            int version = 2016;
            Assert.True(RvtFileVersion.CheckRteFileVersion(build("new.rvt", "Worksharing: Not enabled\r\nFormat: 2019\r\nBuild: 20190207_1515(x64)"), ref version));
            Assert.Equal(2019, version);
            Assert.True(RvtFileVersion.CheckRteFileVersion(build("old.rte", "Autodesk Revit 2017 (Build: 20160720_1515(x64))"), ref version));
            Assert.Equal(2017, version);
            Assert.False(RvtFileVersion.CheckRteFileVersion(MakeFile("plain.rvt"), ref version));
            Assert.Equal(2017, version);
        }
    }
}
