/*
 * Builds the list of Revit project templates for one Revit version from the DefaultTemplate entry
 * in that version's Revit.ini, resolving relative paths against RevitFold and adding a bundled
 * HiBIM template when the list has none. RetFileData pairs a display name, returned by ToString
 * for list controls, with a full path; GetTempletData builds one for a single file chosen by the
 * user.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VeldeVo.MainModel.StartUI
{
    //
    // rte样板文件相关数据
    //
    class RetFileData
    {
        // 文件名称
        public string Name { get; set; }
        // 文件全名
        public string FullFileName { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    //
    // rte样板文件维护
    //
    class RteFileUtil
    {
        // ini配置文档下的节点
        static private readonly string kSection = "DirectoriesCHS";

        // rte文件夹
        static public string RevitFold { get; set; }

        //
        // 获取样板数据
        //
        static public RetFileData GetTempletData(string strFileName)
        {
            // Returns null for an empty name or a file that does not exist.
            if (string.IsNullOrEmpty(strFileName))
            {
                return null;
            }

            if (File.Exists(strFileName))
            {
                RetFileData retData = new RetFileData()
                {
                    FullFileName = strFileName,
                    Name = Path.GetFileNameWithoutExtension(strFileName),
                };

                return retData;
            }

            return null;
        }

        //
        // 获取样板文件
        // strRevitNum：RevitNums值，如2016
        // strFamilyTemplatePath：查找族样板放置的文件夹
        //
        static public  List<RetFileData> GetRevitTempletSet(string strRevitNum, ref string strFamilyTemplatePath)
        {
            List<RetFileData> retDataSet = new List<RetFileData>();

            // No Revit.ini for the version gives an empty list, not null.
            string retIniFile = GetRevitIniFile(strRevitNum);
            if (string.IsNullOrEmpty(retIniFile)) {
                return retDataSet;
            }

            // 读取ini配置文档
            IniFile iniFile = new IniFile(retIniFile);
            // 获取对应节点下的字段数据
            // 如果没有修改过样板列表，就不处理了
            string strFileList = iniFile.ReadString(kSection, "DefaultTemplate");
            if (string.IsNullOrEmpty(strFileList)) { 
                return retDataSet; 
            }

            // DefaultTemplate is read as comma-separated name=path pairs, e.g.
            // "结构样板=C:\T\s.rte,Other=rel\o.rte"; entries without '=' or with nothing before it are
            // skipped.
            string[] fileSubList = strFileList.Split(',');
            bool bNoPmsSx = true;
            foreach (string strFile in fileSubList)
            {
                // 解析
                int nPos = strFile.IndexOf("=");
                if (nPos <= 0)
                {
                    continue;
                }

                RetFileData data = new RetFileData()
                {
                    Name = strFile.Substring(0, nPos).Trim(),
                    FullFileName = strFile.Substring(nPos + 1).Trim(),
                };

                if (IsValid(ref data))
                {
                    // Records whether any valid entry already has HiBIM in its name; only then is
                    // the bundled template left out.
                    if (bNoPmsSx && data.Name.Contains("HiBIM")){
                        bNoPmsSx = false;
                    }

                    if (data.Name == "结构样板")
                    {
                        // The folder of the entry named 结构样板 is passed back through the ref
                        // parameter as the browse folder; with several such entries the last one
                        // wins.
                        strFamilyTemplatePath = Path.GetDirectoryName(data.FullFileName);
                    }
                    retDataSet.Add(data);
                }
            }

            if (bNoPmsSx) {
                // For version 2016 this looks for SysData\HiBIM样板2016.rte under
                // SettingPath.GetSysDataPath and adds it only if the file exists.
                string strFileName = string.Format("SysData\\HiBIM样板{0}.rte", strRevitNum);
                string strHiBIMTemplate = Path.Combine(SettingPath.GetSysDataPath, strFileName);
                if (File.Exists(strHiBIMTemplate)) {
                    RetFileData data = new RetFileData()
                    {
                        Name = "HiBIM样板",
                        FullFileName = strHiBIMTemplate,
                    };
                    retDataSet.Add(data);
                }
            }

            return retDataSet;
        }

        static private bool IsValid(ref RetFileData data)
        {
            string strFile = data.FullFileName;
            bool bExist = CheckFilePath(ref strFile);

            if (bExist)
            {
                // The entry's path is replaced by the resolved one, so callers get absolute paths
                // for relative entries.
                data.FullFileName = strFile;
            }
            return bExist;
        }

        static bool CheckFilePath(ref string strFile)
        {
            // 文件存在，直接返回
            if (File.Exists(strFile))
            {
                return true;
            }

            // 查找路径的正确性
            string strNewPath = CombineRelative(strFile);
            if (File.Exists(strNewPath))
            {
                strFile = strNewPath;
                return true;
            }

            // An existing directory at the resolved location, which for absolute paths is the path
            // itself, is also accepted.
            if (Directory.Exists(strNewPath))
            {
                strFile = strNewPath;
                return true;
            }
            return false;
        }

        static bool CheckFoldPath(ref string strFold)
        {
            // 文件夹存在，直接返回
            if (Directory.Exists(strFold))
            {
                return true;
            }

            // 查找路径的正确性
            string strNewPath = CombineRelative(strFold);
            if (Directory.Exists(strNewPath))
            {
                strFold = strNewPath;
                return true;
            }
            return false;
        }

        //
        // 开始处理相对路径
        //
        static string CombineRelative(string strFileFold)
        {
            // Any ':' counts as a drive letter and the string is returned unchanged.
            if (strFileFold.Contains(":"))
            {// 包含盘符，说明是绝对路径
                return strFileFold;
            }

            // Resolution follows Uri rules: with RevitFold "C:\Revit\" and "Templates\a.rte" the
            // result is "C:\Revit\Templates\a.rte"; without the trailing separator the last folder
            // of RevitFold would be replaced.
            Uri baseUri = new Uri(RevitFold, UriKind.Absolute);
            Uri subUri = new Uri(strFileFold, UriKind.Relative);

            Uri finalUri = new Uri(baseUri, subUri);
            return finalUri.LocalPath;
        }

        // $"AppData\Roaming\Autodesk\Revit\Autodesk Revit {strRevitNum}\Revit.ini"
        static string GetRevitIniFile(string strRevitNum)
        {
            string strFold = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string strFile = string.Format("Autodesk Revit {0}", strRevitNum);
            string retIniFile = Path.Combine(strFold, @"Autodesk\Revit", strFile, "Revit.ini");
            if (string.IsNullOrEmpty(retIniFile))
            {
                return null;
            }

            // Returns null when the ini file is missing, which the caller treats as no templates.
            if (File.Exists(retIniFile))
            {
                return retIniFile;
            }
            return null;
        }
    }
}
