// Stand-in for the CELL50 spreadsheet (PMCellU): the workbook interface its callers use and the control events.
using System;
using AxCELL50LibU;

namespace PMCellU.Interface
{
    /// <summary>Events of a workbook created without a window.</summary>
    public interface IPMCellUEvent
    {
    }

    /// <summary>Events of the spreadsheet control shown in a window.</summary>
    public interface IAxPMCellUEvent : IPMCellUEvent
    {
        event _DCell2000Events_KeyDown2EventHandler KeyDown2;
        event _DCell2000Events_MouseLClickEventHandler MouseLClick;
        event _DCell2000Events_MouseRClickEventHandler MouseRClick;
        event _DCell2000Events_MouseDClickEventHandler MouseDClick;
        event _DCell2000Events_MenuStartEventHandler MenuStart;
        event _DCell2000Events_ChangeCellEventHandler ChangeCell;
        event _DCell2000Events_EndSizeColEventHandler EndSizeCol;
        event _DCell2000Events_EndSizeRowEventHandler EndSizeRow;
        event _DCell2000Events_CheckCellChangedEventHandler CheckCellChanged;
        event _DCell2000Events_EditFinishEventHandler EditFinish;
        event _DCell2000Events_ButtonCellClickedEventHandler ButtonCellClicked;
        event _DCell2000Events_AllowEditSheetLabelEventHandler AllowEditSheetLabel;
    }

    /// <summary>
    /// One workbook: sheets of cells addressed (col, row, sheet), where row 0 and column 0 are the labels.
    /// Methods that return int give 0 for "yes/found" only where noted; counts and indexes otherwise.
    /// </summary>
    public interface IPMCellU
    {
        IntPtr Handle { get; }
        bool WorkbookReadonly { get; set; }
        bool ShowCellTip { get; set; }
        bool AllowDragdrop { get; set; }

        int ReadFromBuffer(byte[] data);
        int SaveToBuffer(ref object data);
        int SaveFile(string fileName, int type);
        void closefile();
        int ImportExcelFile(string fileName);
        int ExportExcelFile(string fileName);
        bool CopySheetFromFile(string fileName, int sheetFrom, int sheetTo);
        int InsertSheetToFile(int sheet, int count, string fileName, short position);

        int GetTotalSheets();
        int GetCurSheet();
        void SetCurSheet(int sheet);
        void InsertSheet(int sheet, int count);
        void DeleteSheet(int sheet, int count);
        void CopySheet(int sheetTo, int sheetFrom);
        string GetSheetLabel(int sheet);
        void SetSheetLabel(int sheet, string label);
        int GetRows(int sheet);
        int GetCols(int sheet);
        void SetRows(int rows, int sheet);
        void SetCols(int cols, int sheet);
        void InsertRow(int row, int count, int sheet);
        void DeleteRow(int row, int count, int sheet);
        void InsertCol(int col, int count, int sheet);
        void DeleteCol(int col, int count, int sheet);
        void SetRowHidden(int row1, int row2);
        void SetColHidden(int col1, int col2);
        int GetRowHeight(int type, int row, int sheet);
        void SetRowHeight(int type, int height, int row, int sheet);
        int GetColWidth(int type, int col, int sheet);
        void SetColWidth(int type, int width, int col, int sheet);
        void SetDefaultRowHeight(int sheet, int type, int height);
        void SetDefaultColWidth(int sheet, int type, int width);

        string GetCellString(int col, int row, int sheet);
        string GetCellString2(int col, int row, int sheet);
        void SetCellString(int col, int row, int sheet, string value);
        void InsertString(int col, int row, string value);
        string GetCellNote(int col, int row, int sheet);
        void SetCellNote(int col, int row, int sheet, string note);
        string GetCellTip(int col, int row, int sheet);
        void SetCellTip(int col, int row, int sheet, string tip);
        int GetCellInput(int col, int row, int sheet);
        void SetCellInput(int col, int row, int sheet, int input);
        int GetCellAlign(int col, int row, int sheet);
        void SetCellAlign(int col, int row, int sheet, int align);
        int GetCellFont(int col, int row, int sheet);
        void SetCellFont(int col, int row, int sheet, int font);
        float GetCellFontSize(int col, int row, int sheet);
        void SetCellFontSize(int col, int row, int sheet, float size);
        int GetCellFontStyle(int col, int row, int sheet);
        void SetCellFontStyle(int col, int row, int sheet, int style);
        bool IsCellFontAutoZoom(int col, int row, int sheet);
        void SetCellFontAutoZoom(int col, int row, int sheet, int autoZoom);
        int GetCellTextStyle(int col, int row, int sheet);
        void SetCellTextStyle(int col, int row, int sheet, int style);
        void SetCellTextColor(int col, int row, int sheet, int color);
        int GetCellBackColor(int col, int row, int sheet);
        void SetCellBackColor(int col, int row, int sheet, int color);
        int GetCellNumType(int col, int row, int sheet);
        void SetCellNumType(int col, int row, int sheet, int numType);
        int GetCellDateStyle(int col, int row, int sheet);
        void SetCellDateStyle(int col, int row, int sheet, int dateStyle);
        void SetCellEnableSubSup(int col, int row, int sheet, bool enable);
        void SetCellBorderClr(int col, int row, int sheet, int side, int color);
        void DrawGridLine(int col1, int row1, int col2, int row2, int type, int size, int color);
        void ClearGridLine(int col1, int row1, int col2, int row2, int type);
        void SetButtonCell(int col, int row, int sheet, string text, int count, string tip, int style);
        string GetBtnCellString(int col, int row, int sheet);
        void SetDroplistCell(int col, int row, int sheet, string items, int type);
        string GetDroplistCellItemString(int col, int row, int sheet);
        void SetNormalCell(int col, int row, int sheet);

        void MergeCells(int col1, int row1, int col2, int row2);
        void UnmergeCells(int col1, int row1, int col2, int row2);
        int GetMergeRange(int col, int row, ref int startCol, ref int startRow, ref int endCol, ref int endRow);

        bool DefineCellVar(string name, int col, int row, int sheet);
        string FindCellVar(int col, int row, int sheet);
        bool GetCellVar(string name, ref int col, ref int row, ref int sheet);
        int GetIndex(string name);
        void DeleteVar(int index);

        int FindFontIndex(string fontName, int add);
        string GetFontName(int index);
        int FindColorIndex(int color, int add);
        int AddImage(string fileName);
        void UpdateImage(int index, string fileName);
        void SetCellImage(int col, int row, int sheet, int image, int style, int halign, int valign);
        int GetCellImageIndex(int col, int row, int sheet);
        int SetCellFloatImage(int col, int row, int sheet, string name, int image);
        string GetSelectedFloatImage(int sheet);
        void DeleteFloatImage(int sheet, string name);

        int GetCurrentCol();
        int GetCurrentRow();
        void MoveToCell(int col, int row);
        void SelectRange(int col1, int row1, int col2, int row2);
        void SelectRange2(int col1, int row1, int col2, int row2);
        void ClearSelection();
        void GetSelectRange(ref int col1, ref int row1, ref int col2, ref int row2);
        int IsCellSelected(int col, int row);
        int GetFirstSelectedCell(ref int col, ref int row);
        int GetNextSelectedCell(ref int col, ref int row);
        void GetCellRect(int col, int row, ref int left, ref int top, ref int right, ref int bottom, bool client, bool merged);
        void SetTopRow(int row);
        void Clear(int type);
        void CopyRange(int col1, int row1, int col2, int row2);
        void CutRange(int col1, int row1, int col2, int row2);
        void Paste(int col, int row, int mode, int count, int skip);

        void SaveEdit();
        void ReDraw();
        void EnableUndo(int enable);
        void DiscardUndo();
        int GetUndoState();
        int GetRedoState();
        void Undo();
        void Redo();
        void CellPropertyDlg();
        void FormulaWizard(int col, int row);
        void FormatPainter();
        int GetGridLineState(int sheet);
        void ShowGridLine(int show, int sheet);
        int GetSideLabelState(int sheet);
        void ShowSideLabel(int show, int sheet);
        int GetTopLabelState(int sheet);
        void ShowTopLabel(int show, int sheet);

        string GetPrinter();
        void SetPrinter(string printer);
        string PrintGetHeader();
        string PrintGetFooter();
        void PrintSetHead(string left, string middle, string right);
        void PrintSetFoot(string left, string middle, string right);
        void PrintGetHeaderFont(ref int font, ref int size, ref int style, ref int color);
        void PrintSetHeaderFont(int font, int size, int style, int color);
        int PrintGetMargin(int side);
        void PrintSetMargin(int top, int left, int bottom, int right);
        int PrintGetHAlign(int sheet);
        int PrintGetVAlign(int sheet);
        void PrintSetAlign(int halign, int valign);
        int PrintGetOrient();
        void PrintSetOrient(int orient);
        int PrintGetPaper();
        void PrintSetPaper(int paper);
        int PrintGetPaperWidth(int sheet);
        int PrintGetPaperHeight(int sheet);
        double PrintGetScale();
        void PrintSetScale(double scale);
        void PrintSetPrintCopies(int copies);
        int PrintGetPages(int sheet);
        void PrintPageSetupEx(int sheet, int type);
        void PrintPreview(int type, int sheet);
        void PrintSheet(int type, int sheet);
    }
}
