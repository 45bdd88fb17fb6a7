using NodeTypes = VeldeVo.ZL.Entity.Constant.Constant.NodeType;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 节点类型（TypeId）和文件节点的数据类型（DataType，取 FileType 的值）
    /// </summary>
    public static class NodeType
    {
        public const int Project = NodeTypes.ProjectNodeType;
        public const int ExpProject = 4;
        public const int TemplateProject = 5;
        public const int StructRoot = 13;
        public const int Cell = 15;
        public const int Subentry = NodeTypes.ParSubentryNode;
        public const int SubentryTable = NodeTypes.ParSubentrtAuditCellNode;
        public const int SummaryTable = NodeTypes.ParSubentryCellNode;
        public const int TemplateCatalog = NodeTypes.CatalogFolderNode;
        public const int TemplateCell = 17;
        public const int TemplateComposite = 18;
        public const int TemplateView = 19;
        /// <summary>计算书模板节点（其子类型即工程中的计算书表格节点）</summary>
        public const int 计算书 = 23;

        public const int Doc = (int)Enum.FileType.DOC;
        public const int Xls = (int)Enum.FileType.XLS;
        public const int Pdf = (int)Enum.FileType.PDF;
        public const int Xlsx = (int)Enum.FileType.XLSX;
        public const int Docx = (int)Enum.FileType.DOCX;
        public const int Png = (int)Enum.FileType.PNG;
        public const int Bmp = (int)Enum.FileType.BMP;
        public const int Jpg = (int)Enum.FileType.JPG;
        public const int Jpeg = (int)Enum.FileType.JPEG;
        public const int Gif = (int)Enum.FileType.GIF;
        public const int Xml = (int)Enum.FileType.XML;
        public const int Txt = (int)Enum.FileType.TXT;
        public const int Rar = (int)Enum.FileType.RAR;
        public const int Zip = (int)Enum.FileType.ZIP;
        public const int Dwfx = 27;
        public const int Wps = 28;
        public const int Ppt = 29;
        public const int Pptx = 30;
    }
}
