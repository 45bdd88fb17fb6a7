/*
 * Plain data classes holding the sub-project configuration: which sub-project types may be
 * uploaded, how file extensions map to eFileType, and per-software settings such as exclusions,
 * auto-zip extensions and report definitions. They carry no logic of their own.
 */
using System.Collections.Generic;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    public class SubProjectConfigModel
    {
        public string AllowUploadSubProjectType { get; set; }
        public List<DocumentFileType> DocumentFileTypes { get; set; }
        public List<SoftConfig> Soft { get; set; }
    }

    public class DocumentFileType
    {
        public string FileExtension { get; set; }
        public eFileType FileType { get; set; }
    }

    public class SoftConfig
    {
        public int SoftId { get; set; }
        public string Description { get; set; }
        public string ShortName { get; set; }
        /// <summary>
        /// The exclusion and extension settings are each kept as a single string; how they are
        /// split or matched is left to the code that reads them.
        /// </summary>
        public string ExcludeFileExtension { get; set; }
        public string ExcludeFileRegexExpression { get; set; }
        public string ExcludeFileDirRegexExpression { get; set; }
        public string ExcludeFileDir { get; set; }
        public string AutoZipFileExtension { get; set; }
        public string SubProjectFileExtension { get; set; }
        public string ImageFile { get; set; }
        public string ModelFile { get; set; }
        public List<Report> Reports { get; set; }
    }

    public class Report
    {
        public string Name { get; set; }
        /// <summary>
        /// FileType is a plain int here, while DocumentFileType uses the eFileType enum.
        /// </summary>
        public int FileType { get; set; }
        public bool IsDirType { get; set; }
        public string ReportsDir { get; set; }
        public string FileName { get; set; }
        public string PreviewExe { get; set; }
        public string PreviewExeArgs { get; set; }
    }
}
