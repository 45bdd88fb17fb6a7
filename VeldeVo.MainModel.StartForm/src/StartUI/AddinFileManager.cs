/*
 * Hides and restores Revit add-in manifests (.addin files) for one Revit version so that only
 * permitted add-ins load. Hiding renames a manifest by appending .pmsbak, and restoring strips
 * that suffix again. RemoveAllOtherAddin records the version in kLastRevitNum, which SaveBackAddin
 * and DelayClose later use to find the same folders, so restoring works only after hiding in the
 * same process. MoveFile chooses between hiding everything outside an allow list and hiding only a
 * configured stop list; RetractFile copies stored manifests from the StopedAddin folder back into
 * the folders recorded for them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using System;

namespace VeldeVo.MainModel.StartUI
{
	//
	// 摘要:
	//     添加文件管理
	// 
	// 备注:
	//     2016-12-07 新建
	internal class AddinFileManager
	{
        // 备份的扩展名
        static private readonly string kBackFileExt = ".pmsbak";

        // 最近一次RevitNum
        static private string kLastRevitNum;

        /// <summary>
        /// Returns the per-user add-in folder if it exists, then at most one machine-wide
        /// ProgramData folder: first on the Program Files drive, otherwise on the first drive where
        /// that path exists; the result may be empty.
        /// </summary>
        public static List<string> GetAddinFileFolds(string strRevitNum)
        {
            List<string> retList = new List<string>();

            // 优先判断用户AppData
            string strDesktop;
            string strFold = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            strFold = strFold + @"\Autodesk\Revit\Addins\" + strRevitNum;
            if (Directory.Exists(strFold)) {
                retList.Add(strFold);
            }

            // 以下判断ProgramData
            strDesktop = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            // Keeps only the drive letter and colon, e.g. "C:\Program Files" gives "C:" (Mono has none: "").
            strDesktop = strDesktop.Substring(0, Math.Min(2, strDesktop.Length));

            strFold = strDesktop + @"\ProgramData\Autodesk\Revit\Addins\" + strRevitNum;
            if (Directory.Exists(strFold)) {
                retList.Add(strFold);
                return retList;
            }

            // 尝试直接查找磁盘
            string strName;
            DriveInfo[] myDrive = DriveInfo.GetDrives();
            // DriveInfo.Name ends with a separator, e.g. "D:\", so the path is appended without a
            // leading backslash.
            for (int i = 0; i < myDrive.Length; i++) {
                strName = myDrive[i].Name;
                strFold = strName + @"ProgramData\Autodesk\Revit\Addins\" + strRevitNum;
                if (Directory.Exists(strFold)) {
                    retList.Add(strFold);
                    return retList;
                }
            }

            return retList;
        }

        //
        // 去除掉其他的addin，只保留指定的
        //
        public static void RemoveAllOtherAddin(string strRevitNum)
        {
            // Remembered so that SaveBackAddin can later restore the same version's folders.
            kLastRevitNum = strRevitNum;
            List<string> otherAddinFolds = GetAddinFileFolds(strRevitNum);

            string strProducts = SettingPath.GetAllowProductAddin;
            if (string.IsNullOrEmpty(strProducts)) {
                // The default allow list ends with ';', so Split yields a trailing empty entry
                // that matches no file name.
                strProducts = "RevitLookup.addin;" + "Autodesk.AddInManager.addin;" + "Autodesk.AddInManager-Automatic.addin;";

                // 记录
                SettingPath.GetAllowProductAddin = strProducts;
            }
            List<string> allowProducts = strProducts.Split(';').ToList();
            foreach(string strFold in otherAddinFolds) {
                RemoveOtherAddin(strFold, allowProducts);
            }
        }

        //
        // 将所有备份的改会原先的扩展名
        //
        public static void SaveBackAddin()
        {
            if (string.IsNullOrEmpty(kLastRevitNum)) {
                return;
            }

            List<string> otherAddinFolds = GetAddinFileFolds(kLastRevitNum);
            foreach (string strFold in otherAddinFolds) {
                SaveBackOtherAddin(strFold);
            }
        }

        //
        // 去掉后缀
        //
        static private void RemoveOtherAddin(string strFold, List<string> allowAddinList)
        {
            // 获取每个文件夹下面的addin
            string[] addinFileList = Directory.GetFiles(strFold, "*.addin");
            if (addinFileList.Count() == 0) {
                return;
            }

            string strFileName;
            string strBackName;
            foreach (string strAddin in addinFileList) {
                strFileName = Path.GetFileName(strAddin);
                // HiBIM自身的跳过
                if (strFileName == "HiBIM.addin") { continue; }

                // 允许的插件跳过
                if (0 <= allowAddinList.IndexOf(strFileName)) { continue; }

                strBackName = strAddin + kBackFileExt;
                try {
                    // A failed rename, for example when a .pmsbak of the same name already exists,
                    // is ignored and the manifest stays active.
                    File.Move(strAddin, strBackName); 
                }
                catch (Exception) {  }
            }
        }

        // 去掉addin的备份后缀
        static private void SaveBackOtherAddin(string strFold)
        {
            if (!Directory.Exists(strFold)) {
                return;
            }

            string[] addinFileList = Directory.GetFiles(strFold, "*" + kBackFileExt);
            if (addinFileList.Count() == 0) {
                return;
            }

            string strOriName;
            char[] chTrim = kBackFileExt.ToCharArray();
            foreach (string strAddin in addinFileList) {
                // 改回原先扩展名
                strOriName = strAddin.TrimEnd(chTrim);
                try {
                    File.Move(strAddin, strOriName);
                }
                catch (Exception) {  }
            }
        }

		public static void RemoveFile(string parentPath, string FileName)
		{
			string avanTemplatePath = Path.Combine(parentPath, FileName);
			string strNewName = avanTemplatePath + kBackFileExt;
			if (File.Exists(avanTemplatePath)) {
				try {
					// File.Move cannot overwrite, so when a backup already exists the original is
					// deleted instead of renamed.
					if (File.Exists(strNewName)) {
						File.Delete(avanTemplatePath);
					}
					else {
						File.Move(avanTemplatePath, strNewName);
					}
				}
				catch (Exception)
				{
				}
			}
		}

		public static void RetractFile(string FileName)
		{
			IniFile iniFile = new IniFile(Path.Combine(SettingPath.GetSysDataPath, "StopedAddin", "StopedAddin.ini"));
			string[] pathArry = new string[0];
			string avanbackTemplatePath = Path.Combine(SettingPath.GetSysDataPath, "StopedAddin", FileName);
			bool IniExist = File.Exists(Path.Combine(SettingPath.GetSysDataPath, "StopedAddin", "StopedAddin.ini"));
			if (IniExist)
			{
				string address = iniFile.ReadString(FileName, "地址");
				// The "地址" value lists target folders separated by ';'; an empty value splits into
				// one empty entry, which fails Directory.Exists and is skipped.
				pathArry = address.Split(';');
			}
			if (File.Exists(avanbackTemplatePath))
			{
				for (int i = 0; i < pathArry.Count<string>(); i++)
				{
					if (Directory.Exists(pathArry[i]))
					{
						// Existing files are never overwritten, and copy failures are not caught,
						// so they reach the caller.
						if (!File.Exists(Path.Combine(pathArry[i], FileName)))
						{
							File.Copy(avanbackTemplatePath, Path.Combine(pathArry[i], FileName));
						}
					}
				}
			}
		}

		public static void DelayClose()
		{
			// Blocks the calling thread for 300000 ms (five minutes) before restoring the add-ins
			// and closing the processes named by MainWindowCmdManager.SoftName.
			System.Threading.Thread.Sleep(300000);

            SaveBackAddin();

			AddinFileManager.KillProc(MainWindowCmdManager.SoftName);
		}

		public static void KillProc(string strProcName)
		{
			Process[] processes = Process.GetProcessesByName(strProcName);
			foreach (Process pro in processes)
			{
				// CloseMainWindow is tried first; Kill is used only when no close message could be
				// sent, e.g. for a process without a main window.
				if (!pro.CloseMainWindow())
				{
					pro.Kill();
				}
			}
		}

		public static void MoveFile(string defaultStopProductAddin, string defaultAllowProductAddin, string strRevitNum)
		{
            if (SettingPath.IsOnlyHiBIM) {
                RemoveAllOtherAddin(strRevitNum);
                return;
            }
            // Defaults are applied only when both lists are empty, so a stored allow list with an
            // empty stop list keeps the stop list empty.
            if (SettingPath.GetStopProductAddin == "" && SettingPath.GetAllowProductAddin == "")
			{
				SettingPath.GetStopProductAddin = defaultStopProductAddin;
				SettingPath.GetAllowProductAddin = defaultAllowProductAddin;
			}
			string[] StopProductAddin = SettingPath.GetStopProductAddin.Split(';');
			string[] AllowProductAddin = SettingPath.GetAllowProductAddin.Split(';');
			Directory.CreateDirectory(Path.Combine(SettingPath.GetSysDataPath, "StopedAddin"));
			IniFile iniFile = new IniFile(Path.Combine(SettingPath.GetSysDataPath, "StopedAddin", "StopedAddin.ini"));
			if (!iniFile.FileExists())
			{
				iniFile.CreateFile();
			}
			string strUser = Environment.UserName;

            List<string> revitPaths = new List<string>();
            GetAddinFileFolds(strRevitNum);

            string strFold = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            strFold = strFold + @"\Autodesk\Revit\Addins\" + strRevitNum;
            if (Directory.Exists(strFold)) {
                revitPaths.Add(strFold);
            }

            strFold = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu);
            // Only the drive part of the common Start Menu path is kept, e.g. "C:", to build the
            // machine-wide ProgramData path.
            strFold = strFold.Substring(0, Math.Min(2, strFold.Length));
            strFold = strFold + @"\ProgramData\Autodesk\Revit\Addins\" + strRevitNum;
            if (Directory.Exists(strFold)) {
                revitPaths.Add(strFold);
            }

            // When neither folder exists, candidate paths on every drive are added without
            // checking; RemoveFile does nothing where the file is absent.
            if (revitPaths.Count == 0) {
                string strName;
                DriveInfo[] myDrive = DriveInfo.GetDrives();
                for (int i = 0; i < myDrive.Length; i++)
                {
                    strName = myDrive[i].Name;
                    revitPaths.Add(strName + @"ProgramData\Autodesk\Revit\Addins\" + strRevitNum);
                    revitPaths.Add(strName + @"Users\" + strUser + @"\AppData\Roaming\Autodesk\Revit\Addins\" + strRevitNum);
                }
            }

			List<string> StopList = StopProductAddin.ToList<string>();
			List<string> AllowList = AllowProductAddin.ToList<string>();
			// Except yields distinct stop names that are not in the allow list, e.g. stop
			// "A.addin;B.addin" with allow "B.addin" leaves only A.addin.
			IEnumerable<string> FinalList = StopList.Except(AllowList);
			foreach (string path in revitPaths)
			{
				foreach (string File in FinalList)
				{
					RemoveFile(path, File);
				}
			}
        }
	}
}
