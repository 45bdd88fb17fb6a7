/*
 * Prepares and launches Revit from a start window. It installs the HiBIM add-in manifest into
 * per-version Revit add-in folders, merges bundled keyboard shortcuts into the user's Revit
 * shortcuts file, keeps a most-recent-first project list and starts Revit.exe with an optional
 * file. SaveOpenFileSet is the main path: it sets SettingPath flags, rewrites and copies the
 * manifest for the chosen version, prepares shortcuts, updates and saves the recent list, starts
 * Revit, then hides and closes the window. OpenProjectDialog and OpenNewProjectDialog supply the
 * file or save path that callers pass on. State is shared through static SettingPath values and
 * the instance list _recentOpenProjectStr.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using VeldeVo.MainModel.StartForm;
using System.Windows;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;

namespace VeldeVo.MainModel.StartUI
{
	internal class MainWindowCmdManager
	{
		public delegate void NewThread();

		public delegate void SaveRecentProjectHandle(List<string> recentStr, string strRevitNum);

		private delegate void SetAddinHandle();

		private List<string> _recentOpenProjectStr;

		/// <summary>
		/// Nothing in this class assigns it, so IsHiBIM reads true.
		/// </summary>
		private bool _softIsHiBIM = true;

		/// <summary>
		/// Entries carry the leading dot and are compared exactly and case-sensitively, so ".RVT"
		/// does not match.
		/// </summary>
		private List<string> _fileType = new List<string> { ".rvt", ".rfa", ".adsk", ".rte" };

		public bool IsHiBIM
		{
			get
			{
				return _softIsHiBIM;
			}
		}

		public static string SoftName
		{
			get
			{
				// Gives the executing assembly's file name without extension, e.g.
				// "C:\App\Start.exe" yields "Start".
				string location = Assembly.GetExecutingAssembly().Location;
				return Path.GetFileNameWithoutExtension(location);
			}
		}

		public static string GetLastSelectedVersion()
		{
			string productName = SettingPath.ProductName;
			// Only an exact "Autodesk Revit 20dd" passes. Substring(Length - 10) on "Autodesk
			// Revit 2016" (19 chars) starts at index 9 and returns "Revit 2016". Any other name
			// gives "".
			if (Regex.IsMatch(productName, "^Autodesk Revit [2][0][0-9][0-9]$"))
			{
				return productName.Substring(productName.Length - 10);
			}
			return "";
		}

		public string TakeRevitExe()
		{
			try
			{
				// Always returns string.Empty. A chosen path is stored in
				// SettingPath.RevitStartPath instead. The dialog runs on a separate STA thread
				// that is not awaited, so the setting may still be unchanged when this returns.
				if (MessageBox.Show("当前未找到Revit执行路径！先确认是否已经成功安装过Revit并激活过，确认安装的话请手动选择Revit文件:", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question)== MessageBoxResult.OK)
				{
					Thread thread = new Thread(delegate()
					{
						OpenFileDialog openFileDialog = new OpenFileDialog();
						if (openFileDialog.ShowDialog() == DialogResult.OK)
						{
							SettingPath.RevitStartPath = openFileDialog.FileName;
						}
					});
					thread.SetApartmentState(ApartmentState.STA);
					thread.Start();
				}
				return string.Empty;
			}
			catch (Exception ex)
			{
				MessageBox.Show("当前操作出现异常！错误信息:" + ex.Message);
				return string.Empty;
			}
		}

		public void DelSysName()
		{
			string userName = Environment.UserName;
			// Only the Revit 2016 per-user add-in folder under C:\Users is touched; absent files
			// are skipped.
			string zenveAddinFile = "C:\\Users\\" + userName + "\\AppData\\Roaming\\Autodesk\\Revit\\Addins\\2016\\ZenveBexBim_Revit.addin";
			string modelExportAddinFile = "C:\\Users\\" + userName + "\\AppData\\Roaming\\Autodesk\\Revit\\Addins\\2016\\PMModelExport.addin";
			if (File.Exists(zenveAddinFile))
			{
				File.Delete(zenveAddinFile);
			}
			if (File.Exists(modelExportAddinFile))
			{
				File.Delete(modelExportAddinFile);
			}
		}

		public void SetClearState(bool isClearMode)
		{
			// Clear mode removes HiBIM.addin for every supported version, and the other mode
			// installs it; IsRevitLoadMenu stores the inverse of the flag.
			if (isClearMode)
			{
				DeleteAddIn();
			}
			else
			{
				IniAddin();
			}
			SettingPath.IsRevitLoadMenu = !isClearMode;
		}

		public static void IniAddin()
		{
			// The delegate is invoked synchronously right after it is built, so all work runs on
			// the caller's thread.
			SetAddinHandle setAddinHandle = delegate
			{
				string[] getSupportRevitVersion = SettingPath.GetSupportRevitVersion;
				try
				{
                    string addinFile = Path.Combine(SettingPath.GetSysDataPath, $"AddIn/HiBIM.addin");
                    if (File.Exists(addinFile))
					{
						foreach (string revitVersion in getSupportRevitVersion)
						{
							// Path.Combine with one argument only returns the concatenation, so
							// GetRevitAddminPath must end with a separator. Versions without an
							// add-in folder are skipped.
							if (!Directory.Exists(Path.Combine(SettingPath.GetRevitAddminPath + revitVersion)))
							{
								continue;
							}
							XmlDocument xmlDocument = new XmlDocument();
							xmlDocument.XmlResolver = null;
							xmlDocument.Load(addinFile);
							XmlElement documentElement = xmlDocument.DocumentElement;
							XmlNodeList xmlNodeList = documentElement.SelectNodes("/RevitAddIns/AddIn");
							foreach (XmlElement item in xmlNodeList)
							{
								// Each AddIn's Assembly path is cut to the text after its last
								// backslash and re-rooted under SysDataPath\<version>\, e.g.
								// "X:\old\HiBIM.dll" with 2019 becomes
								// "<SysDataPath>\2019\HiBIM.dll". An AddIn without an Assembly
								// element throws and the catch shows it.
								string innerText = item.GetElementsByTagName("Assembly")[0].InnerText;
								string assemblyFileName = innerText.Substring(innerText.LastIndexOf("\\") + 1);
                                item.GetElementsByTagName("Assembly")[0].InnerText = Path.Combine(SettingPath.GetSysDataPath, $"{revitVersion}\\" + assemblyFileName);
                            }
                            // The shared source manifest is saved in place before copying, so it
                            // keeps the paths of the last version handled. Reloading it per
                            // version still works because only the file-name part is reused.
                            xmlDocument.Save(addinFile);
							File.Copy(addinFile, Path.Combine(SettingPath.GetRevitAddminPath + revitVersion, "HiBIM.addin"), overwrite: true);
						}
					}
					else
					{
						MessageBox.Show("当前文件夹下不存在addIn文件，请先确认！");
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("出错了！错误信息:" + ex.Message);
				}
			};
			setAddinHandle();
		}

		/// <summary>
		/// Same rewrite and copy as IniAddin for one version. If that version's add-in folder is
		/// absent, nothing happens and no message is shown.
		/// </summary>
		public static void IniCurrentVersionsAddin(string revitNum)
		{
			SetAddinHandle setAddinHandle = delegate
			{
				try
				{
                    string addinFile = Path.Combine(SettingPath.GetSysDataPath, $"AddIn/HiBIM.addin");
                    if (File.Exists(addinFile))
					{
						if (Directory.Exists(Path.Combine(SettingPath.GetRevitAddminPath + revitNum)))
						{
							XmlDocument xmlDocument = new XmlDocument();
							xmlDocument.XmlResolver = null;
							xmlDocument.Load(addinFile);
							XmlElement documentElement = xmlDocument.DocumentElement;
							XmlNodeList xmlNodeList = documentElement.SelectNodes("/RevitAddIns/AddIn");
							foreach (XmlElement item in xmlNodeList)
							{
								string innerText = item.GetElementsByTagName("Assembly")[0].InnerText;
								string assemblyFileName = innerText.Substring(innerText.LastIndexOf("\\") + 1);
                                item.GetElementsByTagName("Assembly")[0].InnerText = Path.Combine(SettingPath.GetSysDataPath, $"{revitNum}\\" + assemblyFileName);
                            }
                            xmlDocument.Save(addinFile);
							File.Copy(addinFile, Path.Combine(SettingPath.GetRevitAddminPath + revitNum, "HiBIM.addin"), overwrite: true);
						}
					}
					else
					{
						MessageBox.Show("当前文件夹下不存在addIn文件，请先确认！");
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("出错了！错误信息:" + ex.Message);
				}
			};
			setAddinHandle();
		}

		public void DeleteAddIn()
		{
			string[] getSupportRevitVersion = SettingPath.GetSupportRevitVersion;
			try
			{
				string revitAddminPath = SettingPath.GetRevitAddminPath;
				foreach (string revitVersion in getSupportRevitVersion)
				{
                    // Any deletion error ends the loop, so later versions keep their manifest.
                    if (File.Exists(Path.Combine(revitAddminPath + revitVersion + "\\HiBIM.addin")))
					{
						File.Delete(Path.Combine(revitAddminPath + revitVersion + "\\HiBIM.addin"));
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("出错了！错误信息:" + ex.Message);
			}
		}

		public static void IniDirectory(string floderName)
		{
			if (!Directory.Exists(floderName))
			{
				Directory.CreateDirectory(floderName);
			}
		}

		public static List<string> ConvertStringToList(string str)
		{
			List<string> list = new List<string>();
			// Empty pieces are kept: "a;;b" gives ["a","","b"] and "" gives [""].
			string[] pieces = str.Split(';');
			for (int i = 0; i < pieces.Length; i++)
			{
				list.Add(pieces[i]);
			}
			return list;
		}

		/// <summary>
		/// Null or empty entries are skipped and the rest trimmed. The separator depends on the
		/// index, not on what follows, so ["a","b",""] yields "a;b;".
		/// </summary>
		public static string ConvertListToString(List<string> condition)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < condition.Count; i++)
			{
				if (!string.IsNullOrEmpty(condition[i]))
				{
					if (i == condition.Count - 1)
					{
						stringBuilder.Append(condition[i].Trim());
					}
					else
					{
						stringBuilder.Append(condition[i].Trim() + ";");
					}
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The getter lazily creates the list, so it returns an empty list rather than null even
		/// after null is assigned.
		/// </summary>
		public List<string> RecentOpenProjectStr
		{
			get
			{
				if (_recentOpenProjectStr == null)
				{
					_recentOpenProjectStr = new List<string>();
				}
				return _recentOpenProjectStr;
			}
			set
			{
				_recentOpenProjectStr = value;
			}
		}

		public bool CanOpenFile(string strFile)
		{
			string extension = Path.GetExtension(strFile);
			// True only when the extension is listed and the file exists.
			if (_fileType.Exists((string x) => x == extension) && File.Exists(strFile))
			{
				return true;
			}
			return false;
		}

		public void CheckOpenFile(string fileName, string strRevitNum, Window win)
		{
			// fileName must be non-null for LastIndexOf. A dot at index 0, or no dot at all,
			// returns silently.
			int dotIndex = fileName.LastIndexOf(".");
			if (!string.IsNullOrWhiteSpace(fileName) && 0 < dotIndex)
			{
				// Takes the text from the last dot, e.g. "C:\a\b.rvt" gives ".rvt". File existence
				// is not checked here; SaveOpenFileSet starts Revit without a file if it is
				// missing.
				string value = fileName.Substring(dotIndex, fileName.Length - dotIndex);
				if (_fileType.Contains(value))
				{
					SaveOpenFileSet(isNewProject: false, fileName, "2", isRevitLoadMenu: true, strRevitNum, win);
				}
				else
				{
					MessageBox.Show("无法打开当前文件！当前文件不存在或文件格式不正确！(后缀名以.rvt;.rfa;.adsk;.rte结尾)");
				}
			}
		}

		public static bool OpenNewProjectDialog(string strRevitNum, out string templateFile, out string savePath)
		{
			string revitStartPath = SettingPath.RevitStartPath;
			// The Revit folder is the start path with "Revit.exe" removed. int.Parse below throws
			// on a non-numeric version.
			RteFileUtil.RevitFold = revitStartPath.Replace("Revit.exe", "");
			SelectRteForm selectRteForm = new SelectRteForm();
			selectRteForm.CurRevitVersion = int.Parse(strRevitNum);
			if (selectRteForm.ShowDialog() != DialogResult.OK)
			{
				savePath = null;
				templateFile = null;
				return false;
			}
			// If the save dialog is later cancelled, templateFile keeps this value while savePath
			// is null and the result is false.
			templateFile = selectRteForm.TemplateFile;

			string projectLibraryFolder = Path.Combine(SettingPath.GetSysDataPath, $"工程库\\Revit{strRevitNum}");
			IniDirectory(projectLibraryFolder);
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Title = "选择存储地址";
			saveFileDialog.Filter = "项目文件|*.rvt;";
			saveFileDialog.InitialDirectory = projectLibraryFolder;
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				string fileName = saveFileDialog.FileName;
				string absolutePath = GetFileNameOfAbsolutePath(fileName);
				// The project name is the text before the first dot, so "My.Proj.rvt" gives "My".
				string projectName = absolutePath.Split('.')[0];
				DirectoryInfo parent = new DirectoryInfo(saveFileDialog.FileName).Parent;
				// A file saved into a folder with a different name is moved into a subfolder named
				// after the project. "D:\Lib\Tower.rvt" becomes "D:\Lib\Tower\Tower.rvt" and
				// creates D:\Lib\Tower, while "D:\Lib\Tower\Tower.rvt" stays as chosen.
				if (!string.IsNullOrEmpty(parent.Name) && parent.Name != projectName)
				{
					Directory.CreateDirectory(Path.Combine(parent.FullName, projectName));
					savePath = Path.Combine(parent.FullName, $"{projectName}\\{absolutePath}");
				}
				else
				{
					savePath = Path.Combine(parent.FullName, absolutePath);
				}
				return true;
			}
			savePath = null;
			return false;
		}

		public static bool CheckAskOpenFile(string strRevitNum, string strFile, Window owner)
		{
			int revitVersion = int.Parse(strRevitNum);
			int openVersion = 2016;
			// 2016 is only an initial value for the ref argument. When the version check returns
			// false, the file is allowed without any prompt.
			if (RvtFileVersion.CheckRteFileVersion(strFile, ref openVersion))
			{
				// Example with Revit 2020: a 2021 file is refused, and a 2018 file opens only
				// after the user answers Yes.
				if (openVersion > revitVersion)
				{
					MessageBox.Show(owner, $"该文件版本太高，请使用Revit{openVersion}打开！");
					return false;
				}
				if (openVersion < revitVersion)
				{
					string message = $"文件由Revit{openVersion}创建，用Revit{revitVersion}打开可能需较长时间升级模型，是否继续？";
					if (MessageBox.Show(owner, message, "evrotro", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
					{
						return false;
					}
				}
			}
			return true;
		}

		public static bool OpenProjectDialog(Window owner, string strRevitNum, out string fileName)
		{
			fileName = null;
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.FileName = "";
			openFileDialog.Title = "打开项目";
			openFileDialog.Filter = "所有受支持的文件|*.rvt;*.rfa;*.adsk;*.rte|项目文件|*.rvt|族文件|*.rfa|Autodesk交换文件|*.adsk|样本文件|*.rte";
			// Starts in the per-version project library folder that OpenNewProjectDialog creates.
			// Cancelling or declining leaves fileName null and returns false.
			openFileDialog.InitialDirectory = Path.Combine(SettingPath.GetSysDataPath, $"工程库\\Revit{strRevitNum}");
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				if (!CheckAskOpenFile(strRevitNum, openFileDialog.FileName, owner))
				{
					return false;
				}
				fileName = openFileDialog.FileName;
				return true;
			}
			return false;
		}

		public static void SetRevitShortcuts(string strRevitNum, string uiXmlName)
		{
			try
			{
				Dictionary<string, string> revitShortcuts = GetRevitShortcuts(uiXmlName);
				string userName = Environment.UserName;
				string shortcutsFile = string.Format("{0}\\Autodesk\\Revit\\Autodesk Revit {1}\\KeyboardShortcuts.xml", Environment.GetEnvironmentVariable("appdata"), strRevitNum);
				if (File.Exists(shortcutsFile))
				{
					XmlDocument xmlDocument = new XmlDocument();
					xmlDocument.XmlResolver = null;
					xmlDocument.Load(shortcutsFile);
					XmlElement documentElement = xmlDocument.DocumentElement;
					XmlNodeList xmlNodeList = documentElement.SelectNodes("/Shortcuts/ShortcutItem");
					// Only commands already present in the user file are changed. Missing keys are
					// appended after "#" unless already a substring, so "WA" plus "WW" becomes
					// "WA#WW"; empty entries get the bundled keys.
					foreach (XmlElement item in xmlNodeList)
					{
						string commandId = item.GetAttribute("CommandId");
						if (!revitShortcuts.ContainsKey(commandId))
						{
							continue;
						}
						string shortcutKeys = item.GetAttribute("Shortcuts");
						if (!string.IsNullOrEmpty(shortcutKeys))
						{
							if (!shortcutKeys.Contains(revitShortcuts[commandId]))
							{
								item.SetAttribute("Shortcuts", shortcutKeys + "#" + revitShortcuts[commandId]);
							}
						}
						else
						{
							item.SetAttribute("Shortcuts", revitShortcuts[commandId]);
						}
					}
					xmlDocument.Save(shortcutsFile);
				}
			}
			catch (Exception ex)
			{
				// Errors go to the caller; SetKeyBoardXml catches and shows them.
				throw ex;
			}
		}

		public static Dictionary<string, string> GetRevitShortcuts(string uiXmlName)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string strPath = Path.Combine(SettingPath.GetSysDataPath, "快捷键/" + uiXmlName);
			// A missing bundle file yields an empty dictionary, and nothing is merged.
			if (File.Exists(strPath))
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(strPath);
				XmlElement documentElement = xmlDocument.DocumentElement;
				XmlNodeList xmlNodeList = documentElement.SelectNodes("/Shortcuts/ShortcutItem");
				foreach (XmlElement item in xmlNodeList)
				{
					string commandId = item.GetAttribute("CommandId");
					string shortcutKeys = item.GetAttribute("Shortcuts");
					// Add throws if the bundle repeats a CommandId.
					dictionary.Add(commandId, shortcutKeys);
				}
			}
			return dictionary;
		}

		private static string GetFileNameOfAbsolutePath(string absolutePath)
		{
			// Splits on backslash only; a path using only forward slashes is returned whole.
			int lastSeparatorIndex = absolutePath.LastIndexOf("\\");
			return absolutePath.Substring(lastSeparatorIndex + 1);
		}

		public void SaveOpenFileSet(bool isNewProject, string fileName, string openRevitMode, bool isRevitLoadMenu, string strRevitNum, Window win, string strTemplate = null)
		{
			try
			{
				SettingPath.IsRevitLoadMenu = isRevitLoadMenu;
				// The manifest and shortcuts are prepared before Revit starts so that launch picks
				// them up.
				IniCurrentVersionsAddin(strRevitNum);
				SettingPath.OpenRevitModel = openRevitMode;
				SetKeyBoardXml(strRevitNum);
				SettingPath.IsNewPMSLProject = isNewProject;
				AddRecentProject(fileName, strRevitNum);

				string dllName = "THSware_uniBIMForRevit.addin;BIMCloud.RAC.addin;CreateUI.addin;HiBIMFamily.addin";
				string path = "";
				AddinFileManager.MoveFile(dllName, path, strRevitNum);
				bool hasTemplate = !string.IsNullOrEmpty(strTemplate);
				bool fileExists = File.Exists(fileName);
				SettingPath.TemplateFile = strTemplate;
				SettingPath.IsHiBIMOpen = true;
				SettingPath.SoftName = SoftName;
				// A template, or a file that does not exist, starts Revit with no file; the
				// template path is only stored in SettingPath.TemplateFile.
				if (fileExists && !hasTemplate)
				{
					OpenRevitFile(fileName);
				}
				else
				{
					OpenRevitFile(string.Empty);
				}
				win.Hide();
				SettingPath.ProductName = "Autodesk Revit " + strRevitNum;
				SaveRecentProjectHandle saveRecentProjectHandle = SaveRecentProject;
				// AddRecentProject already saved the list synchronously. This saves the same list
				// instance again asynchronously through BeginInvoke.
				saveRecentProjectHandle.BeginInvoke(_recentOpenProjectStr, strRevitNum, null, null);
				AddinFileManager.DelayClose();
				win.Close();
			}
			catch (Exception ex)
			{
				// An exception before win.Close leaves the window open with only this message.
				MessageBox.Show("出错了:" + ex.Message , "evrotro", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		private static void SetKeyBoardXml(string strRevitNum)
		{
			try
			{
				string revitUserFolder = $"{Environment.GetEnvironmentVariable("appdata")}\\Autodesk\\Revit\\Autodesk Revit {strRevitNum}";
				string shortcutsFile = $"{Environment.GetEnvironmentVariable("appdata")}\\Autodesk\\Revit\\Autodesk Revit {strRevitNum}\\KeyboardShortcuts.xml";
				if (!Directory.Exists(revitUserFolder))
				{
					Directory.CreateDirectory(revitUserFolder);
				}
				if (!File.Exists(shortcutsFile))
				{
					// A new shortcuts file is copied from the default and merged once. An existing
					// file is merged only while the per-version flag is set, and the flag is then
					// cleared so the merge runs once.
					File.Copy(SettingPath.KeyboardShortcutsPath, shortcutsFile, overwrite: true);
					SetRevitShortcuts(strRevitNum, "RevitShortcutsSetting.xml");
				}
				else if (SettingPath.GetLoadPMShortcutsSetting(strRevitNum))
				{
					SetRevitShortcuts(strRevitNum, "RevitShortcutsSetting.xml");
					SettingPath.SetLoadPMShortcutsSetting(strRevitNum, loadShortcuts: false);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("复制快捷键出错!" + ex.Message + "--分隔--" + ex.StackTrace, "evrotro", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		public void SaveRecentProject(List<string> recentProjectString, string strRevitNum)
		{
			// Index 0 is the most recent entry; an empty list throws here.
			SettingPath.OpenProject = recentProjectString[0];
			SettingPath.SetRecentProjectStringByVersion(strRevitNum, ConvertListToString(recentProjectString));
		}

		private void AddRecentProject(string text, string strRevitNum)
		{
			if (_recentOpenProjectStr == null)
			{
				_recentOpenProjectStr = new List<string>();
			}
			// A repeat entry is removed so that it moves to the front rather than appearing twice.
			if (_recentOpenProjectStr.Count((string x) => x == text) > 0)
			{
				_recentOpenProjectStr.Remove(text);
			}
			// Trimming runs only above the limit and before the insert. With a limit of 5, a
			// 5-item list grows to 6, and a 6-item list drops index 4 and returns to 6, so the
			// list settles at limit + 1.
			if (_recentOpenProjectStr.Count > SettingPath.GetRecentProjectCount)
			{
				_recentOpenProjectStr.RemoveAt(SettingPath.GetRecentProjectCount - 1);
			}
			_recentOpenProjectStr.Insert(0, text);
			SaveRecentProject(_recentOpenProjectStr, strRevitNum);
		}

		public static Process OpenRevitFile(string filePath)
		{
			try
			{
				Process process = new Process();
				// RevitStartPath may be either the exe itself or its folder. The file argument is
				// quoted so that paths with spaces stay one argument.
				process.StartInfo.FileName = (SettingPath.RevitStartPath.Contains("Revit.exe") ? SettingPath.RevitStartPath : Path.Combine(SettingPath.RevitStartPath, "Revit.exe"));
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.CreateNoWindow = true;
				if (!string.IsNullOrEmpty(filePath))
				{
					process.StartInfo.Arguments = $"{"\""}{filePath}{"\""}";
				}
				process.Start();
				return process;
			}
			catch (Exception ex)
			{
				MessageBox.Show($"启动Revit失败。Revit执行路径为:{SettingPath.RevitStartPath};打开文件路径为:{filePath};错误信息为:{ex.Message}");
			}
			// Returned only after a failed start and its message; SaveOpenFileSet ignores the
			// result either way.
			return null;
		}
	}
}
