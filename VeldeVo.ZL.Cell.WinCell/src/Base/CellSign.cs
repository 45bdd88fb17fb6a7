/*
 * Plain data holders for locating a cell. CellSign stores a column, row and sheet index. The two
 * mapper classes attach to such a position either a CellSignExt, which holds an id and a variable
 * string, or just the string. No class validates or copies what it is given, and each accessor
 * reads or writes its backing field directly. Every accessor is marked NoInlining, so the JIT
 * keeps it as a separate call.
 */
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Cell.WinCell.Base
{
    /// <summary>
    /// Equals and GetHashCode are not overridden, so two instances with the same three numbers are
    /// still different objects and different keys in a hash-based collection; ValueEquals is the
    /// by-value comparison.
    /// </summary>
    public class CellSign
    {
        /// <summary>
        /// 列
        /// </summary>
        private int _col;
        /// <summary>
        /// 行
        /// </summary>
        private int _row;
        /// <summary>
        /// 工作表索引
        /// </summary>
        private int _sheet;

        /// <summary>
        /// Compares all three coordinates. pos must not be null, since its properties are read
        /// directly. For example, (2, 5, 0) matches another (2, 5, 0) but not (2, 5, 1).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ValueEquals(CellSign pos)
        {
            return Col == pos.Col && Row == pos.Row && Sheet == pos.Sheet;
        }

        /// <summary>
        /// Leaves Col, Row and Sheet at 0, so a default instance passes ValueEquals against new
        /// CellSign(0, 0, 0).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CellSign()
        {
        }

        /// <summary>
        /// Stores the arguments as given with no range check, so negative values are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CellSign(int col, int row, int sheet)
        {
            this.Col = col;
            this.Row = row;
            this.Sheet = sheet;
        }

        /// <summary>
        /// 列
        /// </summary>
        public int Col
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _col; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _col = value; }
        }

        public int Row
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _row; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _row = value; }
        }

        public int Sheet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _sheet; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _sheet = value; }
        }
    }

    public class CellSignExt
    {
        /// <summary>
        /// 获取或设置：关联目标单元格 - ID
        /// </summary>
        private int _id;
        /// <summary>
        /// 获取或设置：关联目标单元格 - 单元格变量(含表名)
        /// </summary>
        private string _cellVar;

        public int Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _id; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _id = value; }
        }

        public string CellVar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _cellVar; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _cellVar = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CellSignExt()
        {

        }
    }

    /// <summary>
    /// The constructor creates neither part, so Pos and CellExt stay null until assigned and must
    /// be checked before dereferencing.
    /// </summary>
    public class CellSignMapper
    {
        private CellSign _pos;
        private CellSignExt _cellExt;

        public CellSign Pos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pos; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _pos = value; }
        }

        public CellSignExt CellExt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _cellExt; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _cellExt = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CellSignMapper()
        {

        }
    }

    /// <summary>
    /// Same shape as CellSignMapper, but it carries the variable string directly instead of a
    /// CellSignExt, so there is no Id.
    /// </summary>
    public class CellSignMapperOnlyVar
    {
        private CellSign _pos;
        private string _cellVar;

        public CellSign Pos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pos; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _pos = value; }
        }

        public string CellVar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _cellVar; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _cellVar = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CellSignMapperOnlyVar()
        {
        }
    }
}
