/*
 * Wraps one spreadsheet editor (IPMCell) and one CellPack work package behind ICellOper. Most
 * public methods forward to the editor after a null check and return a neutral default (false, 0,
 * null, empty string or empty Rectangle) when no editor is attached, while saving goes through the
 * pack instead. The constructor subscribes to three editor events. On a selection change, the
 * selected cell's alignment bits and font flags are copied into the Check* properties, each setter
 * raises OnPropertyChanged, and OnMouseDown is then raised. Dispose releases the pack, detaches
 * those handlers and clears the editor reference, after which the null-checked wrappers do
 * nothing. A static helper turns an Excel file into a new pack file by way of a temporary spread
 * file.
 */
using VeldeVo.ZL.Cell.WinCell;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Cell.WinCell.Events;
using VeldeVo.ZL.Core.AOP;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace VeldeVo.ZL.GARTEREL.Pack
{
    /// <summary>
    /// 操作单元格
    /// </summary>
    public class CellOper : IDisposable, ICellOper
    {
        #region 属性
        /// <summary>
        /// 绑定了Cell的工作包属性
        /// </summary>
        private readonly CellPack _cellPack;
        /// <summary>
        /// The editor every wrapper forwards to; it can be replaced through PmCell and is set to
        /// null by Dispose, which is why most members test it before use.
        /// </summary>
        private IPMCell _pmCell;
        #endregion

        #region 构造
        /// <summary>
        /// The cell must not be null here: BindEvents dereferences it directly, so a null editor
        /// throws at construction rather than being tolerated like in the wrapper methods.
        /// </summary>
        public CellOper(IPMCell cell)
        {
            this.disposedValue = false;
            _pmCell = cell;
            // Each instance built through this constructor gets its own new pack; the protected
            // constructor below overwrites this one with a supplied pack.
            _cellPack = new CellPack();
            BindEvents();
        }

        /// <summary>
        /// A view on the data of another pack (CellPack.ViewData): that pack is shared, not owned.
        /// </summary>
        protected CellOper(IPMCell cell, CellPack pack) : this(cell)
        {
            // The chained constructor has already run by now, so the editor's events are bound and
            // a fresh CellPack was created; this assignment then replaces that pack with the
            // supplied one.
            _cellPack = pack;
        }

        #endregion

        #region 事件定义
        /// <summary>
        /// Raised by every Check* and SetCellFont setter with the property's name, including the
        /// burst of assignments made on each selection change.
        /// </summary>
        public event RaisePropertyChanged OnPropertyChanged;
        /// <summary>
        /// Raised with the selected cell's font size during selection handling; the property name
        /// passed along is "SetCellFont", since no font-size property exists on this class.
        /// </summary>
        public event RaiseFontSizeChanged OnFontSizeChanged;
        public event RaiseSetCellDate OnSetCellDate;
        /// <summary>
        /// Raised after every selection change, with null EventArgs, once the Check* properties
        /// have been refreshed.
        /// </summary>
        public event EventHandler OnMouseDown;
        public event RaiseSetBuildBasis OnSetBuildBasis;

        /// <summary>
        /// Sender is always this wrapper, not the editor; compare DoOnSetCellDate and
        /// DoCellMouseDown, which pass the editor's sender through.
        /// </summary>
        private void DoOnPropertyChanged(string propertyname)
        {
            OnPropertyChanged?.Invoke(this, propertyname);
        }

        private void DoOnFontSizeChanged(float size, string propertyname)
        {
            OnFontSizeChanged?.Invoke(this, size, propertyname);
        }

        private void DoOnSetCellDate(object sender, PmSetCellDateEventArgs e)
        {
            OnSetCellDate?.Invoke(sender, e);
        }

        private void DoCellMouseDown(object sender, EventArgs e)
        {
            OnMouseDown?.Invoke(sender, e);
        }

        /// <summary>
        /// The editor always receives true from this handler, whether or not anyone is subscribed
        /// to OnSetBuildBasis; any result from the subscribers is not used.
        /// </summary>
        private bool DoOnSetBuildBasis(object sender, CellCheckClickEventArgs e)
        {
            OnSetBuildBasis?.Invoke(sender, e);
            return true;
        }

        /// <summary>
        /// Subscribes this wrapper to the editor's selection, date and build-basis events, which
        /// are then relayed outward through this class's own events.
        /// </summary>
        private void BindEvents()
        {
            // Removing before adding keeps each handler attached at most once, even if this method
            // were run twice for the same editor; removing a handler that is not subscribed does
            // nothing.
            _pmCell.OnCellSelected -= new PmSelectionChangeEventHandler(DoOnCellSelected);
            _pmCell.OnSetCellDate -= DoOnSetCellDate;
            _pmCell.OnSetBuildBasis -= DoOnSetBuildBasis;

            // Handlers are bound to the editor current at construction; assigning PmCell later
            // does not move these subscriptions, and Dispose detaches from whichever editor is
            // current at that time.
            _pmCell.OnCellSelected += new PmSelectionChangeEventHandler(DoOnCellSelected);
            _pmCell.OnSetCellDate += DoOnSetCellDate;
            _pmCell.OnSetBuildBasis += DoOnSetBuildBasis;
        }

        /// <summary>
        /// Copies the selected cell's formatting state into the toolbar-facing properties, then
        /// signals OnMouseDown, in that order, so listeners of OnMouseDown already see the new
        /// values.
        /// </summary>
        private void DoOnCellSelected(object sender, PmSelectionChangedEventArgs e)
        {
            // A null argument, or one without a selection state, skips every property update, but
            // OnMouseDown is still raised below.
            CellSelectedState selState = e?.CellSelectedState;
            if (selState != null)
            {
                // Align is a bit set: 1 left, 2 right, 4 center and 0x40 justify horizontally; 8
                // top, 0x10 bottom, 0x20 middle and 0x80 justify vertically. For example, Align =
                // 0x21 (33) sets CheckCellHAlignLeft and CheckCellVAlignMiddle true and the other
                // six false.
                CheckCellHAlignLeft = (selState.Align & 1) == 1;
                CheckCellHAlignRight = (selState.Align & 2) == 2;
                CheckCellHAlignCenter = (selState.Align & 4) == 4;
                // Each test masks one bit and compares with that same bit's value, so 0x40 and 64
                // are the same number; several flags can be true at once if the editor sets more
                // than one bit.
                CheckCellHAlignJustify = (selState.Align & 0x40) == 64;
                CheckCellVAlignTop = (selState.Align & 8) == 8;
                CheckCellVAlignBottom = (selState.Align & 0x10) == 16;
                CheckCellVAlignMiddle = (selState.Align & 0x20) == 32;
                CheckCellVAlignJustify = (selState.Align & 0x80) == 128;
                // Every assignment in this block raises OnPropertyChanged, even when the value did
                // not change, so one selection produces seventeen property notifications plus one
                // font-size event.
                CheckFontBold = selState.Bold;
                CheckFontItalic = selState.Italic;
                CheckFontUnderline = selState.UnderLine;
                CheckFontStrikeout = selState.Strikeout;
                SetCellFont = selState.FontName;
                // Font size is not stored in a property here; it only travels out through
                // OnFontSizeChanged.
                SetFontSize(selState.FontSize);
                CheckCellWrapText = selState.MultiLine;
                CheckCellLock = selState.Locked;
                CheckDataSet = selState.DataSet;
                CheckCellFontAutoZoom = selState.AutoZoom;
            }
            DoCellMouseDown(sender, null);
        }

        /// <summary>
        /// Only raises the event; it does not change the editor's font size
        /// (SetSelectedCellFontSize does that).
        /// </summary>
        private void SetFontSize(float size)
        {
            DoOnFontSizeChanged(size, "SetCellFont");
        }
        #endregion

        #region 属性
        /// <summary>
        /// 上下对齐 - 上
        /// </summary>
        private bool _CheckCellVAlignTop;
        /// <summary>
        /// 上下对齐 - 上
        /// </summary>
        public bool CheckCellVAlignTop
        {
            get { return _CheckCellVAlignTop; }
            // The setter notifies on every assignment without comparing to the old value; the same
            // holds for each Check* property and SetCellFont in this region.
            set
            {
                _CheckCellVAlignTop = value;
                DoOnPropertyChanged("CheckCellVAlignTop");
            }
        }

        /// <summary>
        /// 上下对齐 - 居中
        /// </summary>
        private bool _CheckCellVAlignMiddle;
        /// <summary>
        /// 上下对齐 - 居中
        /// </summary>
        public bool CheckCellVAlignMiddle
        {
            get { return _CheckCellVAlignMiddle; }
            set
            {
                _CheckCellVAlignMiddle = value;
                DoOnPropertyChanged("CheckCellVAlignMiddle");
            }
        }

        /// <summary>
        /// 上下对齐 - 下
        /// </summary>
        private bool _CheckCellVAlignBottom;
        /// <summary>
        /// 上下对齐 - 下
        /// </summary>
        public bool CheckCellVAlignBottom
        {
            get { return _CheckCellVAlignBottom; }
            set
            {
                _CheckCellVAlignBottom = value;
                DoOnPropertyChanged("CheckCellVAlignBottom");
            }
        }

        /// <summary>
        /// 上下对齐 - 两端对齐
        /// </summary>
        private bool _CheckCellVAlignJustify;
        /// <summary>
        /// 上下对齐 - 两端对齐
        /// </summary>
        public bool CheckCellVAlignJustify
        {
            get { return _CheckCellVAlignJustify; }
            set
            {
                _CheckCellVAlignJustify = value;
                DoOnPropertyChanged("CheckCellVAlignJustify");
            }
        }

        /// <summary>
        /// 左右对齐 - 左
        /// </summary>
        private bool _CheckCellHAlignLeft;
        /// <summary>
        /// 左右对齐 - 左
        /// </summary>
        public bool CheckCellHAlignLeft
        {
            get { return _CheckCellHAlignLeft; }
            set
            {
                _CheckCellHAlignLeft = value;
                DoOnPropertyChanged("CheckCellHAlignLeft");
            }
        }

        /// <summary>
        /// 左右对齐 - 居中
        /// </summary>
        private bool _CheckCellHAlignCenter;
        /// <summary>
        /// 左右对齐 - 居中
        /// </summary>
        public bool CheckCellHAlignCenter
        {
            get { return _CheckCellHAlignCenter; }
            set
            {
                _CheckCellHAlignCenter = value;
                DoOnPropertyChanged("CheckCellHAlignCenter");
            }
        }

        /// <summary>
        /// 左右对齐 - 右
        /// </summary>
        private bool _CheckCellHAlignRight;
        /// <summary>
        /// 左右对齐 - 右
        /// </summary>
        public bool CheckCellHAlignRight
        {
            get { return _CheckCellHAlignRight; }
            set
            {
                _CheckCellHAlignRight = value;
                DoOnPropertyChanged("CheckCellHAlignRight");
            }
        }

        /// <summary>
        /// 左右对齐 - 两端对齐
        /// </summary>
        private bool _CheckCellHAlignJustify;
        /// <summary>
        /// 左右对齐 - 两端对齐
        /// </summary>
        public bool CheckCellHAlignJustify
        {
            get { return _CheckCellHAlignJustify; }
            set
            {
                _CheckCellHAlignJustify = value;
                DoOnPropertyChanged("CheckCellHAlignJustify");
            }
        }

        /// <summary>
        /// 字体样式 - 加粗
        /// </summary>
        private bool _CheckFontBold;
        /// <summary>
        /// 字体样式 - 加粗
        /// </summary>
        public bool CheckFontBold
        {
            get { return _CheckFontBold; }
            set
            {
                _CheckFontBold = value;
                DoOnPropertyChanged("CheckFontBold");
            }
        }

        /// <summary>
        /// 字体样式 - 倾斜
        /// </summary>
        private bool _CheckFontItalic;
        /// <summary>
        /// 字体样式 - 倾斜
        /// </summary>
        public bool CheckFontItalic
        {
            get { return _CheckFontItalic; }
            set
            {
                _CheckFontItalic = value;
                DoOnPropertyChanged("CheckFontItalic");
            }
        }

        /// <summary>
        /// 字体样式 - 下划线
        /// </summary>
        private bool _CheckFontUnderline;
        /// <summary>
        /// 字体样式 - 下划线
        /// </summary>
        public bool CheckFontUnderline
        {
            get { return _CheckFontUnderline; }
            set
            {
                _CheckFontUnderline = value;
                DoOnPropertyChanged("CheckFontUnderline");
            }
        }

        /// <summary>
        /// 字体样式 - 删除线
        /// </summary>
        private bool _CheckFontStrikeout;
        /// <summary>
        /// 字体样式 - 删除线
        /// </summary>
        public bool CheckFontStrikeout
        {
            get { return _CheckFontStrikeout; }
            set
            {
                _CheckFontStrikeout = value;
                DoOnPropertyChanged("CheckFontStrikeout");
            }
        }

        /// <summary>
        /// 自动换行
        /// </summary>
        private bool _CheckCellWrapText;
        /// <summary>
        /// 自动换行
        /// </summary>
        public bool CheckCellWrapText
        {
            get { return _CheckCellWrapText; }
            set
            {
                _CheckCellWrapText = value;
                DoOnPropertyChanged("CheckCellWrapText");
            }
        }

        /// <summary>
        /// 缩小字体填充
        /// </summary>
        private bool _CheckCellFontAutoZoom;
        /// <summary>
        /// 缩小字体填充
        /// </summary>
        public bool CheckCellFontAutoZoom
        {
            get { return _CheckCellFontAutoZoom; }
            set
            {
                _CheckCellFontAutoZoom = value;
                DoOnPropertyChanged("CheckCellFontAutoZoom");
            }
        }

        /// <summary>
        /// 合并单元格
        /// </summary>
        private bool _CheckCellMerge;
        /// <summary>
        /// 合并单元格
        /// </summary>
        public bool CheckCellMerge
        {
            // DoOnCellSelected never assigns this flag, so it changes only when set from outside.
            get { return _CheckCellMerge; }
            set
            {
                _CheckCellMerge = value;
                DoOnPropertyChanged("CheckCellMerge");
            }
        }

        /// <summary>
        /// 锁定单元格
        /// </summary>
        private bool _CheckCellLock;
        /// <summary>
        /// 锁定单元格
        /// </summary>
        public bool CheckCellLock
        {
            get { return _CheckCellLock; }
            set
            {
                _CheckCellLock = value;
                DoOnPropertyChanged("CheckCellLock");
            }
        }

        /// <summary>
        /// 数据集单元格
        /// </summary>
        private bool _CheckDataSet;
        /// <summary>
        /// 数据集单元格
        /// </summary>
        public bool CheckDataSet
        {
            get { return _CheckDataSet; }
            set
            {
                _CheckDataSet = value;
                DoOnPropertyChanged("CheckDataSet");
            }
        }

        /// <summary>
        /// 设置单元格字体
        /// </summary>
        private string _SetCellFont;
        /// <summary>
        /// 设置单元格字体
        /// </summary>
        public string SetCellFont
        {
            get
            {
                return _SetCellFont;
            }
            set
            {
                _SetCellFont = value;
                DoOnPropertyChanged("SetCellFont");
            }
        }

        /// <summary>
        /// 关联的正文编辑器
        /// </summary>
        public IPMCell PmCell { get => _pmCell; set => _pmCell = value; }

        /// <summary>
        /// 关联的工作包
        /// </summary>
        public CellPack PmPack { get => _cellPack; }

        /// <summary>
        /// 批准人名单：前置项"批准人名单"所列单元格的内容，按所列顺序
        /// </summary>
        public List<string> EditAcceptNames
        {
            // Reads the pack's preconfigured positions for the "批准人名单" entry and maps each to its
            // cell text in list order; a position with a negative column yields an empty string,
            // and with no editor GetCellString yields null. For example, positions (B2) and (Col
            // -1) give ["text of B2", ""].
            get { return _cellPack.GetPreConfigPositions("批准人名单").ConvertAll(pos => pos.Col < 0 ? string.Empty : GetCellString(pos)); }
        }
        #endregion

        #region 控件函数
        /// <summary>
        /// 设置只读
        /// </summary>
        /// <param name="isReadOnly"></param>
        public void SetCellReadOnly(bool isReadOnly)
        {
            _pmCell?.SetCellReadOnly(isReadOnly);
        }

        /// <summary>
        /// 获取只读
        /// </summary>
        /// <returns></returns>
        public bool GetCellReadOnly()
        {
            // With no editor the result is false, the same as an editor that reports writable.
            return _pmCell?.GetCellReadOnly() ?? false;
        }

        /// <summary>
        /// 预览
        /// </summary>
        /// <returns></returns>
        public bool Preview()
        {
            return false;
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <returns></returns>
        public bool Print()
        {
            return false;
        }

        /// <summary>
        /// 导出excel
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool SaveExcel(string path)
        {
            // Returns the editor's own success flag; false also covers the case of no editor
            // attached.
            if (_pmCell != null)
            {
                return _pmCell.SaveExcel(path);
            }
            return false;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // Saving goes to the pack, not to the editor, and does not check whether an editor is
            // attached.
            return _cellPack.Save();
        }
        /// <summary>
        /// 另存为
        /// </summary>
        /// <returns></returns>
        public bool SaveExample()
        {
            return _cellPack.Save();
        }


        /// <summary>
        /// Forwards to the pack's save-to-path; like Save, it works even after the editor reference
        /// is gone.
        /// </summary>
        public bool SaveTo(string path)
        {
            return _cellPack.SaveTo(path);
        }
        /// <summary>
        /// The defaults -1 and null are passed through unchanged, leaving it to the editor to
        /// interpret them.
        /// </summary>
        public bool CreatNewCell(string path, int sheetIndex = -1, string sheetName = null)
        {
            if (_pmCell != null)
            {
                return _pmCell.New(path, sheetIndex, sheetName);
            }
            return false;
        }
        /// <summary>
        /// 打开壳文件
        /// </summary>
        /// <param name="path"></param>
        public bool Open(string path)
        {
            // The pack opens the file into the current editor; without an editor nothing is opened
            // and false is returned.
            if (_pmCell != null)
            {
                return _cellPack.Open(path, _pmCell, true, true);
            }
            return false;
        }


        /// <summary>
        /// 填报数据
        /// </summary>
        /// <param name="position"></param>
        /// <param name="expression"></param>
        public void FillSampling(CellSign position, string expression)
        {
            // Unlike most wrappers this one dereferences the editor directly, so it must only be
            // called while an editor is attached and before Dispose.
            _pmCell.SetCellString(position, expression);
        }

        /// <summary>
        /// Static: it works with its own editor instance rather than this object's, so it can be
        /// called without constructing a CellOper.
        /// </summary>
        public static string ImportExcelFile(string excelfile)
        {
            bool bRet = false;
            string packFile = string.Empty;
            // A separate editor is resolved by the registration name "PmCell" from the AOP
            // container for the conversion only.
            IPMCell pmCell = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("PmCell");
            // The temporary spread file sits beside the input with its extension swapped, for
            // example "D:\in\report.xlsx" becomes "D:\in\report.red".
            string spreadFile = Path.ChangeExtension(excelfile, ".red");
            // If conversion fails, no pack is created and the method returns an empty string.
            bRet = pmCell.ConvertExcelToSpreadFile(excelfile, spreadFile);
            if (bRet)
            {
                // The pack file path returned by CellPack.Create is the method's result; the
                // spread file is only an intermediate.
                packFile = CellPack.Create(spreadFile);
                // The intermediate file is removed once the pack has been created from it; on the
                // failure path this deletion step is not reached.
                if (File.Exists(spreadFile))
                    File.Delete(spreadFile);
            }
            return packFile;
        }

        /// <summary>
        /// This and the following structural edits (insert, delete, merge, append) act on the
        /// editor's current selection and do nothing when no editor is attached.
        /// </summary>
        public void SelectedCellInsertCol()
        {
            if (_pmCell != null)
            {
                _pmCell.InsertCol();
            }
        }

        public void SelectedCellInsertRow()
        {
            if (_pmCell != null)
            {
                _pmCell.InsertRow();
            }
        }

        public void SelectedCellDelCol()
        {
            if (_pmCell != null)
            {
                _pmCell.DelCol();
            }
        }

        public void SelectedCellDelRow()
        {
            if (_pmCell != null)
            {
                _pmCell.DelRow();
            }
        }

        public void SelectedCellColMerge()
        {
            if (_pmCell != null)
            {
                _pmCell.MergeCols();
            }
        }

        public void SelectedCellRowMerge()
        {
            if (_pmCell != null)
            {
                _pmCell.MergeRows();
            }
        }

        public void CellAppendCol()
        {
            if (_pmCell != null)
            {
                _pmCell.AppendCol();
            }
        }

        public void CellAppendRow()
        {
            if (_pmCell != null)
            {
                _pmCell.AppendRow();
            }
        }

        /// <summary>
        /// The kind of sheet added is decided by the editor from the SheetAddType value.
        /// </summary>
        public void AddSheet(SheetAddType type)
        {
            if (_pmCell != null)
            {
                _pmCell.AddSheet(type);
            }
        }

        public void DeleteSheet()
        {
            if (_pmCell != null)
            {
                _pmCell.DelSheet();
            }
        }

        /// <summary>
        /// Returns an empty string, not null, when no editor is attached.
        /// </summary>
        public string DoGetSheetLabel()
        {
            if (_pmCell != null)
            {
                return _pmCell.GetSheetLabel();
            }
            return string.Empty;
        }

        public void DoSetSheetLabel(string sheetName)
        {
            if (_pmCell != null)
            {
                _pmCell.DoSetSheetLabel(sheetName);
            }
        }
        public void DoSetSheetLabel(int sheetIndex, string name)
        {
            if (_pmCell != null)
            {
                _pmCell.DoSetSheetLabel(sheetIndex, name);
            }
        }
        /// <summary>
        /// Writes to the editor's current cell; the overloads below target an explicit position or
        /// a column/row range on a given sheet.
        /// </summary>
        public void SetCellString(string value)
        {
            if (_pmCell != null)
            {
                _pmCell.SetCellString(value);
            }
        }

        public void SetCellString(CellSign pos,string value)
        {
            if (_pmCell != null)
            {
                _pmCell.SetCellString(pos, value);
            }
        }

        public void SetCellString(int startCol, int startRow, int endCol, int endRow, int sheet, string value)
        {
            if (_pmCell != null)
            {
                _pmCell.SetCellString(startCol, startRow, endCol, endRow, sheet, value);
            }
        }

        public bool GetHeaderVisible()
        {
            if (_pmCell != null)
            {
                return _pmCell.GetHeaderVisible();
            }
            return false;
        }

        public void SetHeaderVisible(bool isVisible)
        {
            if (_pmCell != null)
            {
                _pmCell.SetHeaderVisible(isVisible);
            }
        }

        /// <summary>
        /// Applies to the editor's current selection; the SetCellFont property is only the
        /// displayed state and does not call this.
        /// </summary>
        public void SetSelectedCellFont(string FontName)
        {
            if (_pmCell != null)
            {
                _pmCell.SetCellFontName(FontName);
            }
        }

        /// <summary>
        /// Sizes of zero or below are ignored, as is the call when no editor is attached.
        /// </summary>
        public void SetSelectedCellFontSize(float FontSize)
        {
            if (_pmCell != null && FontSize > 0)
            {
                _pmCell.SetCellFontSize(FontSize);
            }
        }

        /// <summary>
        /// The flag is forwarded unchanged to the matching editor call; any CellFontStyle other
        /// than the four checked here does nothing.
        /// </summary>
        public void SetSelectedCellFontStyle(CellFontStyle Style, bool cancel)
        {
            if (_pmCell != null)
            {
                if (Style == CellFontStyle.Bold)
                    _pmCell.SetCellFontBold(cancel);
                else if (Style == CellFontStyle.Italic)
                    _pmCell.SetCellFontItalic(cancel);
                else if (Style == CellFontStyle.Underline)
                    _pmCell.SetCellFontUnderLine(cancel);
                else if (Style == CellFontStyle.Strikeout)
                    _pmCell.SetCellFontStrikeout(cancel);
            }
        }

        public void SetCellEnableSubSup(bool bSet)
        {
            if (_pmCell != null)
            {
                _pmCell.SetCellEnableSubSup(bSet);
            }
        }

        public void SetSelectedCellAlign(int alignNum)
        {
            if (_pmCell != null)
            {
                _pmCell.SetCellAlgin(alignNum);
            }
        }

        /// <summary>
        /// The BorderType value is passed as its underlying integer.
        /// </summary>
        public void SetSelectedCellBorder(BorderType Style, int thickness)
        {
            if (_pmCell != null)
            {
                _pmCell.SetSelectedCellBorder((int)Style, thickness);
            }
        }

        public void SetSelectedCellBorderDel(BorderType Style)
        {
            if (_pmCell != null)
            {
                _pmCell.SetCellBorderDel((int)Style);
            }
        }

        public void SetSelectedCellWrapText(bool wrap)
        {
            if (_pmCell != null)
            {
                _pmCell.SetCellTextMulitLine(wrap);
            }
        }

        public void SetSelectedCellMergeAndCenter()
        {
            if (_pmCell != null)
            {
                _pmCell.MergeAndCenterCell();
            }
        }

        public void SetSelectedCellLock(bool bSet)
        {
            if (_pmCell != null)
            {
                _pmCell.LockCell(bSet);
            }
        }

        public void SetCellFontAutoZoom(bool bSet)
        {
            if (_pmCell != null)
            {
                _pmCell.SetCellFontAutoZoom(bSet);
            }
        }

        public void CellLock(CellSign pos, bool bSet)
        {
            if (_pmCell != null)
            {
                _pmCell.LockCell(pos, bSet);
            }
        }

        /// <summary>
        /// Null or empty text is ignored, so the editor is never asked to insert nothing.
        /// </summary>
        public void SetCellStringInsert(string specialChar)
        {
            if (_pmCell != null)
            {
                if (!string.IsNullOrEmpty(specialChar))
                {
                    _pmCell.InsertString(specialChar);
                }
            }
        }

        /// <summary>
        /// Applies the image to the current selection; the overload below targets an explicit range
        /// on a given sheet.
        /// </summary>
        public void InsertBackgroundImage(int imageIndex)
        {
            if (_pmCell != null)
            {
                _pmCell.InsertBackgroundImage(imageIndex);
            }
        }

        public void InsertBackgroundImage(int startCol, int startRow, int endCol, int endRow, int sheet, int imageIndex)
        {
            if (_pmCell != null)
            {
                _pmCell.InsertBackgroundImage(startCol, startRow, endCol, endRow, sheet, imageIndex);
            }
        }

        public void CellDelPic(int col, int row, int sheet)
        {
            if (_pmCell != null)
            {
                _pmCell.CellDelPic(col, row, sheet);
            }
        }

        /// <summary>
        /// Both undo and redo are delegated entirely to the editor's own history.
        /// </summary>
        public void DoUndo()
        {
            _pmCell?.Undo();
        }

        public void DoRedo()
        {
            _pmCell?.Redo();
        }

        public void SetSelectedFormula()
        {
            if (_pmCell != null)
            {
                _pmCell.FormulaWizard();
            }
        }

        /// <summary>
        /// Uses the editor's general Clear with a fixed type argument of 2; Clear(int) below
        /// exposes the same call with any type.
        /// </summary>
        public void DeleteSelectedFormula()
        {
            if (_pmCell != null)
            {
                _pmCell.Clear(2);
            }
        }

        /// <summary>
        /// Cut, copy and paste are delegated to the editor's own range operations on the current
        /// selection.
        /// </summary>
        public void SetSelectedCellCut()
        {
            _pmCell?.CutRange();
        }

        public void SetSelectedCellCopy()
        {
            _pmCell?.CopyRange();
        }

        public void SetSelectedCellPaste()
        {
            _pmCell?.PasteRange();
        }

        /// <summary>
        /// LongDate passes 12 and ShortDate 13 to SetCellDate; LongDateLock passes 12 to the
        /// locking variant. Any other DateStyle value leaves the cell unchanged.
        /// </summary>
        public void SetCellDate(DateStyle style)
        {
            if (_pmCell != null)
            {
                if (style == DateStyle.LongDate)
                {
                    _pmCell.SetCellDate(12);
                }
                else if (style == DateStyle.ShortDate)
                {
                    _pmCell.SetCellDate(13);
                }
                else if (style == DateStyle.LongDateLock)
                {
                    _pmCell.SetCellDateLock(12);
                }
            }
        }

        /// <summary>
        /// Clears the date format on the current cell, undoing what SetCellDate applied.
        /// </summary>
        public void SetCellDateClear()
        {
            if (_pmCell != null)
            {
                _pmCell.ClearCellDate();
            }
        }

        /// <summary>
        /// Returns null, not an empty string, when no editor is attached; EditAcceptNames passes
        /// that null through into its list.
        /// </summary>
        public string GetCellString(CellSign pos)
        {
            if (_pmCell != null)
            {
               return _pmCell.GetCellString(pos);
            }
            return null;
        }

        /// <summary>
        /// Reports false, meaning not locked, when no editor is attached.
        /// </summary>
        public bool IsLocked(CellSign pos)
        {
            if (_pmCell != null)
            {
                return _pmCell.IsLocked(pos);
            }
            return false;
        }

        /// <summary>
        /// Second text getter, forwarded as is; it also yields null without an editor.
        /// </summary>
        public string GetCellString2(CellSign pos)
        {
            if (_pmCell != null)
            {
                return _pmCell.GetCellString2(pos);
            }
            return null;
        }

        public bool InsertPic(string imagefile, bool inside)
        {
            if (_pmCell != null)
            {
                return _pmCell.InsertPic(imagefile, inside);
            }
            return false;
        }

        public void CellFormatBrush()
        {
            if (_pmCell != null)
            {
                _pmCell.CellFormatBrush();
            }
        }

        public void SetCellShowGridLine()
        {
            if (_pmCell != null)
            {
                _pmCell.SetCellShowGridLine();
            }
        }

        public void SetCellSplitCell()
        {
            if (_pmCell != null)
            {
                _pmCell.CellSplitCell();
            }
        }

        public void CellSplitCell(int col, int row, int sheet)
        {
            if (_pmCell != null)
            {
                _pmCell.CellSplitCell(col, row, sheet);
            }
        }

        /// <summary>
        /// Height and width getters return 0 without an editor; the setters do nothing in that
        /// case.
        /// </summary>
        public int GetRowHeight(int type)
        {
            if (_pmCell != null)
            {
                return _pmCell.GetRowHeight(type);
            }
            return 0;
        }

        public void SetRowHeight(int type, int num)
        {
            if (_pmCell != null)
            {
                _pmCell.SetRowHeight(type, num);
            }
        }

        public int GetColWidth(int type)
        {
            if (_pmCell != null)
            {
                return _pmCell.GetColWidth(type);
            }
            return 0;
        }

        public void SetColWidth(int type, int num)
        {
            if (_pmCell != null)
            {
                _pmCell.SetColWidth(type, num);
            }
        }

        public void CellPropertyDlg()
        {
            if (_pmCell != null)
            {
                _pmCell.CellPropertyDlg();
            }
        }

        public void DelPic()
        {
            if (_pmCell != null)
            {
                _pmCell.DelPic();
            }
        }

        /// <summary>
        /// The type value is forwarded unchanged to the editor.
        /// </summary>
        public void Clear(int type)
        {
            if (_pmCell != null)
            {
                _pmCell.Clear(type);
            }
        }

        public bool CheckOriginalSheet()
        {
            if (_pmCell != null)
            {
                return _pmCell.CheckOriginalSheet();
            }
            return false;
        }

        /// <summary>
        /// Returns 0 without an editor, which callers cannot tell apart from a real index of 0.
        /// </summary>
        public int GetStartOriginIndex()
        {
            if (_pmCell != null)
            {
                return _pmCell.GetStartOriginIndex();
            }
            return 0;
        }

        public int GetTotalSheets()
        {
            if (_pmCell != null)
            {
                return _pmCell.GetTotalSheets();
            }
            return 0;
        }

        public void SetCellNote(CellSign pos, string value)
        {
            _pmCell?.SetCellNote(pos, value);
        }

        public void MergeCell(int sheetIndex, int startCol, int startRow, int endCol, int endRow)
        {
            _pmCell?.MergeCell(sheetIndex, startCol, startRow, endCol, endRow);
        }

        public string GetCellNote(CellSign pos)
        {
            if (_pmCell != null)
            {
                return _pmCell.GetCellNote(pos);
            }
            return null;
        }

        /// <summary>
        /// These position getters return null without an editor, so callers must handle null
        /// positions.
        /// </summary>
        public CellSign GetCurActiveCellSign()
        {
            if (_pmCell != null)
            {
                return _pmCell.GetCurActiveCellSign();
            }
            return null;
        }

        public List<CellSign> GetSelectedPositions()
        {
           return _pmCell?.GetSelectedPositions();
        }

        /// <summary>
        /// The result is true whenever an editor is attached; it does not report whether the
        /// deletion itself succeeded.
        /// </summary>
        public bool DeleteOriginalSheet()
        {
            _pmCell?.DeleteOriginalSheet();
            return _pmCell != null;
        }

        public void AddOriginalSheet(int pageCount, string sheetName)
        {
            _pmCell?.AddOriginalSheet(pageCount, sheetName);
        }

        /// <summary>
        /// The editor's success flag is passed through; false also means no editor.
        /// </summary>
        public bool CopySheetToFile(string fileName, int sheetFrom, int sheetTo)
        {
            if (_pmCell != null)
            {
                return _pmCell.CopySheetToFile(fileName, sheetFrom, sheetTo);
            }
            return false;
        }

        public void SaveAsFile(string fileName)
        {
            _pmCell?.SaveAsFile(fileName);
        }

        public void CloseFile()
        {
            _pmCell?.CloseFile();
        }

        public bool AddOriginalSheet(string fileName, int count)
        {
            if (_pmCell != null)
            {
                return _pmCell.AddOriginalSheet(fileName, count);
            }
            return false;
        }

        public void CopySheet(int sheetIndex, string sheetName)
        {
            _pmCell?.CopySheet(sheetIndex, sheetName);
        }

        public void DeleteSheet(int sheetIndex)
        {
            _pmCell?.DeleteSheet(sheetIndex);
        }

        public void PrintSheet(int sheetIndex)
        {
            _pmCell?.PrintSheet(sheetIndex);
        }

        public void PrintSheet(int sheetIndex, string printer)
        {
            _pmCell?.PrintSheet(sheetIndex, printer);
        }

        /// <summary>
        /// The ref argument is left untouched when no editor is attached; otherwise the editor may
        /// write a new value into it.
        /// </summary>
        public bool DefineCellVar(CellSign pos, ref string cellSign)
        {

            if (_pmCell != null)
            {
                return _pmCell.DefineCellVar(pos, ref cellSign);
            }
            return false;
        }

        public CellSign GetCellPos(string cellSign)
        {
            return _pmCell?.GetCellPos( cellSign);
        }

        public bool IsRangeCellCol(CellSign sign)
        {
            if (_pmCell != null)
            {
                return _pmCell.IsRangeCellCol(sign);
            }
            return false;
        }

        public int GetCurActiveCellWidth()
        {
            if (_pmCell != null)
            {
                return _pmCell.GetCurActiveCellWidth();
            }
            return 0;
        }

        public int GetCurActiveCellHeight()
        {
            if (_pmCell != null)
            {
                return _pmCell.GetCurActiveCellHeight();
            }
            return 0;
        }

        public CellSign GetSelectedPosition()
        {
            return _pmCell?.GetSelectedPosition();
        }

        /// <summary>
        /// 获取指定单元格的矩形位置
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public Rectangle GetCellRect(CellSign pos)
        {
            // Without an editor the result is an empty Rectangle with position and size all zero.
            return _pmCell?.GetCellRect( pos) ?? new Rectangle();
        }

        /// <summary>
        /// 设置 CAD 文件为浮动图片
        /// </summary>
        /// <param name="file"></param>
        /// <param name="dwgName"></param>
        /// <returns></returns>
        public int SetCellFloatImageCAD(string file,string dwgName)
        {
            // Returns -1 when no editor is attached; other values come straight from the editor.
            return _pmCell?.SetCellFloatImageCAD(file, dwgName)??-1;
        }

        /// <summary>
        /// 获取选中区域范围
        /// </summary>
        /// <param name="startCol"></param>
        /// <param name="endCol"></param>
        /// <param name="startRow"></param>
        /// <param name="endRow"></param>
        public void GetCellSelectRange(ref int startCol, ref int endCol, ref int startRow, ref int endRow)
        {
            // With no editor the four ref values keep whatever the caller passed in, so callers
            // should initialize them.
            _pmCell?.GetCellSelectRange( ref  startCol, ref  endCol, ref  startRow, ref  endRow);
        }

        /// <summary>
        /// 获取选中返回区域的文件名称
        /// </summary>
        /// <returns></returns>
        public string GetCurSheetSelectedFloatImage()
        {
           return _pmCell?.GetCurSheetSelectedFloatImage();
        }

        /// <summary>
        /// 获取当前选中的缓冲图片
        /// </summary>
        /// <returns></returns>
        public string GetCurSelectedFloatFile()
        {
            // Takes the selected floating-image entry from the editor, which may hold several
            // names joined by the separator "*@*".
            string strImg = GetCurSheetSelectedFloatImage();
            if (!string.IsNullOrEmpty(strImg))
            {
                // Empty pieces are dropped, so a trailing or doubled separator does not count as
                // an extra entry: "a.dwg*@*" gives one entry, while "a.dwg*@*b.dwg" gives two.
                string[] imgAry = strImg.Split(new string[] { "*@*" }, StringSplitOptions.RemoveEmptyEntries);
                // Only a single selected entry is returned; zero or several entries fall through
                // to an empty string.
                if ((imgAry?.Length ?? 0) == 1)
                {
                    return imgAry[0];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取首张纸的高度
        /// </summary>
        /// <returns></returns>
        public int GetFirstPrintPaperHeight()
        {
            // Returns 0 when no editor is attached.
            return _pmCell?.GetFirstPrintPaperHeight() ?? 0;
        }

        /// <summary>
        /// 设置图片为 指定位置
        /// </summary>
        /// <param name="imgfile"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public bool SetCellImage(string imgfile, CellSign pos)
        {
            // Returns false when no editor is attached, otherwise the editor's own result.
            return _pmCell?.SetCellImage(imgfile, pos) ?? false;
        }

        /// <summary>
        /// 设置为正常单元格
        /// </summary>
        /// <param name="cellSign"></param>
        public void SetNormalCell(CellSign cellSign)
        {
             _pmCell?.SetNormalCell(cellSign);
        }

        /// <summary>
        /// 设置下拉列表类型的单元格
        /// </summary>
        /// <param name="cellSign"></param>
        /// <param name="content"></param>
        /// <param name="type"></param>
        public void SetDroplistCell(CellSign cellSign, string content,int type)
        {
            // The content string and type are passed through unchanged for the editor to
            // interpret.
            _pmCell?.SetDroplistCell(cellSign, content, type);
        }

        /// <summary>
        /// 保存编辑气泡
        /// </summary>
        public void SaveEdit()
        {
            // Dereferences the editor without a null check, so it must not be called once Dispose
            // has cleared the reference.
            _pmCell.SaveEdit();
        }
        #endregion

        #region IDisposable Support
        private bool disposedValue;

        /// <summary>
        /// The guard makes repeated calls harmless. _pmCell is cleared on both paths, so every
        /// null-checked wrapper method becomes a no-op afterwards. The editor's event subscriptions
        /// are removed here, so the editor no longer calls back into this object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _cellPack?.Dispose();
                    if (_pmCell != null)
                    {
                        // The same delegate shapes used in BindEvents are removed, so each
                        // subscription made at construction is undone.
                        _pmCell.OnCellSelected -= new PmSelectionChangeEventHandler(DoOnCellSelected);
                        _pmCell.OnSetCellDate -= DoOnSetCellDate;
                        _pmCell.OnSetBuildBasis -= DoOnSetBuildBasis;
                    }
                }
                _pmCell = null;
                disposedValue = true;
            }
        }

        /// <summary>
        /// Always passes true, so the pack is disposed and the editor's handlers are detached on
        /// this path.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
