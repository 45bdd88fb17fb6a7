/*
 * Defines the contract for a spreadsheet-style cell control and the delegate shapes its events
 * use. Callers drive it through read/write formatting flags, file open/save/print calls, and row,
 * column, sheet, font, border, image, note and formula operations. The implementation reports
 * changes back through the events. Cells are addressed either by a CellSign or by integer column,
 * row and sheet indexes, and the order of those integers differs between members.
 */
using System;
using System.Collections.Generic;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Cell.WinCell.Events;
using System.Drawing;
namespace VeldeVo.ZL.GARTEREL.Pack
{
    /// <summary>
    /// 单元格操作
    /// </summary>
    /// <param name="size">字体大小</param>
    /// <param name="propertyname">属性名称</param>
    public delegate void RaiseFontSizeChanged(object sender,float size, string propertyname);
    /// <summary>
    /// 属性名称发送改变事件
    /// </summary>
    public delegate void RaisePropertyChanged(object sender,string propertyname);
    /// <summary>
    /// 日期设置回调事件
    /// </summary>
    public delegate void RaiseSetCellDate(object sender, PmSetCellDateEventArgs e);
    /// <summary>
    /// Handler shape for OnSetBuildBasis; unlike the other delegates it has no doc comment, and it
    /// carries a CellCheckClickEventArgs.
    /// </summary>
    public delegate void RaiseSetBuildBasis(object sender, CellCheckClickEventArgs e);
    /// <summary>
    /// 单元格测控单元格操作接口
    /// </summary>
    public interface ICellOper
    {
        /// <summary>
        /// Each Check* property has both get and set, so an implementer must be able to report and
        /// accept every one of these toggle states.
        /// </summary>
        bool CheckCellHAlignCenter { get; set; }
        bool CheckCellHAlignJustify { get; set; }
        bool CheckCellHAlignLeft { get; set; }
        bool CheckCellHAlignRight { get; set; }
        bool CheckCellLock { get; set; }
        bool CheckDataSet { get; set; }
        bool CheckCellVAlignBottom { get; set; }
        bool CheckCellVAlignJustify { get; set; }
        bool CheckCellVAlignMiddle { get; set; }
        bool CheckCellVAlignTop { get; set; }
        bool CheckCellWrapText { get; set; }
        bool CheckFontBold { get; set; }
        bool CheckFontItalic { get; set; }
        bool CheckFontStrikeout { get; set; }
        bool CheckFontUnderline { get; set; }
        bool CheckCellFontAutoZoom { get; set; }
        /// <summary>
        /// PmCell can be replaced from outside, while PmPack is read-only for callers.
        /// </summary>
        IPMCell PmCell { get; set; }
        CellPack PmPack { get; }
        /// <summary>
        /// 批准人名单（前置项"批准人名单"所列单元格的内容）
        /// </summary>
        List<string> EditAcceptNames { get; }
        /// <summary>
        /// 设置单元格字体
        /// </summary>
        string SetCellFont { get; set; }

        /// <summary>
        /// OnFontSizeChanged and OnPropertyChanged pass a property name string, so handlers can
        /// tell which setting changed from a single subscription.
        /// </summary>
        event RaiseSetCellDate OnSetCellDate;
        event RaiseFontSizeChanged OnFontSizeChanged;
        event RaisePropertyChanged OnPropertyChanged;

        /// <summary>
        /// OnMouseDown uses the plain EventHandler, so handlers get no cell position or property
        /// name.
        /// </summary>
        event EventHandler OnMouseDown;

        event RaiseSetBuildBasis OnSetBuildBasis;

        /// <summary>
        /// Returns bool to report success.
        /// </summary>
        bool InsertPic(string imagefile, bool inside);
        void Dispose();
        /// <summary>
        /// Open, Preview, Print and the Save variants return bool, and callers are expected to
        /// check the result.
        /// </summary>
        bool Open(string path);
        bool Preview();
        bool Print();
        void CellFormatBrush();
        
        bool Save();
        bool SaveExample();
        bool SaveExcel(string path);
        bool SaveTo(string path);
        /// <summary>
        /// 单元格添加新列
        /// </summary>
        void CellAppendCol();
        /// <summary>
        /// 单元格添加新行
        /// </summary>
        void CellAppendRow();
        void SelectedCellColMerge();
        void SelectedCellDelCol();
        void SelectedCellDelRow();
        void SelectedCellInsertCol();
        void SelectedCellInsertRow();
        void SelectedCellRowMerge();
        void SetSelectedCellWrapText(bool wrap);
        void SetCellDate(DateStyle style);
        void SetCellDateClear();
        /// <summary>
        /// Setting a border takes a style and a thickness, while removing one takes only the style.
        /// </summary>
        void SetSelectedCellBorder(BorderType Style, int thickness);
        void SetSelectedCellBorderDel(BorderType Style);
        void SetCellShowGridLine();
        void SetSelectedCellCopy();
        void SetSelectedCellCut();
        void SetSelectedCellPaste();
        void SetSelectedCellFont(string FontName);
        void SetSelectedCellFontSize(float FontSize);
        void SetSelectedCellFontStyle(CellFontStyle Style, bool cancel);
        /// <summary>
        /// The meaning of each alignNum value is left to the implementation; this contract does not
        /// fix it.
        /// </summary>
        void SetSelectedCellAlign(int alignNum);
        void SetSelectedCellLock(bool bSet);
        void SetCellFontAutoZoom(bool bSet);
        /// <summary>
        /// 单元格锁定
        /// </summary>
        void CellLock(CellSign pos, bool bSet);
        /// <summary>
        /// 设置单元格合并居中
        /// </summary>
        void SetSelectedCellMergeAndCenter();
        /// <summary>
        /// 拆分单元格
        /// </summary>
        void SetCellSplitCell();
        /// <summary>
        /// 拆分单元格
        /// </summary>
        void CellSplitCell(int col, int row, int sheet);
        void DoUndo();
        void DoRedo();
        void SetSelectedFormula();
        void DeleteSelectedFormula();
        void SetCellReadOnly(bool isReadOnly);
        bool GetCellReadOnly();
        void SetCellStringInsert(string specialChar);

        /// <summary>
        /// The overloads target the current selection, one CellSign, or a rectangle given as
        /// startCol, startRow, endCol, endRow, then the sheet index last.
        /// </summary>
        void SetCellString(string value);
        void SetCellString(CellSign pos, string value);
        void SetCellString(int startCol, int startRow, int endCol, int endRow, int sheet, string value);
        /// <summary>
        /// Uses the same rectangle-then-sheet argument order as SetCellString.
        /// </summary>
        void InsertBackgroundImage(int imageIndex);
        void InsertBackgroundImage(int startCol, int startRow, int endCol, int endRow, int sheet, int imageIndex);
        void SetCellEnableSubSup(bool bSet);
        void AddSheet(SheetAddType type);
        void DeleteSheet();
        string DoGetSheetLabel();
        void DoSetSheetLabel(string sheetName);
        void DoSetSheetLabel(int sheetIndex, string name);
        int GetRowHeight(int type);
        void SetRowHeight(int type, int num);
        int GetColWidth(int type);
        void SetColWidth(int type, int num);
        void CellPropertyDlg();
        List<CellSign> GetSelectedPositions();
        string GetCellString(CellSign pos);
        bool IsLocked(CellSign pos);
        bool GetHeaderVisible();
        string GetCellString2(CellSign pos);
        void SetHeaderVisible(bool isVisible);
        void DelPic();
        void Clear(int type);
        bool CheckOriginalSheet();
        int GetStartOriginIndex();
        int GetTotalSheets();
        void SetCellNote(CellSign pos, string value);
        /// <summary>
        /// Here sheetIndex comes first, before the coordinates, the reverse of SetCellString and
        /// InsertBackgroundImage, so callers must match each signature exactly.
        /// </summary>
        void MergeCell(int sheetIndex, int startCol, int startRow, int endCol, int endRow);
        string GetCellNote(CellSign pos);
        CellSign GetCurActiveCellSign();
        bool DeleteOriginalSheet();
        void AddOriginalSheet(int pageCount, string sheetName);
        void CopySheet(int sheetIndex, string sheetName);
        void DeleteSheet(int sheetIndex);
        void PrintSheet(int sheetIndex);
        void PrintSheet(int sheetIndex, string printer);
        /// <summary>
        /// cellSign is passed by ref, so the implementation may overwrite the caller's string, and
        /// the bool reports success.
        /// </summary>
        bool DefineCellVar(CellSign pos, ref string cellSign);
        CellSign GetCellPos(string cellSign);
        bool IsRangeCellCol(CellSign sign);
        int GetCurActiveCellWidth();
        int GetCurActiveCellHeight();
        /// <summary>
        /// Copies the sheets from sheetFrom to sheetTo into the named file and reports success as a
        /// bool.
        /// </summary>
        bool CopySheetToFile(string fileName, int sheetFrom, int sheetTo);
        bool AddOriginalSheet(string fileName, int count);
        void SaveAsFile(string fileName);
        void CloseFile();
        /// <summary>
        /// Takes col, row, sheet in that order, the same as CellSplitCell.
        /// </summary>
        void CellDelPic(int col, int row, int sheet);
        CellSign GetSelectedPosition();
        Rectangle GetCellRect(CellSign pos);
        /// <summary>
        /// 添加CAD文件
        /// </summary>
        /// <param name="file">文件名</param>
        int SetCellFloatImageCAD(string file,string dwgName);
        string GetCurSheetSelectedFloatImage();
        string GetCurSelectedFloatFile();
        int GetFirstPrintPaperHeight();
        /// <summary>
        /// The four ref outputs come in the order startCol, endCol, startRow, endRow, which differs
        /// from the start-column, start-row, end-column, end-row order used by the range setters.
        /// </summary>
        void GetCellSelectRange(ref int startCol, ref int endCol, ref int startRow, ref int endRow);
        bool SetCellImage(string imgfile,CellSign pos);
        void SetNormalCell(CellSign cellSign);
        /// <summary>
        /// 设置下拉列表框
        /// </summary>
        void SetDroplistCell(VeldeVo.ZL.Cell.WinCell.Base.CellSign cellSign, string content, int type);
        void SaveEdit();
    }
}
