/*
 * Data holders for print settings. PrintMargin keeps four integer margins, and
 * PrintHeaderAndFooterFont a font name, size and style. PrintSet gathers the printer, paper,
 * orientation, order, a count, six header and footer texts and four flags. PrintPageNumSet pairs a
 * page-number setting with a sheet-range string. These classes only store values and never
 * validate, convert or apply them; of their constructors, only PrintHeaderAndFooterFont's fills in
 * defaults.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Cell.WinCell.Base
{
    /// <summary>
    /// The margins are whole numbers, so a value such as 1.5 cannot be held, and nothing stops
    /// negative numbers.
    /// </summary>
    public class PrintMargin
    {
        private int _left;
        private int _top;
        /// <summary>
        /// 厘米
        /// </summary>
        private int _right;
        private int _bottom;

        /// <summary>
        /// 厘米
        /// </summary>
        public int Left
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _left; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _left = value; }
        }

        /// <summary>
        /// 厘米
        /// </summary>
        public int Top
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _top; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _top = value; }
        }

        /// <summary>
        /// 厘米
        /// </summary>
        public int Right
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _right; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _right = value; }
        }

        /// <summary>
        /// 厘米
        /// </summary>
        public int Bottom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bottom; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _bottom = value; }
        }

        /// <summary>
        /// All four margins start at 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrintMargin()
        {
        }

    }

    /// <summary>
    /// Holds the parts of a font as plain values; building a drawing font from them is left to the
    /// caller.
    /// </summary>
    public class PrintHeaderAndFooterFont
    {
        private string _fontName;
        /// <summary>
        /// Size is a float, so fractional sizes such as 10.5 are kept.
        /// </summary>
        private float _fontSize;
        /// <summary>
        /// The style is an int rather than an enum, and the 0 set by the constructor is the only
        /// value assigned here.
        /// </summary>
        private int _fontStyle;

        /// <summary>
        /// Defaults are the font name 宋体, size 10 and style 0, so a new instance already carries a
        /// complete font description.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrintHeaderAndFooterFont()
        {
            this.FontName = "宋体";
            this.FontSize = 10;
            this.FontStyle = 0;
        }

        public string FontName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _fontName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _fontName = value; }
        }

        public float FontSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _fontSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _fontSize = value; }
        }

        public int FontStyle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _fontStyle; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _fontStyle = value; }
        }
    }

    /// <summary>
    /// Groups the settings for one print job. The constructor is empty, so Margin, Font and all
    /// strings are null, PrintCount is 0, all four flags are false, and PageOrient and PrintOrder
    /// hold their default values until set.
    /// </summary>
    public class PrintSet
    {
        private string _printer;
        private PrintPageOrient _pageOrient;
        private PrintMargin _margin;
        private PrintHeaderAndFooterFont _font;

        /// <summary>
        /// Six independent texts fill the left, middle and right slots of the header and footer;
        /// null and empty strings are stored as given.
        /// </summary>
        private string _leftHeader;
        private string _middleHeader;
        private string _rightHeader;
        private string _leftFooter;
        private string _middleFooter;
        private string _rightFooter;

        /// <summary>
        /// PrintPaperWidth and PrintPaperHeight are separate ints with no link to PrintPaper inside
        /// this class, so changing one leaves the others as they were.
        /// </summary>
        private string _printPaper;
        private int _printPaperWidth;
        private int _printPaperHeight;

        private PrintOrder _printOrder;
        /// <summary>
        /// Starts at 0 and accepts any int, including zero or negative values.
        /// </summary>
        private int _printCount;

        private bool _isTD;
        private bool _printEleSign;

        /// <summary>
        /// These flags are stored apart from Margin and the header and footer texts; each changes
        /// only when its own setter is called, so setting Margin leaves MarginValid as it was.
        /// </summary>
        private bool _marginValid;
        private bool _headerAndFooterValid;

        public string Printer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _printer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _printer = value; }
        }

        public PrintPageOrient PageOrient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pageOrient; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _pageOrient = value; }
        }

        /// <summary>
        /// Returns the stored reference itself, so changing a margin through it changes this
        /// PrintSet's settings too; the same holds for Font.
        /// </summary>
        public PrintMargin Margin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _margin; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _margin = value; }
        }

        public PrintHeaderAndFooterFont Font
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _font; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _font = value; }
        }

        public string LeftHeader
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _leftHeader; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _leftHeader = value; }
        }

        public string MiddleHeader
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _middleHeader; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _middleHeader = value; }
        }

        public string RightHeader
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _rightHeader; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _rightHeader = value; }
        }

        public string LeftFooter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _leftFooter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _leftFooter = value; }
        }

        public string MiddleFooter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _middleFooter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _middleFooter = value; }
        }

        public string RightFooter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _rightFooter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _rightFooter = value; }
        }
    
        public string PrintPaper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _printPaper; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _printPaper = value; }
        }

        public int PrintPaperWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _printPaperWidth; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _printPaperWidth = value; }
        }

        public int PrintPaperHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _printPaperHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _printPaperHeight = value; }
        }

        public PrintOrder PrintOrder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _printOrder; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _printOrder = value; }
        }

        public int PrintCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _printCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _printCount = value; }
        }

        public bool IsTD
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isTD; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isTD = value; }
        }

        public bool PrintEleSign
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _printEleSign; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _printEleSign = value; }
        }

        public bool MarginValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _marginValid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _marginValid = value; }
        }

        public bool HeaderAndFooterValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _headerAndFooterValid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _headerAndFooterValid = value; }
        }

        /// <summary>
        /// Nothing is allocated here, so Margin and Font must be assigned before their members are
        /// read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrintSet()
        {
        }
    }

    /// <summary>
    /// The sheet-range string is stored as given and is not parsed or checked in this class.
    /// </summary>
    public class PrintPageNumSet
    {
        private PrintPageNum _num;
        private string _sheetRange;

        public PrintPageNum PrintPageNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _num; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _num = value; }
        }

        public string PrintSheetRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _sheetRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _sheetRange = value; }
        }

        /// <summary>
        /// PrintPageNumber starts at default(PrintPageNum), and PrintSheetRange starts as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrintPageNumSet()
        {

        }
    }
}
