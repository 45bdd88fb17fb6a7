/*
 * Hosts a spreadsheet-style cell engine as a WinForms UserControl by forwarding every IPMCell and
 * IPrint member to an inner object chosen at construction. The parameterless constructor resolves
 * that object through the AOP builder, and the other constructor accepts one from the caller.
 * Printing members that belong to IPrint go through the same object cast to IPrint, while
 * everything else, including events, goes straight to the IPMCell reference. The control keeps no
 * cell state of its own beyond these two references, so a constructor must have set them before
 * any member or event accessor is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Cell.WinCell.Events;
using VeldeVo.ZL.Core.AOP;

namespace VeldeVo.ZL.Cell.WinCell.Control
{
    /// <summary>
    /// Implements both interfaces only by delegation, so any behaviour, validation or return value
    /// seen by callers comes from the wrapped cell, not from this class.
    /// </summary>
    public class CellControl : UserControl, IPMCell, IPrint
    {
        /// <summary>
        /// Set in each constructor and never reassigned afterwards; every IPMCell member and event
        /// accessor dereferences it, so a null here makes each of them throw
        /// NullReferenceException.
        /// </summary>
        private IPMCell _pmCell = null;
        /// <summary>
        /// Holds the same instance as _pmCell viewed through IPrint, or null when that instance
        /// does not implement IPrint; only the PrintSet-based print members read it.
        /// </summary>
        private IPrint _print = null;
        private IContainer components = null;

        #region 属性

        /// <summary>
        /// Read through to the wrapped cell on each access with no caching, so the handle reflects
        /// whatever the inner object currently reports.
        /// </summary>
        public IntPtr CellHandle
        {
            get { return _pmCell.CellHandle; }
        }

        #endregion

        /// <summary>
        /// InitializeComponent runs first so the scaling and size settings are in place before this
        /// control is handed to the resolver as an argument.
        /// </summary>
        public CellControl()
        {
            InitializeComponent();
            // Asks the AOP builder singleton for the IPMCell registered under "Default", passing
            // the "Parent" name together with this control; the resolved object becomes the target
            // of every forwarded call.
            _pmCell = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("Default", "Parent", this);
            // The type test and both branches give the same result as a single `as` cast: _print
            // ends up as the resolved cell when it is an IPrint and null otherwise.
            if (_pmCell is IPrint)
            {
                _print = _pmCell as IPrint;
            }
            else
            {
                _print = null;
            }
        }

        /// <summary>
        /// Lets a caller supply the cell directly instead of resolving it; there is no null check,
        /// so passing null defers the failure to the first member or event that is used.
        /// </summary>
        public CellControl(IPMCell cell)
        {
            InitializeComponent();
            _pmCell = cell;
            // The `as` cast leaves _print null when the supplied cell does not implement IPrint,
            // which makes PrintCell, Preview, both PrintSet-based Print overloads, GetPrintSet and
            // SetCellPaperPrintSet throw for such a cell.
            _print = cell as IPrint;
        }

        #region 全局事件

        /// <summary>
        /// Custom add/remove accessors store handlers on the wrapped cell rather than in a field
        /// here, so this control has no invocation list of its own; a handler added through this
        /// event can be removed either here or on the inner object with the same delegate instance.
        /// </summary>
        public event PmOnChangedEventHandler OnChanged
        {
            add { _pmCell.OnChanged += value; }
            remove { _pmCell.OnChanged -= value; }
        }

        public event PmSelectionChangeEventHandler OnCellSelected
        {
            add { _pmCell.OnCellSelected += value; }
            remove { _pmCell.OnCellSelected -= value; }
        }

        public event PmSetCellDateEventHandler OnSetCellDate
        {
            add { _pmCell.OnSetCellDate += value; }
            remove { _pmCell.OnSetCellDate -= value; }
        }

        public event CellRClickEventHandler OnCellRClickMenu
        {
            add { _pmCell.OnCellRClickMenu += value; }
            remove { _pmCell.OnCellRClickMenu -= value; }
        }

        public event CellCheckClickEventHandler OnCellCheckClick
        {
            add { _pmCell.OnCellCheckClick += value; }
            remove { _pmCell.OnCellCheckClick -= value; }
        }

        public event CapacityButtonClickEventHandler OnCapacityButtonClick
        {
            add { _pmCell.OnCapacityButtonClick += value; }
            remove { _pmCell.OnCapacityButtonClick -= value; }
        }

        public event EditModeOffEventHandler OnEditModeOff
        {
            add { _pmCell.OnEditModeOff += value; }
            remove { _pmCell.OnEditModeOff -= value; }
        }

        /// <summary>
        /// Uses the plain EventHandler signature, unlike the other forwarded events, which use the
        /// custom delegate types from the Events namespace.
        /// </summary>
        public event EventHandler OnSheetDoubleClick
        {
            add
            {
                _pmCell.OnSheetDoubleClick += value;
            }
            remove
            {
                _pmCell.OnSheetDoubleClick -= value;
            }
        }

        /// <summary>
        /// Shares the CellCheckClickEventHandler type with OnCellCheckClick, so one handler method
        /// can be attached to both events; which one fired is decided only by the subscription.
        /// </summary>
        public event CellCheckClickEventHandler OnSetBuildBasis
        {
            add
            { _pmCell.OnSetBuildBasis += value;}
            remove
            {
                _pmCell.OnSetBuildBasis -= value;
            }
        }

        #endregion

        #region IPMCell实现

        /// <summary>
        /// Returns the inner cell's success flag unchanged; LoadData and LoadDataBase are separate
        /// members of the wrapped cell and are not routed through each other here.
        /// </summary>
        public bool LoadData(byte[] data)
        {
            return _pmCell.LoadData(data);
        }

        public bool LoadDataBase(byte[] data)
        {
            return _pmCell.LoadDataBase(data);
        }

        public void SyncUndoRedo()
        {
            _pmCell.SyncUndoRedo();
        }

        public void SaveEdit()
        {
            _pmCell.SaveEdit();
        }

        /// <summary>
        /// The defaults -1 and null are compiled into callers that use CellControl as the static
        /// type; callers going through the IPMCell interface get that interface's defaults, because
        /// C# takes optional values from the declared type at the call site.
        /// </summary>
        public bool New(string FileName, int sheetIndex = -1, string sheetName = null)
        {
            return _pmCell.New(FileName, sheetIndex, sheetName);
        }

        /// <summary>
        /// The stream is handed over as is; nothing here seeks, closes or disposes it, so its
        /// position and lifetime stay with the caller and whatever the inner cell does with it.
        /// </summary>
        public bool New(Stream stream, int sheetIndex = -1, string sheetName = null)
        {
            return _pmCell.New(stream, sheetIndex, sheetName);
        }

        public bool Save(string FileName)
        {
            return _pmCell.Save(FileName);
        }

        public bool ConvertExcelToSpreadFile(string excelfile, string cellfile)
        {
            return _pmCell.ConvertExcelToSpreadFile(excelfile, cellfile);
        }

        public void SetCellReadOnly(bool isReadOnly)
        {
            _pmCell.SetCellReadOnly(isReadOnly);
        }

        public void InsertCol()
        {
            _pmCell.InsertCol();
        }

        public void CellEditChanged(bool bSet)
        {
            _pmCell.CellEditChanged(bSet);
        }

        public void InsertRow()
        {
            _pmCell.InsertRow();
        }

        public void DelCol()
        {
            _pmCell.DelCol();
        }

        public void AppendCol()
        {
            _pmCell.AppendCol();
        }

        public void MergeCols()
        {
            _pmCell.MergeCols();
        }

        public void DelRow()
        {
            _pmCell.DelRow();
        }

        public void AppendRow()
        {
            _pmCell.AppendRow();
        }

        public void MergeRows()
        {
            _pmCell.MergeRows();
        }

        public void SetCellTextMulitLine(bool mulitLine)
        {
            _pmCell.SetCellTextMulitLine(mulitLine);
        }

        public void MergeCell()
        {
            _pmCell.MergeCell();
        }

        public void SetCellAlgin(int algin)
        {
            _pmCell.SetCellAlgin(algin);
        }

        public void MergeAndCenterCell()
        {
            _pmCell.MergeAndCenterCell();
        }

        public void CellSplitCell()
        {
            _pmCell.CellSplitCell();
        }

        /// <summary>
        /// Overload with an explicit column, row and sheet, beside the parameterless one that the
        /// inner cell applies without coordinates from the caller.
        /// </summary>
        public void CellSplitCell(int col, int row, int sheet)
        {
            _pmCell.CellSplitCell(col, row, sheet);
        }

        public void SetCellFontName(string fontName)
        {
            _pmCell.SetCellFontName(fontName);
        }

        public void SetCellFontSize(float fontsize)
        {
            _pmCell.SetCellFontSize(fontsize);
        }

        public void SetCellFontBold(bool bold)
        {
            _pmCell.SetCellFontBold(bold);
        }

        public void SetCellFontItalic(bool italic)
        {
            _pmCell.SetCellFontItalic(italic);
        }

        public void SetCellFontUnderLine(bool underLine)
        {
            _pmCell.SetCellFontUnderLine(underLine);
        }

        public void SetCellFontStrikeout(bool strikeout)
        {
            _pmCell.SetCellFontStrikeout(strikeout);
        }

        public void LockCell(bool bSet)
        {
            _pmCell.LockCell(bSet);
        }

        public void SetCellFontAutoZoom(bool bSet)
        {
            _pmCell.SetCellFontAutoZoom(bSet);
        }

        public bool SaveExcel(string path)
        {
            return _pmCell.SaveExcel(path);
        }

        /// <summary>
        /// PrintPreview, the parameterless Print and PrintSet go to _pmCell and therefore still
        /// work when the cell is not an IPrint, unlike the PrintSet-based print members further
        /// down.
        /// </summary>
        public bool PrintPreview()
        {
            return _pmCell.PrintPreview();
        }

        public bool Print()
        {
            return _pmCell.Print();
        }

        public void PrintSet()
        {
            _pmCell.PrintSet();
        }

        public void SetSelectedCellBorder(int type, int size)
        {
            _pmCell.SetSelectedCellBorder(type, size);
        }

        public void SetCellBorderDel(int type)
        {
            _pmCell.SetCellBorderDel(type);
        }

        public void CellFormatBrush()
        {
            _pmCell.CellFormatBrush();
        }

        public void SetCellShowGridLine()
        {
            _pmCell.SetCellShowGridLine();
        }

        /// <summary>
        /// Three SetCellString overloads forward to three different inner overloads: value only, a
        /// CellSign position, or an explicit range with a sheet index.
        /// </summary>
        public void SetCellString(string value)
        {
            _pmCell.SetCellString(value);
        }

        public void InsertBackgroundImage(int imageIndex)
        {
            _pmCell.InsertBackgroundImage(imageIndex);
        }

        public void InsertString(string str)
        {
            _pmCell.InsertString(str);
        }

        public bool InsertPic(string imagefile, bool inside)
        {
            return _pmCell.InsertPic(imagefile, inside);
        }

        public void FormulaWizard()
        {
            _pmCell.FormulaWizard();
        }

        public void Clear(int type)
        {
            _pmCell.Clear(type);
        }

        public void SetCellDate(int type)
        {
            _pmCell.SetCellDate(type);
        }

        public void ClearCellDate()
        {
            _pmCell.ClearCellDate();
        }

        public void Undo()
        {
            _pmCell.Undo();
        }

        public void Redo()
        {
            _pmCell.Redo();
        }

        public void CopyRange()
        {
            _pmCell.CopyRange();
        }

        public void PasteRange()
        {
            _pmCell.PasteRange();
        }

        public void CutRange()
        {
            _pmCell.CutRange();
        }

        public void SetCellString(CellSign pos, string value)
        {
            _pmCell.SetCellString(pos, value);
        }

        public void SetCellEnableSubSup(bool bSet)
        {
            _pmCell.SetCellEnableSubSup(bSet);
        }

        public void AddSheet(SheetAddType type)
        {
            _pmCell.AddSheet(type);
        }

        public void DelSheet()
        {
            _pmCell.DelSheet();
        }

        public int GetTotalSheets()
        {
            return _pmCell.GetTotalSheets();
        }

        public string GetSheetLabel()
        {
            return _pmCell.GetSheetLabel();
        }

        public void DoSetSheetLabel(string name)
        {
            _pmCell.DoSetSheetLabel(name);
        }

        public void DoSetSheetLabel(int sheetIndex, string name)
        {
            _pmCell.DoSetSheetLabel(sheetIndex, name);
        }

        public int GetRowHeight(int type)
        {
            return _pmCell.GetRowHeight(type);
        }

        public void SetRowHeight(int type, int num)
        {
            _pmCell.SetRowHeight(type, num);
        }

        public int GetColWidth(int type)
        {
            return _pmCell.GetColWidth(type);
        }

        public void SetColWidth(int type, int num)
        {
            _pmCell.SetColWidth(type, num);
        }

        public void CellPropertyDlg()
        {
            _pmCell.CellPropertyDlg();
        }

        public bool AdaptPrintPage()
        {
            return _pmCell.AdaptPrintPage();
        }

        public List<CellSign> GetSelectedPositions()
        {
            return _pmCell.GetSelectedPositions();
        }

        public bool SetCellBackColor(CellSign pos, CellColor color)
        {
            return _pmCell.SetCellBackColor(pos, color);
        }

        public void CleanCellBackColor()
        {
            _pmCell.CleanCellBackColor();
        }

        public string GetCellString(CellSign pos)
        {
            return _pmCell.GetCellString(pos);
        }

        public bool GetHeaderVisible()
        {
            return _pmCell.GetHeaderVisible();
        }

        public string GetCellString2(CellSign pos)
        {
            return _pmCell.GetCellString2(pos);
        }

        public void SetHeaderVisible(bool isVisible)
        {
            _pmCell.SetHeaderVisible(isVisible);
        }

        public void DelPic()
        {
            _pmCell.DelPic();
        }

        public bool CheckOriginalSheet()
        {
            return _pmCell.CheckOriginalSheet();
        }

        public int GetStartOriginIndex()
        {
            return _pmCell.GetStartOriginIndex();
        }

        public void SetCellNote(CellSign pos, string value)
        {
            _pmCell.SetCellNote(pos, value);
        }

        /// <summary>
        /// Arguments keep the order sheet, start column, start row, end column, end row, which
        /// differs from the range overloads of SetCellString and InsertBackgroundImage, where the
        /// sheet comes after the coordinates.
        /// </summary>
        public void MergeCell(int sheetIndex, int startCol, int startRow, int endCol, int endRow)
        {
            _pmCell.MergeCell(sheetIndex, startCol, startRow, endCol, endRow);
        }

        public string GetCellNote(CellSign pos)
        {
            return _pmCell.GetCellNote(pos);
        }

        /// <summary>
        /// Coordinates are passed as start column, start row, end column, end row and then sheet;
        /// swapping any two ints compiles silently, so argument order matters at every call site.
        /// </summary>
        public void SetCellString(int startCol, int startRow, int endCol, int endRow, int sheet, string value)
        {
            _pmCell.SetCellString(startCol, startRow, endCol, endRow, sheet, value);
        }

        public void LockCell(CellSign pos, bool bSet)
        {
            _pmCell.LockCell(pos, bSet);
        }

        public CellSign GetCurActiveCellSign()
        {
            return _pmCell.GetCurActiveCellSign();
        }

        public void InsertBackgroundImage(int startCol, int startRow, int endCol, int endRow, int sheet, int imageIndex)
        {
            _pmCell.InsertBackgroundImage(startCol, startRow, endCol, endRow, sheet, imageIndex);
        }

        public void DeleteOriginalSheet()
        {
            _pmCell.DeleteOriginalSheet();
        }

        public void CellDelPic(int col, int row, int sheet)
        {
            _pmCell.CellDelPic(col, row, sheet);
        }

        public void AddOriginalSheet(int pageCount, string sheetName)
        {
            _pmCell.AddOriginalSheet(pageCount, sheetName);
        }

        public bool CopySheetToFile(string fileName, int sheetFrom, int sheetTo)
        {
            return _pmCell.CopySheetToFile(fileName, sheetFrom, sheetTo);
        }

        public void SaveAsFile(string fileName)
        {
            _pmCell.SaveAsFile(fileName);
        }

        public void CloseFile()
        {
            _pmCell.CloseFile();
        }

        public bool AddOriginalSheet(string fileName, int count)
        {
            return _pmCell.AddOriginalSheet(fileName, count);
        }

        /// <summary>
        /// The ref string is passed through, so anything the inner cell writes into cellSign
        /// reaches the original caller's variable alongside the returned flag.
        /// </summary>
        public bool DefineCellVar(CellSign pos, ref string cellSign)
        {
            return _pmCell.DefineCellVar(pos, ref cellSign);
        }

        public bool IsRangeCellCol(CellSign sign)
        {
            return _pmCell.IsRangeCellCol(sign);
        }

        public CellSign GetCellPos(string cellSign)
        {
            return _pmCell.GetCellPos(cellSign);
        }

        public void CopySheet(int sheetIndex, string sheetName)
        {
            _pmCell.CopySheet(sheetIndex, sheetName);
        }

        public void DeleteSheet(int sheetIndex)
        {
            _pmCell.DeleteSheet(sheetIndex);
        }

        public void PrintSheet(int sheetIndex)
        {
            _pmCell.PrintSheet(sheetIndex);
        }

        /// <summary>
        /// Routed to _print, not _pmCell, so this call needs a wrapped cell that implements IPrint.
        /// </summary>
        public void PrintCell(PrintSet setting, bool isMain)
        {
            _print.PrintCell(setting, isMain);
        }

        public void SetCellDateLock(int type)
        {
            _pmCell.SetCellDateLock(type);
        }

        public void Preview(PrintSet setting)
        {
            _print.Preview(setting);
        }

        /// <summary>
        /// The two Print overloads that take a PrintSet use _print, while the parameterless Print
        /// above uses _pmCell; both can exist on the same instance and reach different interface
        /// members.
        /// </summary>
        public void Print(PrintSet setting)
        {
            _print.Print(setting);
        }

        public void Print(PrintSet setting, PrintPageNumSet pageSetting)
        {
            _print.Print(setting, pageSetting);
        }

        /// <summary>
        /// Returns whatever PrintSet the inner IPrint produces; no default is supplied here when
        /// _print is null.
        /// </summary>
        public PrintSet GetPrintSet()
        {
            return _print.GetPrintSet();
        }

        public void SetCellPaperPrintSet(PrintSet setting)
        {
            _print.SetCellPaperPrintSet(setting);
        }

        public int GetCurActiveCellWidth()
        {
            return _pmCell.GetCurActiveCellWidth();
        }

        public int GetCurActiveCellHeight()
        {
            return _pmCell.GetCurActiveCellHeight();
        }

        public void LocationPositions(List<CellSign> positions)
        {
            _pmCell.LocationPositions(positions);
        }

        public bool IsLocked(int col, int row, int sheet)
        {
            return _pmCell.IsLocked(col, row, sheet);
        }

        public bool IsLocked(CellSign cellSign)
        {
            return _pmCell.IsLocked(cellSign);
        }

        public CellSign GetSelectedPosition()
        {
            return _pmCell.GetSelectedPosition();
        }

        public Rectangle GetCellRect(CellSign pos)
        {
            return _pmCell.GetCellRect(pos);
        }

        public int SetCellFloatImageCAD(string file, string dwgName)
        {
            return _pmCell.SetCellFloatImageCAD(file, dwgName);
        }

        /// <summary>
        /// The ref order here is start column, end column, start row, end row, which is not the
        /// column-row pairing used by GetMergeRange and the range setters; the pass-through keeps
        /// that order exactly, so callers must match it.
        /// </summary>
        public void GetCellSelectRange(ref int startCol, ref int endCol, ref int startRow, ref int endRow)
        {
            _pmCell.GetCellSelectRange(ref startCol, ref endCol, ref startRow, ref endRow);
        }

        public string GetCurSheetSelectedFloatImage()
        {
            return _pmCell.GetCurSheetSelectedFloatImage();
        }

        /// <summary>
        /// Overload of PrintSheet that also names a printer; both overloads go to _pmCell rather
        /// than _print.
        /// </summary>
        public void PrintSheet(int sheetIndex, string printer)
        {
            _pmCell.PrintSheet(sheetIndex, printer);
        }

        public int GetFirstPrintPaperHeight()
        {
            return _pmCell.GetFirstPrintPaperHeight();
        }

        public void SetCurSheet(int sheet)
        {
            _pmCell.SetCurSheet(sheet);
        }

        public int GetRows(int sheet)
        {
            return _pmCell.GetRows(sheet);
        }

        public int GetCols(int sheet)
        {
            return _pmCell.GetCols(sheet);
        }

        /// <summary>
        /// Both the int result and the four merge bounds come from the inner cell; the refs carry
        /// its writes back, in start column, start row, end column, end row order.
        /// </summary>
        public int GetMergeRange(int col, int row, ref int mStartCol, ref int mStartRow, ref int mEndCol, ref int mEndRow)
        {
            return _pmCell.GetMergeRange(col, row, ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
        }

        public int GetCurSheet()
        {
            return _pmCell.GetCurSheet();
        }

        public bool SetCellImage(string imgfile, CellSign pos)
        {
            return _pmCell.SetCellImage(imgfile, pos);
        }

        public bool GetCellReadOnly()
        {
            return _pmCell.GetCellReadOnly();
        }

        public void SetNormalCell(CellSign cellSign)
        {
            _pmCell.SetNormalCell(cellSign);
        }

        public void SetDroplistCell(CellSign cellSign, string content, int type)
        {
            _pmCell.SetDroplistCell(cellSign, content, type);
        }

        public string GetDroplistCellItemString(CellSign cellSign)
        {
            return _pmCell.GetDroplistCellItemString(cellSign);
        }

        public void ClearCellSign()
        {
            _pmCell.ClearCellSign();
        }

        public string GetFirstSelectedCellAnnotation()
        {
            return _pmCell.GetFirstSelectedCellAnnotation();
        }

        public void AddCellAnnotation(string content)
        {
            _pmCell.AddCellAnnotation(content);
        }

        public void ClearBuildBasisCellNote(CellSign pos)
        {
            _pmCell.ClearBuildBasisCellNote(pos);
        }

        public Dictionary<CellSign, string> GetCellContent()
        {
            return _pmCell.GetCellContent();
        }

        /// <summary>
        /// The dictionary is forwarded as the same reference the caller passed in.
        /// </summary>
        public void SetCellContent(Dictionary<CellSign, string> dir)
        {
            _pmCell.SetCellContent(dir);
        }

        #endregion

        /// <summary>
        /// Disposes only the designer components container and the base control; the wrapped cell
        /// referenced by _pmCell is not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the font-based scaling (a 6 by 12 base unit) and the default
        /// 554 by 371 size are set, and ResumeLayout(false) then re-enables layout without forcing
        /// an immediate pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "CellControl";
            this.Size = new Size(554, 371);
            this.ResumeLayout(false);
        }
    }
}
