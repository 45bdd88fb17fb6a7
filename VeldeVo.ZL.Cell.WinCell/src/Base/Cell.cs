/*
 * Declares the shared vocabulary for driving a spreadsheet control: callback delegates, enums for
 * formatting, print and sheet-insertion options, and the IPrint and IPMCell contracts. Callers
 * pass enum values such as CellColor or SheetAddType into IPMCell methods. They get results back
 * through return values, ref parameters and events whose handler types come from the Events
 * namespace. Several enums give more than one name to the same number, so code should compare
 * values rather than names. The interfaces hold no state themselves; any call-order or state rules
 * belong to their implementers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using VeldeVo.ZL.Cell.WinCell.Events;

namespace VeldeVo.ZL.Cell.WinCell.Base
{
    /// <summary>
    /// 取消 / 恢复事件
    /// </summary>
    public delegate void CellUndoRedoEvent(bool CanUndo, bool CanRedo);

    /// <summary>
    /// A parameterless delegate returning an int; any method wrapped in it must match this
    /// signature exactly.
    /// </summary>
    public delegate int DllRegister();

    /// <summary>
    /// 边框类型
    /// </summary>
    public enum BorderType
    {
        /// <summary>
        /// Values run from 0 to 7 with no gaps. C# still allows casting any other int to this type,
        /// which yields a value with no member name.
        /// </summary>
        AllBorder = 0,
        OutsideBorder = 1,
        LeftBorder = 2,
        RightBorder = 3,
        TopBorder = 4,
        BottomBorder = 5,
        BackSlashBorder = 6,
        SlashBorder = 7
    }

    /// <summary>
    /// 单元格背景色
    /// </summary>
    public enum CellColor : byte
    {
        /// <summary>
        /// Byte-backed, so converting from an int needs an explicit cast.
        /// </summary>
        clDefault = 0,
        clGeneralYellow = 1,
        clRemarkRed = 2,
        clAssResultBlue = 3,
        clAssDataGreen = 4,
        clAssObjGreen = 5,
        clGodDotGreen = 6,
        clStriaGreen = 7,
        clNon = 8
    }

    public enum CellFontStyle
    {
        /// <summary>
        /// Each member uses its own bit, so styles combine with bitwise OR. For example, Bold |
        /// Underline = 1 | 4 = 5, and (style &amp; Italic) != 0 tests for one style. The numbers
        /// equal those of System.Drawing.FontStyle, so a direct cast maps each style to the
        /// same-named one.
        /// </summary>
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8
    }

    public enum CellHorizontalAlignment
    {
        /// <summary>
        /// The horizontal values 1, 2, 4 and 64 share no bit with the vertical values 8, 16, 32 and
        /// 128. One number of each can therefore be OR-ed, as in 4 | 8 = 12, and split apart again
        /// by masking.
        /// </summary>
        Left = 1,
        Right = 2,
        Center = 4,
        Justify = 64,
        /// <summary>
        /// Stretch is an alias of Justify (64). For a value with two names, Enum.ToString may
        /// return either one, so store and compare the number.
        /// </summary>
        Stretch = Justify,
    }

    public enum CellVerticalAlignment
    {
        Top = 8,
        Bottom = 16,
        Center = 32,
        Justify = 128,
        Stretch = Justify,
    }

    public enum CellImagePosition
    {
        TopLeft = 0,
        TopMiddle = 1,
        TopRight = 2,
        ButtomLeft = 3,
        ButtomMiddle = 4,
        ButtomRight = 5,
        Def = 6
    }

    public enum DateStyle
    {
        ShortDate = 0,
        LongDate = 1,
        LongDateLock = 2,
        /// <summary>
        /// Date is an alias of ShortDate, so both are 0.
        /// </summary>
        Date = ShortDate,
    }

    public enum InsertImage
    {
        SanJiao = 0,
        Quan = 1,
        FangKuang = 2,
        Hengxian = 3,
        /// <summary>
        /// Every value carries three names, so Default, Level1 and First are all 0, and Quan,
        /// Level1-style Level... Level1, Second and Quan are all 1.
        /// </summary>
        Default = SanJiao,
        Level1 = Quan,
        Level2 = FangKuang,
        Level3 = Hengxian,
        First = SanJiao,
        Second = Quan,
        Thrid = FangKuang,
        Fourth = Hengxian,
    }

    public enum PrintOrder
    {
        AsPage = 0,
        AsFile = 1,
        /// <summary>
        /// ExistPage and WgVertical both equal AsPage (0), and Free equals AsFile (1). A switch may
        /// name only one of them per value, because duplicate case constants do not compile.
        /// </summary>
        ExistPage = AsPage,
        Free = AsFile,
        WgVertical = AsPage,
    }

    public enum PrintPageNum
    {
        AllPage = 0,
        ActivePage = 1,
        CustomPage = 2,
        /// <summary>
        /// All and Defined are aliases of AllPage (0) and CustomPage (2).
        /// </summary>
        All = AllPage,
        Defined = CustomPage,
    }

    public enum PrintPageOrient
    {
        Vertical = 0,
        Horizontal = 1,
        DefaultByCell = 2,
        /// <summary>
        /// Unknown shares the value 2 with DefaultByCell.
        /// </summary>
        Unknown = DefaultByCell,
    }

    public enum SheetAddType : byte
    {
        /// <summary>
        /// Byte-backed, with the six operations numbered 0 to 5.
        /// </summary>
        at_AppendBlank = 0,
        at_AppendCopy = 1,
        at_InsertBlankPrev = 2,
        at_InsertBlankNext = 3,
        at_InsertCopyPrev = 4,
        at_InsertCopyNext = 5,
        /// <summary>
        /// These four names alias the insert operations 2 to 5 and add no new values.
        /// </summary>
        AheadSheet = at_InsertBlankPrev,
        AfterSheet = at_InsertBlankNext,
        AheadCopySheet = at_InsertCopyPrev,
        AfterCopySheet = at_InsertCopyNext,
    }

    /// <summary>
    /// 打印接口
    /// </summary>
    public interface IPrint
    {
        /// <summary>
        /// Implementers must supply all six members, and adding a member here breaks every existing
        /// implementation.
        /// </summary>
        void Preview(PrintSet setting);

        void Print(PrintSet setting);

        void PrintCell(PrintSet setting, bool isMain);

        void Print(PrintSet setting, PrintPageNumSet pageSetting);

        PrintSet GetPrintSet();

        void SetCellPaperPrintSet(PrintSet setting);
    }

    /// <summary>
    ///     电子表格对外实现接口
    /// </summary>
    public interface IPMCell
    {
        /// <summary>
        /// 获取Cell控件句柄
        /// </summary>
        IntPtr CellHandle { get; }

        /// <summary>
        /// Handlers attach with += and detach with -=. A handler that stays attached keeps its
        /// subscriber reachable for as long as the publisher lives.
        /// </summary>
        event PmOnChangedEventHandler OnChanged;

        event PmSelectionChangeEventHandler OnCellSelected;

        event PmSetCellDateEventHandler OnSetCellDate;

        event CellRClickEventHandler OnCellRClickMenu;

        event EventHandler OnSheetDoubleClick;

        /// <summary>
        /// The handler type returns a bool. When several handlers are attached, a plain invocation
        /// of the multicast delegate returns only the last handler's result.
        /// </summary>
        event CellCheckClickEventHandler OnCellCheckClick;

        event CapacityButtonClickEventHandler OnCapacityButtonClick;

        /// <summary>
        /// This handler returns a string. As with the bool events, invoking it with several
        /// subscribers yields only the last handler's value.
        /// </summary>
        event EditModeOffEventHandler OnEditModeOff;

        /// <summary>
        /// Uses the same delegate type as OnCellCheckClick, so one handler method can serve both
        /// events.
        /// </summary>
        event CellCheckClickEventHandler OnSetBuildBasis;

        bool LoadData(byte[] data);

        bool LoadDataBase(byte[] data);

        void SyncUndoRedo();

        void SaveEdit();

        bool Save(string FileName);

        /// <summary>
        /// Default argument values are compiled into each call site, so changing -1 or null here
        /// takes effect only after callers are recompiled.
        /// </summary>
        bool New(string FileName, int sheetIndex = -1, string sheetName = null);

        bool New(Stream stream, int sheetIndex = -1, string sheetName = null);

        bool ConvertExcelToSpreadFile(string excelfile, string cellfile);

        void SetCellReadOnly(bool isReadOnly);

        bool GetCellReadOnly();

        void CellEditChanged(bool bSet);

        void DelCol();

        void InsertCol();

        void AppendCol();

        void MergeCols();

        void DelRow();

        void InsertRow();

        void AppendRow();

        void MergeRows();

        void SetCellTextMulitLine(bool mulitLine);

        void MergeCell();

        void SetCellAlgin(int algin);

        void MergeAndCenterCell();

        void CellSplitCell();

        void CellSplitCell(int col, int row, int sheet);

        void SetCellFontName(string fontName);

        void SetCellFontSize(float fontsize);

        void SetCellFontBold(bool bold);

        void SetCellFontItalic(bool italic);

        void SetCellFontUnderLine(bool underLine);

        void SetCellFontStrikeout(bool strikeout);

        void LockCell(bool bSet);

        void LockCell(CellSign pos, bool isLocked);

        void SetCellFontAutoZoom(bool bSet);

        bool SaveExcel(string path);

        bool PrintPreview();

        bool Print();

        void PrintSet();

        void CellFormatBrush();

        void SetSelectedCellBorder(int type, int size);

        void SetCellBorderDel(int type);

        void SetCellShowGridLine();

        void SetCellString(string value);

        void SetCellString(CellSign pos, string value);

        /// <summary>
        /// Arguments run startCol, startRow, endCol, endRow, then sheet. MergeCell(int, ...)
        /// instead puts the sheet index first.
        /// </summary>
        void SetCellString(int startCol, int startRow, int endCol, int endRow, int sheet, string value);

        void InsertBackgroundImage(int imageIndex);

        void InsertBackgroundImage(int startCol, int startRow, int endCol, int endRow, int sheet, int imageIndex);

        void InsertString(string str);

        bool InsertPic(string imagefile, bool inside);

        void FormulaWizard();

        void Clear(int type);

        void SetCellDate(int type);

        void SetCellDateLock(int type);

        void ClearCellDate();

        void Undo();

        void Redo();

        void CopyRange();

        void PasteRange();

        void CutRange();

        void SetCellEnableSubSup(bool bSet);

        void AddSheet(SheetAddType type);

        void DelSheet();

        int GetTotalSheets();

        string GetSheetLabel();

        void DoSetSheetLabel(string name);

        void DoSetSheetLabel(int sheetIndex, string name);

        int GetRowHeight(int type);

        void SetRowHeight(int type, int num);

        int GetColWidth(int type);

        void SetColWidth(int type, int num);

        void CellPropertyDlg();

        bool AdaptPrintPage();

        List<CellSign> GetSelectedPositions();

        bool SetCellBackColor(CellSign pos, CellColor color);

        void CleanCellBackColor();

        string GetCellString(CellSign pos);

        bool GetHeaderVisible();

        string GetCellString2(CellSign pos);

        void SetHeaderVisible(bool isVisible);

        void DelPic();

        bool CheckOriginalSheet();

        int GetStartOriginIndex();

        void SetCellNote(CellSign pos, string value);

        void MergeCell(int sheetIndex, int startCol, int startRow, int endCol, int endRow);

        string GetCellNote(CellSign pos);

        CellSign GetCurActiveCellSign();

        void DeleteOriginalSheet();

        void AddOriginalSheet(int pageCount, string sheetName);

        bool AddOriginalSheet(string fileName, int count);

        /// <summary>
        /// The string is passed by ref, so the caller must assign it before the call and may find
        /// it replaced afterwards.
        /// </summary>
        bool DefineCellVar(CellSign pos, ref string cellSign);

        CellSign GetCellPos(string cellSign);

        bool IsRangeCellCol(CellSign sign);

        void CopySheet(int sheetIndex, string sheetName);

        void DeleteSheet(int sheetIndex);

        void PrintSheet(int sheetIndex);

        void PrintSheet(int sheetIndex, string printer);

        int GetCurActiveCellWidth();

        int GetCurActiveCellHeight();

        void LocationPositions(List<CellSign> positions);

        bool CopySheetToFile(string fileName, int sheetFrom, int sheetTo);

        void SaveAsFile(string fileName);

        void CloseFile();

        bool IsLocked(int col, int row, int sheet);

        bool IsLocked(CellSign cellSign);

        void CellDelPic(int col, int row, int sheet);

        CellSign GetSelectedPosition();

        Rectangle GetCellRect(CellSign pos);

        int SetCellFloatImageCAD(string file, string dwgName);

        string GetCurSheetSelectedFloatImage();

        int GetFirstPrintPaperHeight();

        /// <summary>
        /// The ref order here is startCol, endCol, startRow, endRow, which is not the col/row
        /// pairing used by SetCellString. Mixing the two orders swaps bounds without any compiler
        /// warning.
        /// </summary>
        void GetCellSelectRange(ref int startCol, ref int endCol, ref int startRow, ref int endRow);

        void SetCurSheet(int sheet);

        int GetCurSheet();

        int GetRows(int sheet);

        int GetCols(int sheet);

        /// <summary>
        /// Reports through both the int result and four ref outputs, and all four variables must be
        /// initialised before the call.
        /// </summary>
        int GetMergeRange(int col, int row, ref int mStartCol, ref int mStartRow, ref int mEndCol, ref int mEndRow);

        bool SetCellImage(string imgfile, CellSign pos);

        void SetNormalCell(CellSign cellSign);

        void SetDroplistCell(CellSign cellSign, string content, int type);

        string GetDroplistCellItemString(CellSign cellSign);

        void ClearCellSign();

        string GetFirstSelectedCellAnnotation();

        void AddCellAnnotation(string content);

        void ClearBuildBasisCellNote(CellSign pos);

        /// <summary>
        /// Dictionary lookups on these results rely on how CellSign defines Equals and GetHashCode.
        /// </summary>
        Dictionary<CellSign, string> GetCellContent();

        void SetCellContent(Dictionary<CellSign, string> dir);
    }
}
