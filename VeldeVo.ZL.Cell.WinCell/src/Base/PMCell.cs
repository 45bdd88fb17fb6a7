using AxCELL50LibU;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using PMCellU;
using PMCellU.PMCellU;
using VeldeVo.ZL.Cell.WinCell.Properties;
using VeldeVo.ZL.Cell.WinCell.Events;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Entity.Constant;
using System.Drawing;
using VeldeVo.ZL.Core.Log;
using System.Windows.Forms;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.CellLib.BaseCell;
using PMCellU.Interface;
using PMCellU.UIControl;

namespace VeldeVo.ZL.Cell.WinCell.Base
{
    public partial class PMCell : IPMCell, IPrint
    {
        #region [ ==字段== ]

        private PmLog _logger = new PmLog(typeof(PMCell).Name);
        private CellUndoRedoEvent mCellUndoRedoEvent;

        private IPMCellU mCell;
        private IAxPMCellUEvent pmAxEvent;
        private IPMCellUEvent pmEvent;

        private int mStartCol;
        private int mStartRow;
        private int mEndCol;
        private int mEndRow;
        private int mIntParam;
        private int mIntParamEx;
        private bool mBoolParam;
        private string mStrParam;
        private float mFontSize;
        private bool mFormatBrushDown;
        /// <summary>
        /// 原始记录表的工作表标签标记
        /// </summary>
        private const string _selectString = "原始记录";

        #endregion

        #region [ ==构造== ]
        /// <summary>
        /// 初始化实例
        /// </summary>
        public PMCell()
        {
            CreatedPMCell();
        }

        /// <summary>
        /// 初始化实例
        /// </summary>
        /// <param name="Parent">父控件</param>
        public PMCell(System.Windows.Forms.Control Parent)
        {
            CreatedAxPMCell(Parent);
        }

        public PMCell(IPMCellU ICell)
        {
            this.mCell = ICell;
        }

        #endregion

        #region [ ==事件== ]

        public event PmOnChangedEventHandler OnChanged;
        public event PmSelectionChangeEventHandler OnCellSelected;
        public event PmSetCellDateEventHandler OnSetCellDate;

        public event CellRClickEventHandler OnCellRClickMenu;
        public event CellCheckClickEventHandler OnCellCheckClick;
        public event CapacityButtonClickEventHandler OnCapacityButtonClick;
        public event EditModeOffEventHandler OnEditModeOff;
        public event EventHandler OnSheetDoubleClick;
        public event CellCheckClickEventHandler OnSetBuildBasis;

        #endregion

        #region [ ==Event== ]

        public void SetCellEvent(IAxPMCellUEvent Event)
        {
            if (Event != null)
            {
                Event.KeyDown2 += CellKeyDown;
                Event.MouseLClick += CellMouseLClick;
                Event.MenuStart += CellMenuStart;
                Event.ChangeCell += CellChangeCell;
                Event.MouseDClick += CellMouseDClick;
                Event.EndSizeCol += CellEndSizeCol;
                Event.EndSizeRow += CellEndSizeRow;
                Event.MouseRClick += CellMouseRClick;
                Event.EndSizeRow += EndSizeRow;
                Event.EndSizeCol += EndSizeCol;
                Event.CheckCellChanged += CheckCellChanged;
                Event.EditFinish += EditFinish;
                Event.ButtonCellClicked += ButtonCellClicked;
                Event.AllowEditSheetLabel += AllowEditSheetLabel;
            }
        }
        /// <summary>
        /// Editing the sheet label is turned into a double-click event only when the workbook is
        /// editable and a handler exists; approve is set to 0 in that case.
        /// </summary>
        private void AllowEditSheetLabel(object sender, _DCell2000Events_AllowEditSheetLabelEvent e)
        {
            if (!this.mCell.WorkbookReadonly && this.OnSheetDoubleClick != null)
            {
                e.approve = 0;
                this.OnSheetDoubleClick(this, null);
            }
        }

        private void OnChangedEventArgs(PmOnChangedEventArgs e)
        {
            if (OnChanged != null)
            {
                OnChanged(this, e);
            }
        }

        private void CellMouseLClick(object sender, _DCell2000Events_MouseLClickEvent e)
        {
            if (mFormatBrushDown)
            {
                // With the format painter on, a click on an unlocked cell counts as a change.
                if (this.mCell.GetCellInput(e.col, e.row, this.mCell.GetCurSheet()) != 5)
                {
                    CellEditChanged(true);
                }
            }
            // A click outside the selection moves the selection to the clicked cell.
            if (e.col > 0 && e.row > 0 && this.mCell.IsCellSelected(e.col, e.row) == 0)
            {
                this.mCell.SelectRange(e.col, e.row, e.col, e.row);
            }
            // Handled only when updn is 0.
            if (e.updn == 0)
            {
                int iCol = -1;
                int iRow = -1;
                if (this.mCell.GetFirstSelectedCell(ref iCol, ref iRow) == 0)
                {
                    SelectCellChanged(iCol, iRow);
                    CellClick(iCol, iRow);
                }
            }
        }
        private void CellMouseRClick(object sender, _DCell2000Events_MouseRClickEvent e)
        {
            if (e.updn == 0)
            {
                int iCol = -1;
                int iRow = -1;
                if (this.mCell.GetFirstSelectedCell(ref iCol, ref iRow) == 0)
                {
                    SelectCellChanged(iCol, iRow);
                    CellClick(iCol, iRow);
                }
            }
        }
        /// <summary>
        /// When the handler returns true the cell gets a flat ▲ button; if it had none, it is made
        /// raised first and then flat, moving to the cell after each step.
        /// </summary>
        private void CellClick(int col, int row)
        {
            int sheet = this.mCell.GetCurSheet();
            if (OnCellCheckClick != null)
            {
                if (OnCellCheckClick(this, new CellCheckClickEventArgs(new CellSign(col, row, sheet))))
                {
                    if (string.IsNullOrEmpty(this.mCell.GetBtnCellString(col, row, sheet)))
                    {
                        this.mCell.SetButtonCell(col, row, sheet, "▲", 1, "", (int)BtnCellStyle.bkRaisedSolidNoCell);
                        this.mCell.MoveToCell(col, row);
                        this.mCell.SetButtonCell(col, row, sheet, "▲", 1, "", (int)BtnCellStyle.bkFlatSolid);
                        this.mCell.MoveToCell(col, row);
                    }
                    else
                    {
                        this.mCell.SetButtonCell(col, row, sheet, "▲", 1, "", (int)BtnCellStyle.bkFlatSolid);
                    }
                }
            }
        }
        private void ButtonCellClicked(object sender, _DCell2000Events_ButtonCellClickedEvent e)
        {
            CellSign pos = new CellSign(e.col, e.row, e.sheetindex);
            string note = this.mCell.GetCellNote(e.col, e.row, e.sheetindex);
            this.mCell.MoveToCell(e.col, e.row);
            if (this.OnCapacityButtonClick != null)
            {
                this.OnCapacityButtonClick(this, new CapacityButtonClickEventArgs(pos, note));
            }
        }
        private void CellChangeCell(object sender, _DCell2000Events_ChangeCellEvent e)
        {
            CellEditChanged(true);
        }
        private void CellEndSizeCol(object sender, _DCell2000Events_EndSizeColEvent e)
        {
            CellEditChanged(true);
        }
        private void CellEndSizeRow(object sender, _DCell2000Events_EndSizeRowEvent e)
        {
            CellEditChanged(true);
        }
        private void CheckCellChanged(object sender, _DCell2000Events_CheckCellChangedEvent e)
        {
            CellEditChanged(true);
        }
        /// <summary>
        /// Ctrl+D opens the cell dialog, Ctrl+Z undoes, and Delete or Backspace counts as a change;
        /// shift value 2 is Ctrl. Nothing happens when the workbook is read-only.
        /// </summary>
        private void CellKeyDown(object Sender, _DCell2000Events_KeyDown2Event e)
        {
            if (!this.mCell.WorkbookReadonly)
            {
                if ((e.keycode == (int)'D' || e.keycode == (int)'d') && e.shift == 2)
                {
                    this.mCell.CellPropertyDlg();
                    CellEditChanged(true);
                }
                else if (e.keycode == (int)'Z' && e.shift == 2)
                {
                    this.mCell.Undo();
                    CellEditChanged(true);
                }
                else if (e.keycode == (int)VBKeyCode.kcDelete || e.keycode == (int)VBKeyCode.kcBack)
                {
                    CellEditChanged(true);
                }
            }
        }
        private void CellMouseDClick(object sender, _DCell2000Events_MouseDClickEvent e)
        {
            if (!this.mCell.WorkbookReadonly)
            {
                CellSign pos = new CellSign()
                {
                    Col = e.col,
                    Row = e.row,
                    Sheet = this.mCell.GetCurSheet()
                };

                int dateStyle = this.mCell.GetCellDateStyle(e.col, e.row, this.mCell.GetCurSheet());

                if ((dateStyle == (int)PMCellU.DateStyle.dsDate || dateStyle == (int)PMCellU.DateStyle.dsDateTime) && this.OnSetCellDate != null)
                {
                    this.OnSetCellDate(this, new PmSetCellDateEventArgs(pos, dateStyle));
                }

                string cellString = this.GetCellNote(pos);
                // A note of "Cell_Button" marks a cell that raises OnSetBuildBasis on a
                // double-click.
                if (cellString != null && cellString.Trim() == "Cell_Button" && this.OnSetBuildBasis != null)
                {
                    this.OnSetBuildBasis(this, new CellCheckClickEventArgs(pos));
                }
            }
        }
        /// <summary>
        /// After a resize, the new height is written to every row in the range.
        /// </summary>
        private void EndSizeRow(object sender, _DCell2000Events_EndSizeRowEvent e)
        {
            int sheet = this.mCell.GetCurSheet();
            for (int row = e.r1; row <= e.r2; row++)
            {
                this.mCell.SetRowHeight((int)HeightORWidthType.hw_Data, e.height, row, sheet);
            }
        }
        private void EndSizeCol(object sender, _DCell2000Events_EndSizeColEvent e)
        {
            int sheet = this.mCell.GetCurSheet();
            for (int col = e.c1; col <= e.c2; col++)
            {
                this.mCell.SetColWidth((int)HeightORWidthType.hw_Data, e.width, col, sheet);
            }
        }
        private void CellMenuStart(object sender, _DCell2000Events_MenuStartEvent e)
        {
            if (e.col > 0 && e.row > 0 && this.mCell.IsCellSelected(e.col, e.row) == 0)
            {
                this.mCell.SelectRange(e.col, e.row, e.col, e.row);
            }
            if (!this.mCell.WorkbookReadonly && this.OnCellRClickMenu != null)
            {
                this.OnCellRClickMenu(this, new CellRClickEventArgs(e.col, e.row, e.section));
            }
        }
        /// <summary>
        /// Sub/superscript is on only when the text has [SUP] or [SUB] and also [/]; a handler of
        /// OnEditModeOff may replace the committed text.
        /// </summary>
        private void EditFinish(object sender, _DCell2000Events_EditFinishEvent e)
        {
            if ((e.text.Contains("[SUP]") || e.text.Contains("[SUB]")) && e.text.Contains("[/]"))
            {
                this.mCell.SetCellEnableSubSup(this.mCell.GetCurrentCol(), this.mCell.GetCurrentRow(), this.mCell.GetCurSheet(), true);
            }
            else
            {
                this.mCell.SetCellEnableSubSup(this.mCell.GetCurrentCol(), this.mCell.GetCurrentRow(), this.mCell.GetCurSheet(), false);
            }

            if (this.OnEditModeOff != null)
            {
                string strValue = this.OnEditModeOff(this, new CapacityButtonClickEventArgs(new CellSign(this.mCell.GetCurrentCol(), this.mCell.GetCurrentRow(), this.mCell.GetCurSheet()), e.text));
                e.text = strValue;
            }
        }
        #endregion

        #region [ ==函数== ]

        /// <summary>
        /// Gathers the selection's formatting for OnCellSelected; a font name of "", a size of 0 or
        /// an alignment part of 0 means the selected cells differ.
        /// </summary>
        private void SelectCellChanged(int iCol, int iRow)
        {
            CellSelectedState css = new CellSelectedState();
            int sheet = this.mCell.GetCurSheet();
            int fontStyle = this.mCell.GetCellFontStyle(iCol, iRow, sheet);
            css.Bold = (fontStyle & (int)PMCellU.CellFontStyle.fsBold) == (int)PMCellU.CellFontStyle.fsBold;
            css.Italic = (fontStyle & (int)PMCellU.CellFontStyle.fsItalic) == (int)PMCellU.CellFontStyle.fsItalic;
            css.UnderLine = (fontStyle & (int)PMCellU.CellFontStyle.fsUnderline) == (int)PMCellU.CellFontStyle.fsUnderline;
            css.Strikeout = (fontStyle & (int)PMCellU.CellFontStyle.fsStrikeout) == (int)PMCellU.CellFontStyle.fsStrikeout;

            //对齐方式
            int nKepAlignH = (int)CellAlign.adHLeft;
            int nKepAlignV = (int)CellAlign.adVTop;
            int iCellAlign = this.mCell.GetCellAlign(iCol, iRow, sheet);
            nKepAlignH = iCellAlign & (int)CellAlign.adHMask;
            nKepAlignV = iCellAlign & (int)CellAlign.adVMask;

            int iCellStyle = this.mCell.GetCellTextStyle(iCol, iRow, sheet);
            css.MultiLine = (iCellStyle & (int)CellTextStyle.tsMulitline) == (int)CellTextStyle.tsMulitline;

            css.AutoZoom = this.mCell.IsCellFontAutoZoom(iCol, iRow, sheet);
            css.Locked = this.mCell.GetCellInput(iCol, iRow, this.mCell.GetCurSheet()) == 5;
            int ds = this.mCell.GetCellDateStyle(iCol, iRow, this.mCell.GetCurSheet());
            css.DataSet = this.mCell.GetCellNumType(iCol, iRow, this.mCell.GetCurSheet()) == 7 && (ds == (int)PMCellU.DateStyle.dsDate || ds == (int)PMCellU.DateStyle.dsDateTime);//判断单元格时间
            //字体
            int iCurFont = this.mCell.GetCellFont(iCol, iRow, sheet);
            string strCurFontName = this.mCell.GetFontName(iCurFont);
            string strKeepFontName = strCurFontName;
            float fCurFontSize = this.mCell.GetCellFontSize(iCol, iRow, sheet);
            float fKeepFontSize = fCurFontSize;
            //批量选中对应属性的控制
            bool rightValid = true;
            do
            {
                if (this.mCell.GetMergeRange(iCol, iRow, ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow) == 0)
                {
                    if (rightValid)
                    {
                        int tempTextStyle = this.mCell.GetCellTextStyle(iCol, iRow, sheet);
                        if ((tempTextStyle & (int)CellTextStyle.tsMulitline) == (int)CellTextStyle.tsMulitline != css.MultiLine)
                        {
                            css.MultiLine = false;
                            rightValid = false;
                        }
                    }
                    //对齐方式
                    iCellAlign = this.mCell.GetCellAlign(iCol, iRow, sheet);
                    if (nKepAlignH != (iCellAlign & (int)CellAlign.adHMask))
                    {
                        nKepAlignH = 0;
                    }
                    if (nKepAlignV != (iCellAlign & (int)CellAlign.adVMask))
                    {
                        nKepAlignV = 0;
                    }

                    //字体
                    int iFont2 = this.mCell.GetCellFont(iCol, iRow, sheet);
                    strCurFontName = this.mCell.GetFontName(iFont2);
                    if (strKeepFontName.Equals(strCurFontName) == false)
                    {
                        strKeepFontName = "";
                    }

                    // The size is cut to an int before it is compared, so a fractional size counts
                    // as different.
                    int curFontSize2 = (int)this.mCell.GetCellFontSize(iCol, iRow, sheet);
                    if (fKeepFontSize != curFontSize2)
                    {
                        fKeepFontSize = 0;
                    }

                }
                else if (iCol == mStartCol && iRow == mStartRow)
                {
                    if (rightValid)
                    {
                        int tempTextStyle = this.mCell.GetCellTextStyle(iCol, iRow, sheet);
                        if ((tempTextStyle & (int)CellTextStyle.tsMulitline) == (int)CellTextStyle.tsMulitline != css.MultiLine)
                        {
                            css.MultiLine = false;
                            rightValid = false;
                        }
                    }
                    iCellAlign = this.mCell.GetCellAlign(iCol, iRow, sheet);
                    if (nKepAlignH != (iCellAlign & (int)CellAlign.adHMask))
                    {
                        nKepAlignH = 0;
                    }
                    if (nKepAlignV != (iCellAlign & (int)CellAlign.adVMask))
                    {
                        nKepAlignV = 0;
                    }
                    //字体
                    int iFont2 = this.mCell.GetCellFont(iCol, iRow, sheet);
                    strCurFontName = this.mCell.GetFontName(iFont2);
                    if (strKeepFontName.Equals(strCurFontName) == false)
                    {
                        strKeepFontName = "";
                    }
                    int curFontSize2 = (int)this.mCell.GetCellFontSize(iCol, iRow, sheet);
                    if (fKeepFontSize != curFontSize2)
                    {
                        fKeepFontSize = 0;
                    }

                }
            } while (mCell.GetNextSelectedCell(ref iCol, ref iRow) == 0);

            css.FontName = strKeepFontName;
            css.FontSize = fKeepFontSize;
            css.Align = nKepAlignH + nKepAlignV;
            this.OnCellSelected?.Invoke(this, new PmSelectionChangedEventArgs(css));
        }

        public delegate void CellProcess(int col, int row, int sheet);
        /// <summary>
        /// Runs the action once per selected cell; for a merged range only its top-left cell is
        /// used, so each merge is handled once. Actions read their argument from the shared
        /// mIntParam, mStrParam, mFontSize or mBoolParam fields, which must be set right before the
        /// call.
        /// </summary>
        private void ForEachCellProcedure(CellProcess ACellProcess)
        {
            int nOldCol = -1;
            int nOldRow = -1;
            int sheet = this.mCell.GetCurSheet();

            if (mCell.GetFirstSelectedCell(ref nOldCol, ref nOldRow) == 0)
            {
                do
                {
                    if (mCell.GetMergeRange(nOldCol, nOldRow, ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow) == 0)
                        ACellProcess(nOldCol, nOldRow, sheet);
                    else if (nOldCol == mStartCol && nOldRow == mStartRow)
                        ACellProcess(mStartCol, mStartRow, sheet);
                }
                while (mCell.GetNextSelectedCell(ref nOldCol, ref nOldRow) == 0);
            }
        }

        private void ChangeCellTextStyle(int col, int row, int sheet)
        {
            mCell.SetCellTextStyle(col, row, sheet, mIntParam);
        }

        private void ChangeCellAglin(int col, int row, int sheet)
        {
            mCell.SetCellAlign(col, row, sheet, mIntParam);
        }

        private void ChangeCellFont(int col, int row, int sheet)
        {
            mCell.SetCellFont(col, row, sheet, mIntParam);
        }

        public void CellSplitCell(int col, int row, int sheet)
        {
            mCell.UnmergeCells(col, row, col, row);
        }

        private void ChangeCellFontSize(int col, int row, int sheet)
        {
            mCell.SetCellFontSize(col, row, sheet, mFontSize);
        }

        private void ChangeCellFontStyle(int col, int row, int sheet)
        {
            mCell.SetCellFontStyle(col, row, sheet, mIntParam);
        }

        private void ChangeCellInput(int col, int row, int sheet)
        {
            mCell.SetCellInput(col, row, sheet, mIntParam);
        }

        /// <summary>
        /// OnlyPass cells keep their auto-zoom setting.
        /// </summary>
        private void ChangeCellFontAutoZoom(int col, int row, int sheet)
        {
            if (mCell.GetCellInput(col, row, sheet) != (int)CellInput.OnlyPass)
            {
                mCell.SetCellFontAutoZoom(col, row, sheet, mIntParam);
            }
        }

        /// <summary>
        /// Compares every print field; Print uses this to report whether the settings changed.
        /// </summary>
        private bool IsSamePrintInfo(CellPrintInfo printinfo1, CellPrintInfo printinfo2)
        {
            return (printinfo1.Header == printinfo2.Header &&
                printinfo1.Footer == printinfo2.Footer &&
                printinfo1.Font == printinfo2.Font &&
                printinfo1.Size == printinfo2.Size &&
                printinfo1.Style == printinfo2.Style &&
                printinfo1.Color == printinfo2.Color &&
                printinfo1.LMargin == printinfo2.LMargin &&
                printinfo1.RMargin == printinfo2.RMargin &&
                printinfo1.TMargin == printinfo2.TMargin &&
                printinfo1.BMargin == printinfo2.BMargin &&
                printinfo1.HAlign == printinfo2.HAlign &&
                printinfo1.VAlign == printinfo2.VAlign &&
                printinfo1.Orient == printinfo2.Orient
                );
        }
        /// <summary>
        /// Header and footer are set only when they split on '|' into exactly three parts.
        /// </summary>
        private void SetPrintInfo(CellPrintInfo printinfo)
        {
            string[] head = printinfo.Header.Split('|');
            if (head.Length == 3)
            {
                mCell.PrintSetHead(head[0], head[1], head[2]);
            }
            string[] foot = printinfo.Footer.Split('|');
            if (foot.Length == 3)
            {
                mCell.PrintSetFoot(foot[0], foot[1], foot[2]);
            }
            mCell.PrintSetHeaderFont(printinfo.Font, printinfo.Size, printinfo.Style, printinfo.Color);
            mCell.PrintSetMargin(printinfo.TMargin, printinfo.LMargin, printinfo.BMargin, printinfo.RMargin);
            mCell.PrintSetAlign(printinfo.HAlign, printinfo.VAlign);
            mCell.PrintSetOrient(printinfo.Orient);
        }


        /// <summary>
        /// Borders are drawn around the whole merge the cell belongs to.
        /// </summary>
        private void ChangeCellBorder(int col, int row, int sheet)
        {
            mCell.GetMergeRange(col, row, ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
            mCell.DrawGridLine(mStartCol, mStartRow, mEndCol, mEndRow, mIntParam, mIntParamEx, -1);
        }

        private void ClearGridLine(int col, int row, int sheet)
        {
            mCell.GetMergeRange(col, row, ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
            mCell.ClearGridLine(mStartCol, mStartRow, mEndCol, mEndRow, mIntParam);
        }

        private void ChangeCellStrValue(int col, int row, int sheet)
        {
            mCell.SetCellString(col, row, sheet, mStrParam);
        }

        private void ChangeCellImageCenter(int col, int row, int sheet)
        {
            mCell.SetCellImage(col, row, sheet, mIntParam, 2, 2, 2);
        }

        /// <summary>
        /// Removes any existing file before writing; a failed write throws rather than returning
        /// false.
        /// </summary>
        bool ByteToFile(byte[] bytes, string filename)
        {
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }

            Stream pc_Txt = null;
            try
            {
                pc_Txt = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Write);
                pc_Txt.Write(bytes, 0, bytes.Length);
            }
            finally
            {
                if (pc_Txt != null)
                {
                    pc_Txt.Close();
                    pc_Txt.Dispose();
                }
            }
            return true;
        }

        private void ShowGridLine(bool bShow)
        {
            for (int nSheet = 0; nSheet < mCell.GetTotalSheets(); nSheet++)
            {
                ShowGridLine(nSheet, bShow);
            }
        }

        private void ShowGridLine(int sheet, bool bShow)
        {
            int nShow = bShow == true ? 1 : 0;
            mCell.ShowGridLine(nShow, sheet);
        }

        /// <summary>
        /// Turns a cell into a date cell (number type 7) with a date template, black text, violet
        /// background and read-only input; a style other than date or date-time stops after the
        /// style is set.
        /// </summary>
        private void ChangeCellDateStyle(int col, int row, int sheet)
        {
            mCell.SetCellNumType(col, row, sheet, 7);
            mCell.SetCellDateStyle(col, row, sheet, mIntParam);
            switch (mIntParam)
            {
                case (int)PMCellU.DateStyle.dsDate:
                    mCell.SetCellString(col, row, sheet, @"&YYYY&-&MM&-&DD&");
                    break;
                case (int)PMCellU.DateStyle.dsDateTime:
                    mCell.SetCellString(col, row, sheet, @"&YYYY&-&MM&-&DD&&hh&:&mm&:&ss&");
                    break;
                default:
                    return;
            }
            Color clr = System.Drawing.Color.Black;
            int clrindex = mCell.FindColorIndex(System.Drawing.ColorTranslator.ToWin32(clr), 1);
            mCell.SetCellTextColor(col, row, sheet, clrindex);
            clr = System.Drawing.Color.Violet;
            clrindex = mCell.FindColorIndex(System.Drawing.ColorTranslator.ToWin32(clr), 1);
            mCell.SetCellBackColor(col, row, sheet, clrindex);
            mCell.SetCellInput(col, row, sheet, (int)CellInput.ReadOnly);
        }

        /// <summary>
        /// Same as ChangeCellDateStyle but keeps the current background color.
        /// </summary>
        private void ChangeCellDateStyleLock(int col, int row, int sheet)
        {
            mCell.SetCellNumType(col, row, sheet, 7);
            mCell.SetCellDateStyle(col, row, sheet, mIntParam);
            switch (mIntParam)
            {
                case (int)PMCellU.DateStyle.dsDate:
                    mCell.SetCellString(col, row, sheet, @"&YYYY&-&MM&-&DD&");
                    break;
                case (int)PMCellU.DateStyle.dsDateTime:
                    mCell.SetCellString(col, row, sheet, @"&YYYY&-&MM&-&DD&&hh&:&mm&:&ss&");
                    break;
                default:
                    return;
            }
            Color clr = System.Drawing.Color.Black;
            int clrindex = mCell.FindColorIndex(System.Drawing.ColorTranslator.ToWin32(clr), 1);
            mCell.SetCellTextColor(col, row, sheet, clrindex);
            mCell.SetCellInput(col, row, sheet, (int)CellInput.ReadOnly);
        }

        /// <summary>
        /// Clears the number type, date style, back color, input state and text.
        /// </summary>
        private void ClearCellDateStyle(int col, int row, int sheet)
        {
            mCell.SetCellNumType(col, row, sheet, 0);
            mCell.SetCellDateStyle(col, row, sheet, 1);
            mCell.SetCellBackColor(col, row, sheet, -1);
            mCell.SetCellInput(col, row, sheet, 0);
            mCell.SetCellString(col, row, sheet, "");
        }

        private void SetCellEnableSubSup(int col, int row, int sheet)
        {
            mCell.SetCellEnableSubSup(col, row, sheet, mBoolParam);
        }

        /// <summary>
        /// Sheets are not added once there are 255 or more; new sheets are named 表 plus the new
        /// sheet count.
        /// </summary>
        private void AddSheetByType(SheetAddType type)
        {
            if (mCell.GetTotalSheets() >= 255)
            {
                return;
            }
            int iNewSheetPos;
            switch (type)
            {
                case SheetAddType.at_AppendBlank:
                    iNewSheetPos = mCell.GetTotalSheets();
                    InsertSheet(iNewSheetPos, false);
                    mCell.SetSheetLabel(iNewSheetPos, string.Format("表{0}", mCell.GetTotalSheets()));
                    break;
                case SheetAddType.at_AppendCopy:
                    iNewSheetPos = mCell.GetCurSheet();
                    // The blank sheet is appended first and the current sheet copied into it, so
                    // the copy needs no default layout.
                    InsertSheet(mCell.GetTotalSheets(), true);
                    mCell.CopySheet(mCell.GetTotalSheets() - 1, iNewSheetPos);
                    mCell.SetSheetLabel(mCell.GetTotalSheets() - 1, string.Format("表{0}", mCell.GetTotalSheets()));
                    break;
                case SheetAddType.at_InsertBlankNext:
                    iNewSheetPos = mCell.GetCurSheet() + 1;
                    InsertSheet(iNewSheetPos, false);
                    mCell.SetSheetLabel(iNewSheetPos, string.Format("表{0}", mCell.GetTotalSheets()));
                    break;
                case SheetAddType.at_InsertBlankPrev:
                    iNewSheetPos = mCell.GetCurSheet();
                    InsertSheet(iNewSheetPos, false);
                    mCell.SetSheetLabel(iNewSheetPos, string.Format("表{0}", mCell.GetTotalSheets()));
                    break;
                case SheetAddType.at_InsertCopyPrev:
                    iNewSheetPos = mCell.GetCurSheet();
                    InsertSheet(iNewSheetPos, true);
                    // The copy goes before the current sheet, which has moved one place to the
                    // right after the insert.
                    mCell.CopySheet(iNewSheetPos, iNewSheetPos + 1);
                    mCell.SetSheetLabel(iNewSheetPos, string.Format("表{0}", mCell.GetTotalSheets()));
                    break;
                case SheetAddType.at_InsertCopyNext:
                    iNewSheetPos = mCell.GetCurSheet();
                    InsertSheet(iNewSheetPos + 1, true);
                    mCell.CopySheet(iNewSheetPos + 1, iNewSheetPos);
                    mCell.SetSheetLabel(iNewSheetPos + 1, string.Format("表{0}", mCell.GetTotalSheets()));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns -1 without inserting when the index is past the end; the new sheet becomes
        /// current and, unless it is a copy, gets the default layout.
        /// </summary>
        private int InsertSheet(int sheetindex, bool iscopy)
        {
            if (sheetindex > mCell.GetTotalSheets())
            {
                return -1;
            }
            mCell.InsertSheet(sheetindex, 1);
            mCell.SetCurSheet(sheetindex);
            if (!iscopy)
            {
                InitNewSheet();
            }
            return sheetindex;
        }

        /// <summary>
        /// Same default layout as PMCellInit, applied to the current sheet.
        /// </summary>
        private void InitNewSheet()
        {
            int sheet = mCell.GetCurSheet();
            mCell.SetDefaultColWidth(sheet, (int)HeightORWidthType.hw_Data, 30);
            mCell.SetDefaultRowHeight(sheet, (int)HeightORWidthType.hw_Data, 26);
            mCell.SetCols(25, sheet);
            mCell.SetRows(42, sheet);
            mCell.SetColHidden(1, 1);
            mCell.SetRowHidden(1, 1);
            int newfont = mCell.FindFontIndex("宋体", 1);
            for (int nRow = 1; nRow < 42; nRow++)
            {
                for (int nCol = 1; nCol < 25; nCol++)
                {
                    mCell.SetCellFont(nCol, nRow, sheet, newfont);
                    mCell.SetCellFontSize(nCol, nRow, sheet, 10);
                    mCell.SetCellAlign(nCol, nRow, sheet, (int)CellAlign.adHCenter + (int)CellAlign.adVCenter);
                }
            }
        }
        private PrintPageOrient OrientationConvert(int orient)
        {
            return orient == 0 ? PrintPageOrient.Vertical : PrintPageOrient.Horizontal;
        }
        private int OrientToParamConvert(PrintPageOrient orient)
        {
            return orient == PrintPageOrient.Horizontal ? 1 : 0;
        }
        /// <summary>
        /// Unknown sizes give an empty name.
        /// </summary>
        private string PrintPaperNameConvert(int paperSize)
        {
            switch (paperSize)
            {
                case (int)PrintPaperSize.A5:
                    return "A5";
                case (int)PrintPaperSize.A4:
                    return PrintPaper.A4.ToString();
                case (int)PrintPaperSize.A3:
                    return "A3";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Unknown paper names fall back to A4.
        /// </summary>
        private int PrintPaperSizeConvert(string paperName)
        {
            if (paperName == PrintPaper.A5.ToString())
            {
                return (int)PrintPaperSize.A5;
            }
            else if (paperName == PrintPaper.A4.ToString())
            {
                return (int)PrintPaperSize.A4;
            }
            else if (paperName == PrintPaper.A3.ToString())
            {
                return (int)PrintPaperSize.A3;
            }
            else
            {
                return (int)PrintPaperSize.A4;
            }
        }


        public void CellDelPic(int col, int row, int sheet)
        {
            mCell.SetCellImage(col, row, sheet, -1, 2, 2, 2);
        }

        /// <summary>
        /// Float image ids come as a '|' list; empty entries are skipped. Returns true when at
        /// least one was deleted.
        /// </summary>
        private bool DelSelFloatPic()
        {
            int nSheet = mCell.GetCurSheet();
            bool delOne = false;
            string ImageIds;
            ImageIds = mCell.GetSelectedFloatImage(nSheet);
            if (!ImageIds.Equals(string.Empty))
            {
                string[] id = ImageIds.Split('|');
                for (int i = 0; i < id.Length; i++)
                {
                    if (!id[i].Equals(string.Empty))
                    {
                        mCell.DeleteFloatImage(nSheet, id[i]);
                        delOne = true;
                    }
                }
            }
            return delOne;
        }

        /// <summary>
        /// 获取当单元格批注
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private string GetCellNoteSign(int col, int row, int sheet)
        {
            string strSign = string.Empty;
            strSign = mCell.GetCellNote(col, row, sheet);
            return strSign;
        }

        /// <summary>
        /// Removes the cell's name, clears its back color and removes a "Cell_Button" note.
        /// </summary>
        private void CellSignClear(int col, int row, int sheet)
        {
            string cellVarName = mCell.FindCellVar(col, row, sheet);
            mCell.DeleteVar(mCell.GetIndex(cellVarName));

            CellSign pos = new CellSign()
            {
                Col = col,
                Row = row,
                Sheet = sheet
            };
            SetCellBackColor(pos, CellColor.clNon);
            ClearBuildBasisCellNote(pos);
        }

        private void AddCellAnnotation(int col, int row, int sheet)
        {
            mCell.SetCellTip(col, row, sheet, mStrParam);
        }

        private void CleanCellBackColor(int col, int row, int sheet)
        {
            mCell.SetCellBackColor(col, row, sheet, -1);
        }

        #endregion

        #region [ ==属性== ]

        public IntPtr CellHandle
        {
            get
            {
                return mCell.Handle;
            }
        }

        #endregion

        #region [IPMCell 成员]

        /// <summary>
        /// Returns the cell's existing name without its surrounding parentheses; if there is none,
        /// defines the name (cellSign) and returns it unwrapped.
        /// </summary>
        [Log]
        [Exception(false)]
        public bool DefineCellVar(CellSign pos, ref string cellSign)
        {
            //定义名称
            string oldVarName = mCell.FindCellVar(pos.Col, pos.Row, pos.Sheet);
            if (!string.IsNullOrEmpty(oldVarName))
            {
                if (oldVarName.Substring(0, 1) == "(")
                {
                    oldVarName = oldVarName.Substring(1, oldVarName.Length - 1);
                }
                if (oldVarName.Substring(oldVarName.Length - 1, 1) == ")")
                {
                    oldVarName = oldVarName.Substring(0, oldVarName.Length - 1);
                }
                cellSign = oldVarName;
                return true;
            }
            else
            {
                string newVarName = string.Format("({0})", cellSign);
                if (mCell.DefineCellVar(newVarName, pos.Col, pos.Row, pos.Sheet))
                {
                    // Throws when the name read back differs from the one just defined; the format
                    // string has no placeholders so the position is not put in the message.
                    if (!mCell.FindCellVar(pos.Col, pos.Row, pos.Sheet).Equals(newVarName))
                    {
                        throw new Exception(string.Format("单元格已经被定义", pos.Col, pos.Row, pos.Sheet));
                    }
                    if (newVarName.Substring(0, 1) == "(")
                    {
                        newVarName = newVarName.Substring(1, newVarName.Length - 1);
                    }
                    if (newVarName.Substring(newVarName.Length - 1, 1) == ")")
                    {
                        newVarName = newVarName.Substring(0, newVarName.Length - 1);
                    }
                    cellSign = newVarName;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 获取单元格位置
        /// </summary>
        /// <param name="cellSign"></param>
        /// <returns></returns>
        [Exception(null)]
        [Log]
        public CellSign GetCellPos(string cellSign)
        {
            // Looks up a position by name, then by a cell note equal to "(name)"; returns -1 for
            // every part when not found, when the name is blank, or when the named cell is inside
            // a merge but not its top-left cell.
            CellSign cPos = new CellSign();
            if (cellSign?.Trim() != "" && !string.IsNullOrEmpty(cellSign))
            {
                int curSheet = mCell.GetCurSheet();
                int tempCol = -1, tempRow = -1, tempSheet = -1;

                cellSign = string.Format("({0})", cellSign);

                if (this.mCell.GetCellVar(cellSign, ref tempCol, ref tempRow, ref tempSheet))
                {
                    cPos.Col = tempCol;
                    cPos.Row = tempRow;
                    cPos.Sheet = tempSheet;

                    int mStartCol = -1, mStartRow = -1, mEndCol = -1, mEndRow = -1;

                    // The merge lookup works on the current sheet, so the sheet is switched and
                    // switched back afterwards.
                    mCell.SetCurSheet(tempSheet);

                    if (mCell.GetMergeRange(tempCol, tempRow, ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow) == 1)
                    {
                        if (!(tempCol == mStartCol && tempRow == mStartRow))
                        {
                            cPos.Col = -1;
                            cPos.Row = -1;
                            cPos.Sheet = -1;
                        }
                    }
                    if (curSheet != tempSheet)
                    {
                        mCell.SetCurSheet(curSheet);
                    }
                    return cPos;
                }
                else
                {
                    // The note scan goes through every cell of every sheet and stops at the first
                    // match.
                    for (int sheet = 0; sheet < mCell.GetTotalSheets(); sheet++)
                    {
                        for (int row = 0; row < mCell.GetRows(sheet); row++)
                        {
                            for (int col = 0; col < mCell.GetCols(sheet); col++)
                            {
                                if (cellSign.Equals(GetCellNoteSign(col, row, sheet)))
                                {
                                    cPos.Col = col;
                                    cPos.Row = row;
                                    cPos.Sheet = sheet;

                                    return cPos;
                                }
                            }
                        }
                    }
                }
            }
            cPos.Col = -1;
            cPos.Row = -1;
            cPos.Sheet = -1;
            return cPos;
        }

        [Log]
        [Exception()]
        public void CellEditChanged(bool bSet)
        {
            OnChangedEventArgs(new PmOnChangedEventArgs(bSet));
        }

        [Log]
        [Exception(false)]
        public bool LoadDataBase(byte[] data)
            => (mCell.ReadFromBuffer(data) > 0);

        /// <summary>
        /// On a successful load the view goes to the top of sheet 0, undo is turned on and headers
        /// shown; drag and drop is always turned off, even when loading fails.
        /// </summary>
        [Log]
        [Exception(false)]
        public bool LoadData(byte[] data)
        {
            bool bSet = this.LoadDataBase(data);
            if (bSet)
            {
                mCell.SetTopRow(0);
                mCell.SetCurSheet(0);
                mCell.EnableUndo(1);
                SyncUndoRedo();

                //单元格提示
                mCell.ShowCellTip = true;

                for (int sheet = 0; sheet < mCell.GetTotalSheets(); sheet++)
                {
                    mCell.ShowSideLabel(1, sheet);
                    mCell.ShowTopLabel(1, sheet);
                }
            }
            mCell.AllowDragdrop = false;
            return bSet;
        }

        [Log]
        [Exception()]
        public void SyncUndoRedo()
        {
            if (mCellUndoRedoEvent != null)
            {
                mCellUndoRedoEvent(mCell.GetUndoState() == 1, mCell.GetRedoState() == 1);
            }
        }

        [Log]
        [Exception(0)]
        public int SaveToBuffer(ref object data)
            => mCell.SaveToBuffer(ref data);

        [Log]
        [Exception()]
        public void SaveEdit() => mCell.SaveEdit();

        [Log]
        [Exception(false)]

        public bool Save(string FileName)
        {
            // Undo history is dropped and pending edits saved before the buffer is written;
            // FileMode.Create overwrites an existing file.
            using (var file = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite))
            {
                mCell.DiscardUndo();
                this.SaveEdit();
                object data = null;
                this.SaveToBuffer(ref data);
                byte[] buffer = (byte[])data;
                file.Write(buffer, 0, buffer.Length);
            }
            return true;
        }

        /// <summary>
        /// 创建新的表格文件
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <param name="sheetIndex">标签页索引</param>
        /// <param name="sheetName">标签页的名称</param>
        /// <returns></returns>
        [Log]
        [Exception(false)]
        public bool New(string FileName, int sheetIndex = -1, string sheetName = null)
        {
            // Uses FileMode.CreateNew, so this throws when the file already exists.
            using (var file = new FileStream(FileName, FileMode.CreateNew, FileAccess.ReadWrite))
            {
                return this.New(file, sheetIndex, sheetName);
            }
        }

        [Log]
        [Exception(false)]
        public bool New(Stream stream, int sheetIndex = -1, string sheetName = null)
        {
            IPMCellU tempCell;
            IPMCellUEvent tempEvent;

            PMCellUFactory.CreatePMCell(out tempCell, out tempEvent);

            PMCellInit(tempCell);
            InitCellPic(tempCell);

            object data = null;

            tempCell.SaveToBuffer(ref data);
            byte[] buffer = (byte[])data;

            stream.Write(buffer, 0, buffer.Length);

            return true;
        }

        /// <summary>
        /// Imports an Excel file into a separate workbook, trims it, renames its sheets, clears
        /// back colors and border colors, and writes it as a new file; returns false when the
        /// import does not return 1.
        /// </summary>
        [Log]
        [Exception(false)]
        public bool ConvertExcelToSpreadFile(string excelfile, string cellfile)
        {
            IPMCellU tempCell;
            IPMCellUEvent tempEvent;

            PMCellUFactory.CreatePMCell(out tempCell, out tempEvent);

            if (tempCell.ImportExcelFile(excelfile) == 1)
            {
                CleanOutOfPageBreak(tempCell);

                for (int sheet = 0; sheet < tempCell.GetTotalSheets(); sheet++)
                {
                    tempCell.SetSheetLabel(sheet, string.Format("表{0}", (sheet + 1)));
                }
                for (int sheet = 0; sheet < tempCell.GetTotalSheets(); sheet++)
                {
                    for (int col = 0; col < tempCell.GetCols(sheet); col++)
                    {
                        for (int row = 0; row < tempCell.GetRows(sheet); row++)
                        {
                            tempCell.SetCellBackColor(col, row, sheet, -1);
                            tempCell.SetCellBorderClr(col, row, sheet, 0, -1);
                            tempCell.SetCellBorderClr(col, row, sheet, 1, -1);
                            tempCell.SetCellBorderClr(col, row, sheet, 2, -1);
                            tempCell.SetCellBorderClr(col, row, sheet, 3, -1);
                        }
                    }
                }

                InitCellPic(tempCell);
                // Margins are passed top, left, bottom, right to every sheet.
                SetPrintMargin(tempCell, new PrintMargin()
                {
                    Top = 250,
                    Bottom = 200,
                    Left = 200,
                    Right = 150
                });

                // The target is opened with CreateNew, so an existing file makes this throw.
                return this.New(tempCell, cellfile);
            }
            return false;
        }

        /// <summary>
        /// 设置单元格是否只读
        /// </summary>
        /// <param name="isReadOnly"></param>
        [Log]
        [Exception()]
        public void SetCellReadOnly(bool isReadOnly)
        {
            mCell.WorkbookReadonly = isReadOnly;
        }

        /// <summary>
        /// 获取单元格只读属性
        /// </summary>
        [Log]
        [Exception(false)]
        public bool GetCellReadOnly()
        {
            return mCell.WorkbookReadonly;
        }

        /// <summary>
        /// 删除列
        /// </summary>
        [Exception()]
        [Log]
        public void DelCol()
        {
            mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
            // Deletes every selected column; the count is end - start + 1. Undo history is
            // dropped.
            mCell.DeleteCol(mStartCol, mEndCol - mStartCol + 1, mCell.GetCurSheet());
            mCell.DiscardUndo();
        }

        /// <summary>
        /// 插列
        /// </summary>
        [Exception()]
        [Log]
        public void InsertCol()
        {
            mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
            // New columns go after the first selected column, as many as are selected.
            mCell.InsertCol(mStartCol + 1, mEndCol - mStartCol + 1, mCell.GetCurSheet());
            mCell.DiscardUndo();
        }


        [Log]
        [Exception()]
        public void AppendCol()
        {
            mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
            int sheet = mCell.GetCurSheet();
            mCell.InsertCol(mCell.GetCols(sheet), mEndCol - mStartCol + 1, sheet);
        }

        /// <summary>
        /// 合并列
        /// </summary>
        [Exception()]
        [Log]
        public void MergeCols()
        {
            mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);

            // Each column of the selection is merged on its own.
            for (int i = mStartCol; i <= mEndCol; i++)
            {
                mCell.MergeCells(i, mStartRow, i, mEndRow);
            }
        }

        /// <summary>
        /// 删除行
        /// </summary>
        [Log]
        [Exception()]
        public void DelRow()
        {
            mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
            mCell.DeleteRow(mStartRow, mEndRow - mStartRow + 1, mCell.GetCurSheet());
            mCell.DiscardUndo();
        }


        /// <summary>
        /// 插行
        /// </summary>
        [Exception()]
        [Log]
        public void InsertRow()
        {
            mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
            mCell.InsertRow(mStartRow + 1, mEndRow - mStartRow + 1, mCell.GetCurSheet());
            mCell.DiscardUndo();
        }

        [Log]
        [Exception()]
        public void AppendRow()
        {
            mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
            int sheet = mCell.GetCurSheet();
            mCell.InsertRow(mCell.GetRows(sheet), mEndRow - mStartRow + 1, sheet);
        }

        /// <summary>
        /// 合并行
        /// </summary>
        [Log]
        [Exception()]
        public void MergeRows()
        {
            mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);

            // Each row of the selection is merged on its own.
            for (int i = mStartRow; i <= mEndRow; i++)
            {
                mCell.MergeCells(mStartCol, i, mEndCol, i);
            }
        }

        /// <summary>
        /// 段落
        /// </summary>
        /// <param name="mulitLine">√ 段落</param>
        [Exception()]
        [Log]
        public void SetCellTextMulitLine(bool mulitLine)
        {
            mIntParam = mulitLine ? (int)CellTextStyle.tsMulitline : (int)CellTextStyle.tsNone;
            ForEachCellProcedure(ChangeCellTextStyle);
        }

        /// <summary>
        /// 合并且居中
        /// </summary>
        [Exception()]
        [Log]
        public void MergeAndCenterCell()
        {
            int iAlign = (int)CellAlign.adHCenter + (int)CellAlign.adVCenter;
            // Alignment is set before the merge so every cell in the range has it.
            SetCellAlgin(iAlign);
            MergeCell();
        }

        /// <summary>
        /// 合并选中的单元格
        /// </summary>
        [Exception()]
        [Log]
        public void MergeCell()
        {
            mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);

            mCell.MergeCells(mStartCol, mStartRow, mEndCol, mEndRow);
        }

        [Log]
        [Exception()]
        public void MergeCell(int sheetIndex, int startCol, int startRow, int endCol, int endRow)
        {
            mCell.SetCurSheet(sheetIndex);
            mCell.MergeCells(startCol, startRow, endCol, endRow);
        }


        /// <summary>
        /// 拆分单元格
        /// </summary>
        [Log]
        [Exception()]
        public void CellSplitCell()
        {
            ForEachCellProcedure(CellSplitCell);
        }

        /// <summary>
        /// 设置选中单元格对齐方式
        /// </summary>
        /// <param name="algin"></param>
        [Log]
        [Exception()]
        public void SetCellAlgin(int algin)
        {
            mIntParam = algin;
            ForEachCellProcedure(ChangeCellAglin);
        }

        /// <summary>
        /// 设置选中单元格的字体
        /// </summary>
        /// <param name="fontName"></param>
        [Log]
        [Exception()]
        public void SetCellFontName(string fontName)
        {
            mIntParam = this.mCell.FindFontIndex(fontName, 1);
            ForEachCellProcedure(ChangeCellFont);
        }

        /// <summary>
        /// 设置单元格字体大小
        /// </summary>
        /// <param name="fontsize"></param>
        [Exception()]
        [Log]
        public void SetCellFontSize(float fontsize)
        {
            mFontSize = fontsize;
            ForEachCellProcedure(ChangeCellFontSize);
        }

        /// <summary>
        /// 设置单元格字体加粗
        /// </summary>
        /// <param name="bold">√ 加粗</param>
        [Log]
        [Exception()]
        public void SetCellFontBold(bool bold)
        {
            // The new style comes from the active cell and is applied to every selected cell, so
            // the other style bits of the other cells are overwritten. The same holds for italic,
            // underline and strikeout.
            int curFontStyle = this.mCell.GetCellFontStyle(this.mCell.GetCurrentCol(), this.mCell.GetCurrentRow(), this.mCell.GetCurSheet());
            bool originalValid = (curFontStyle & (int)PMCellU.CellFontStyle.fsBold) == (int)PMCellU.CellFontStyle.fsBold;
            // The bold bit is added or removed by arithmetic, which is right only because the bit
            // is tested first.
            if (!bold & originalValid)
            {
                mIntParam = curFontStyle - (int)PMCellU.CellFontStyle.fsBold;
            }
            else if (bold && !originalValid)
            {
                mIntParam = curFontStyle + (int)PMCellU.CellFontStyle.fsBold;
            }
            else
            {
                mIntParam = curFontStyle;
            }
            ForEachCellProcedure(ChangeCellFontStyle);
        }

        /// <summary>
        /// 设置选中单元格字体倾斜
        /// </summary>
        /// <param name="italic">√ 倾斜</param>
        [Exception()]
        [Log]
        public void SetCellFontItalic(bool italic)
        {
            int curFontStyle = this.mCell.GetCellFontStyle(this.mCell.GetCurrentCol(), this.mCell.GetCurrentRow(), this.mCell.GetCurSheet());
            bool originalValid = (curFontStyle & (int)PMCellU.CellFontStyle.fsItalic) == (int)PMCellU.CellFontStyle.fsItalic;
            if (!italic & originalValid)
            {
                mIntParam = curFontStyle - (int)PMCellU.CellFontStyle.fsItalic;
            }
            else if (italic && !originalValid)
            {
                mIntParam = curFontStyle + (int)PMCellU.CellFontStyle.fsItalic;
            }
            else
            {
                mIntParam = curFontStyle;
            }
            ForEachCellProcedure(ChangeCellFontStyle);
        }

        /// <summary>
        /// 设置选中单元格下划线
        /// </summary>
        /// <param name="underLine">√ 下划线</param>
        [Exception()]
        [Log]
        public void SetCellFontUnderLine(bool underLine)
        {
            int curFontStyle = this.mCell.GetCellFontStyle(this.mCell.GetCurrentCol(), this.mCell.GetCurrentRow(), this.mCell.GetCurSheet());
            bool originalValid = (curFontStyle & (int)PMCellU.CellFontStyle.fsUnderline) == (int)PMCellU.CellFontStyle.fsUnderline;
            if (!underLine & originalValid)
            {
                mIntParam = curFontStyle - (int)PMCellU.CellFontStyle.fsUnderline;
            }
            else if (underLine && !originalValid)
            {
                mIntParam = curFontStyle + (int)PMCellU.CellFontStyle.fsUnderline;
            }
            else
            {
                mIntParam = curFontStyle;
            }
            ForEachCellProcedure(ChangeCellFontStyle);
        }

        /// <summary>
        /// 设置选中单元格删除线
        /// </summary>
        [Exception()]
        [Log]
        public void SetCellFontStrikeout(bool strikeout)
        {
            int curFontStyle = this.mCell.GetCellFontStyle(this.mCell.GetCurrentCol(), this.mCell.GetCurrentRow(), this.mCell.GetCurSheet());
            bool originalValid = (curFontStyle & (int)PMCellU.CellFontStyle.fsStrikeout) == (int)PMCellU.CellFontStyle.fsStrikeout;
            if (!strikeout & originalValid)
            {
                mIntParam = curFontStyle - (int)PMCellU.CellFontStyle.fsStrikeout;
            }
            else if (strikeout && !originalValid)
            {
                mIntParam = curFontStyle + (int)PMCellU.CellFontStyle.fsStrikeout;
            }
            else
            {
                mIntParam = curFontStyle;
            }
            ForEachCellProcedure(ChangeCellFontStyle);
        }

        /// <summary>
        /// 锁定当前单元格
        /// </summary>
        /// <param name="bSet">锁定状态</param>
        [Exception()]
        [Log]
        public void LockCell(bool bSet)
        {
            mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
            // Input value 5 is the locked state, which IsLocked and the selection state also test.
            mIntParam = bSet ? 5 : 0;
            ForEachCellProcedure(ChangeCellInput);
            mCell.ReDraw();
        }

        [Log]
        [Exception()]
        public void LockCell(CellSign pos, bool bSet)
        {
            // A null position does nothing.
            if (pos != null)
            {
                mIntParam = bSet ? 5 : 0;
                mCell.SetCellInput(pos.Col, pos.Row, pos.Sheet, mIntParam);
                mCell.ReDraw();
            }
        }

        /// <summary>
        /// 设置文字自动缩放
        /// </summary>
        /// <param name="bSet">自动缩放</param>
        [Exception()]
        [Log]
        public void SetCellFontAutoZoom(bool bSet)
        {
            mIntParam = bSet ? 1 : 0;
            ForEachCellProcedure(ChangeCellFontAutoZoom);
        }

        /// <summary>
        /// 保存为excel文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [Log]
        [Exception(false)]
        public bool SaveExcel(string path)
        {
            // Exports from a copy so that clearing every sheet's back colors does not change the
            // open workbook.
            IPMCellU Cell = CreatedNewPMCell(mCell);
            bool bSet = false;
            if (Cell != null)
            {
                ClearAllBackColor(Cell, false);
                bSet = Cell.ExportExcelFile(path) == 1;
            }
            return bSet;
        }

        [Log]
        [Exception()]
        public void ClearAllBackColor(bool currsheet = true)
        {
            int StartSheet;
            int EndSheet;
            if (currsheet)
            {
                StartSheet = mCell.GetCurSheet();
                EndSheet = StartSheet;
            }
            else
            {
                StartSheet = 0;
                EndSheet = mCell.GetTotalSheets() - 1;
            }
            for (int sheet = StartSheet; sheet <= EndSheet; sheet++)
            {
                for (int row = 0; row < mCell.GetRows(sheet); row++)
                {
                    for (int col = 0; col < mCell.GetCols(sheet); col++)
                    {
                        mCell.SetCellInput(col, row, sheet, (int)CellInput.ReadAndWrite);
                        mCell.SetCellBackColor(col, row, sheet, -1);
                    }
                }
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        [Log]
        [Exception(false)]
        public bool PrintPreview()
        {
            // Previews a copy whose current sheet has its back colors and input states cleared.
            IPMCellU Cell = CreatedNewPMCell(mCell);

            bool IsPrint = false;
            if (Cell != null)
            {
                ClearAllBackColor(Cell);
                Cell.PrintPreview(0, Cell.GetCurSheet());
                IsPrint = true;
            }
            return IsPrint;
        }

        [Log]
        [Exception()]
        public CellPrintInfo GetPrintInfo()
        {
            CellPrintInfo printinfo = new CellPrintInfo();

            printinfo.Header = mCell.PrintGetHeader();
            printinfo.Footer = mCell.PrintGetFooter();

            int font = 0;
            int size = 0;
            int style = 0;
            int color = 0;
            mCell.PrintGetHeaderFont(ref font, ref size, ref style, ref color);
            printinfo.Font = font;
            printinfo.Size = size;
            printinfo.Style = style;
            printinfo.Color = color;

            printinfo.LMargin = mCell.PrintGetMargin((int)Align.Left);
            printinfo.TMargin = mCell.PrintGetMargin((int)Align.Top);
            printinfo.RMargin = mCell.PrintGetMargin((int)Align.Right);
            printinfo.BMargin = mCell.PrintGetMargin((int)Align.Bottom);
            printinfo.HAlign = mCell.PrintGetHAlign(mCell.GetCurSheet());
            printinfo.VAlign = mCell.PrintGetVAlign(mCell.GetCurSheet());
            printinfo.Orient = mCell.PrintGetOrient();
            return printinfo;
        }


        /// <summary>
        /// 打印
        /// </summary>
        [Log]
        [Exception(false)]
        public bool Print()
        {
            // Prints the current sheet from a copy; returns true only when the print settings read
            // back from the copy differ from the ones on mCell.
            IPMCellU Cell = CreatedNewPMCell(mCell);
            CellPrintInfo oldinfo = GetPrintInfo();
            bool IsPrint = false;
            if (Cell != null)
            {
                ClearAllBackColor(Cell);
                Cell.PrintSheet(1, Cell.GetCurSheet());
                CellPrintInfo newinfo = GetPrintInfo(Cell);
                if (!IsSamePrintInfo(oldinfo, newinfo))
                {
                    IsPrint = true;
                }
            }
            return IsPrint;
        }

        /// <summary>
        /// 打印设置
        /// </summary>
        [Log]
        [Exception()]
        public void PrintSet()
        {
            mCell.PrintPageSetupEx(mCell.GetCurSheet(), 0);
        }

        [Log]
        [Exception()]
        public void CellFormatBrush()
        {
            mCell.FormatPainter();
            mFormatBrushDown = !mFormatBrushDown;
        }

        /// <summary>
        /// 外边框
        /// </summary>
        [Log]
        [Exception()]
        public void SetSelectedCellBorder(int type, int size)
        {
            // Type 1 draws one outline around the whole selection; other types go to each cell or
            // merge.
            if (type == 1)
            {
                mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
                mCell.DrawGridLine(mStartCol, mStartRow, mEndCol, mEndRow, 1, size, -1);
            }
            else
            {
                mIntParam = type;
                mIntParamEx = size;
                ForEachCellProcedure(ChangeCellBorder);
            }
        }

        /// <summary>
        /// 删除所有选中单元格的边框
        /// </summary>
        [Log]
        [Exception()]
        public void SetCellBorderDel(int type)
        {
            // Type 1 clears the outline of the whole selection; other types go to each cell or
            // merge.
            if (type == 1)
            {
                mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
                mCell.ClearGridLine(mStartCol, mStartRow, mEndCol, mEndRow, 1);
            }
            else
            {
                mIntParam = type;
                ForEachCellProcedure(ClearGridLine);
            }
        }

        [Log]
        [Exception()]
        public void SetCellShowGridLine()
        {
            int iSh = mCell.GetCurSheet();
            int iGridLineState = mCell.GetGridLineState(iSh);
            ShowGridLine(iGridLineState == 0);
        }

        /// <summary>
        /// 给所有选中单元格填充指定的字符串
        /// </summary>
        /// <param name="value"></param>
        [Log]
        [Exception()]
        public void SetCellString(string value)
        {
            mStrParam = value;
            ForEachCellProcedure(ChangeCellStrValue);
        }

        [Log]
        [Exception()]
        public void SetCellString(CellSign pos, string value)
        {
            if (pos != null)
            {
                mCell.SetCellString(pos.Col, pos.Row, pos.Sheet, value);
            }
        }

        [Log]
        [Exception()]
        public void SetCellString(int startCol, int startRow, int endCol, int endRow, int sheet, string value)
        {
            for (int c = startCol; c <= endCol; c++)
            {
                for (int r = startRow; r <= endRow; r++)
                {
                    mCell.SetCellString(c, r, sheet, value);
                }
            }
        }

        /// <summary>
        /// 填充指定的图片
        /// </summary>
        /// <param name="imageIndex"></param>
        [Log]
        [Exception()]
        public void InsertBackgroundImage(int imageIndex)
        {
            mIntParam = imageIndex;
            ForEachCellProcedure(ChangeCellImageCenter);
        }

        public void InsertBackgroundImage(int startCol, int startRow, int endCol, int endRow, int sheet, int imageIndex)
        {
            for (int r = startRow; r <= endRow; r++)
            {
                for (int c = startCol; c <= endCol; c++)
                {
                    mCell.SetCellImage(c, r, sheet, imageIndex, 2, 2, 2);
                }
            }
        }

        /// <summary>
        /// 向制定位置的单元格内放置图片
        /// </summary>
        public bool SetCellImage(string imgfile, CellSign pos)
        {
            // Returns true when the image was added; a failed add still passes -1 to the cell.
            int ImageIndex = mCell.AddImage(imgfile);// 加载图
            mCell.SetCellImage(pos.Col, pos.Row, pos.Sheet, ImageIndex, 1, 0, 0);
            return ImageIndex >= 0;
        }

        [Log]
        [Exception()]
        public void InsertString(string str)
        {
            mCell.InsertString(this.mCell.GetCurrentCol(), this.mCell.GetCurrentRow(), str);
        }

        [Log]
        [Exception(false)]
        public bool InsertPic(string imagefile, bool inside)
        {
            bool IsSet = false;
            if (File.Exists(imagefile))
            {
                string tempFormate = @"{0}\{1}{2}";
                string dir = Path.GetDirectoryName(imagefile);
                string compressfile;
                compressfile = string.Format(tempFormate, dir, Guid.NewGuid().ToString(), Path.GetExtension(imagefile));

                try
                {
                    // Images are compressed next to the source file under a new GUID name; the
                    // copy is always deleted afterwards.
                    if (!ImageHelper.CompressImage(imagefile, compressfile, 80, 1024, true))
                    {
                        return IsSet;
                    }

                    #region
                    using (FileStream fs = new FileStream(compressfile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        int fileSize = (int)fs.Length;
                        byte[] binaryValue = new byte[fileSize];
                        fs.Read(binaryValue, 0, fileSize); //按照文件流的位数读入结构体   
                        fs.Close();
                        binaryValue = null;
                    }
                    #endregion

                    if (!string.IsNullOrEmpty(compressfile))
                    {
                        int nPic = mCell.AddImage(compressfile);
                        if (nPic >= 0)
                        {
                            int sheet = mCell.GetCurSheet();
                            mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
                            // inside puts the image into the first selected cell; otherwise it
                            // floats there under the current time as its name.
                            if (inside)
                            {
                                mCell.SetCellImage(mStartCol, mStartRow, sheet, nPic, 2, 2, 2);
                                IsSet = true;
                            }
                            else if (mCell.SetCellFloatImage(mStartCol, mStartRow, sheet, DateTime.Now.ToString(), nPic) > 0)
                            {
                                IsSet = true;
                            }
                            else
                            {
                                IsSet = false;
                            }
                        }
                    }
                }
                finally
                {
                    File.Delete(compressfile);
                }
            }
            return IsSet;
        }

        [Log]
        [Exception(-1)]
        public int SetCellFloatImageCAD(string file, string dwgName)
        {
            // A float image with the same name is removed before the new one is placed.
            mCell.DeleteFloatImage(mCell.GetCurSheet(), dwgName);

            int nPic = mCell.AddImage(file);
            if (nPic >= 0)
            {
                mCell.GetSelectRange(ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);

                return mCell.SetCellFloatImage(mStartCol, mStartRow, mCell.GetCurSheet(), dwgName, nPic);
            }
            return -1;
        }

        public int GetCurSheet()
        {
            return mCell.GetCurSheet();
        }

        public void GetCellSelectRange(ref int startCol, ref int endCol, ref int startRow, ref int endRow)
        {
            mCell.GetSelectRange(ref startCol, ref startRow, ref endCol, ref endRow);
        }

        [Exception()]
        [Log]
        public string GetCurSheetSelectedFloatImage()
        {
            return mCell.GetSelectedFloatImage(-1);
        }


        [Log]
        [Exception()]
        public void FormulaWizard()
        {
            mCell.FormulaWizard(mCell.GetCurrentCol(), mCell.GetCurrentRow());
        }

        [Log]
        [Exception()]
        public void Clear(int type)
        {
            mCell.Clear(type);
        }

        /// <summary>
        /// 设置单元格为日期格式
        /// </summary>
        /// <param name="type">日期格式类别</param>
        [Exception()]
        [Log]
        public void SetCellDate(int type)
        {
            mIntParam = type;
            ForEachCellProcedure(ChangeCellDateStyle);
        }

        /// <summary>
        /// 设置单元格日期并锁定编辑
        /// </summary>
        /// <param name="type">日期格式类别</param>
        [Log]
        [Exception()]
        public void SetCellDateLock(int type)
        {
            mIntParam = type;
            ForEachCellProcedure(ChangeCellDateStyleLock);
        }

        /// <summary>
        /// 清除日期格式
        /// </summary>
        [Exception()]
        [Log]
        public void ClearCellDate()
        {
            ForEachCellProcedure(ClearCellDateStyle);
        }

        /// <summary>
        /// 撤销
        /// </summary>
        [Log]
        [Exception()]
        public void Undo()
        {
            mCell.Undo();
        }

        /// <summary>
        /// 重做
        /// </summary>
        [Log]
        [Exception()]
        public void Redo()
        {
            mCell.Redo();
        }

        /// <summary>
        /// 复制
        /// </summary>
        [Log]
        [Exception()]
        public void CopyRange()
        {
            int startCol = 0, startRow = 0, endCol = 0, endRow = 0;
            mCell.GetSelectRange(ref startCol, ref startRow, ref endCol, ref endRow);
            mCell.CopyRange(startCol, startRow, endCol, endRow);
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        [Exception()]
        [Log]
        public void PasteRange()
        {
            int curCol = mCell.GetCurrentCol();
            int curRow = mCell.GetCurrentRow();
            mCell.Paste(curCol, curRow, (int)PasteParam.copyAll, 1, (int)PasteParam.skipNULLCell);
        }

        /// <summary>
        /// 剪切
        /// </summary>
        [Log]
        [Exception()]
        public void CutRange()
        {
            int startCol = 0, startRow = 0, endCol = 0, endRow = 0;
            mCell.GetSelectRange(ref startCol, ref startRow, ref endCol, ref endRow);
            mCell.CutRange(startCol, startRow, endCol, endRow);
        }

        /// <summary>
        /// 设置下标上标
        /// </summary>
        /// <param name="bSet">√ 下标上标</param>
        [Exception()]
        [Log]
        public void SetCellEnableSubSup(bool bSet)
        {
            mBoolParam = bSet;
            ForEachCellProcedure(SetCellEnableSubSup);
        }

        /// <summary>
        /// 添加工作表
        /// </summary>
        /// <param name="type">添加工作表类型</param>
        [Exception()]
        [Log]
        public void AddSheet(SheetAddType type)
        {
            AddSheetByType(type);
        }

        /// <summary>
        /// 删除工作表
        /// </summary>
        [Exception()]
        [Log]
        public void DelSheet()
        {
            mCell.DeleteSheet(mCell.GetCurSheet(), 1);
        }

        /// <summary>
        /// 取得总工作表数
        /// </summary>
        [Log]
        [Exception(0)]
        public int GetTotalSheets()
        {
            return mCell.GetTotalSheets();
        }

        /// <summary>
        /// 取得工作簿标签名称
        /// </summary>
        /// <returns>工作簿标签名称</returns>
        [Exception()]
        [Log]
        public string GetSheetLabel()
        {
            return mCell.GetSheetLabel(mCell.GetCurSheet());
        }

        /// <summary>
        /// 设置工作簿标签名
        /// </summary>
        /// <param name="name">名称</param>
        [Exception()]
        [Log]
        public void DoSetSheetLabel(string name)
        {
            mCell.SetSheetLabel(mCell.GetCurSheet(), name);
        }

        [Log]
        [Exception()]
        public void DoSetSheetLabel(int sheetIndex, string name)
        {
            mCell.SetSheetLabel(sheetIndex, name);
        }

        /// <summary>
        /// 取得行高
        /// </summary>
        /// <param name="type">行高类型</param>
        /// <returns>行高</returns>
        [Exception(0)]
        [Log]
        public int GetRowHeight(int type)
        {
            return mCell.GetRowHeight(type, mCell.GetCurrentRow(), mCell.GetCurSheet());
        }

        /// <summary>
        /// 设置行高
        /// </summary>
        /// <param name="type">行高类型</param>
        /// <param name="num">行高</param>
        [Exception()]
        [Log]
        public void SetRowHeight(int type, int num)
        {
            // The row height is set once for each selected cell, so a row is set again for each
            // selected cell in it.
            int nOldCol = 0;
            int nOldRow = 0;
            if (mCell.GetFirstSelectedCell(ref nOldCol, ref nOldRow) == 0)
            {
                do
                {
                    mCell.SetRowHeight(type, num, nOldRow, mCell.GetCurSheet());
                }
                while (mCell.GetNextSelectedCell(ref nOldCol, ref nOldRow) == 0);
            }
        }

        /// <summary>
        /// 取得列宽
        /// </summary>
        /// <param name="type">列宽类型</param>
        /// <returns>列宽</returns>
        [Log]
        [Exception(0)]
        public int GetColWidth(int type)
        {
            return mCell.GetColWidth(type, mCell.GetCurrentCol(), mCell.GetCurSheet());
        }

        /// <summary>
        /// 设置列宽
        /// </summary>
        /// <param name="type">列宽类型</param>
        /// <param name="num">列宽</param>
        [Exception()]
        [Log]
        public void SetColWidth(int type, int num)
        {
            int nOldCol = 0;
            int nOldRow = 0;
            if (mCell.GetFirstSelectedCell(ref nOldCol, ref nOldRow) == 0)
            {
                do
                {
                    mCell.SetColWidth(type, num, nOldCol, mCell.GetCurSheet());
                }
                while (mCell.GetNextSelectedCell(ref nOldCol, ref nOldRow) == 0);
            }
        }

        /// <summary>
        /// 显示对话框
        /// </summary>
        [Exception()]
        [Log]
        public void CellPropertyDlg()
        {
            mCell.CellPropertyDlg();
        }

        /// <summary>
        /// 按页面大小自动调整
        /// </summary>
        [Log]
        [Exception(false)]
        public bool AdaptPrintPage()
        {
            // Fits the current sheet to one page by changing the print scale in 2% steps; it
            // returns true when the scale was changed.
            bool adjusted = false;
            double originScale = mCell.PrintGetScale();
            // When the scale is not 1 it is only reset to 1 and nothing else happens, so a caller
            // has to call again to do the fitting.
            if (Math.Abs(originScale - 1) > 0.00001)//先把比例恢复正常，再操作。
            {
                mCell.PrintSetScale(1);
            }
            else
            {
                int sheet = mCell.GetCurSheet();
                bool turnDirection = false;
                double scale;
                double originChangedScale = originScale;
                double scale0 = originScale;
                // Shrinks by 0.98 each step while the sheet prints on more than one page, e.g. 1,
                // 0.98, 0.9604.
                while (mCell.PrintGetPages(sheet) > 1)
                {
                    scale = originChangedScale * 0.98;
                    originChangedScale = scale;
                    // Stops once the scale would drop to 0.1 or lower; the last scale set before
                    // that is left in place and true is returned if any step was taken.
                    if (scale - 0.1 < 0.00001)
                    {
                        return adjusted;
                    }
                    mCell.PrintSetScale(scale);
                    turnDirection = true;
                    adjusted = true;//需打印预览一次，强制刷新pages才能获取到最新结果。
                }
                // Runs only when the sheet already fits: it grows by 1.02 until it spills to a
                // second page, then goes back to the last scale that fitted. A sheet that never
                // spills, such as an empty one, stops growing once the scale would pass 10, the
                // inverse of the 0.1 floor above.
                if (!turnDirection)
                {
                    while (mCell.PrintGetPages(sheet) <= 1)
                    {
                        scale0 = originChangedScale;
                        scale = originChangedScale * 1.02;
                        originChangedScale = scale;
                        if (scale - 10 > 0.00001)
                        {
                            break;
                        }
                        mCell.PrintSetScale(scale);
                    }
                    // scale0 holds the last scale that still fit on one page.
                    mCell.PrintSetScale(scale0);
                    if (Math.Abs(scale0 - originScale) > 0.00001)
                    {
                        adjusted = true;
                    }
                }
            }

            return adjusted;
        }

        [Log]
        [Exception(false)]
        public bool IsRangeCellCol(CellSign sign)
        {
            mCell.SetCurSheet(sign.Sheet);
            // True only for a merge whose first and last columns are not both the given column.
            if (mCell.GetMergeRange(sign.Col, sign.Row, ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow) == 1)
            {
                if (!(sign.Col == mStartCol && sign.Col == mEndCol))
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
            return false;
        }

        [Log]
        [Exception()]
        public List<CellSign> GetSelectedPositions()
        {
            List<CellSign> signs = new List<CellSign>();
            int nOldCol = -1;
            int nOldRow = -1;
            int sheet = mCell.GetCurSheet();
            if (mCell.GetFirstSelectedCell(ref nOldCol, ref nOldRow) != 0)
            {
                return signs;
            }
            // Merged cells are reduced to their top-left cell and kept only once.
            do
            {
                CellSign pos = new CellSign();
                if (mCell.GetMergeRange(nOldCol, nOldRow, ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow) == 0)
                {
                    pos.Col = nOldCol;
                    pos.Row = nOldRow;
                }
                else
                {
                    pos.Col = mStartCol;
                    pos.Row = mStartRow;
                }
                pos.Sheet = sheet;
                bool isSame = false;
                foreach (var so in signs)
                {
                    if (so.Row == pos.Row && so.Col == pos.Col)
                    {
                        isSame = true;
                        break;
                    }
                }
                if (!isSame)
                {
                    signs.Add(pos);
                }
            } while (mCell.GetNextSelectedCell(ref nOldCol, ref nOldRow) == 0);

            return signs;
        }

        public CellSign GetSelectedPosition()
        {
            int iRow = -1, iCol = -1;
            if (mCell.GetFirstSelectedCell(ref iCol, ref iRow) == 0)
            {
                return new CellSign() { Col = iCol, Row = iRow, Sheet = mCell.GetCurSheet() };
            }
            return null;
        }

        public Rectangle GetCellRect(CellSign pos)
        {
            int iTop = 0, iLeft = 0, iRight = 0, iBottom = 0;
            if (pos != null)
            {
                this.mCell.SetCurSheet(pos.Sheet);
                this.mCell.GetCellRect(pos.Col, pos.Row, ref iLeft, ref iTop, ref iRight, ref iBottom, true, true);
            }
            return Rectangle.FromLTRB(iLeft, iTop, iRight, iBottom);
        }

        [Log]
        [Exception(false)]
        /// <summary>
        /// 输出结果为true为成功，反之为失败
        /// </summary>
        public bool SetCellBackColor(CellSign pos, CellColor color)
        {
            bool IsSet = false;
            if (pos != null)
            {
                // Negative positions do nothing; clNon removes the color, and unknown values give
                // white. Returns true only when the color changed.
                if (pos.Col < 0 || pos.Row < 0 || pos.Sheet < 0)
                {
                    return IsSet;
                }
                Color newcolor;
                int oldcolorindex = mCell.GetCellBackColor(pos.Col, pos.Row, pos.Sheet);
                switch (color)
                {
                    case CellColor.clGeneralYellow:
                        newcolor = Color.FromArgb(255, 255, 168);
                        break;
                    case CellColor.clRemarkRed:
                        newcolor = Color.FromArgb(255, 180, 217);
                        break;
                    case CellColor.clAssResultBlue:
                        newcolor = Color.FromArgb(204, 255, 255);
                        break;
                    case CellColor.clAssDataGreen:
                        newcolor = Color.FromArgb(203, 235, 75);
                        break;
                    case CellColor.clAssObjGreen:
                        newcolor = Color.FromArgb(154, 235, 73);
                        break;
                    case CellColor.clGodDotGreen:
                        newcolor = Color.FromArgb(139, 242, 89);
                        break;
                    case CellColor.clStriaGreen:
                        newcolor = Color.FromArgb(192, 220, 192);
                        break;
                    case CellColor.clNon:
                        if (oldcolorindex != -1)
                        {
                            mCell.SetCellBackColor(pos.Col, pos.Row, pos.Sheet, -1);
                            IsSet = true;
                        }
                        return IsSet;
                    default:
                        newcolor = Color.FromArgb(255, 255, 255);
                        break;
                }
                int newclrindex = mCell.FindColorIndex(System.Drawing.ColorTranslator.ToWin32(newcolor), 1);
                if (oldcolorindex != newclrindex)
                {
                    mCell.SetCellBackColor(pos.Col, pos.Row, pos.Sheet, newclrindex);
                    IsSet = true;
                }
            }
            return IsSet;
        }

        /// <summary>
        /// 清理选中单元格背景色
        /// </summary>
        public void CleanCellBackColor()
        {
            ForEachCellProcedure(CleanCellBackColor);
        }

        [Log]
        [Exception()]
        public string GetCellString(CellSign pos)
        {
            string strValue = null;
            if (pos != null)
            {
                strValue = this.mCell.GetCellString(pos.Col, pos.Row, pos.Sheet);
            }
            return strValue;
        }

        [Log]
        [Exception()]
        public string GetCellString2(CellSign pos)
        {
            string str = null;
            if (pos != null)
            {
                str = mCell.GetCellString2(pos.Col, pos.Row, pos.Sheet);
            }
            return str;
        }
        [Log]
        [Exception(false)]
        public bool GetHeaderVisible()
        {
            return mCell.GetSideLabelState(mCell.GetCurSheet()) == 1 && mCell.GetTopLabelState(mCell.GetCurSheet()) == 1;
        }

        [Log]
        [Exception()]
        public void SetHeaderVisible(bool isVisible)
        {
            int state = isVisible ? 1 : 0;
            for (int s = 0; s < mCell.GetTotalSheets(); s++)
            {
                mCell.ShowSideLabel(state, s);
                mCell.ShowTopLabel(state, s);
            }
        }

        [Log]
        [Exception()]
        public void DelPic()
        {
            ForEachCellProcedure(CellDelPic);
            DelSelFloatPic();
        }

        [Log]
        [Exception(false)]
        public bool CheckOriginalSheet()
        {
            bool has = false;
            for (int index = 0; index < mCell.GetTotalSheets(); index++)
            {
                if (mCell.GetSheetLabel(index).Contains(_selectString))
                {
                    has = true;
                    break;
                }
            }

            return has;
        }

        [Log]
        [Exception(0)]
        public int GetStartOriginIndex()
        {
            int index = 0;
            for (int i = 0; i < mCell.GetTotalSheets(); i++)
            {
                if (mCell.GetSheetLabel(i).Contains(_selectString))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        [Log]
        [Exception()]
        public void SetCellNote(CellSign pos, string value)
        {
            if (pos != null)
            {
                mCell.SetCellNote(pos.Col, pos.Row, pos.Sheet, value);
            }
        }

        [Log]
        [Exception()]
        public string GetCellNote(CellSign pos)
        {
            string str = null;
            if (pos != null)
            {
                str = mCell.GetCellNote(pos.Col, pos.Row, pos.Sheet);
            }
            return str;
        }

        [Log]
        [Exception()]
        public CellSign GetCurActiveCellSign()
        {
            return new CellSign(mCell.GetCurrentCol(), mCell.GetCurrentRow(), mCell.GetCurSheet());
        }

        [Log]
        [Exception()]
        public void DeleteOriginalSheet()
        {
            int index = -1;
            for (int i = 0; i < mCell.GetTotalSheets(); i++)
            {
                if (mCell.GetSheetLabel(i).Contains(_selectString))
                {
                    index = i;
                    break;
                }
            }
            if (index != -1)
            {
                // Deletes the first marked sheet and every sheet after it.
                mCell.DeleteSheet(index, mCell.GetTotalSheets() - index);
            }
            mCell.DiscardUndo();
        }

        /// <summary>
        /// 把sheetFrom表复制到指定的文件下，插在该文件的sheetTo位置
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="sheetFrom">要复制的sheet表</param>
        /// <param name="sheetTo">在文件中插入的位置</param>
        /// <returns></returns>
        [Log]
        [Exception(false)]
        public bool CopySheetToFile(string fileName, int sheetFrom, int sheetTo)
        {
            mCell.InsertSheetToFile(sheetFrom, 1, fileName, (short)sheetTo);
            return true;
        }

        [Log]
        [Exception()]
        public void SaveAsFile(string fileName)
        {
            mCell.SaveFile(fileName, 1);
        }

        [Log]
        [Exception()]
        public void CloseFile()
        {
            mCell.closefile();
        }

        [Log]
        [Exception(false)]
        public bool AddOriginalSheet(string fileName, int count)
        {
            int total = mCell.GetTotalSheets();
            for (int i = 0; i < count; i++)
            {
                mCell.InsertSheet(total + i, 1);

                // Each new sheet takes sheet 0 of the file and gets the marker label plus a
                // 1-based number; the first failed copy stops the loop and returns false.
                if (mCell.CopySheetFromFile(fileName, 0, total + i))
                {
                    mCell.SetSheetLabel(total + i, string.Format("{0}{1}", _selectString, i + 1));
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        [Log]
        [Exception()]
        public void AddOriginalSheet(int pageCount, string sheetName)
        {
            for (int j = 0; j < pageCount; j++)
            {
                int sheetCount = mCell.GetTotalSheets();
                mCell.InsertSheet(sheetCount, 1);
                mCell.SetSheetLabel(sheetCount, string.Format(sheetName + "第{0}页", j + 1));
                mCell.SetCurSheet(sheetCount);
                // Each new sheet is a copy of sheet 0.
                mCell.CopySheet(sheetCount, 0);
            }
        }

        [Log]
        [Exception()]
        public void CopySheet(int sheetIndex, string sheetName)
        {
            if (sheetIndex >= 0)
            {
                mCell.InsertSheet(mCell.GetTotalSheets(), 1);
                mCell.CopySheet(mCell.GetTotalSheets() - 1, sheetIndex);
                mCell.SetSheetLabel(mCell.GetTotalSheets() - 1, sheetName);
            }
        }

        [Log]
        [Exception()]
        public void DeleteSheet(int sheetIndex)
        {
            if (sheetIndex >= 0)
            {
                mCell.DeleteSheet(sheetIndex, 1);
            }
        }

        [Log]
        [Exception()]
        public void LocationPositions(List<CellSign> positions)
        {
            mCell.ClearSelection();
            mCell.ReDraw();
            // The first position sets the sheet, the active cell and the selection; later ones are
            // added to it. Merged cells select their whole merge.
            for (int i = 0; i < positions.Count; i++)
            {
                if (i == 0)
                {
                    mCell.SetCurSheet(positions[i].Sheet);
                    mCell.MoveToCell(positions[i].Col, positions[i].Row);
                    if (mCell.GetMergeRange(positions[i].Col, positions[i].Row, ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow) == 1)
                    {
                        mCell.SelectRange(mStartCol, mStartRow, mEndCol, mEndRow);
                    }
                    else
                    {
                        mCell.SelectRange(positions[i].Col, positions[i].Row, positions[i].Col, positions[i].Row);
                    }
                }
                else
                {
                    if (mCell.GetMergeRange(positions[i].Col, positions[i].Row, ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow) == 1)
                    {
                        mCell.SelectRange2(mStartCol, mStartRow, mEndCol, mEndRow);
                    }
                    else
                    {
                        mCell.SelectRange2(positions[i].Col, positions[i].Row, positions[i].Col, positions[i].Row);
                    }
                }
            }
        }

        /// <summary>
        /// 设置当前工作表
        /// </summary>
        /// <param name="sheet">工作表索引</param>
        [Log]
        [Exception()]
        public void SetCurSheet(int sheet)
        {
            mCell.SetCurSheet(sheet);
        }

        [Log]
        [Exception(0)]
        public int GetRows(int sheet)
        {
            return mCell.GetRows(sheet);
        }

        [Log]
        [Exception(0)]
        public int GetCols(int sheet)
        {
            return mCell.GetCols(sheet);
        }

        [Log]
        [Exception(0)]
        public int GetMergeRange(int col, int row, ref int mStartCol, ref int mStartRow, ref int mEndCol, ref int mEndRow)
        {
            return mCell.GetMergeRange(col, row, ref mStartCol, ref mStartRow, ref mEndCol, ref mEndRow);
        }

        /// <summary>
        /// 单元格是否为锁定
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        [Log]
        [Exception(false)]
        public bool IsLocked(int col, int row, int sheet)
        {
            return (mCell.GetCellInput(col, row, sheet) == 5);
        }

        [Log]
        [Exception(false)]
        public bool IsLocked(CellSign cellSign)
        {
            return IsLocked(cellSign.Col, cellSign.Row, cellSign.Sheet);
        }

        [Log]
        [Exception()]
        public void SetNormalCell(CellSign cellSign)
        {
            mCell.SetNormalCell(cellSign.Col, cellSign.Row, cellSign.Sheet);
        }

        /// <summary>
        /// 设置下拉单元格，如string="中英石灰岩|补充"，type=1
        /// </summary>
        /// <param name="cellSign"></param>
        /// <param name="content"></param>
        [Log]
        [Exception()]
        public void SetDroplistCell(CellSign cellSign, string content, int type)
        {
            mCell.SetDroplistCell(cellSign.Col, cellSign.Row, cellSign.Sheet, content, type);
        }

        [Log]
        [Exception()]
        public string GetDroplistCellItemString(CellSign cellSign)
        {
            return mCell.GetDroplistCellItemString(cellSign.Col, cellSign.Row, cellSign.Sheet);
        }

        [Log]
        [Exception()]
        public void ClearCellSign()
        {
            ForEachCellProcedure(CellSignClear);
        }

        [Log]
        [Exception()]
        public string GetFirstSelectedCellAnnotation()
        {
            string content = null;
            int col = 0, row = 0;
            if (mCell.GetFirstSelectedCell(ref col, ref row) == 0)
            {
                content = mCell.GetCellTip(col, row, mCell.GetCurSheet()) ?? string.Empty;
            }
            return content;
        }

        [Log]
        [Exception()]
        public void AddCellAnnotation(string content)
        {
            mStrParam = content;
            ForEachCellProcedure(AddCellAnnotation);
        }

        public void ClearBuildBasisCellNote(CellSign pos)
        {
            if (pos != null)
            {
                var note = mCell.GetCellNote(pos.Col, pos.Row, pos.Sheet);
                if (note != null && note.Trim() == "Cell_Button")
                {
                    mCell.SetCellNote(pos.Col, pos.Row, pos.Sheet, string.Empty);
                }
            }
        }

        /// <summary>
        /// Reads every unlocked cell; locked ones are left out.
        /// </summary>
        public Dictionary<CellSign, string> GetCellContent()
        {
            var returnDictionary = new Dictionary<CellSign, string>();
            for (int sheet = 0; sheet < this.mCell.GetTotalSheets(); sheet++)
            {
                for (int row = 0; row < mCell.GetRows(sheet); row++)
                {
                    for (int col = 0; col < mCell.GetCols(sheet); col++)
                    {
                        if (!IsLocked(col, row, sheet))
                        {
                            var cellSign = new CellSign(col, row, sheet);
                            string value = GetCellString(cellSign);
                            returnDictionary.Add(cellSign, value);
                        }
                    }
                }
            }
            return returnDictionary;
        }

        public void SetCellContent(Dictionary<CellSign, string> dir)
        {
            if (dir != null)
            {
                foreach (var sign in dir.Keys)
                {
                    // Locked cells are never written.
                    if (!IsLocked(sign))
                    {
                        SetCellString(sign, dir[sign]);
                    }
                }
            }
        }

        [Log]
        [Exception()]
        public void PrintSheet(int sheetIndex)
        {
            // Prints the given sheet from a copy with its back colors cleared; the read print info
            // is not used afterwards.
            IPMCellU pmCell = CreatedNewPMCell(mCell);
            CellPrintInfo oldinfo = GetPrintInfo();
            if (pmCell != null)
            {
                pmCell.SetCurSheet(sheetIndex);
                ClearAllBackColor(pmCell);
                pmCell.PrintSheet(0, sheetIndex);
            }
        }

        public void PrintSheet(int sheetIndex, string printer)
        {
            IPMCellU pmCell = CreatedNewPMCell(mCell);
            CellPrintInfo oldinfo = GetPrintInfo();
            if (pmCell != null)
            {
                pmCell.SetCurSheet(sheetIndex);
                ClearAllBackColor(pmCell);
                pmCell.SetPrinter(printer);
                pmCell.PrintSheet(0, sheetIndex);
            }
        }

        [Log]
        [Exception()]
        public PrintSet GetPrintSet()
        {
            PrintSet printSet = new PrintSet();

            CellPrintInfo printInfo = this.GetPrintInfo();
            printSet.Printer = mCell.GetPrinter();
            printSet.Margin = new PrintMargin()
            {
                Left = printInfo.LMargin,
                Top = printInfo.TMargin,
                Right = printInfo.RMargin,
                Bottom = printInfo.BMargin
            };
            printSet.PageOrient = OrientationConvert(printInfo.Orient);
            printSet.PrintCount = 1;
            printSet.PrintOrder = PrintOrder.AsPage;
            printSet.PrintPaper = PrintPaperNameConvert(mCell.PrintGetPaper());
            printSet.PrintPaperHeight = mCell.PrintGetPaperHeight(mCell.GetCurSheet());
            printSet.PrintPaperWidth = mCell.PrintGetPaperWidth(mCell.GetCurSheet());

            var fontName = mCell.GetFontName(printInfo.Font);

            printSet.Font = new PrintHeaderAndFooterFont()
            {
                FontName = fontName,
                FontSize = printInfo.Size,
                FontStyle = printInfo.Style
            };

            return printSet;
        }

        public void SetCellPaperPrintSet(PrintSet setting)
        {
            mIntParam = this.PrintPaperSizeConvert(setting.PrintPaper);
            mCell.PrintSetPaper(mIntParam);
            mCell.PrintSetMargin(setting.Margin.Top, setting.Margin.Left, setting.Margin.Bottom, setting.Margin.Right);
            mCell.PrintSetOrient((int)setting.PageOrient);
        }

        [Log]
        [Exception()]
        public void Preview(PrintSet setting)
        {
            // Nothing happens when PrintCount is 0 or less; the preview is always for one copy of
            // the sheet that was current.
            if (mCell != null && setting.PrintCount > 0)
            {
                int oldsheet = mCell.GetCurSheet();
                IPMCellU cell = CreatedNewPMCell(mCell);
                DoCellTDSet(cell, setting.IsTD);
                SetPrintSet(cell, setting);
                cell.PrintSetPrintCopies(1);
                cell.PrintPreview(0, oldsheet);
            }
        }

        [Log]
        [Exception()]
        public void Print(PrintSet setting)
        {
            if (mCell != null && setting.PrintCount > 0)
            {
                IPMCellU cell = CreatedNewPMCell(mCell);
                DoCellTDSet(cell, setting.IsTD);
                int[] sheets = this.GetPrintSheetBySetting(cell, setting);
                if (sheets != null)
                {
                    foreach (var s in sheets)
                    {
                        // The current sheet is set before SetPrintSet because the settings go to
                        // the current sheet.
                        cell.SetCurSheet(s);
                        SetPrintSet(cell, setting);
                        cell.PrintSheet(0, s);
                    }
                }
            }
        }

        [Log]
        [Exception()]
        public void PrintCell(PrintSet setting, bool isMain)
        {
            if (mCell != null && setting.PrintCount > 0)
            {
                IPMCellU cell = CreatedNewPMCell(mCell);
                DoCellTDSet(cell, setting.IsTD);
                int[] sheets = this.GetPrintSheetBySetting(cell, setting, isMain);
                if (sheets != null)
                {
                    foreach (var s in sheets)
                    {
                        cell.SetCurSheet(s);
                        SetPrintSet(cell, setting);
                        cell.PrintSheet(0, s);
                    }
                }
            }
        }

        [Log]
        [Exception()]
        public void Print(PrintSet setting, PrintPageNumSet pageSetting)
        {
            if (mCell != null && setting.PrintCount > 0)
            {
                IPMCellU cell = CreatedNewPMCell(mCell);
                DoCellTDSet(cell, setting.IsTD);
                int[] sheets = this.GetPrintSheetBySetting(cell, setting, pageSetting);
                if (sheets != null)
                {
                    foreach (var s in sheets)
                    {
                        cell.SetCurSheet(s);
                        SetPrintSet(cell, setting);
                        cell.PrintSheet(0, s);
                    }
                }
            }
        }

        [Log]
        [Exception(0)]
        public int GetCurActiveCellWidth()
        {
            return this.mCell.GetColWidth((int)HeightORWidthType.hw_Data, this.mCell.GetCurrentCol(), this.mCell.GetCurSheet());
        }

        [Log]
        [Exception(0)]
        public int GetCurActiveCellHeight()
        {
            return this.mCell.GetRowHeight((int)HeightORWidthType.hw_Data, this.mCell.GetCurrentRow(), this.mCell.GetCurSheet());
        }

        [Log]
        [Exception(0)]
        public int GetFirstPrintPaperHeight()
        {
            return this.mCell.PrintGetPaperHeight(0);
        }

        /// <summary>
        /// Makes a separate copy of a workbook through a save and load of its buffer, so print and
        /// export changes never touch the edited workbook; returns null when the load fails.
        /// </summary>
        protected IPMCellU CreatedNewPMCell(IPMCellU cell)
        {
            IPMCellU newCell;
            IPMCellUEvent newEvent;
            PMCellUFactory.CreatePMCell(out newCell, out newEvent);
            object data = null;
            // Pending cell edits are saved first so the buffer holds them.
            cell.SaveEdit();
            cell.SaveToBuffer(ref data);
            byte[] buffer = (byte[])data;
            if (newCell.ReadFromBuffer(buffer) > 0)
            {
                return newCell;
            }
            else
            {
                return null;
            }
        }

        protected void CreatedPMCell()
        {
            IPMCellU tempCell;
            IPMCellUEvent tempEvent;
            PMCellUFactory.CreatePMCell(out tempCell, out tempEvent);
            mCell = tempCell;
            pmEvent = tempEvent;
        }

        protected void CreatedAxPMCell(System.Windows.Forms.Control parent)
        {
            IPMCellU tempCell;
            IAxPMCellUEvent tempEvent;
            PMCellUFactory.CreateAxPMCell(out tempCell, out tempEvent, parent);
            mCell = tempCell;
            pmAxEvent = tempEvent;
            SetCellEvent(pmAxEvent);
        }

        /// <summary>
        /// Default layout for sheet 0: 25 columns by 42 rows with row 0 and column 0 hidden, so
        /// cells 1..24 by 1..41 get the font, size 10 and centered alignment.
        /// </summary>
        protected void PMCellInit(IPMCellU pmCell)
        {
            pmCell.SetDefaultColWidth(0, (int)HeightORWidthType.hw_Data, 30);
            pmCell.SetDefaultRowHeight(0, (int)HeightORWidthType.hw_Data, 26);
            pmCell.SetCols(25, 0);
            pmCell.SetRows(42, 0);
            pmCell.SetColHidden(1, 1);
            pmCell.SetRowHidden(1, 1);
            // The font index is looked up on mCell, not on pmCell.
            int newfont = mCell.FindFontIndex("宋体", 1);
            for (int nRow = 1; nRow < 42; nRow++)
            {
                for (int nCol = 1; nCol < 25; nCol++)
                {
                    pmCell.SetCellFont(nCol, nRow, 0, newfont);
                    pmCell.SetCellFontSize(nCol, nRow, 0, 10);
                    pmCell.SetCellAlign(nCol, nRow, 0, (int)CellAlign.adHCenter + (int)CellAlign.adVCenter);
                }
            }
            // Margins in order top, left, bottom, right.
            pmCell.PrintSetMargin(250, 200, 200, 150);
        }

        /// <summary>
        /// Writes each mark icon to the temp folder, loads it into the image slot of its sign type,
        /// and always deletes the temp files, even after a failure.
        /// </summary>
        protected void InitCellPic(IPMCellU pmCell)
        {
            if (!Directory.Exists(Variable.PTTempFloder))
            {
                Directory.CreateDirectory(Variable.PTTempFloder);
            }
            string tempFilePath = Variable.PTTempFloder + @"\Triangle.ico";
            string tempFilePath1 = Variable.PTTempFloder + @"\Circle.ico";
            string tempFilePath2 = Variable.PTTempFloder + @"\Rectangle.ico";
            string tempFilePath3 = Variable.PTTempFloder + @"\HLine.ico";

            try
            {
                ByteToFile(Resource.Triangle, tempFilePath);
                pmCell.UpdateImage((int)SignType.Triangle, tempFilePath);
                ByteToFile(Resource.Circle, tempFilePath1);
                pmCell.UpdateImage((int)SignType.Circle, tempFilePath1);
                ByteToFile(Resource.Rectangle, tempFilePath2);
                pmCell.UpdateImage((int)SignType.Rectangle, tempFilePath2);
                ByteToFile(Resource.HLine, tempFilePath3);
                pmCell.UpdateImage((int)SignType.HLine, tempFilePath3);
            }
            finally
            {
                if (File.Exists(tempFilePath))
                    File.Delete(tempFilePath);
                if (File.Exists(tempFilePath1))
                    File.Delete(tempFilePath1);
                if (File.Exists(tempFilePath2))
                    File.Delete(tempFilePath2);
                if (File.Exists(tempFilePath3))
                    File.Delete(tempFilePath3);
            }
        }

        protected bool New(IPMCellU pmCell, string FileName)
        {
            using (var file = new FileStream(FileName, FileMode.CreateNew, FileAccess.ReadWrite))
            {
                return this.New(pmCell, file);
            }
        }

        protected bool New(IPMCellU pmCell, Stream stream)
        {
            object data = null;

            pmCell.SaveToBuffer(ref data);
            byte[] buffer = (byte[])data;

            stream.Write(buffer, 0, buffer.Length);

            return true;
        }

        protected void SetPrintMargin(IPMCellU pmCell, int sheet, PrintMargin margin)
        {
            pmCell.SetCurSheet(sheet);
            pmCell.PrintSetMargin(margin.Top, margin.Left, margin.Bottom, margin.Right);
        }

        protected void SetPrintMargin(IPMCellU pmCell, PrintMargin margin)
        {
            for (int sheet = 0; sheet < pmCell.GetTotalSheets(); sheet++)
            {
                SetPrintMargin(pmCell, sheet, margin);
            }
        }

        /// <summary>
        /// Trims an imported workbook to its used area; sheets are walked from the last to the
        /// first so deleting one does not shift the indexes still to be visited.
        /// </summary>
        protected void CleanOutOfPageBreak(IPMCellU pmCell)
        {
            int nBottom, nCol, nRow, nClEnd;
            bool single;

            for (int sheet = pmCell.GetTotalSheets() - 1; sheet >= 0; sheet--)
            {
                single = false;

                for (nCol = 1; nCol < pmCell.GetCols(sheet); nCol++)
                {
                    for (nRow = 1; nRow < pmCell.GetRows(sheet); nRow++)
                    {
                        single = this.CellInUse(pmCell, nCol, nRow, sheet);

                        if (single)
                        {
                            break;
                        }
                    }
                    if (single)
                    {
                        break;
                    }
                }
                // A sheet with no used cell outside row 0 and column 0 is deleted outright.
                if (!single)
                {
                    pmCell.DeleteSheet(sheet, 1);
                }
            }

            bool setOrient = false;

            var paraWidth = 0;

            // 找出实际的数据范围
            for (int sheet = 0; sheet < pmCell.GetTotalSheets(); sheet++)
            {
                nBottom = 1;
                // Scans columns from the right to find the last used one; nBottom stays 1 when the
                // sheet has nothing used.
                for (nCol = pmCell.GetCols(sheet) - 1; nCol > 0; nCol--)
                {
                    single = false;
                    for (nRow = 1; nRow < pmCell.GetRows(sheet); nRow++)
                    {
                        single = this.CellInUse(pmCell, nCol, nRow, sheet);
                        if (single)
                        {
                            break;
                        }
                    }
                    if (single)
                    {
                        nBottom = nCol;
                        break;
                    }
                }

                //计算实际的宽度
                paraWidth = 0;
                nCol = nBottom;
                // Sums column widths from the last used column down to column 1; column 0 is left
                // out.
                for (; nCol > 0; nCol--)
                {
                    paraWidth += pmCell.GetColWidth(0, nCol, sheet);
                }

                int nClStart = 1;
                single = false;
                // Scans rows from the bottom to find the last used one; nClStart stays 1 when
                // nothing is found.
                for (nRow = pmCell.GetRows(sheet) - 1; nRow > 0; nRow--)
                {
                    single = false;
                    for (nCol = 1; nCol < pmCell.GetCols(sheet); nCol++)
                    {
                        single = this.CellInUse(pmCell, nCol, nRow, sheet);
                        if (single)
                        {
                            break;
                        }
                    }
                    if (single)
                    {
                        nClStart = nRow;
                        break;
                    }
                }
                nClEnd = 0;
                nRow = nClStart;
                for (; nRow > 0; nRow--)
                {
                    nClEnd += pmCell.GetRowHeight(0, nRow, sheet);
                }

                // Paper orientation is chosen once, from the first remaining sheet only: a used
                // width of 2100 or less gives portrait (0), anything wider gives landscape (1); A4
                // is always set.
                bool pagewide = (paraWidth <= 2100);
                if (setOrient == false)
                {
                    if (pagewide)
                    {
                        pmCell.PrintSetOrient(0);
                    }
                    else
                    {
                        pmCell.PrintSetOrient(1);
                    }
                    pmCell.PrintSetPaper((int)PrintPaperSize.A4);
                    setOrient = true;
                }

                // Columns after the last used one are deleted; e.g. 30 columns with the last used
                // at 12 delete 17 columns starting at 13.
                nBottom += 1;
                if (nBottom < pmCell.GetCols(sheet))
                {
                    pmCell.DeleteCol(nBottom, pmCell.GetCols(sheet) - nBottom, sheet);
                }
                // Rows after the last used one are deleted the same way.
                nClStart += 1;
                if (nClStart < pmCell.GetRows(sheet))
                {
                    pmCell.DeleteRow(nClStart, pmCell.GetRows(sheet) - nClStart, sheet);
                }
            }
        }

        protected bool CellInUse(IPMCellU pmCell, int col, int row, int sheet)
        {
            int mergeStartCol = -1, mergeStartRow = -1, mergeEndCol = -1, mergeEndRow = -1;
            pmCell.SetCurSheet(sheet);
            // A cell counts as used when it has non-blank text, an image or belongs to a merge; it
            // switches the current sheet as a side effect because the merge lookup reads the
            // current sheet.
            return pmCell.GetCellString(col, row, sheet).Trim() != string.Empty ||
                pmCell.GetCellImageIndex(col, row, sheet) >= 0 ||
                pmCell.GetMergeRange(col, row, ref mergeStartCol, ref mergeStartRow, ref mergeEndCol, ref mergeEndRow) == 1;
        }

        protected void ClearAllBackColor(IPMCellU pmCell, bool currsheet = true)
        {
            int StartSheet;
            int EndSheet;
            if (currsheet)
            {
                StartSheet = pmCell.GetCurSheet();
                EndSheet = StartSheet;
            }
            else
            {
                StartSheet = 0;
                EndSheet = pmCell.GetTotalSheets() - 1;
            }
            for (int sheet = StartSheet; sheet <= EndSheet; sheet++)
            {
                for (int row = 0; row < pmCell.GetRows(sheet); row++)
                {
                    for (int col = 0; col < pmCell.GetCols(sheet); col++)
                    {
                        pmCell.SetCellInput(col, row, sheet, (int)CellInput.ReadAndWrite);
                        pmCell.SetCellBackColor(col, row, sheet, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Prepares a copy for printing: every cell becomes read-and-write with no back color; with
        /// isTD the OnlyPass cells are also emptied and the grid lines cleared.
        /// </summary>
        protected void DoCellTDSet(IPMCellU pmCell, bool isTD = false)
        {
            for (int sheet = 0; sheet < pmCell.GetTotalSheets(); sheet++)
            {
                for (int row = 0; row < pmCell.GetRows(sheet); row++)
                {
                    for (int col = 0; col < pmCell.GetCols(sheet); col++)
                    {
                        if (isTD && pmCell.GetCellInput(col, row, sheet) == (int)CellInput.OnlyPass)
                        {
                            pmCell.SetCellString(col, row, sheet, string.Empty);
                        }
                        pmCell.SetCellInput(col, row, sheet, (int)CellInput.ReadAndWrite);
                        pmCell.SetCellBackColor(col, row, sheet, -1);
                    }
                }
                if (isTD)
                {
                    // Row and column counts are read from mCell, not from pmCell, to set the range
                    // whose grid lines are cleared.
                    int rows = mCell.GetRows(sheet);
                    int cols = mCell.GetCols(sheet);
                    int bottom = rows > 0 ? rows - 1 : 0;
                    int right = cols > 0 ? cols - 1 : 0;

                    pmCell.ClearGridLine(0, 0, right, bottom, 0);
                }
            }
        }

        protected CellPrintInfo GetPrintInfo(IPMCellU pmCell)
        {
            CellPrintInfo printinfo = new CellPrintInfo();

            printinfo.Header = pmCell.PrintGetHeader();
            printinfo.Footer = pmCell.PrintGetFooter();

            int font = 0;
            int size = 0;
            int style = 0;
            int color = 0;
            pmCell.PrintGetHeaderFont(ref font, ref size, ref style, ref color);
            printinfo.Font = font;
            printinfo.Size = size;
            printinfo.Style = style;
            printinfo.Color = color;

            printinfo.LMargin = pmCell.PrintGetMargin((int)Align.Left);
            printinfo.TMargin = pmCell.PrintGetMargin((int)Align.Top);
            printinfo.RMargin = pmCell.PrintGetMargin((int)Align.Right);
            printinfo.BMargin = pmCell.PrintGetMargin((int)Align.Bottom);
            printinfo.HAlign = pmCell.PrintGetHAlign(pmCell.GetCurSheet());
            printinfo.VAlign = pmCell.PrintGetVAlign(pmCell.GetCurSheet());
            printinfo.Orient = pmCell.PrintGetOrient();
            return printinfo;
        }

        protected void SetPrintSet(IPMCellU pmCell, PrintSet setting)
        {
            pmCell.SetPrinter(setting.Printer);
            // Only settings that differ from the defaults are applied.
            if (setting.PrintPaper != Variable.PrintDefaultSetting)
            {
                pmCell.PrintSetPaper(this.PrintPaperSizeConvert(setting.PrintPaper));
            }
            if (setting.PageOrient != PrintPageOrient.DefaultByCell)
            {
                pmCell.PrintSetOrient(this.OrientToParamConvert(setting.PageOrient));
            }
            if (setting.MarginValid)
            {
                pmCell.PrintSetMargin(setting.Margin.Top, setting.Margin.Left, setting.Margin.Bottom, setting.Margin.Right);
            }
            if (setting.HeaderAndFooterValid)
            {
                pmCell.PrintSetFoot(setting.LeftFooter, setting.MiddleFooter, setting.RightFooter);
                pmCell.PrintSetHead(setting.LeftHeader, setting.MiddleHeader, setting.RightHeader);

                int font = 0;
                int size = 0;
                int style = 0;
                int color = 0;
                // Only the color is kept from the current header font; the font and size come from
                // the setting.
                pmCell.PrintGetHeaderFont(ref font, ref size, ref style, ref color);

                font = pmCell.FindFontIndex(setting.Font.FontName, 1);
                pmCell.PrintSetHeaderFont(font, (int)setting.Font.FontSize, setting.Font.FontStyle, color);
            }
        }

        /// <summary>
        /// Builds the list of sheet indexes to print, e.g. 2 copies of 3 sheets: AsFile gives
        /// 0,1,2,0,1,2 and the other order gives 0,0,1,1,2,2.
        /// </summary>
        protected int[] GetPrintSheetBySetting(IPMCellU pmCell, PrintSet setting)
        {
            int totalSheetCount = pmCell.GetTotalSheets();
            int[] returnResult = new int[setting.PrintCount * totalSheetCount];
            int index = 0;
            if (setting.PrintOrder == PrintOrder.AsFile)
            {
                for (int p = 0; p < setting.PrintCount; p++)
                {
                    for (int i = 0; i < totalSheetCount; i++)
                    {
                        returnResult[index] = i;
                        index++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < totalSheetCount; i++)
                {
                    for (int p = 0; p < setting.PrintCount; p++)
                    {
                        returnResult[index] = i;
                        index++;
                    }
                }
            }
            return returnResult;
        }

        /// <summary>
        /// Splits the sheets at the first sheet whose label contains _selectString: isMain prints
        /// the sheets before it and the others print that sheet and the ones after it.
        /// </summary>
        protected int[] GetPrintSheetBySetting(IPMCellU pmCell, PrintSet setting, bool isMain)
        {
            int[] returnResult;

            int totalSheetCount = pmCell.GetTotalSheets();
            int originIndex = GetStartOriginIndex();
            // An index of 0 means no such sheet was found; the main part is then every sheet and
            // the other part is empty. A match at index 0 is treated the same way.
            if (originIndex == 0)
            {
                originIndex = totalSheetCount;
            }
            if (isMain)
            {
                returnResult = new int[setting.PrintCount * originIndex];
            }
            else
            {
                returnResult = new int[setting.PrintCount * (totalSheetCount - originIndex)];
            }

            int index = 0;
            if (setting.PrintOrder == PrintOrder.AsFile)
            {
                for (int p = 0; p < setting.PrintCount; p++)
                {
                    if (isMain)
                    {
                        for (int i = 0; i < originIndex; i++)
                        {
                            returnResult[index] = i;
                            index++;
                        }
                    }
                    else
                    {
                        for (int i = originIndex; i < totalSheetCount; i++)
                        {
                            returnResult[index] = i;
                            index++;
                        }
                    }
                }
            }
            else
            {
                if (isMain)
                {
                    for (int i = 0; i < originIndex; i++)
                    {
                        for (int p = 0; p < setting.PrintCount; p++)
                        {
                            returnResult[index] = i;
                            index++;
                        }
                    }
                }
                else
                {
                    for (int i = originIndex; i < totalSheetCount; i++)
                    {
                        for (int p = 0; p < setting.PrintCount; p++)
                        {
                            returnResult[index] = i;
                            index++;
                        }
                    }
                }
            }
            return returnResult;
        }

        /// <summary>
        /// ActivePage repeats the current sheet PrintCount times; CustomPage reads a 1-based list
        /// such as "1,3-5"; any other value prints every sheet.
        /// </summary>
        protected int[] GetPrintSheetBySetting(IPMCellU pmCell, PrintSet setting, PrintPageNumSet pageSetting)
        {
            if (pageSetting.PrintPageNumber == PrintPageNum.ActivePage)
            {
                int[] returnResult = new int[setting.PrintCount];
                int index = 0;
                for (int p = 0; p < setting.PrintCount; p++)
                {
                    returnResult[index] = pmCell.GetCurSheet();
                    index++;
                }
                return returnResult;
            }
            if (pageSetting.PrintPageNumber == PrintPageNum.CustomPage)
            {
                string pages = pageSetting.PrintSheetRange;
                int totalSheetCount = pmCell.GetTotalSheets();

                List<int> allSheets = new List<int>();
                if (!string.IsNullOrEmpty(pages))
                {
                    // Each entry is a page number or a range; int.Parse throws on text that is not
                    // a number.
                    var pageString = pages.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries)?.ToList();
                    if (pageString != null)
                    {
                        foreach (string s in pageString)
                        {
                            if (s.Contains("-"))
                            {
                                var idNums = s.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries)?.ToList();
                                // Only entries that split into exactly two numbers count as
                                // ranges; e.g. "-3" gives one part and is skipped.
                                if (idNums?.Count == 2)
                                {
                                    int min = int.Parse(idNums[0]);
                                    int max = int.Parse(idNums[1]);

                                    // The upper end is cut to the sheet count, so "2-99" with 5
                                    // sheets prints sheets 2 to 5.
                                    if (max > totalSheetCount)
                                    {
                                        max = totalSheetCount;
                                    }

                                    if (max >= min && min > 0 && max > 0 && min <= totalSheetCount)
                                    {
                                        for (int k = min; k <= max; k++)
                                        {
                                            // Numbers are 1-based and are turned into 0-based
                                            // sheet indexes; repeated numbers are printed again.
                                            allSheets.Add(k - 1);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                var idNum = int.Parse(s);
                                if (idNum <= totalSheetCount && idNum > 0)
                                {
                                    allSheets.Add(idNum - 1);
                                }
                            }

                        }
                    }
                }

                if (allSheets.Count > 0)
                {
                    int[] returnResult = new int[setting.PrintCount * (allSheets.Count)];
                    int index = 0;
                    if (setting.PrintOrder == PrintOrder.AsFile)
                    {
                        for (int p = 0; p < setting.PrintCount; p++)
                        {
                            for (int i = 0; i < allSheets.Count; i++)
                            {
                                returnResult[index] = allSheets[i];
                                index++;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < allSheets.Count; i++)
                        {
                            for (int p = 0; p < setting.PrintCount; p++)
                            {
                                returnResult[index] = allSheets[i];
                                index++;
                            }
                        }
                    }
                    return returnResult;
                }

                // Null means no valid page was given, and the callers then print nothing.
                return null;
            }

            return GetPrintSheetBySetting(pmCell, setting);
        }
        #endregion

    }
}
