using System.Collections.Generic;

namespace VeldeVo.ZL.Entity.Constant
{
    /// <summary>
    /// Every int and string here is a const, so its value is copied into each calling assembly at
    /// build time. Changing a value means rebuilding every project that references this one, or the
    /// callers keep the old value. The NodeType numbers are all distinct and should stay that way,
    /// or two node kinds could no longer be told apart.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 节点类型定义
        /// </summary>
        public static class NodeType
        {
            /// <summary>
            /// 主工程
            /// </summary>
            public const int MainProjectNodeType = 1;
            /// <summary>
            /// 工程
            /// </summary>
            public const int ProjectNodeType = 2;
            /// <summary>
            /// 子工程
            /// </summary>
            public const int SubProjectNodeType = 3;

            /// <summary>
            /// 主模板
            /// </summary>
            public const int MainTemplateNodeType = 11;
            /// <summary>
            /// 模板包
            /// </summary>
            public const int TemplatePackNodeType = 12;

            /// <summary>
            /// 文件夹节点
            /// </summary>
            public const int CatalogFolderNode = 14;
            /// <summary>
            /// 退回状态节点
            /// </summary>
            public const int BackStateNode = 16;

            /// <summary>
            /// 紧急表格文件夹节点
            /// </summary>
            public const int CommonFolderNode = 20;
            /// <summary>
            /// 紧急表格表(范例)格节点
            /// </summary>
            public const int CommonExampleNode = 22;
            /// <summary>
            /// 紧急表格表(空表)节点
            /// </summary>
            public const int CommonTableNode = 21;
            /// <summary>
            /// 安全检查扣分表格(范例)格节点
            /// </summary>
            public const int SafeScoreCellNode = 24;
            /// <summary>
            /// 安全检查扣分表格(空表)节点
            /// </summary>
            public const int SafeScoreProCellNode = 25;

            /// <summary>
            /// 分部工程节点
            /// </summary>
            public const int SectionClassifyNode = 30;
            /// <summary>
            /// 子分部工程节点
            /// </summary>
            public const int SubSectionClassifyNode = 31;
            /// <summary>
            /// 分项工程节点
            /// </summary>
            public const int ParSubentryNode = 33;
            /// <summary>
            /// 分项工程施工表格
            /// </summary>
            public const int ParSubentryCellNode = 34;

            /// <summary>
            /// 施工管理节点
            /// </summary>
            public const int ConstructionManagementNode = 40;

            /// <summary>
            /// 分项工程报审表格节点
            /// </summary>
            public const int ParSubentrtAuditNode = 51;
            /// <summary>
            /// 分项工程报审表格
            /// </summary>
            public const int ParSubentrtAuditCellNode = 52;

            /// <summary>
            /// 工程评定节点
            /// </summary>
            public const int CollectSateNode = 60;
            /// <summary>
            /// 分部工程评定节点
            /// </summary>
            public const int SectionCollectNode = 61;
            /// <summary>
            /// 子分部工程评定节点
            /// </summary>
            public const int SubSectionCollectNode = 62;
            /// <summary>
            /// 分项工程评定节点
            /// </summary>
            public const int SubentryCollectNode = 63;
            /// <summary>
            /// 单位(子单位)工程质量控制资料检查节点
            /// </summary>
            public const int GeneralSummaryNode = 64;
            /// <summary>
            /// 单位(子单位)工程安全和功能检验资料核查及主要功能抽查节点
            /// </summary>
            public const int SafeSummaryNode = 65;
            /// <summary>
            /// 单位(子单位)工程安全和主要使用功能核查及抽查记录
            /// </summary>
            public const int SafeSummaryCellNode = 66;

            /// <summary>
            /// WORD节点
            /// </summary>
            public const int WordNode = 74;

            /// <summary>
            /// FolderNode节点
            /// </summary>
            public const int FolderNode = 87;
            /// <summary>
            /// PDF节点
            /// </summary>
            public const int PdfNode = 88;

            /// <summary>
            /// 临时表源节点
            /// </summary>
            public const int TempOriginal = 100;

            /// <summary>
            /// EXCEL节点
            /// </summary>
            public const int ExcelNode = 113;

            /// <summary>
            /// 隐蔽工程文件节点
            /// </summary>
            public const int ConcealmentNode = 115;
            /// <summary>
            /// 隐蔽工程表格节点
            /// </summary>
            public const int ConcealmentCellNode = 116;

            /// <summary>
            /// 检验批记录节点
            /// </summary>
            public const int ParSubentrySgNode = 487;

            /// <summary>
            /// 施工记录比对表格
            /// </summary>
            public const int ConstructionMatchCellNode = 488;



            /// <summary>
            /// 检验批节点
            /// </summary>
            public const int SubentryClassifyNode = 489;

            /// <summary>
            /// 验收部位
            /// </summary>
            public const int ParSubentryPartNode = 490;

            /// <summary>
            /// 质量验收文件夹
            /// </summary>
            public const int YBCellNode = 491;

            #region 新版汇总报表需要用到的节点类型
            /// <summary>
            /// 工程汇总根节点
            /// </summary>
            public const int MainProjectSummaryNode = 501;
            /// <summary>
            /// 工程汇总1级节点
            /// </summary>
            public const int ProjectSummaryOneNode = 502;
            /// <summary>
            /// 工程汇总2级节点
            /// </summary>
            public const int ProjectSummaryTwoNode = 503;
            /// <summary>
            /// 工程汇总3级节点
            /// </summary>
            public const int ProjectSummaryThreeNode = 504;
            /// <summary>
            /// 工程汇总4级节点
            /// </summary>
            public const int ProjectSummaryFourNode = 505;
            /// <summary>
            /// 子单位工程汇总1级节点
            /// </summary>
            public const int SubProjectSummaryOneNode = 506;
            /// <summary>
            /// 单位工程汇总2级节点
            /// </summary>
            public const int SubProjectSummaryTwoNode = 507;
            /// <summary>
            /// 单位工程汇总3级节点
            /// </summary>
            public const int SubProjectSummaryThreeNode = 508;
            /// <summary>
            /// 单位工程汇总4级节点
            /// </summary>
            public const int SubProjectSummaryFourNode = 509;
            /// <summary>
            /// 主体分部分项工程质量验收表节点
            /// </summary>
            public const int SectionCollectCellNode = 510;
            /// <summary>
            /// 子分部分项工程质量验收表节点
            /// </summary>
            public const int SubSectionCollectCellNode = 511;
            /// <summary>
            /// 分项评定检验批记录节点
            /// </summary>
            public const int SubentryCollectCellNode = 512;

            /// <summary>
            /// 工程最后一级单元
            /// </summary>
            public const int MainProjectCollectState = 513;
            /// <summary>
            /// 单位工程最后一级单元
            /// </summary>
            public const int ProjectCollectState = 514;
            /// <summary>
            /// 子单位最后一级单元
            /// </summary>
            public const int SubProjectCollectState = 515;
            /// <summary>
            /// 附件
            /// </summary>
            public const int OtherFileNode = 516;
            #endregion

            /// <summary>
            /// 获取不是表格的类型
            /// </summary>
            /// <returns></returns>
            public static List<int> GetNotCellTypes()
            {
                // This set holds attachment, Excel, Word and PDF nodes. Any node type not in it
                // counts as a table for callers of this method. A node kind added later that is a
                // plain file and not a table must be added here too.
                List<int> cellTypes = new List<int>
                                           {
                                               OtherFileNode,ExcelNode,WordNode,PdfNode
                                           };
                // A new list is built on each call, so a caller can add to or remove from the
                // result without changing what later callers get.
                return cellTypes;
            }

        }

        /// <summary>
        /// 消息定义
        /// </summary>
        public static class MessageTokens
        {
            /// <summary>
            /// 创建新主工程时，通知正显示等待窗口
            /// </summary>
            public static string CreateMainProjectWaitMessageToken ;

            /// <summary>
            /// 主界面加载过程中，通知正显示等待窗口
            /// </summary>
            public static string MainViewWaitMessageToken ;

            /// <summary>
            /// 通知打开工程文件 MessageToken
            /// </summary>
            public static string LoadProjectMessageToken ;
            /// <summary>
            /// 通知打开模板文件 MessageToken
            /// </summary>
            public static string LoadTemplateMessageToken ;

            /// <summary>
            /// 通知关闭模板文件 MessageToken
            /// </summary>
            public static string UnloadTemplateMessageToken ;

            /// <summary>
            /// 通知关闭云端工程文件 MessageToken
            /// </summary>
            public static string UnloadCloudProjectMessageToken ;

            /// <summary>
            /// 通知设置指定表格对应的几个下划线位置的人名
            /// </summary>
            public static string EditProjectGeneralMessageToken ;
            /// <summary>
            /// 通知打开指定的表格
            /// </summary>
            public static string LoadDocumentMessageToken ;

            /// <summary>
            /// 通知新建表格
            /// </summary>
            public static string NewCellMessageToken ;

            /// <summary>
            /// 通知表格视图获取焦点
            /// </summary>
            public static string TemplateFocusMessageToken ;

            /// <summary>
            /// 通知项目视图获取焦点
            /// </summary>
            public static string ProjectFocusMessageToken ;

            /// <summary>
            /// 通知范例计算书视图获取焦点
            /// </summary>
            public static string ExampleFocusMessageToken ;

            /// <summary>
            /// 通知编辑选中项
            /// </summary>
            public static string EditSelectedMessageToken ;

            /// <summary>
            /// 通知当前所选中表格是否可编辑
            /// </summary>
            public static string EditEnabledMessageToken ;

            /// <summary>
            /// 通知新增工具栏上分割按钮显示/隐藏
            /// </summary>
            public static string AuthorityBarSplitItemToken ;

            /// <summary>
            /// 通知打印选中文件
            /// </summary>
            public static string BatchPrintMessageToken ;

            /// <summary>
            /// 通知执行保存过程，如有修改则需要保存到硬盘
            /// </summary>
            public static string SaveDataMessageToken ;

            /// <summary>
            /// 保存工程包
            /// </summary>
            public static string BackUpProjectToken;

            /// <summary>
            /// 导出工程包
            /// </summary>
            public static string ExportProjectToken;

            /// <summary>
            /// 导入工程包
            /// </summary>
            public static string ImportProjectToken;
            /// <summary>
            /// 汇总信息
            /// </summary>
            public static string SummaryMessageToken;

            /// <summary>
            /// 通知加载范例或说明
            /// </summary>
            public static string LoadExampleOrExplainToken;

            /// <summary>
            /// 通知加载范例
            /// </summary>
            public static string LoadExampleMessageToken;

            /// <summary>
            /// 通知加载说明
            /// </summary>
            public static string LoadExplainMessageToken;
            /// <summary>
            /// 调整说明或范例的显示宽度
            /// </summary>
            public static string SetConatinerWidthMessageToken;

            /// <summary>
            /// 通知关闭范例，在新版范例回退时关闭范例（因范例是异步获取的，有可能回退的时候成功，然后回退前的范例界面关闭，就看不到新范例了）
            /// </summary>
            public static string ChangeDocumentLoadExampleMessageToken;

            /// <summary>
            /// 通知对比范例预览界面
            /// </summary>
            public static string ContrastDisplayExampleMessageToken;

            /// <summary>
            /// 通知工程节点
            /// </summary>
            public static string ProjectNodeMessageToken;

            /// <summary>
            /// 通知工程操作记录节点
            /// </summary>
            public static string ProjectOperationMessageToken;

            /// <summary>
            /// 通知施工依据及选用模板原始表
            /// </summary>
            public static string BuildOriginalMessageToken;

            /// <summary>
            /// 通知施工依据及选用模板原始表
            /// </summary>
            public static string ShowBuildOriginalMessageToken;

            /// <summary>
            /// 通知添加单位工程
            /// </summary>
            public static string AddProjectMessageToken;

            /// <summary>
            /// 批量删除本地模板文件夹
            /// </summary>
            public static string RemoveTemplateMessagePackToken;

            /// <summary>
            /// 关闭系统设置界面
            /// </summary>
            public static string ColseConfigMessageToken;

            /// <summary>
            /// 通知关闭文件
            /// </summary>
            public static string DisposeOpenedFileMessageToken;

            /// <summary>
            /// 单元格控件共享的操作（CTRL+Z:撤销 CTRL+Y：重做 CTRL+X：剪切 CTRL+V：粘贴 CTRL+V+V：粘贴数值 CTRL+S：保存 CTRL+Del：删除）
            /// </summary>
            public static string ShareCellOperMessageToken;

            /// <summary>
            /// 架构管理通知
            /// </summary>
            public static string EditArchitetureToken;

            /// <summary>
            /// 高级评定节点
            /// </summary>
            public static string JudgeCellToken;

            /// <summary>
            /// 全局高级评定操作
            /// </summary>
            public static string JudgeCellOperToken;

            /// <summary>
            /// 变量设置节点
            /// </summary>
            public static string VarSetToken;

            /// <summary>
            /// 全局变量设置操作
            /// </summary>
            public static string VarSetOperToken;

            /// <summary>
            /// 验收资料学习节点
            /// </summary>
            public static string LearningDataToken;

            /// <summary>
            /// 全局验收资料学习操作
            /// </summary>
            public static string LearningDataOperToken;
            /// <summary>
            /// 计划节点
            /// </summary>
            public static string PlanCreateCellToken;

            /// <summary>
            /// 计划节点生成
            /// </summary>
            public static string StartPlanCreateCellToken;

            /// <summary>
            /// 通知架构改动
            /// </summary>
            public static string ArchitetureModifyToken;

            /// <summary>
            /// 修改架构树节点
            /// </summary>
            public static string UpdateArchitetureNameToken;

            /// <summary>
            /// 搜索节点
            /// </summary>
            public static string SearchNodeToken;

            /// <summary>
            /// 打开cad的通知
            /// </summary>
            public static string OpenAutoCADMessageToken;

            /// <summary>
            /// 新建cad通知
            /// </summary>
            public static string CreatedAutoCADMessageToken;

            /// <summary>
            /// 编辑CAD的通知
            /// </summary>
            public static string EditAutoCADMessageToken;

            /// <summary>
            /// 修改范例计算书名称
            /// </summary>
            public static string UpdateExamplateNameToken;

            /// <summary>
            /// 当前选中的工程，某一个子项文档发生修改
            /// </summary>
            public static string SaveProjectNodeFileToken;

            /// <summary>
            /// 更新历史记录文件
            /// </summary>
            public static string SetProjectHistoryBarToken;

            /// <summary>
            /// 混凝土试块判定节点
            /// </summary>
            public static string ConcreteJudgeToken;
            /// <summary>
            /// 全局通知混凝土试块判定节点
            /// </summary>
            public static string ConcreteJudgeOperToken;

            /// <summary>
            /// 安全和主要功能抽查表
            /// </summary>
            public static string SafeScoreSummaryToken;

            /// <summary>
            /// 安全和主要功能抽查表
            /// </summary>
            public static string SafeScoreSummaryOperToken;

            /// <summary>
            /// 恢复工程通知
            /// </summary>
            public static string RecoveryProjectToken;

            /// <summary>
            /// 关闭范例或说明通知
            /// </summary>
            public static string CloseExampleOrExplainToken;

            /// <summary>
            /// 全局资料抽样程序操作
            /// </summary>
            public static string CapacitySamplingOperToken;

            /// <summary>
            /// 打印通知
            /// </summary>
            public static string PrintMessageToken;

            /// <summary>
            /// 打印预览通知
            /// </summary>
            public static string PrintPreviewMessageToken;

            /// <summary>
            /// 画图通知
            /// </summary>
            public static string DramwerCellImageMessageToken;

            /// <summary>
            /// 不同表格配置信息
            /// </summary>
            public static string TableConfigMessageToken;

            /// <summary>
            /// 设置当前范例
            /// </summary>
            public static string SetCurrentExamplateToken;

            /// <summary>
            /// 根据模板新建表格通知
            /// </summary>
            public static string CreateNewCellByTemplateToken;

            /// <summary>
            /// 构架定位通知
            /// </summary>
            public static string ArchPositionGeneratorToken;

            /// <summary>
            /// 构架追加分项通知
            /// </summary>
            public static string ArchAddPartInfoToken;

            /// <summary>
            /// 构架定位库通知
            /// </summary>
            public static string ArchPositionLibraryToken;

            /// <summary>
            /// 构架定位库更新
            /// </summary>
            public static string SaveArchPositionLibraryToken;
            /// <summary>
            /// 加载类型和专业
            /// </summary>
            public static string LoadCloudTemplatesByNewProjectToken;
            /// <summary>
            /// 加载指定类型和专业的模板列表
            /// </summary>
            public static string LoadCloudTemplatesByListToken;
            /// <summary>
            /// 保存当前选中Tab页
            /// </summary>
            public static string SaveCurTabItemMessageToken;

            /// <summary>
            /// 保存所有Tab页数据
            /// </summary>
            public static string SaveAllTabItemMessageToken;

            /// <summary>
            /// 关闭当前Tab页
            /// </summary>
            public static string ClosedCurTabItemMessageToken;

            /// <summary>
            /// 关闭所有Tab页
            /// </summary>
            public static string ClosedAllTabItemMessageToken;
            /// <summary>
            /// 关闭其他Tab页
            /// </summary>
            public static string CloseOtherTabItemMessageToken;
            /// <summary>
            /// 修改单元类型
            /// </summary>
            public static string SetCellTypeMessageToken;
            /// <summary>
            /// 修改行高
            /// </summary>
            public static string SetRowHeightMessageToken;
            /// <summary>
            /// 修改列宽
            /// </summary>
            public static string SetColumnWidthMessageToken;
            /// <summary>
            /// 刷新节点
            /// </summary>
            public static string ReloadNodeMessageToken;
            /// <summary>
            /// 节点重命名
            /// </summary>
            public static string RenameNodeMessageToken;
            /// <summary>
            /// 节点属性面板通知
            /// </summary>
            public static string NodeAttributeMessageToken;
            /// <summary>
            /// 节点删除
            /// </summary>
            public static string DeleteNodeMessageToken;
            /// <summary>
            /// 自定义快捷键设置
            /// </summary>
            public static string SetCellInputGestureTextMessageToken;

            /// <summary>
            /// 自定义节点快捷键设置
            /// </summary>
            public static string SetNodeInputGestureTextMessageToken;

            /// <summary>
            /// 项目数据汇总导出进度 MessageToken
            /// </summary>
            public static string ProjectDataGridSummaryOpeToken ;
        }

        /// <summary>
        /// 评定文字描述：合格
        /// </summary>
        public static class AerationJudgeDescript
        {
            /// <summary>
            /// 合格
            /// </summary>
            public const string Qualified = "合格";
        }
        /// <summary>
        /// 隐蔽记录字符串类型
        /// </summary>
        public static class AssName
        {
            /// <summary>
            /// In concealed-work records, the text that stands for a word item.
            /// </summary>
            public const string WordItem = "/";
            /// <summary>
            /// In concealed-work records, the text that stands for a full match of all items.
            /// </summary>
            public const string AllMatchItem = "全";
        }

        /// <summary>
        /// 注册第三方控件Guid
        /// </summary>
        public static class CellRegister
        {
            /// <summary>
            /// Registry class IDs of third-party controls, in braced GUID form. Each must match the
            /// ID the control registers exactly, so copy it as is rather than reformatting it.
            /// </summary>
            public const string c_REG_GUID_CELL = "{5168A2D2-0D15-4F2D-84E9-28E7117C83AA}";
            /// <summary>
            /// Braced registry class ID of a second control. Keep the exact text.
            /// </summary>
            public const string c_REG_GUID_YRWXlsOCX = "{08498694-2734-45FF-947E-E0CFE1198B6E}";
            /// <summary>
            /// Braced registry class ID of a third control. Keep the exact text.
            /// </summary>
            public const string c_REG_GUID_FOXITREADER = "{358327D8-B2C5-402F-B1F5-DD89FAA68B26}";
            /// <summary>
            /// Braced registry class ID of a fourth control. Keep the exact text.
            /// </summary>
            public const string c_REG_GUID_CellReadCtrl = "{92B5B46F-546A-4486-86CF-B5DDC7C37202}";
        }

        /// <summary>
        /// 混凝土试块判定结论
        /// </summary>
        public static class ConcreteJudgeResult
        {
            /// <summary>
            /// 合格
            /// </summary>
            public const string Qualified = "合格";
            /// <summary>
            /// 不合格
            /// </summary>
            public const string Unqualified = "不合格";
        }
        /// <summary>
        /// 合格
        /// </summary>
        public static class ConfigDefResultType
        {
            /// <summary>
            /// 合格
            /// </summary>
            public const string Qualified = "合格";
            /// <summary>
            /// 不合格
            /// </summary>
            public const string UnQualified = "不合格";
            /// <summary>
            /// 未知
            /// </summary>
            public const string UnKnow = "未知";
            /// <summary>
            /// 合格 不合格
            /// </summary>
            public const string UnConfig = "合格/不合格";
            /// <summary>
            /// 不同意
            /// </summary>
            public const string UnAgree = "不同意";
        }
        #region  基础设置界面常量定义
        /// <summary>
        /// Constants for the basic settings screen.
        /// </summary>
        public static class ConstDef
        {
            /// <summary>
            /// The name given to the sheet used for cell operations.
            /// </summary>
            public const string CellOperSheet = "CellOperSheet";
            /// <summary>
            /// 施工依据
            /// </summary>
            public const string BuildBasisString = "{6E98280C-9BDD-4C33-A618-C6E32C70FF40}";

            /// <summary>
            /// The readable name that goes with the BuildBasisString ID above. The ID identifies
            /// the entry and this text is what is shown. Renaming the text leaves the ID unchanged.
            /// </summary>
            public const string BuildBasisName = "施工依据";//施工依据


        }
        #endregion
        /// <summary>
        /// 养护方式
        /// </summary>
        public static class CuringWay
        {
            /// <summary>
            /// 同条件养护
            /// </summary>
            public const string SameCuringWay = "同条件养护";
            /// <summary>
            /// 标准养护
            /// </summary>
            public const string StandardCuringWay = "标准养护";
        }

        /// <summary>
        /// 文件扩展名
        /// </summary>
        public static class Exts
        {
            /// <summary>
            /// 工程数据库后缀
            /// </summary>
            public const string ProjectDataBase = ".pmzl";

            /// <summary>
            /// 模板数据库后缀
            /// </summary>
            public const string TemplateDataBase = ".pmmb";

            /// <summary>
            /// PM数据文件后缀
            /// </summary>
            public const string DataFile = ".pm";

            /// <summary>
            /// 公用数据库后缀
            /// </summary>
            public const string CommonDataBase = ".dat";

            /// <summary>
            /// 工程压缩包后缀
            /// </summary>
            public const string ProjectBackup = ".pbak";

            /// <summary>
            /// 工程导出包后缀
            /// </summary>
            public const string ProjectExport = ".pexp";

            /// <summary>
            /// 文件复制后缀
            /// </summary>
            public const string CopyFileExt = ".cll";

            /// <summary>
            /// 工程概况信息文件后缀
            /// </summary>
            public const string ProjectProfileExt = ".xml";

            /// <summary>EXCEL_97_03;</summary>
            public const string XLSFileExt = ".xls";
            /// <summary>EXCEL_07;</summary>
            public const string XLSXFileExt = ".xlsx";
            /// <summary>WORD_97_03;</summary>
            public const string DOCFileExt = ".doc";
            /// <summary>WORD_07;</summary>
            public const string DOCXFileExt = ".docx";
            /// <summary>PDF;</summary>
            public const string PDFFileExt = ".pdf";
            /// <summary>DWG;</summary>
            public const string DWGFileExt = ".dwg";
            /// <summary>WMF;</summary>
            public const string WMFFileExt = ".wmf";
            /// <summary>PNG;</summary>
            public const string PNGFileExt = ".png";

            #region 图片
            /// <summary>RTF;</summary>
            public const string RTFFileExt = ".rtf";
            /// <summary>BMP;</summary>
            public const string BMPFileExt = ".bmp";
            /// <summary>JPG;</summary>
            public const string JPGFileExt = ".jpg";
            /// <summary>JPEG;</summary>
            public const string JPEGFileExt = ".jpeg";
            /// <summary>TIF;</summary>
            public const string TIFFileExt = ".tif";
            /// <summary>TIFF;</summary>
            public const string TIFFFileExt = ".tiff";
            /// <summary>GIF;</summary>
            public const string GIFFileExt = ".gif";
            /// <summary>DXF;</summary>
            public const string DXFFileExt = ".dxf";
            #endregion
            #region 音视频
            /// <summary>MPEG;</summary>
            public const string MPEGFileExt = ".mpeg";
            /// <summary>AVI;</summary>
            public const string AVIFileExt = ".avi";
            /// <summary>RMVB;</summary>
            public const string RMVBFileExt = ".rmvb";
            /// <summary>WAV;</summary>
            public const string WAVFileExt = ".wav";
            /// <summary>MP3;</summary>
            public const string MP3FileExt = ".mp3";
            #endregion
            #region 文本格式
            /// <summary>XML;</summary>
            public const string XMLFileExt = ".xml";
            /// <summary>TXT;</summary>
            public const string TXTFileExt = ".txt";

            #endregion
            #region 压缩格式
            /// <summary>专用压缩包后缀</summary>
            public const string SEPFileExt = ".sep";
            /// <summary>RAR压缩包后缀</summary>
            public const string RARFileExt = ".rar";


            /// <summary>
            /// WINRAR内置条件表达式所用的压缩包后缀
            /// </summary>
            public const string ZIPFileExt = ".zip";

            #endregion
        }

        /// <summary>
        /// 文件内容相关常量定义
        /// </summary>
        public static class FileContent
        {
            /// <summary>上传文件大小限制50MB</summary>
            public const int UploadFileMaxLimit = 52428800;
            /// <summary>文件名错误字符集</summary>
            public const string ErrFileChar = @"\/:*?""<>|";
        }

        /// <summary>
        /// 应用程序路径下的各种系统文件、数据口令、标识、配置信息
        /// </summary>
        public static class Files
        {

            /// <summary>
            /// LocalFile路径下相对路径
            /// </summary>
            public const string SystemDatabase = "System";

            /// <summary>
            /// LocalFile路径下相对路径
            /// </summary>
            public const string UserConfigDatabase = "UserConfigData";

            /// <summary>
            /// Relative name of the user template data, like the two database names above it.
            /// </summary>
            public const string UserTemplateData = "UserTemplateData";

            /// <summary>
            /// 配置文件
            /// </summary>
            public const string UserConfigFile = "UserConfig.ini";

            /// <summary>
            /// 特殊字符配置文件
            /// </summary>
            public const string SpecialCharFile = "SpecialChar.ini";

            /// <summary>
            /// PDF PDFLibraryDLL1012.dll
            /// </summary>
            public const string DebenuPdfLibraryDll1012 = "DebenuPDFLibraryDLL1012.dll";

            /// <summary>
            /// 锁的操作记录dll
            /// </summary>
            public const string PmRockeyLogCtrlDll = "PMRockeyLogCtrl.dll";
            /// <summary>
            /// jencli.ini
            /// </summary>
            public const string JencliIni = "jencli.ini";
            /// <summary>
            /// 定位字符串录入程序记录文件
            /// </summary>
            public const string PositionGeneratorCharFile = "PositionGeneratorChar.ini";
            /// <summary>
            /// 用户点击节点记录文件
            /// </summary>
            public const string UserClickNodePathFile = "UserDefaultNodePath.txt";
            /// <summary>
            /// DefaultComment文件
            /// </summary>
            public const string DefaultCommentFile = "DefaultComment.xml";
            /// <summary>
            /// UserComment文件
            /// </summary>
            public const string UserCommentFile = "UserComment.xml";
            /// <summary>
            /// 用户点击搜索定位文件
            /// </summary>
            public const string UserSearchAndLocationFile = "UserSearchAndLocation.txt";
            /// <summary>
            /// 云端模板缓存文件
            /// </summary>
            public const string UserCloudTemplateCacheFile = "UserCloudTemplateCache.txt";
            /// <summary>
            /// 云端地区缓存文件
            /// </summary>
            public const string UserCloudAreaCacheFile = "UserCloudAreaCache.txt";
            /// <summary>
            /// 云端规范缓存文件
            /// </summary>
            public const string UserCloudSpecCacheFile = "UserCloudSpecCache.txt";
            /// <summary>
            /// 最近使用范例文件
            /// </summary>
            public const string UserTempReportSwithFile = "UserTempReportSwith.txt";
            /// <summary>
            /// AutoVersion文件
            /// </summary>
            public const string AutoVersionFile = "AutoVersion.ini";

            /// <summary>
            /// 最近打开工程文件
            /// </summary>
            public const string OpenProjectHistoryFile = "OpenProjectHistory.xml";

            /// <summary>
            /// 自动备份记录文件
            /// </summary>
            public const string ProjectBackupFile = "ProjectBackup.xml";
            /// <summary>
            /// 定制信息文件
            /// </summary>
            public const string CustomIniFile = "Custom.ini";

            /// <summary>
            /// File name of the variable-expression settings, stored as XML.
            /// </summary>
            public const string VarExpression = "VarExpression.xml";

            /// <summary>
            /// File name of the AssSet settings, stored as an INI file.
            /// </summary>
            public const string AssSet = "AssSet.ini";


            /// <summary>
            /// 帮助文档
            /// </summary>
            public const string HelpFile = "help.pdf";


        }

        /// <summary>
        /// 文件夹
        /// </summary>
        public static class Folders
        {
            /// <summary>
            /// 工程文件夹
            /// </summary>
            public const string ProjectFolder = @"工程文件\";

            /// <summary>
            /// 模板文件夹
            /// </summary>
            public const string TemplateFolder = @"模板文件\";

            /// <summary>
            /// 配置文件
            /// </summary>
            public const string ConfigurationFolder = @"Configuration\";

            /// <summary>备份文件夹</summary>
            public const string BackupFolder = @"Backup\";

            /// <summary>我的工程文件夹</summary>
            public const string MyProjectFolder = @"MyProject\";
            /// <summary>范例工程文件夹</summary>
            public const string ExampleProjectFolder = @"ExampleProject\";
            /// <summary>插件文件夹</summary>
            public const string PluginFolder = @"Plugin\";
            /// <summary>范例文件夹</summary>
            public const string ExampleFolder = @"ExampleFile\";
            /// <summary>范例文件夹</summary>
            public const string ExampleFolderName = "ExampleFile";
            /// <summary>
            /// 用户自定义范例文件夹
            /// </summary>
            public const string UserExampleFolder = @"UserExample\";
            /// <summary>数据文件夹</summary>
            public const string DatasFolder = @"Data\";
            /// <summary>附件文件夹</summary>
            public const string AttachFolder = @"Attach\";
            /// <summary>说明文件夹</summary>
            public const string ExplainFolder = @"Explain";
            /// <summary>
            /// 临时提取文件文件夹
            /// </summary>
            public const string TemptFolder = @"Tempt";
            /// <summary>
            ///  临时提取文件文件夹
            /// </summary>
            public const string TempFolder = @"Temp";
            /// <summary>
            ///  记录工程cell程序占用的文件目录
            /// </summary>
            public const string LockCtrlFolder = @"LockCtrl\";

            /// <summary>
            /// 用户配置目录
            /// </summary>
            public const string UserConfig = @"UserConfig\";

            /// <summary>
            /// 构架文件夹
            /// </summary>
            public const string ArchitectureFolder = @"Architecture";

            /// <summary>
            /// 用户默认打开的节点
            /// </summary>
            public const string UserDefaultNodePath = @"UserDefaultNodePath\";
            /// <summary>
            /// 系统初始化文件目录
            /// </summary>
            public const string SysDefaultFolder = @"Resource\SysDefault\";

            /// <summary>
            /// 系统加载加密表格，dat文件加密等存放解开包位置目录
            /// </summary>
            public const string ProcessZPackDir= @"tmp";

            /// <summary>
            /// CAD等Otherlib目录
            /// </summary>
            public const string OtherlibDir = @"Otherlib";
        }

        /// <summary>
        /// 验收部位，按每个单行(多个验收部位一行)显示(常量)
        /// </summary>
        public static class InspectPartRowType
        {
            /// <summary>单个验收部位一行</summary>
            public const string PorjectPartSignal = "单个验收部位一行";
            /// <summary>多个验收部位一行</summary>
            public const string PorjectPartMutl = "多个验收部位一行";
        }
        /// <summary>
        /// 评定范围
        /// </summary>
        public static class JudgeRange
        {
            /// <summary>
            /// These are the literal option texts for the assessment scope. LearnDataRange reuses
            /// the member names JustSG, JustJL and JudgeAll with different wording, so take the
            /// value from the matching class.
            /// </summary>
            public const string JustSG = "施工单位评定";
            /// <summary>
            /// The assessment option for the supervisor's side only.
            /// </summary>
            public const string JustJL = "监理单位评定";
            /// <summary>
            /// The assessment option covering both sides.
            /// </summary>
            public const string JudgeAll = "全部评定";
        }
        /// <summary>
        /// 生成学习资料范围
        /// </summary>
        public static class LearnDataRange
        {
            /// <summary>
            /// The learning-data option that generates construction data only. The text differs
            /// from JudgeRange.JustSG even though the member name is the same.
            /// </summary>
            public const string JustSG = "只生成施工数据";
            /// <summary>
            /// The learning-data option that generates supervision data only.
            /// </summary>
            public const string JustJL = "只生成监理数据";
            /// <summary>
            /// The learning-data option that generates both kinds of data.
            /// </summary>
            public const string JudgeAll = "全部生成";
        }

        /// <summary>
        /// This mehtold is Pdf print service
        /// </summary>
        public static class PDFVIRTIUALPrinter
        {
            /// <summary>
            /// The name of the virtual printer used for PDF export. Lookups by printer name need
            /// this exact text.
            /// </summary>
            public const string PDF_VIRTIUAL_PRINTER = @"pmPDFExport"; 
        }
        /// <summary>
        /// 工程区节点内评定记录显示方式
        /// </summary>
        public static class ProjectInspectDisplayType
        {
            /// <summary>
            /// Display option that shows only counted items in the project area.
            /// </summary>
            public const string OnlyCountProject = "仅计数项目";
            /// <summary>
            /// Display option that shows all items in the project area.
            /// </summary>
            public const string AllProject = "全部项目";
        }
        /// <summary>
        /// 方法执行(操作)返回值
        /// </summary>
        public static class ReturnValues
        {
            /// <summary>操作成功</summary>
            public const int Ok = 1;

            /// <summary>文件存在错误</summary>
            public const int ErrorFileAlreadyExist = -1;

            /// <summary>打开文件错误</summary>
            public const int ErrorOpenFile = -2;
        }

        #region 节点工程名部分后缀
        /// <summary>
        /// 节点部分后缀
        /// </summary>
        public static class Suffix
        {
            /// <summary>
            ///  验收部位
            /// </summary>
            public const string ParSubentryPartNode = "验收部位";
            
            /// <summary>
            ///  报审表
            /// </summary>
            public const string ParSubentrtAuditNode = "报审表";
            
            /// <summary>
            /// 施工配套用表
            /// </summary>
            public const string ParSubentrySgNode = "施工配套用表";
            
            /// <summary>
            /// 检验批
            /// </summary>
            public const string ParSubentryNode = "检验批";
        }
        #endregion

        /// <summary>
        /// 用户自定义的工程汇总节点
        /// </summary>
        public static class SummaryConfig
        {
            /// <summary>
            /// 隔断容量的JSON保存字段
            /// </summary>
            public const string CapacityJson = "容量Json";
            /// <summary>
            /// 检验批容量
            /// </summary>
            public const string Capacity = "检验批容量";
            /// <summary>
            /// 验收部位
            /// </summary>
            public const string Region = "验收部位";
            /// <summary>
            /// 施工评定结果
            /// </summary>
            public const string ConstructionResult = "施工评定结果";
            /// <summary>
            /// 监理评定结果
            /// </summary>
            public const string SupervisorResult = "监理评定结果";
            /// <summary>
            /// 开始行
            /// </summary>
            public const string StartLine = "开始行";
            /// <summary>
            /// 结束行
            /// </summary>
            public const string EndLine = "结束行";
            /// <summary>
            /// 检验批名称列
            /// </summary>
            public const string ParSubentryNameCol = "检验批名称列";
            /// <summary>
            /// 检验批容量列
            /// </summary>
            public const string ParSubentryCapacityCol = "检验批容量列";
            /// <summary>
            /// 名称列
            /// </summary>
            public const string NameCol = "名称列";
            /// <summary>
            /// 施工评定列
            /// </summary>
            public const string ConstructionResultCol = "施工评定列";
            /// <summary>
            /// 监理评定列
            /// </summary>
            public const string SupervisorResultCol = "监理评定列";
            /// <summary>
            /// 序号列
            /// </summary>
            public const string NumCol = "序号列";
            /// <summary>
            /// 检验批数
            /// </summary>
            public const string ParSubentryCount = "检验批数";
            /// <summary>
            /// 名称项
            /// </summary>
            public const string NameItem = "名称项";

            /// <summary>
            /// 子工程名称项
            /// </summary>
            public const string ProjectNameItem = "分部（子分部）工程名称";

            /// <summary>
            /// Summary-table label for the column holding sub-item names.
            /// </summary>
            public const string SubentryNameCol = "分项工程名称列";
            /// <summary>
            /// Summary-table label for the column holding sub-division names.
            /// </summary>
            public const string SubSectionNameCol = "子分部工程名称列";
            /// <summary>
            /// Summary-table label for the number of sub-items.
            /// </summary>
            public const string SubentryCount = "分项工程数量";
            /// <summary>
            /// Summary-table label for the number of sub-divisions.
            /// </summary>
            public const string SubSectionCount = "子分部工程数量";
            /// <summary>
            /// Summary-table label for the count column.
            /// </summary>
            public const string CountCol = "统计列";

            /// <summary>
            /// 顺序号
            /// </summary>
            public const string SequenceNum = "顺序号";

            /// <summary>
            /// Label for the sub-item name field. SubentryNameTwo below is a separate key with its
            /// own text.
            /// </summary>
            public const string SubentryName = "分项名";
            /// <summary>
            /// Label for the new-numbering setting.
            /// </summary>
            public const string NewCodeConfigName = "新编号";

            /// <summary>
            /// 分项名-分项
            /// </summary>
            public const string SubentryNameTwo = "分项名-分项";

        }
        /// <summary>
        /// 安全观察评定结论
        /// </summary>
        public static class SummarySafeScoreResult
        {
            /// <summary>
            /// 优良
            /// </summary>
            public const string Excellent = "优良";
            /// <summary>
            /// 合格
            /// </summary>
            public const string Qualified = "合格";
            /// <summary>
            /// 不合格
            /// </summary>
            public const string UnQualified = "不合格";
        }
        /// <summary>
        /// 监理评定结果
        /// </summary>
        public static class SupervisorResultType
        {
            /// <summary>
            /// 同意验收
            /// </summary>
            public const string Region = "同意验收";
            /// <summary>
            /// 不同意验收
            /// </summary>
            public const string UnRegion = "不同意验收";
        }

        /// <summary>
        /// 变量设置
        /// </summary>
        public static class VarNames
        {
            /// <summary>
            /// 分包单位
            /// </summary>
            public const string SubConstractName = "分包单位";

            /// <summary>
            /// 分包单位名称
            /// </summary>
            public const string SubConstractItemName = "分包单位名称";
            /// <summary>
            /// 分包项目负责人
            /// </summary>
            public const string SubConstractItemManagerName = "分包项目负责人";

            /// <summary>
            /// 项目工程名称
            /// </summary>
            public const string MainProjectItemName = "项目工程名称";

            /// <summary>
            /// 工程类别
            /// </summary>
            public const string ProjectItemTypeName = "工程类别";

            /// <summary>
            /// 单位工程名称
            /// </summary>
            public const string ProjectItemName = "单位工程名称";


            /// <summary>
            /// 子单位工程名称
            /// </summary>
            public const string SubProjectItemName = "子单位工程名称";


            /// <summary>
            /// 项目信息
            /// </summary>
            public const string MainProjectNode = "项目信息";


            /// <summary>
            /// 单位信息
            /// </summary>
            public const string ProjectNode = "单位信息";


            /// <summary>
            /// 子单位信息
            /// </summary>
            public const string SubProjectNode = "子单位信息";


            /// <summary>
            /// 工程计划开工日期
            /// </summary>
            public const string ProjectPlanStartDateNode = "工程计划开工日期";

            /// <summary>
            /// 工程计划开工日期唯一ID
            /// </summary>
            public const string ProjectPlanStartDateNodeItemName = "e777c843-0f66-4f92-a643-0410119142a3";

            /// <summary>
            /// 工程计划竣工日期
            /// </summary>
            public const string ProjectPlanEndDateNode = "工程计划竣工日期";

            /// <summary>
            /// 工程计划竣工日期唯一ID
            /// </summary>
            public const string ProjectPlanEndDateNodeItemName = "3e59d8e9-ee42-4312-be74-558b827f148e";

            /// <summary>
            /// 结构类型
            /// </summary>
            public const string StructTypeNode = "结构类型";

            /// <summary>
            /// 默认分割字符
            /// </summary>
            public const string CommonSplitString = ";";

            /// <summary>
            /// Windows line break. When splitting text that may hold either break, handle this
            /// two-character form before the bare "\n" below. Otherwise "a\r\nb" split on "\n"
            /// gives "a\r" and "b", leaving a stray carriage return.
            /// </summary>
            public const string CommonNewlineSymbol = "\r\n";

            /// <summary>
            /// Bare line feed, for text that did not come with Windows line breaks.
            /// </summary>
            public const string CommonOtherNewlineSymbol = "\n";

            /// <summary>
            /// ～符号
            /// </summary>
            public const string WaveSymbol = "～";

            /// <summary>
            /// The pipe also appears in FileContent.ErrFileChar, so it cannot occur inside a valid
            /// file name. That lets it join several file names into one string without ambiguity.
            /// </summary>
            public const string FloatImageSplitString = "|";

            /// <summary>
            /// 子工程数据分割符号
            /// </summary>
            public const string ProjectChildContentSplitString = "<![]]>";

        }

        /// <summary>
        /// These numbers run from the broadest level (1, division) down to the narrowest (4,
        /// inspection batch). They share member names with NodeType but not values:
        /// NodeType.SectionClassifyNode is 30, but here it is 1. The two sets are not
        /// interchangeable.
        /// </summary>
        public class StructType
        {
        
            /// <summary>
            /// Level 1, the widest grouping. The matching tree node kind is
            /// NodeType.SectionClassifyNode (30).
            /// </summary>
            public const int SectionClassifyNode = 1;
        
            /// <summary>
            /// Level 2, one step below SectionClassifyNode.
            /// </summary>
            public const int SubSectionClassifyNode = 2;
        
            /// <summary>
            /// Level 3. In NodeType the same name is 489, not 3.
            /// </summary>
            public const int SubentryClassifyNode = 3;
        
            /// <summary>
            /// Level 4, the deepest level here. In NodeType the same name is 33.
            /// </summary>
            public const int ParSubentryNode = 4;
        }

        #region 文档程序用到的常量

        /// <summary>删除失败提示</summary>
        public const string DeleteFailMsg = "删除失败！";

        /// <summary>文件扩展名</summary>
        public static class Extension
        {
            /// <summary>工程文件</summary>
            public const string ExpandNamePackageProject = Exts.ProjectDataBase;
        }

        /// <summary>程序目录下的文件夹</summary>
        public static class Folder
        {
            public const string TempFolder = "Temp";
        }

        /// <summary>工程文件夹中的主库文件</summary>
        public static class Kernel
        {
            public const string ProjectFile = "Project" + Exts.ProjectDataBase;
        }

        /// <summary>格式串</summary>
        public static class Math
        {
            public const string YearMonthDayFormat = "yyyy-MM-dd";
        }

        /// <summary>打开工程界面的导航项</summary>
        public static class Navigation
        {
            public const string PMOpenProject_Recent = "PMOpenProject_Recent";
            public const string PMOpenProject_Local = "PMOpenProject_Local";
        }

        #endregion
    }
}
