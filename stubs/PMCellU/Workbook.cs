// Stand-in for the CELL50 spreadsheet (PMCellU): an in-memory workbook keeping sheets, cell values, formats, merges and names; it draws and prints nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using AxCELL50LibU;
using PMCellU.Interface;

namespace PMCellU.PMCellU
{
    [Serializable]
    internal class CellData
    {
        public string Text = "", Note = "", Tip = "", Button = "", Droplist;
        public int Font, FontStyle, Align, TextStyle, Input, BackColor = -1, TextColor, NumType, DateStyle = (int)global::PMCellU.DateStyle.dsNone, Image = -1;
        public float FontSize = 10;
        public bool AutoZoom, SubSup;
        public Dictionary<int, int> Borders = new Dictionary<int, int>(), BorderColors = new Dictionary<int, int>();
    }

    [Serializable]
    internal class PrintInfo
    {
        public string Header = "||", Footer = "||", Printer = "";
        public int Font, Size = 3, Style, Color, Orient, Paper = (int)PrintPaperSize.A4, Copies = 1, HAlign, VAlign;
        public int[] Margins = { 200, 250, 150, 200 };
        public double Scale = 1;
    }

    [Serializable]
    internal class Sheet
    {
        public string Label;
        public int Rows = 10, Cols = 10, DefRowHeight = 18, DefColWidth = 72, Grid = 1, SideLabel = 1, TopLabel = 1;
        public Dictionary<long, CellData> Cells = new Dictionary<long, CellData>();
        public List<int[]> Merges = new List<int[]>();
        public Dictionary<int, int> RowHeights = new Dictionary<int, int>(), ColWidths = new Dictionary<int, int>();
        public HashSet<int> HiddenRows = new HashSet<int>(), HiddenCols = new HashSet<int>();
        public Dictionary<string, int[]> FloatImages = new Dictionary<string, int[]>();
        public PrintInfo Print = new PrintInfo();
    }

    [Serializable]
    internal class Book
    {
        public List<Sheet> Sheets = new List<Sheet> { new Sheet { Label = "Sheet1" } };
        public List<string> Fonts = new List<string> { "宋体" };
        public List<int> Colors = new List<int>();
        public List<byte[]> Images = new List<byte[]>();
        public List<Tuple<string, int, int, int>> Vars = new List<Tuple<string, int, int, int>>();
    }

    /// <summary>
    /// The workbook behind a cell object. Values and formats live in memory and travel through
    /// SaveToBuffer / ReadFromBuffer; dialogs, drawing, printing and Excel files are not available.
    /// </summary>
    public class PMCellUWorkbook : IPMCellU, IAxPMCellUEvent
    {
        private const string Magic = "PMCELLU1";
        private Book _book = new Book();
        private int _sheet, _col = 1, _row = 1, _topRow;
        private readonly List<int[]> _selection = new List<int[]>();
        private List<int[]> _walk = new List<int[]>();
        private int _walkIndex;
        private List<Tuple<int, int, CellData>> _clip;

        internal Control Host { get; set; }

        public IntPtr Handle => Host != null ? Host.Handle : IntPtr.Zero;
        public bool WorkbookReadonly { get; set; }
        public bool ShowCellTip { get; set; }
        public bool AllowDragdrop { get; set; }

        #region events (raised by the control for mouse input)
        public event _DCell2000Events_KeyDown2EventHandler KeyDown2;
        public event _DCell2000Events_MouseLClickEventHandler MouseLClick;
        public event _DCell2000Events_MouseRClickEventHandler MouseRClick;
        public event _DCell2000Events_MouseDClickEventHandler MouseDClick;
        public event _DCell2000Events_MenuStartEventHandler MenuStart;
        public event _DCell2000Events_ChangeCellEventHandler ChangeCell;
        public event _DCell2000Events_EndSizeColEventHandler EndSizeCol;
        public event _DCell2000Events_EndSizeRowEventHandler EndSizeRow;
        public event _DCell2000Events_CheckCellChangedEventHandler CheckCellChanged;
        public event _DCell2000Events_EditFinishEventHandler EditFinish;
        public event _DCell2000Events_ButtonCellClickedEventHandler ButtonCellClicked;
        public event _DCell2000Events_AllowEditSheetLabelEventHandler AllowEditSheetLabel;

        internal void RaiseClick(int x, int y, bool right, bool dbl)
        {
            int col = HitCol(x), row = HitRow(y);
            if (dbl) MouseDClick?.Invoke(this, new _DCell2000Events_MouseDClickEvent(col, row));
            else if (right) { MouseRClick?.Invoke(this, new _DCell2000Events_MouseRClickEvent(col, row, 0)); MenuStart?.Invoke(this, new _DCell2000Events_MenuStartEvent(col, row, 0)); }
            else MouseLClick?.Invoke(this, new _DCell2000Events_MouseLClickEvent(col, row, 0));
        }

        private int HitCol(int x) { int c = 0; for (int left = 0; c < S(_sheet).Cols - 1 && left + GetColWidth(0, c, _sheet) <= x; c++) left += GetColWidth(0, c, _sheet); return c; }
        private int HitRow(int y) { int r = _topRow; for (int top = 0; r < S(_sheet).Rows - 1 && top + GetRowHeight(0, r, _sheet) <= y; r++) top += GetRowHeight(0, r, _sheet); return r; }
        #endregion

        #region helpers
        private Sheet S(int sheet) => _book.Sheets[sheet < 0 ? _sheet : sheet];
        private static long Key(int col, int row) => ((long)row << 32) | (uint)col;
        private static int ColOf(long key) => (int)(key & 0xFFFFFFFF);
        private static int RowOf(long key) => (int)(key >> 32);

        private CellData Get(int col, int row, int sheet)
        {
            S(sheet).Cells.TryGetValue(Key(col, row), out var cell);
            return cell ?? new CellData();
        }

        private CellData Edit(int col, int row, int sheet)
        {
            var cells = S(sheet).Cells;
            if (!cells.TryGetValue(Key(col, row), out var cell))
                cells[Key(col, row)] = cell = new CellData();
            return cell;
        }

        private static byte[] Serialize(Book book)
        {
            using (var ms = new MemoryStream())
            {
                var magic = System.Text.Encoding.ASCII.GetBytes(Magic);
                ms.Write(magic, 0, magic.Length);
                new BinaryFormatter().Serialize(ms, book);
                return ms.ToArray();
            }
        }

        private static Book Deserialize(byte[] data)
        {
            if (data == null || data.Length <= Magic.Length || System.Text.Encoding.ASCII.GetString(data, 0, Magic.Length) != Magic)
                return null;
            try
            {
                using (var ms = new MemoryStream(data, Magic.Length, data.Length - Magic.Length))
                    return (Book)new BinaryFormatter().Deserialize(ms);
            }
            catch (Exception) { return null; }
        }

        private static T DeepCopy<T>(T value)
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, value);
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// Moves the cells, sizes and merges at or after index by delta (rows when isRow, else columns);
        /// a negative delta deletes the band just before index.
        /// </summary>
        private static void Shift(Sheet s, bool isRow, int index, int delta)
        {
            bool keep(int v) => !(delta < 0 && v >= index + delta && v < index);
            int move(int v) => v >= index ? v + delta : v;
            s.Cells = s.Cells.Where(kv => keep(isRow ? RowOf(kv.Key) : ColOf(kv.Key)))
                .ToDictionary(kv => isRow ? Key(ColOf(kv.Key), move(RowOf(kv.Key))) : Key(move(ColOf(kv.Key)), RowOf(kv.Key)), kv => kv.Value);
            var sizes = (isRow ? s.RowHeights : s.ColWidths).Where(kv => keep(kv.Key)).ToDictionary(kv => move(kv.Key), kv => kv.Value);
            if (isRow) s.RowHeights = sizes; else s.ColWidths = sizes;
            int a = isRow ? 1 : 0, b = isRow ? 3 : 2;
            s.Merges.RemoveAll(m => delta < 0 && m[a] < index && m[b] >= index + delta);
            foreach (var m in s.Merges)
            {
                m[b] = move(m[b]);
                m[a] = move(m[a]);
            }
        }

        private IEnumerable<int[]> Range(int col1, int row1, int col2, int row2)
        {
            for (int r = Math.Min(row1, row2); r <= Math.Max(row1, row2); r++)
                for (int c = Math.Min(col1, col2); c <= Math.Max(col1, col2); c++)
                    yield return new[] { c, r };
        }
        #endregion

        #region file and buffer
        public int ReadFromBuffer(byte[] data)
        {
            var book = Deserialize(data);
            if (book == null) return 0;
            _book = book;
            _sheet = 0;
            _selection.Clear();
            return 1;
        }

        public int SaveToBuffer(ref object data)
        {
            var bytes = Serialize(_book);
            data = bytes;
            return bytes.Length;
        }

        public int SaveFile(string fileName, int type)
        {
            File.WriteAllBytes(fileName, Serialize(_book));
            return 1;
        }

        public void closefile()
        {
            _book = new Book();
            _sheet = 0;
            _selection.Clear();
        }

        /// <summary>Excel files cannot be read or written by this stand-in: both report failure (0).</summary>
        public int ImportExcelFile(string fileName) => 0;
        public int ExportExcelFile(string fileName) => 0;

        public bool CopySheetFromFile(string fileName, int sheetFrom, int sheetTo)
        {
            var book = File.Exists(fileName) ? Deserialize(File.ReadAllBytes(fileName)) : null;
            if (book == null || sheetFrom >= book.Sheets.Count || sheetTo >= _book.Sheets.Count) return false;
            var copy = book.Sheets[sheetFrom];
            copy.Label = _book.Sheets[sheetTo].Label;
            _book.Sheets[sheetTo] = copy;
            return true;
        }

        /// <summary>Inserts count sheets starting at sheet into the workbook file at position (a new file when absent).</summary>
        public int InsertSheetToFile(int sheet, int count, string fileName, short position)
        {
            var book = (File.Exists(fileName) ? Deserialize(File.ReadAllBytes(fileName)) : null) ?? new Book { Sheets = new List<Sheet>() };
            book.Sheets.InsertRange(Math.Min(position, book.Sheets.Count), _book.Sheets.Skip(sheet).Take(count).Select(DeepCopy));
            File.WriteAllBytes(fileName, Serialize(book));
            return 1;
        }
        #endregion

        #region sheets, rows and columns
        public int GetTotalSheets() => _book.Sheets.Count;
        public int GetCurSheet() => _sheet;
        public void SetCurSheet(int sheet) { if (sheet >= 0 && sheet < _book.Sheets.Count) _sheet = sheet; }

        public void InsertSheet(int sheet, int count)
        {
            for (int i = 0; i < count; i++)
                _book.Sheets.Insert(sheet + i, new Sheet { Label = "Sheet" + (_book.Sheets.Count + 1) });
        }

        public void DeleteSheet(int sheet, int count)
        {
            _book.Sheets.RemoveRange(sheet, Math.Min(count, _book.Sheets.Count - sheet));
            if (_book.Sheets.Count == 0) _book.Sheets.Add(new Sheet { Label = "Sheet1" });
            _sheet = Math.Min(_sheet, _book.Sheets.Count - 1);
        }

        public void CopySheet(int sheetTo, int sheetFrom)
        {
            var copy = DeepCopy(_book.Sheets[sheetFrom]);
            copy.Label = _book.Sheets[sheetTo].Label;
            _book.Sheets[sheetTo] = copy;
        }

        public string GetSheetLabel(int sheet) => S(sheet).Label;
        public void SetSheetLabel(int sheet, string label) => S(sheet).Label = label;
        public int GetRows(int sheet) => S(sheet).Rows;
        public int GetCols(int sheet) => S(sheet).Cols;
        public void SetRows(int rows, int sheet) => S(sheet).Rows = rows;
        public void SetCols(int cols, int sheet) => S(sheet).Cols = cols;

        public void InsertRow(int row, int count, int sheet) { Shift(S(sheet), true, row, count); S(sheet).Rows += count; }
        public void DeleteRow(int row, int count, int sheet) { Shift(S(sheet), true, row + count, -count); S(sheet).Rows -= count; }
        public void InsertCol(int col, int count, int sheet) { Shift(S(sheet), false, col, count); S(sheet).Cols += count; }
        public void DeleteCol(int col, int count, int sheet) { Shift(S(sheet), false, col + count, -count); S(sheet).Cols -= count; }

        public void SetRowHidden(int row1, int row2) { for (int r = row1; r <= row2; r++) S(-1).HiddenRows.Add(r); }
        public void SetColHidden(int col1, int col2) { for (int c = col1; c <= col2; c++) S(-1).HiddenCols.Add(c); }
        public int GetRowHeight(int type, int row, int sheet) => S(sheet).RowHeights.TryGetValue(row, out var h) ? h : S(sheet).DefRowHeight;
        public void SetRowHeight(int type, int height, int row, int sheet) => S(sheet).RowHeights[row] = height;
        public int GetColWidth(int type, int col, int sheet) => S(sheet).ColWidths.TryGetValue(col, out var w) ? w : S(sheet).DefColWidth;
        public void SetColWidth(int type, int width, int col, int sheet) => S(sheet).ColWidths[col] = width;
        public void SetDefaultRowHeight(int sheet, int type, int height) => S(sheet).DefRowHeight = height;
        public void SetDefaultColWidth(int sheet, int type, int width) => S(sheet).DefColWidth = width;
        #endregion

        #region cells
        public string GetCellString(int col, int row, int sheet) => Get(col, row, sheet).Text;
        public string GetCellString2(int col, int row, int sheet) => Get(col, row, sheet).Text;
        public void SetCellString(int col, int row, int sheet, string value) => Edit(col, row, sheet).Text = value ?? "";
        public void InsertString(int col, int row, string value) => Edit(col, row, _sheet).Text += value;
        public string GetCellNote(int col, int row, int sheet) => Get(col, row, sheet).Note;
        public void SetCellNote(int col, int row, int sheet, string note) => Edit(col, row, sheet).Note = note ?? "";
        public string GetCellTip(int col, int row, int sheet) => Get(col, row, sheet).Tip;
        public void SetCellTip(int col, int row, int sheet, string tip) => Edit(col, row, sheet).Tip = tip ?? "";
        public int GetCellInput(int col, int row, int sheet) => Get(col, row, sheet).Input;
        public void SetCellInput(int col, int row, int sheet, int input) => Edit(col, row, sheet).Input = input;
        public int GetCellAlign(int col, int row, int sheet) => Get(col, row, sheet).Align;
        public void SetCellAlign(int col, int row, int sheet, int align) => Edit(col, row, sheet).Align = align;
        public int GetCellFont(int col, int row, int sheet) => Get(col, row, sheet).Font;
        public void SetCellFont(int col, int row, int sheet, int font) => Edit(col, row, sheet).Font = font;
        public float GetCellFontSize(int col, int row, int sheet) => Get(col, row, sheet).FontSize;
        public void SetCellFontSize(int col, int row, int sheet, float size) => Edit(col, row, sheet).FontSize = size;
        public int GetCellFontStyle(int col, int row, int sheet) => Get(col, row, sheet).FontStyle;
        public void SetCellFontStyle(int col, int row, int sheet, int style) => Edit(col, row, sheet).FontStyle = style;
        public bool IsCellFontAutoZoom(int col, int row, int sheet) => Get(col, row, sheet).AutoZoom;
        public void SetCellFontAutoZoom(int col, int row, int sheet, int autoZoom) => Edit(col, row, sheet).AutoZoom = autoZoom != 0;
        public int GetCellTextStyle(int col, int row, int sheet) => Get(col, row, sheet).TextStyle;
        public void SetCellTextStyle(int col, int row, int sheet, int style) => Edit(col, row, sheet).TextStyle = style;
        public void SetCellTextColor(int col, int row, int sheet, int color) => Edit(col, row, sheet).TextColor = color;
        public int GetCellBackColor(int col, int row, int sheet) => Get(col, row, sheet).BackColor;
        public void SetCellBackColor(int col, int row, int sheet, int color) => Edit(col, row, sheet).BackColor = color;
        public int GetCellNumType(int col, int row, int sheet) => Get(col, row, sheet).NumType;
        public void SetCellNumType(int col, int row, int sheet, int numType) => Edit(col, row, sheet).NumType = numType;
        public int GetCellDateStyle(int col, int row, int sheet) => Get(col, row, sheet).DateStyle;
        public void SetCellDateStyle(int col, int row, int sheet, int dateStyle) => Edit(col, row, sheet).DateStyle = dateStyle;
        public void SetCellEnableSubSup(int col, int row, int sheet, bool enable) => Edit(col, row, sheet).SubSup = enable;
        public void SetCellBorderClr(int col, int row, int sheet, int side, int color) => Edit(col, row, sheet).BorderColors[side] = color;

        public void DrawGridLine(int col1, int row1, int col2, int row2, int type, int size, int color)
        {
            foreach (var p in Range(col1, row1, col2, row2)) Edit(p[0], p[1], _sheet).Borders[type] = size;
        }

        public void ClearGridLine(int col1, int row1, int col2, int row2, int type)
        {
            foreach (var p in Range(col1, row1, col2, row2))
            {
                var borders = Edit(p[0], p[1], _sheet).Borders;
                if (type == 0) borders.Clear(); else borders.Remove(type);
            }
        }

        public void SetButtonCell(int col, int row, int sheet, string text, int count, string tip, int style) => Edit(col, row, sheet).Button = text ?? "";
        public string GetBtnCellString(int col, int row, int sheet) => Get(col, row, sheet).Button;
        public void SetDroplistCell(int col, int row, int sheet, string items, int type) => Edit(col, row, sheet).Droplist = items;
        public string GetDroplistCellItemString(int col, int row, int sheet) => Get(col, row, sheet).Droplist ?? "";

        public void SetNormalCell(int col, int row, int sheet)
        {
            var cell = Edit(col, row, sheet);
            cell.Button = "";
            cell.Droplist = null;
        }
        #endregion

        #region merges and names
        public void MergeCells(int col1, int row1, int col2, int row2)
        {
            int[] m = { Math.Min(col1, col2), Math.Min(row1, row2), Math.Max(col1, col2), Math.Max(row1, row2) };
            UnmergeCells(m[0], m[1], m[2], m[3]);
            if (m[0] != m[2] || m[1] != m[3]) S(-1).Merges.Add(m);
        }

        public void UnmergeCells(int col1, int row1, int col2, int row2)
        {
            S(-1).Merges.RemoveAll(m => m[0] <= Math.Max(col1, col2) && m[2] >= Math.Min(col1, col2) && m[1] <= Math.Max(row1, row2) && m[3] >= Math.Min(row1, row2));
        }

        /// <summary>Looks on the current sheet: 1 with the bounds of the merge holding the cell, else 0 with the cell itself.</summary>
        public int GetMergeRange(int col, int row, ref int startCol, ref int startRow, ref int endCol, ref int endRow)
        {
            var m = S(-1).Merges.FirstOrDefault(x => col >= x[0] && col <= x[2] && row >= x[1] && row <= x[3]) ?? new[] { col, row, col, row };
            startCol = m[0]; startRow = m[1]; endCol = m[2]; endRow = m[3];
            return m[0] == col && m[2] == col && m[1] == row && m[3] == row ? 0 : 1;
        }

        public bool DefineCellVar(string name, int col, int row, int sheet)
        {
            if (string.IsNullOrEmpty(name) || GetIndex(name) >= 0) return false;
            _book.Vars.Add(Tuple.Create(name, col, row, sheet));
            return true;
        }

        public string FindCellVar(int col, int row, int sheet) =>
            _book.Vars.FirstOrDefault(v => v.Item2 == col && v.Item3 == row && v.Item4 == sheet)?.Item1 ?? "";

        public bool GetCellVar(string name, ref int col, ref int row, ref int sheet)
        {
            int i = GetIndex(name);
            if (i < 0) return false;
            col = _book.Vars[i].Item2; row = _book.Vars[i].Item3; sheet = _book.Vars[i].Item4;
            return true;
        }

        public int GetIndex(string name) => _book.Vars.FindIndex(v => v.Item1 == name);
        public void DeleteVar(int index) { if (index >= 0 && index < _book.Vars.Count) _book.Vars.RemoveAt(index); }
        #endregion

        #region fonts, colors and images
        public int FindFontIndex(string fontName, int add)
        {
            int i = _book.Fonts.IndexOf(fontName);
            if (i < 0 && add == 1) { _book.Fonts.Add(fontName); i = _book.Fonts.Count - 1; }
            return i;
        }

        public string GetFontName(int index) => index >= 0 && index < _book.Fonts.Count ? _book.Fonts[index] : "";

        public int FindColorIndex(int color, int add)
        {
            int i = _book.Colors.IndexOf(color);
            if (i < 0 && add == 1) { _book.Colors.Add(color); i = _book.Colors.Count - 1; }
            return i;
        }

        public int AddImage(string fileName)
        {
            if (!File.Exists(fileName)) return -1;
            _book.Images.Add(File.ReadAllBytes(fileName));
            return _book.Images.Count - 1;
        }

        public void UpdateImage(int index, string fileName)
        {
            while (_book.Images.Count <= index) _book.Images.Add(null);
            _book.Images[index] = File.ReadAllBytes(fileName);
        }

        public void SetCellImage(int col, int row, int sheet, int image, int style, int halign, int valign) => Edit(col, row, sheet).Image = image;
        public int GetCellImageIndex(int col, int row, int sheet) => Get(col, row, sheet).Image;

        public int SetCellFloatImage(int col, int row, int sheet, string name, int image)
        {
            if (image < 0 || image >= _book.Images.Count) return 0;
            S(sheet).FloatImages[name] = new[] { col, row, image };
            return 1;
        }

        /// <summary>Nothing is selected with the mouse here, so no float image is ever selected.</summary>
        public string GetSelectedFloatImage(int sheet) => string.Empty;
        public void DeleteFloatImage(int sheet, string name) => S(sheet).FloatImages.Remove(name);
        #endregion

        #region selection and clipboard
        public int GetCurrentCol() => _col;
        public int GetCurrentRow() => _row;

        public void MoveToCell(int col, int row)
        {
            _col = col; _row = row;
            _selection.Clear();
            _selection.Add(new[] { col, row, col, row });
        }

        public void SelectRange(int col1, int row1, int col2, int row2)
        {
            _selection.Clear();
            SelectRange2(col1, row1, col2, row2);
            _col = Math.Min(col1, col2); _row = Math.Min(row1, row2);
        }

        public void SelectRange2(int col1, int row1, int col2, int row2) =>
            _selection.Add(new[] { Math.Min(col1, col2), Math.Min(row1, row2), Math.Max(col1, col2), Math.Max(row1, row2) });

        public void ClearSelection() => _selection.Clear();

        public void GetSelectRange(ref int col1, ref int row1, ref int col2, ref int row2)
        {
            var r = _selection.Count > 0 ? _selection[0] : new[] { _col, _row, _col, _row };
            col1 = r[0]; row1 = r[1]; col2 = r[2]; row2 = r[3];
        }

        public int IsCellSelected(int col, int row) => _selection.Any(r => col >= r[0] && col <= r[2] && row >= r[1] && row <= r[3]) ? 1 : 0;

        /// <summary>0 and the first selected cell (row by row), or -1 when nothing is selected.</summary>
        public int GetFirstSelectedCell(ref int col, ref int row)
        {
            _walk = _selection.SelectMany(r => Range(r[0], r[1], r[2], r[3])).ToList();
            _walkIndex = 0;
            return GetNextSelectedCell(ref col, ref row);
        }

        public int GetNextSelectedCell(ref int col, ref int row)
        {
            if (_walkIndex >= _walk.Count) return -1;
            col = _walk[_walkIndex][0]; row = _walk[_walkIndex][1];
            _walkIndex++;
            return 0;
        }

        public void GetCellRect(int col, int row, ref int left, ref int top, ref int right, ref int bottom, bool client, bool merged)
        {
            left = 0; top = 0;
            for (int c = 0; c < col; c++) if (!S(-1).HiddenCols.Contains(c)) left += GetColWidth(0, c, _sheet);
            for (int r = _topRow; r < row; r++) if (!S(-1).HiddenRows.Contains(r)) top += GetRowHeight(0, r, _sheet);
            right = left + GetColWidth(0, col, _sheet);
            bottom = top + GetRowHeight(0, row, _sheet);
        }

        public void SetTopRow(int row) => _topRow = row;

        /// <summary>Clears the selected cells: their text, and with a type of 2 or more their formats as well.</summary>
        public void Clear(int type)
        {
            foreach (var r in _selection)
                foreach (var p in Range(r[0], r[1], r[2], r[3]))
                {
                    if (type >= 2) S(-1).Cells.Remove(Key(p[0], p[1]));
                    else Edit(p[0], p[1], _sheet).Text = "";
                }
        }

        public void CopyRange(int col1, int row1, int col2, int row2)
        {
            var copy = DeepCopy(S(-1));
            _clip = Range(col1, row1, col2, row2).Select(p => Tuple.Create(p[0] - Math.Min(col1, col2), p[1] - Math.Min(row1, row2),
                copy.Cells.TryGetValue(Key(p[0], p[1]), out var c) ? c : new CellData())).ToList();
        }

        public void CutRange(int col1, int row1, int col2, int row2)
        {
            CopyRange(col1, row1, col2, row2);
            foreach (var p in Range(col1, row1, col2, row2)) S(-1).Cells.Remove(Key(p[0], p[1]));
        }

        public void Paste(int col, int row, int mode, int count, int skip)
        {
            if (_clip == null) return;
            foreach (var item in _clip)
            {
                if (skip == (int)PasteParam.skipNULLCell && string.IsNullOrEmpty(item.Item3.Text)) continue;
                S(-1).Cells[Key(col + item.Item1, row + item.Item2)] = DeepCopy(item.Item3);
            }
        }
        #endregion

        #region view state (nothing is drawn) and undo (not kept)
        public void SaveEdit() { }
        public void ReDraw() => Host?.Invalidate();
        public void EnableUndo(int enable) { }
        public void DiscardUndo() { }
        public int GetUndoState() => 0;
        public int GetRedoState() => 0;
        public void Undo() { }
        public void Redo() { }
        public void CellPropertyDlg() { }
        public void FormulaWizard(int col, int row) { }
        public void FormatPainter() { }
        public int GetGridLineState(int sheet) => S(sheet).Grid;
        public void ShowGridLine(int show, int sheet) => S(sheet).Grid = show;
        public int GetSideLabelState(int sheet) => S(sheet).SideLabel;
        public void ShowSideLabel(int show, int sheet) => S(sheet).SideLabel = show;
        public int GetTopLabelState(int sheet) => S(sheet).TopLabel;
        public void ShowTopLabel(int show, int sheet) => S(sheet).TopLabel = show;
        #endregion

        #region print settings of the current sheet (no printer is driven)
        private PrintInfo P => S(-1).Print;
        public string GetPrinter() => P.Printer;
        public void SetPrinter(string printer) => P.Printer = printer ?? "";
        public string PrintGetHeader() => P.Header;
        public string PrintGetFooter() => P.Footer;
        public void PrintSetHead(string left, string middle, string right) => P.Header = $"{left}|{middle}|{right}";
        public void PrintSetFoot(string left, string middle, string right) => P.Footer = $"{left}|{middle}|{right}";
        public void PrintGetHeaderFont(ref int font, ref int size, ref int style, ref int color) { font = P.Font; size = P.Size; style = P.Style; color = P.Color; }
        public void PrintSetHeaderFont(int font, int size, int style, int color) { P.Font = font; P.Size = size; P.Style = style; P.Color = color; }
        public int PrintGetMargin(int side) => P.Margins[side];
        public void PrintSetMargin(int top, int left, int bottom, int right) => P.Margins = new[] { left, top, right, bottom };
        public int PrintGetHAlign(int sheet) => S(sheet).Print.HAlign;
        public int PrintGetVAlign(int sheet) => S(sheet).Print.VAlign;
        public void PrintSetAlign(int halign, int valign) { P.HAlign = halign; P.VAlign = valign; }
        public int PrintGetOrient() => P.Orient;
        public void PrintSetOrient(int orient) => P.Orient = orient;
        public int PrintGetPaper() => P.Paper;
        public void PrintSetPaper(int paper) => P.Paper = paper;
        public double PrintGetScale() => P.Scale;
        public void PrintSetScale(double scale) => P.Scale = scale;
        public void PrintSetPrintCopies(int copies) => P.Copies = copies;

        /// <summary>Paper size in 0.1 mm, turned for landscape.</summary>
        private int[] Paper(int sheet)
        {
            var p = S(sheet).Print;
            int[] size = p.Paper == (int)PrintPaperSize.A3 ? new[] { 2970, 4200 } : p.Paper == (int)PrintPaperSize.A5 ? new[] { 1480, 2100 } : new[] { 2100, 2970 };
            return p.Orient == 1 ? new[] { size[1], size[0] } : size;
        }

        public int PrintGetPaperWidth(int sheet) => Paper(sheet)[0];
        public int PrintGetPaperHeight(int sheet) => Paper(sheet)[1];

        /// <summary>Pages needed for the visible rows and columns (pixels at 96 dpi, times the scale) inside the margins.</summary>
        public int PrintGetPages(int sheet)
        {
            var s = S(sheet);
            double width = Enumerable.Range(0, s.Cols).Where(c => !s.HiddenCols.Contains(c)).Sum(c => GetColWidth(0, c, sheet)) * s.Print.Scale;
            double height = Enumerable.Range(0, s.Rows).Where(r => !s.HiddenRows.Contains(r)).Sum(r => GetRowHeight(0, r, sheet)) * s.Print.Scale;
            double toPixels = 96 / 254.0;
            double pageWidth = (Paper(sheet)[0] - s.Print.Margins[0] - s.Print.Margins[2]) * toPixels;
            double pageHeight = (Paper(sheet)[1] - s.Print.Margins[1] - s.Print.Margins[3]) * toPixels;
            return Math.Max(1, (int)Math.Ceiling(width / pageWidth)) * Math.Max(1, (int)Math.Ceiling(height / pageHeight));
        }

        public void PrintPageSetupEx(int sheet, int type) { }
        public void PrintPreview(int type, int sheet) { }
        public void PrintSheet(int type, int sheet) { }
        #endregion
    }
}
