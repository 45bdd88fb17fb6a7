// Stand-in for DevExpress printing (Xpf.Printing, XtraPrinting): the localizer ids and the helpers the project calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Printing
{
    public enum PrintingStringId
    {
        About, AboutPrinting, File_CancelPrinting, File_InteractivePrintingService, File_PrivatePrintingService,
        File_ShowMarginsWhilePrinting, File_ViewBasedPrintingService, FileName_DefaultValue, FileName_Text,
        GoTo_Cancel, GoTo_DefaultValue, GoTo_ErrorMessage, GoTo_PageNumber, GoTo_PageValue, Header,
        ImageCollection_UrlError, Message_ValueIsOutOfRange_Format, Message_ValueIsOutOfRange_Caption,
        PageFooter, PageHeader, PreviousPage, Print_From, Print_PageFormat, Print_PagePrefix1, Print_PagePrefix2,
        Print_PageCaption, Print_PageInvalidWarnText, Print_PageSyntaxError, Print_PageNotOverlappedError,
        Print_Of, Print_PrinterStatus, Print_To, Print_Type, Print_Where, PrintButton_Hint, RibbonBars_File,
        RibbonBars_Home, SinglePage, TwoPages, ExportHtmlFormat, ExportMhtFormat, ExportPdfFormat, ExportRtfFormat,
        ExportTxtFormat, ExportXlsFormat, ExportXlsxFormat, ExportCsvFormat, ExportImageFormat,
        ExportCommandText_pdf, ExportCommandText_mht, ExportCommandText_html, ExportCommandText_txt,
        ExportCommandText_xls, ExportCommandText_xlsx, ExportCommandText_rtf, ExportCommandText_bmp,
        ExportCommandText_gif, ExportCommandText_jpg, ExportCommandText_png, ExportCommandText_tiff,
        ExportCommandText_emf, ExportCommandText_csv, ExportCommandCaption_pdf, ExportCommandCaption_mht,
        ExportCommandCaption_html, ExportCommandCaption_txt, ExportCommandCaption_xls, ExportCommandCaption_xlsx,
        ExportCommandCaption_rtf, ExportCommandCaption_csv, FileSave, FileSaveAs, FileSavePageAs, ShowFirstPage,
        HideMarginsHint, ShowMarginsHint, ShowMultiplePagesControl_CancelButton, ShowMultiplePagesControl_Text,
        ShowNextPage, ShowLastPage, ShowMoreExportOptions, ShowPageMargins, PivotGridField_AreaFilter,
        PivotGridField_AreaColumn, PivotGridField_AreaRow, PivotGridField_AreaData, PPDAUnknown, PPDNUnknown,
        RibbonPage_Corners, RibbonPage_Export, RibbonPage_Navigation, RibbonPage_PageBackground,
        RibbonPage_PageSetup, RibbonPage_Parameters, RibbonPage_Print, RibbonPage_Watermark, RibbonPage_Zoom,
        PSU_Centimeters, PSU_Inches, Ink_Black, Ink_White, Ink_Yellow, WatermarkType_SElectTypeText,
        WatermarkType_TextWatermarkText, WatermarkType_PictureWatermarkText, ShowFullScreenHint,
        HideFullScreenHint, CustomWatermark, ShowWholeWatermark, Parameters_OK, Parameters_Cancel,
        Parameters_Reset, Parameters_SubmitChanges, Parameters_Title, Parameters_Blanks, Parameters_Null,
        Parameters_Descr, Parameters_EditorNullText, Parameters_EditorBlanksText, Parameters_MPE_All,
        Parameters_MPE_None, BroweForFolderFailed, ExportFileSameNameExist_Caption, ExportFileSameNameExist,
        ExportFileExistInRuntime
    }

    public class PrintingLocalizer : DevExpress.Utils.Localization.XtraLocalizer<PrintingStringId>
    {
        protected override void PopulateStringTable() { }
    }
}

namespace DevExpress.XtraPrinting.Native
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }
    }
}

namespace DevExpress.Xpf.CodeView
{
    public static class Extensions
    {
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items) collection.Add(item);
        }
    }
}
