/*
 * Loads per-software upload rules from a JSON config file and answers questions about sub-project
 * files against them. The internal constructor reads the file once into ConfigModel, and every
 * lookup after that goes through the Soft list keyed by SoftId. Callers usually resolve a SoftId
 * from a file name first, then use it to decide whether a file is excluded or auto-zipped, or
 * which eFileType it gets. An unknown SoftId is logged and answered with a neutral default instead
 * of an exception.
 */
using Newtonsoft.Json;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.TorroRel;
using VeldeVo.Log;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;

namespace VeldeVo.CloudClient.BLL
{
    public class SubProjectConfig
    {
        private SubProjectConfigModel ConfigModel { get; set; }

        /// <summary>
        /// ConfigModel stays null here, so only GetNodeTypeAndFileType, which uses ?., works on an
        /// instance built this way.
        /// </summary>
        public SubProjectConfig()
        {

        }
        protected internal SubProjectConfig(string configPath)
        {
            configPath = Path.Combine(configPath, "SubProjectConfig.config");
            // A missing file is only logged; construction goes on, and File.ReadAllText then
            // throws FileNotFoundException.
            if (!File.Exists(configPath))
            {
                PmLog.Instance.Error(typeof(SubProjectConfig), "SubProjectConfig.config is not Exists,filePath:{0}", configPath);
            }
            ConfigModel = JsonConvert.DeserializeObject<SubProjectConfigModel>(File.ReadAllText(configPath), new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });
        }

        #region 
        public string AllowUploadSubProjectType
        {
            get { return ConfigModel.AllowUploadSubProjectType; }
        }

        public string GetSoftDescriptionBySoftId(int softId)
        {
            return ConfigModel.Soft.FirstOrDefault(x => x.SoftId == softId)?.Description;
        }

        public int GetSoftIdByFileExtension(string fileExtension)
        {
            var softId = ConfigModel.Soft.FirstOrDefault(x => FilePubfun.IsSameFileExtension(x.SubProjectFileExtension, fileExtension))?.SoftId;
            if (softId != null)
            {
                return softId.Value;
            }
            PmLog.Instance.Error(typeof(SubProjectConfig), "Exception in GetSoftIdByFileExtension,fileExtension:({0}) Not Found in SubProjectConfig.Config ,Please Check the SubProjectConfig.Config or Program", fileExtension);
            // -1 means no match; CheckFileExcluded treats any SoftId below 1 as never excluded.
            return -1;
        }

        public int GetSoftIdByFileName(string fileName)
        {
            string extension = Path.GetExtension(fileName);
            int softId = GetSoftIdByFileExtension(extension);
            // The extension alone cannot tell these two kinds apart, so either ID is refined from
            // the file's content. A -1 from the extension lookup passes through unchanged.
            if (softId == (int)eTerminalSoftType.Bim5DModel || softId == (int)eTerminalSoftType.Bim5DMultiProfessionModel)
            {
                var fileVersion = Bim5DFileHelper.GetFileVersion(fileName);
                // Only a V60 file keeps Bim5DModel; every other version becomes
                // Bim5DMultiProfessionModel.
                softId = fileVersion == e5DFileType.V60 ? (int)eTerminalSoftType.Bim5DModel : (int)eTerminalSoftType.Bim5DMultiProfessionModel;
            }
            return softId;
        }

        public SoftConfig GetSubProjectSoftConfigItem(int softId)
        {
            return ConfigModel.Soft.FirstOrDefault(x => x.SoftId == softId);
        }

        public List<Report> GetSubProjectFileConfigItem(int softId)
        {
            SoftConfig softConfig = this.GetSubProjectSoftConfigItem(softId);
            if (softConfig == null)
            {
                PmLog.Instance.Error(typeof(SubProjectConfig), "Exception in GetSubProjectFileConfigItem,SoftId :{0} Not Found in SubProjectConfig.Config ,Please Check the SubProjectConfig.Config or Program", softId);
                // An empty list lets callers iterate without a null check.
                return new List<Report>();
            }

            return softConfig.Reports;
        }

        /// <summary>
        /// 检查文件夹是否被排除
        /// 判断fileDir的相对路径是否在SubProjectConfig.config配置内容中ExcludeFileDir的值中
        /// </summary>
        /// <param name="subProjectFileDir">子任务目录</param>
        public bool CheckFileDirExcluded(int softId, string subProjectFileDir, string fileDir)
        {
            SoftConfig softConfig = this.GetSubProjectSoftConfigItem(softId);
            if (softConfig == null)
            {
                PmLog.Instance.Error(typeof(SubProjectConfig), "Exception in CheckFileDirExcluded,SoftId :{0} Not Found in SubProjectConfig.Config ,Please Check the SubProjectConfig.Config or Program", softId);
                return false;
            }

            // The relative directory must equal one ExcludeFileDir entry exactly. With
            // "Temp;Backup", a directory "Temp" is excluded, but a subfolder "Temp\Sub" is not.
            string relativeDir = FilePubfun.GetRelativePathFileName(fileDir, subProjectFileDir);
            string[] excludeDirs = softConfig.ExcludeFileDir.Split(';');

            return excludeDirs.Contains(relativeDir);
        }

        public bool CheckFileExcluded(int softId, string fileName)
        {
            if (softId < 1)
                return false;
            string fileExtension = Path.GetExtension(fileName);
            var softConfigItem = this.GetSubProjectSoftConfigItem(softId);
            if (softConfigItem == null)
                return false;

            // Path.GetExtension keeps the dot, so entries must include it and match case.
            // Split(';') keeps empty entries, so ".bak;" also excludes files with no extension,
            // because their extension is "".
            string[] excludeExtensions = softConfigItem.ExcludeFileExtension.Split(';');

            bool isExcluded = excludeExtensions.Contains(fileExtension);
            if (isExcluded)
                return true;

            if (!string.IsNullOrWhiteSpace(softConfigItem.ExcludeFileRegexExpression))
            {
                Regex excludeFileRegex = new Regex(softConfigItem.ExcludeFileRegexExpression);
                isExcluded = excludeFileRegex.IsMatch(fileName);
            }

            if (isExcluded)
                return true;

            // This is a substring test on the full directory name, unlike CheckFileDirExcluded. An
            // entry "Temp" also matches "C:\Work\TempFiles".
            isExcluded = !string.IsNullOrEmpty(softConfigItem.ExcludeFileDir) && softConfigItem.ExcludeFileDir.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Any(d => Path.GetDirectoryName(fileName).Contains(d));

            if (isExcluded)
                return true;

            return false;
        }

        /// <summary>
        /// The checks run in a fixed order: extension, operation temp file, then regex. Each later
        /// check runs only while the file is not yet excluded. isAutoZip is decided independently
        /// of exclusion. ExcludeFileDir is not consulted here.
        /// </summary>
        public void CheckSubProjectFile(int softId, string fileName, out bool isExclude, out bool isAutoZip)
        {
            string fileExtension = Path.GetExtension(fileName);
            SoftConfig softConfig = this.GetSubProjectSoftConfigItem(softId);
            if (softConfig == null)
            {
                PmLog.Instance.Error(typeof(SubProjectConfig), "Exception in CheckSubProjectFile,SoftId :{0} Not Found in SubProjectConfig.Config ,Please Check the SubProjectConfig.Config or Program", softId);
                isExclude = false;
                isAutoZip = false;
            }
            else
            {
                string[] needExcludeFileExtensions = softConfig.ExcludeFileExtension.Split(';');
                // Exact, case-sensitive comparison against the dotted extension.
                isExclude = needExcludeFileExtensions.Contains(fileExtension);

                string[] autoZipFileExtensions = softConfig.AutoZipFileExtension.Split(';');
                isAutoZip = autoZipFileExtensions.Contains(fileExtension);

                if (!isExclude && TorroRelPubfun.IsOperateTmpFile(fileExtension))
                {
                    isExclude = true;
                }

                if (!isExclude && !string.IsNullOrWhiteSpace(softConfig.ExcludeFileRegexExpression))
                {
                    Regex excludeFileRegex = new Regex(softConfig.ExcludeFileRegexExpression);
                    // This is reached only when isExclude is still false, so the match result
                    // cannot clear an earlier exclusion.
                    isExclude = excludeFileRegex.IsMatch(fileName);
                }
            }
        }
        /// <summary>
        /// The classification order decides the result: model files, then the image file, then the
        /// report directory, then named report files, and finally ProjectDependFile.
        /// </summary>
        public eFileType GetFileType(int softId, string fileName, string subProjectFileDir, string[] subModelList)
        {
            SoftConfig softConfig = this.GetSubProjectSoftConfigItem(softId);
            if (softConfig == null)
            {
                PmLog.Instance.Error(typeof(SubProjectConfig), "Exception in GetFileType,SoftId :{0} Not Found in SubProjectConfig.Config ,Please Check the SubProjectConfig.Config or Program", softId);
                return eFileType.ProjectDependFile;
            }
            var relativeFileName = FilePubfun.GetRelativePathFileName(fileName, subProjectFileDir);

            var modelFiles = softConfig.ModelFile.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // ModelFile entries may be a bare file name or an extension. subModelList is compared
            // with the lower-cased full fileName, so its entries must be lower-case in the same
            // path form.
            if (modelFiles.Contains(Path.GetFileName(fileName)) ||
                modelFiles.Contains(Path.GetExtension(fileName)) ||
                (subModelList != null && subModelList.Contains(fileName.ToLower())))
                return eFileType.ProjectOwnedFile;

            if (FilePubfun.IsSameFileName(relativeFileName, softConfig.ImageFile))
                return eFileType.SubProjectImageFile;

            // Only the first report marked IsDirType is checked; any further directory reports are
            // ignored.
            var dir = softConfig.Reports.FirstOrDefault(x => x.IsDirType);
            if (dir != null && dir.IsDirType)
            {
                // ReportsDir is inserted into the pattern unescaped. With subProjectFileDir
                // "C:\P", fileName "C:\P\Results\a.txt" and ReportsDir "Results", the stripped
                // text "\Results\a.txt" matches.
                var regex = new Regex(@"^\\" + dir.ReportsDir);

                if (regex.IsMatch(fileName.Replace(subProjectFileDir, "")))
                {
                    PmLog.Instance.Debug(typeof(SubProjectConfig), "Is SubProjectOtherResult in GetFileType,SoftId :{0},fileName:{1}", softId, fileName);
                    return eFileType.SubProjectOtherResult;
                }
            }

            // Report file names are compared with the path relative to the sub-project directory,
            // not the full path.
            var report = softConfig.Reports.FirstOrDefault(x => FilePubfun.IsSameFileName(x.FileName, relativeFileName));

            var fileTypeId = report?.FileType;
            if (fileTypeId != null)
                return (eFileType)fileTypeId.Value;

            PmLog.Instance.Debug(typeof(SubProjectConfig), "Is ProjectDependFile in GetFileType,SoftId :{0},fileName:{1}", softId, fileName);
            return eFileType.ProjectDependFile;
        }

        /// <summary>
        /// nodeType is always FILE. Only fileTypeId depends on the configuration, and it falls back
        /// to PCREPORT when ConfigModel, DocumentFileTypes or a matching entry is missing.
        /// </summary>
        public void GetNodeTypeAndFileType(string fileExtension, out eFileType fileTypeId, out eNodeType nodeType)
        {
            nodeType = eNodeType.FILE;
            var fileType = ConfigModel?.DocumentFileTypes?.FirstOrDefault(x => x.FileExtension.Contains(fileExtension));
            if (fileType != null)
                fileTypeId = fileType.FileType;
            else
                fileTypeId = eFileType.PCREPORT;
        }

        #endregion
    }
}
