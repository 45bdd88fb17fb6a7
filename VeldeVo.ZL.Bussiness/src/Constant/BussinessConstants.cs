using VeldeVo.ZL.Entity;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 文件扩展名（小写，带点）
    /// </summary>
    public static class GlobalConfigVariable
    {
        public const string OFFICE_DOC = ".doc";
        public const string OFFICE_DOCX = ".docx";
        public const string OFFICE_DWFX = ".dwfx";
        public const string OFFICE_GIF = ".gif";
        public const string OFFICE_JPEG = ".jpeg";
        public const string OFFICE_JPG = ".jpg";
        public const string OFFICE_PNG = ".png";
        public const string OFFICE_RAR = ".rar";
        public const string OFFICE_TXT = ".txt";
        public const string OFFICE_WPS = ".wps";
        public const string OFFICE_XLS = ".xls";
        public const string OFFICE_XLSX = ".xlsx";
        public const string OFFICE_XML = ".xml";
        public const string OFFICE_ZIP = ".zip";
        public const string OFFICE_PDF = ".pdf";
        public const string OFFICE_PPT = ".ppt";
        public const string OFFICE_PPTX = ".pptx";
        public const string OFFICE_BMP = ".bmp";

        /// <summary>
        /// 文件名中不允许的字符
        /// </summary>
        public const string FILE_INVALID_CHAR = "\\/:*?\"<>|";
    }

    /// <summary>
    /// 临时文件和模板库文件的命名
    /// </summary>
    public static class CustomConvert
    {
        public const string TempDir = "Temp";

        /// <summary>
        /// {目录}\{临时目录}\{Guid}{后缀}
        /// </summary>
        public const string TempCellFile = @"{0}\{1}\{2}{3}";

        public const string CellFileFormatSuffix = ".zps";

        /// <summary>
        /// {模板目录}\{模板包}\{模板包}{后缀}
        /// </summary>
        public const string DbFilePathFormat = @"{0}{1}\{2}{3}";

        public const string DbFilePathFormatSuffix = ".db";
    }

    /// <summary>
    /// 项目树节点Id的生成
    /// </summary>
    public static class ProjectTreeListConstValue
    {
        /// <summary>
        /// {模板Id},{项目Id}
        /// </summary>
        public const string GuidMD5HashTemplate = "{0},{1}";
    }

    /// <summary>
    /// 表格上写的默认值
    /// </summary>
    public static class DefineStorages
    {
        public const string DEFAULT_STRING_EMPTY = "";
        public const string DEFAULT_STRING_NUMBER = "0";
        public const string DEFAULT_STRING_NUMBER_EX = "0.0";
    }

    /// <summary>
    /// 模块常量
    /// </summary>
    public static class ModuleStorages
    {
        /// <summary>
        /// 产能公式：递减
        /// </summary>
        public const string MODULE_CONST_DIMINISH = "递减";
    }

    /// <summary>
    /// 多个单位之间的分隔符
    /// </summary>
    public static class ConstClient
    {
        public const string MultCompanySplitStr = ",";
    }

    /// <summary>
    /// 工程概况中的信息项名称
    /// </summary>
    public static class PmConstClient
    {
        public static class ProjectInfoItemName
        {
            public const string CompanyName = "施工单位";
            public const string CompanyProjectManager = "项目经理";
            public const string ConstructionDate = "施工日期";
            public const string ContractDate = "合同日期";
        }
    }

    /// <summary>
    /// 表格控件的注册名
    /// </summary>
    public static class CellCompContent
    {
        public const string StrCellType = "Default";
    }

    /// <summary>
    /// 评定结果的统计范围
    /// </summary>
    public static class ScoreConfigService
    {
        public const string last10 = "最近10批";
        public const string last3 = "最近3批";
        public const string grade = "按等级";
    }

    /// <summary>
    /// 模板包文件
    /// </summary>
    public static class ZLFileType
    {
        public const string FileExtension = ".zlpk";
    }

    /// <summary>
    /// 模板包中的文件类别（扩展名）
    /// </summary>
    public enum FileCategory
    {
        STEP,
        ZIP
    }

    public static class FileExtension
    {
        /// <summary>
        /// 模板包描述文件
        /// </summary>
        public const string EXigPmt = ".pmt";
    }

    public static class GlobalVariable
    {
        /// <summary>
        /// 表格模板包的根目录名
        /// </summary>
        public const string CellFileRootFolder = "CellTemplate";
    }

    public static class TemplatePackFileName
    {
        /// <summary>
        /// 本地范例模板包
        /// </summary>
        public const string LOCAL_SAMPLE_PACK_NAME = "Sample";
    }

    public static class PackFileFolderName
    {
        /// <summary>
        /// 模板包内的文件目录名
        /// </summary>
        public const string FileFolderName = "Files";
    }

    public static class ZLSqliteVariable
    {
        /// <summary>
        /// 数据库密码：这里的 SQLite 不加密，见 ZLWork3_PackGlobal
        /// </summary>
        public const string DefPasssword = ZLWork3_PackGlobal.CONST_SQLITE_PASSWORD;
    }
}

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 提示文字
    /// </summary>
    public static class StringResource
    {
        public const string RES_DeCompressFileError = "解压模板文件失败";
        public const string RES_UpdateDbPasswordError = "设置模板数据库密码失败";
        public const string FindPackFileFail = "未找到模板文件";
        public const string AddNoComponentCell = "请选择要添加的构件表格";
        public const string NoCellIsNotAddComponent = "没有选择表格，不能添加构件";
        public const string NewPartSuccess = "新建构件成功";
        public const string SelecteBulider = "选中的构件";
        public const string Cell = "表格";
    }
}
