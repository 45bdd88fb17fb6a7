/*
 * Supplies Chinese text for the DevExpress WPF printing and preview interface by subclassing
 * PrintingLocalizer and filling its string table with one AddString call per PrintingStringId. The
 * constructor only chains to the base class. The text enters through the PopulateStringTable
 * override, which nothing in this class calls, so it runs only when the base localizer invokes it
 * while building its table. Several entries are format strings whose numbered placeholders are
 * filled in by the caller. A block of export ids is registered twice with different wording.
 */
using DevExpress.Xpf.Printing;
using DevExpress.Utils.Localization;

namespace VeldeVo.ZL.GARTEREL.Bussiness.Zh
{
    /// <summary>
    /// Keeps no fields of its own, so every string it provides comes from the table filled in
    /// PopulateStringTable.
    /// </summary>
    public class ZhPrintingLocalizer : PrintingLocalizer
    {
        /// <summary>
        /// Adds no strings itself; population is left to the base class calling the override below.
        /// </summary>
        public ZhPrintingLocalizer()
            : base()
        {
        }

        /// <summary>
        /// Does not call base.PopulateStringTable, so this method adds only the ids listed here and
        /// supplies no text for any other PrintingStringId.
        /// </summary>
        protected override void PopulateStringTable()
        {
            AddString(PrintingStringId.About, "星河网格打印");
            AddString(PrintingStringId.AboutPrinting, "星河");
            AddString(PrintingStringId.File_CancelPrinting, "终止工作");
            AddString(PrintingStringId.File_InteractivePrintingService, "交互");
            AddString(PrintingStringId.File_PrivatePrintingService, "非交互");
            AddString(PrintingStringId.File_ShowMarginsWhilePrinting, "显示边距");
            AddString(PrintingStringId.File_ViewBasedPrintingService, "非交互式");
            AddString(PrintingStringId.FileName_DefaultValue, @"表1");
            AddString(PrintingStringId.FileName_Text, "存档名：");

            AddString(PrintingStringId.GoTo_Cancel, "取消");
            AddString(PrintingStringId.GoTo_DefaultValue, "1");
            // {0} and {1} receive the lower and upper page bounds, so with 1 and 12 the message
            // asks for a number between 1 and 12.
            AddString(PrintingStringId.GoTo_ErrorMessage, "您输入的数字无效。请输入{0}和{1}之间的数字。");
            AddString(PrintingStringId.GoTo_PageNumber, "#_0000");
            AddString(PrintingStringId.GoTo_PageValue, "页码");
            AddString(PrintingStringId.Header, "页眉");
            AddString(PrintingStringId.ImageCollection_UrlError, "找不到{0}图像");
            // Three placeholders: {0} is the rejected value and {1} and {2} the allowed range, so
            // 0 checked against 1 to 5 reads "0 无效  请输入 1 到 5之间的数字".
            AddString(PrintingStringId.Message_ValueIsOutOfRange_Format, "{0} 无效  请输入 {1} 到 {2}之间的数字");
            AddString(PrintingStringId.Message_ValueIsOutOfRange_Caption, "值无效");
            // PageFooter and PageHeader each take one number in {0}, placed inside a counter
            // phrase (第 … 行 and 第 … 列).
            AddString(PrintingStringId.PageFooter, "第 {0} 行");
            AddString(PrintingStringId.PageHeader, "第 {0} 列");
            AddString(PrintingStringId.PreviousPage, "上一页");
            AddString(PrintingStringId.Print_From, "起始页：");
            // {0} and {1} are the first and last pages printed and {2} is the total, so pages 2 to
            // 4 of 10 gives "打印页2 到4(共10)".
            AddString(PrintingStringId.Print_PageFormat, "打印页{0} 到{1}(共{2})");

            AddString(PrintingStringId.Print_PagePrefix1, "从");
            AddString(PrintingStringId.Print_PagePrefix2, "到");
            AddString(PrintingStringId.Print_PageCaption, "打印文件");
            // The escaped quotes wrap whatever page text is placed in {0}, so an entry of 15 shows
            // as "15" in quotes followed by the out-of-range notice.
            AddString(PrintingStringId.Print_PageInvalidWarnText, "\"{0}\" 不在页码范围内。");
            AddString(PrintingStringId.Print_PageSyntaxError, "请移除不适用的字符。");
            // {0} receives the pages that fall outside the job's print range.
            AddString(PrintingStringId.Print_PageNotOverlappedError, "指定的页面不在任务的打印范围内(页面 : {0}).");
            AddString(PrintingStringId.Print_Of, "共");
            AddString(PrintingStringId.Print_PrinterStatus, "打印机状态:");
            AddString(PrintingStringId.Print_To, "至:");
            AddString(PrintingStringId.Print_Type, "器型");
            AddString(PrintingStringId.Print_Where, "地点");
            AddString(PrintingStringId.PrintButton_Hint, "打印");
            AddString(PrintingStringId.RibbonBars_File, "文件");
            AddString(PrintingStringId.RibbonBars_Home, "首页");
            AddString(PrintingStringId.SinglePage, "单页");
            AddString(PrintingStringId.TwoPages, "双页");

            // ExportImageFormat and ExportTxtFormat are first registered in this block and then
            // registered again further down with different wording.
            AddString(PrintingStringId.ExportHtmlFormat, "html格式");
            AddString(PrintingStringId.ExportMhtFormat, "MHT格式");
            AddString(PrintingStringId.ExportPdfFormat, "pdf格式");
            AddString(PrintingStringId.ExportRtfFormat, "rtf格式");
            AddString(PrintingStringId.ExportTxtFormat, "txt格式");
            AddString(PrintingStringId.ExportXlsFormat, "Microsoft Excel文件");
            AddString(PrintingStringId.ExportXlsxFormat, "Excel 2007 文件");
            AddString(PrintingStringId.ExportCsvFormat, "csv格式");
            AddString(PrintingStringId.ExportImageFormat, "图片 格式");

            // These ExportCommandText ids are registered a second time further down, except bmp,
            // gif, jpg, png, tiff and emf, which appear only in this block.
            AddString(PrintingStringId.ExportCommandText_pdf, "PDF文件");
            AddString(PrintingStringId.ExportCommandText_mht, "单文件网页");
            AddString(PrintingStringId.ExportCommandText_html, "HTML网页");
            AddString(PrintingStringId.ExportCommandText_txt, "无格式文本");
            AddString(PrintingStringId.ExportCommandText_xls, "Microsoft Excel文件");
            AddString(PrintingStringId.ExportCommandText_xlsx, "Excel 2007文件");
            AddString(PrintingStringId.ExportCommandText_rtf, "富文本格式");
            AddString(PrintingStringId.ExportCommandText_bmp, "BMP图片");
            AddString(PrintingStringId.ExportCommandText_gif, "GIF图片");
            AddString(PrintingStringId.ExportCommandText_jpg, "JPEG图片");
            AddString(PrintingStringId.ExportCommandText_png, "PNG图片");
            AddString(PrintingStringId.ExportCommandText_tiff, "TIFF图片");
            AddString(PrintingStringId.ExportCommandText_emf, "EMF文件");
            AddString(PrintingStringId.ExportCommandText_csv, "CSV(逗号分隔)文件");

            // These captions use the verb 输出为, while the repeated block further down uses 导出为 for
            // the same ids.
            AddString(PrintingStringId.ExportCommandCaption_pdf, "输出为PDF");
            AddString(PrintingStringId.ExportCommandCaption_mht, "输出为MHT");
            AddString(PrintingStringId.ExportCommandCaption_html, "输出为HTML");
            AddString(PrintingStringId.ExportCommandCaption_txt, "输出为Txt");
            AddString(PrintingStringId.ExportCommandCaption_xls, "输出为Excel");
            AddString(PrintingStringId.ExportCommandCaption_xlsx, "输出为Excel 2007");
            AddString(PrintingStringId.ExportCommandCaption_rtf, "输出为富文本格式");
            AddString(PrintingStringId.ExportCommandCaption_csv, "输出为Csv");

            AddString(PrintingStringId.FileSave, "导出");
            AddString(PrintingStringId.FileSaveAs, "导出为");
            AddString(PrintingStringId.FileSavePageAs, "输出当前页为");
            AddString(PrintingStringId.ShowFirstPage, "第一页");
            AddString(PrintingStringId.HideMarginsHint, "边距");
            AddString(PrintingStringId.ShowMarginsHint, "可见边距");

            // The dialog text here describes choosing how many rows and columns of pages the
            // multi-page preview shows.
            AddString(PrintingStringId.ShowMultiplePagesControl_CancelButton, "取消");
            AddString(PrintingStringId.ShowMultiplePagesControl_Text, "您可以选择预览的列和行的数目。");

            AddString(PrintingStringId.ShowNextPage, "下一页");
            AddString(PrintingStringId.ShowLastPage, "最后一页");
            AddString(PrintingStringId.ShowMoreExportOptions, "更多选项");
            AddString(PrintingStringId.ShowPageMargins, "显示边距");
            AddString(PrintingStringId.PivotGridField_AreaFilter, "报表筛选");
            AddString(PrintingStringId.PivotGridField_AreaColumn, "列");
            AddString(PrintingStringId.PivotGridField_AreaRow, "行");
            AddString(PrintingStringId.PivotGridField_AreaData, "数值");
            // Both ids receive the same word for "unknown".
            AddString(PrintingStringId.PPDAUnknown, "未知");
            AddString(PrintingStringId.PPDNUnknown, "未知");
            AddString(PrintingStringId.RibbonPage_Corners, "效果");
            AddString(PrintingStringId.RibbonPage_Export, "导出");
            AddString(PrintingStringId.RibbonPage_Navigation, "导航");
            AddString(PrintingStringId.RibbonPage_PageBackground, "背景");
            AddString(PrintingStringId.RibbonPage_PageSetup, "页面设置");
            AddString(PrintingStringId.RibbonPage_Parameters, "参数");
            AddString(PrintingStringId.RibbonPage_Print, "打印");
            AddString(PrintingStringId.RibbonPage_Watermark, "水印");
            AddString(PrintingStringId.RibbonPage_Zoom, "放大");
            AddString(PrintingStringId.PSU_Centimeters, "厘米");
            AddString(PrintingStringId.PSU_Inches, "英寸");

            AddString(PrintingStringId.Ink_Black, "黑色");
            AddString(PrintingStringId.Ink_White, "白色");
            AddString(PrintingStringId.Ink_Yellow, "黄色");
            AddString(PrintingStringId.WatermarkType_SElectTypeText, "选择类型");
            AddString(PrintingStringId.WatermarkType_TextWatermarkText, "文本");
            AddString(PrintingStringId.WatermarkType_PictureWatermarkText, "图片");
            AddString(PrintingStringId.ShowFullScreenHint, "视图");
            AddString(PrintingStringId.HideFullScreenHint, "退出全屏");
            AddString(PrintingStringId.CustomWatermark, "自定义");

            AddString(PrintingStringId.ShowWholeWatermark, "完整水印");

            // These two ids, together with the ExportCommandText and ExportCommandCaption blocks
            // that follow, repeat earlier AddString calls with different text. Which wording the
            // interface shows depends on how AddString treats an id it has already stored.
            AddString(PrintingStringId.ExportImageFormat, "图片格式");
            AddString(PrintingStringId.ExportTxtFormat, "Text文件格式");

            AddString(PrintingStringId.ExportCommandText_pdf, "PDF文件");
            AddString(PrintingStringId.ExportCommandText_mht, "MHT单文件归档");
            AddString(PrintingStringId.ExportCommandText_html, "HTML网页");
            AddString(PrintingStringId.ExportCommandText_txt, "Text文本");
            AddString(PrintingStringId.ExportCommandText_xls, "Excel文件");
            AddString(PrintingStringId.ExportCommandText_xlsx, "Excel 2007 文件");
            AddString(PrintingStringId.ExportCommandText_rtf, "富文本格式");
            AddString(PrintingStringId.ExportCommandText_csv, "CSV(逗号分隔)文件");

            AddString(PrintingStringId.ExportCommandCaption_pdf, "导出为PDF");
            AddString(PrintingStringId.ExportCommandCaption_mht, "导出为MHT");
            AddString(PrintingStringId.ExportCommandCaption_html, "导出为HTML");
            AddString(PrintingStringId.ExportCommandCaption_txt, "导出为Txt");
            AddString(PrintingStringId.ExportCommandCaption_xls, "导出为Excel");
            AddString(PrintingStringId.ExportCommandCaption_xlsx, "导出为Excel 2007");
            AddString(PrintingStringId.ExportCommandCaption_rtf, "导出为RichText格式");
            AddString(PrintingStringId.ExportCommandCaption_csv, "导出为Csv");

            // This block covers the parameters panel: its buttons, title, description and the
            // labels for null and blank values.
            AddString(PrintingStringId.Parameters_OK, "确定");
            AddString(PrintingStringId.Parameters_Cancel, "取消");
            AddString(PrintingStringId.Parameters_Reset, "重置");
            AddString(PrintingStringId.Parameters_SubmitChanges, "提交更改");
            AddString(PrintingStringId.Parameters_Title, "参数");
            AddString(PrintingStringId.Parameters_Blanks, "包含空白的值");
            AddString(PrintingStringId.Parameters_Null, "包含空值");
            AddString(PrintingStringId.Parameters_Descr, "请输入需要的参数值.");
            // The null and blank editor texts are the same string, so the editor displays a null
            // value and a blank value identically.
            AddString(PrintingStringId.Parameters_EditorNullText, "<空>");
            AddString(PrintingStringId.Parameters_EditorBlanksText, "<空>");
            // The labels for the select-all and select-none choices in the multi-value parameter
            // editor.
            AddString(PrintingStringId.Parameters_MPE_All, "全部");
            AddString(PrintingStringId.Parameters_MPE_None, "无");

            // The message has no placeholder, so it does not say which folder could not be found.
            AddString(PrintingStringId.BroweForFolderFailed, "... 目录不存在。");
            AddString(PrintingStringId.ExportFileSameNameExist_Caption, "文件已经存在。");
            // {0} is the existing file's name. The escaped quotes wrap it with a leading space, so
            // report.pdf appears as " report.pdf" inside the question asking whether to replace
            // it.
            AddString(PrintingStringId.ExportFileSameNameExist, "文件\" {0}\"已经存在，是否需要替换?");
            // The message has no placeholder, so it does not name the open file; it tells the user
            // to close that file before exporting.
            AddString(PrintingStringId.ExportFileExistInRuntime, "该文件已被打开，应先关闭该文件后才能进行导出");
        }
    }
}
