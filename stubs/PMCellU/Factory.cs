// Stand-in for the CELL50 spreadsheet (PMCellU): creates workbooks, with or without the control that shows them.
using System.Windows.Forms;
using PMCellU.Interface;
using PMCellU.UIControl;

namespace PMCellU.PMCellU
{
    public static class PMCellUFactory
    {
        /// <summary>A workbook without a window (used for copies, new files and conversions).</summary>
        public static void CreatePMCell(out IPMCellU cell, out IPMCellUEvent cellEvent)
        {
            var book = new PMCellUWorkbook();
            cell = book;
            cellEvent = book;
        }

        /// <summary>A workbook shown by a control that fills the parent.</summary>
        public static void CreateAxPMCell(out IPMCellU cell, out IAxPMCellUEvent cellEvent, Control parent)
        {
            var book = new PMCellUWorkbook();
            var control = new AxPMCellU(book) { Dock = DockStyle.Fill };
            parent?.Controls.Add(control);
            cell = book;
            cellEvent = book;
        }
    }
}

namespace PMCellU.UIControl
{
    /// <summary>The window of a workbook: it draws nothing and turns mouse clicks into the cell events.</summary>
    public class AxPMCellU : Control
    {
        private readonly PMCellU.PMCellUWorkbook _book;

        public AxPMCellU(PMCellU.PMCellUWorkbook book)
        {
            _book = book;
            book.Host = this;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            _book.RaiseClick(e.X, e.Y, e.Button == MouseButtons.Right, false);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            _book.RaiseClick(e.X, e.Y, false, true);
        }
    }
}
