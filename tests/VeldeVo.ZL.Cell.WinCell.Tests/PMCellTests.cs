using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using PMCellU.Interface;
using PMCellU.PMCellU;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Cell.WinCell.Events;
using Xunit;

namespace VeldeVo.ZL.Cell.WinCell.Tests
{
    public class PMCellTests
    {
        /// <summary>
        /// A sheet made by New (the default layout) and opened by LoadData, as a document is.
        /// </summary>
        private static PMCell NewSheet(PMCell cell = null)
        {
            cell = cell ?? new PMCell();
            using (var stream = new MemoryStream())
            {
                Assert.True(cell.New(stream));
                Assert.True(cell.LoadData(stream.ToArray()));
            }
            return cell;
        }

        [Fact]
        public void ValuesMergeAndRowInsert_ReadBackWhatWasWritten()
        {
            var cell = NewSheet();
            Assert.Equal(42, cell.GetRows(0));
            cell.SetCellString(new CellSign(2, 3, 0), "a");
            cell.SetCellString(new CellSign(2, 4, 0), "b");
            cell.MergeCell(0, 2, 3, 4, 3);

            int sc = 0, sr = 0, ec = 0, er = 0;
            Assert.Equal(1, cell.GetMergeRange(3, 3, ref sc, ref sr, ref ec, ref er));
            Assert.Equal(new[] { 2, 3, 4, 3 }, new[] { sc, sr, ec, er });
            Assert.True(cell.IsRangeCellCol(new CellSign(2, 3, 0)));
            // Only the top-left cell of a merge is a selected position.
            cell.LocationPositions(new List<CellSign> { new CellSign(3, 3, 0) });
            var selected = Assert.Single(cell.GetSelectedPositions());
            Assert.Equal(2, selected.Col);

            // A row goes in below the selected row: "b" moves from row 4 to row 5.
            cell.InsertRow();
            Assert.Equal(43, cell.GetRows(0));
            Assert.Equal("a", cell.GetCellString(new CellSign(2, 3, 0)));
            Assert.Equal("", cell.GetCellString(new CellSign(2, 4, 0)));
            Assert.Equal("b", cell.GetCellString(new CellSign(2, 5, 0)));
        }

        [Fact]
        public void SavedFile_LoadsWithNamesSheetsAndLocks()
        {
            var cell = NewSheet();
            string name = "width";
            Assert.True(cell.DefineCellVar(new CellSign(5, 6, 0), ref name));
            cell.SetCellString(new CellSign(5, 6, 0), "12");
            cell.LockCell(new CellSign(5, 7, 0), true);
            cell.AddOriginalSheet(1, "附页");
            cell.DoSetSheetLabel(1, "原始记录1");

            var file = Path.Combine(Path.GetTempPath(), "pmcell-" + System.Guid.NewGuid() + ".cll");
            Assert.True(cell.Save(file));
            var loaded = new PMCell();
            Assert.True(loaded.LoadData(File.ReadAllBytes(file)));
            File.Delete(file);

            var pos = loaded.GetCellPos("width");
            Assert.Equal(new[] { 5, 6, 0 }, new[] { pos.Col, pos.Row, pos.Sheet });
            Assert.Equal("12", loaded.GetCellString(pos));
            Assert.Equal(-1, loaded.GetCellPos("height").Col);
            Assert.Equal(2, loaded.GetTotalSheets());
            Assert.True(loaded.CheckOriginalSheet());
            Assert.Equal(1, loaded.GetStartOriginIndex());
            Assert.True(loaded.IsLocked(5, 7, 0));
            Assert.DoesNotContain(loaded.GetCellContent().Keys, k => k.Col == 5 && k.Row == 7);

            loaded.DeleteOriginalSheet();
            Assert.Equal(1, loaded.GetTotalSheets());
            Assert.False(loaded.CheckOriginalSheet());
        }

        [Fact]
        public void CopySheetToFile_WritesTheRequestedSheet()
        {
            var cell = NewSheet();
            cell.AddOriginalSheet(1, "附页");
            cell.SetCellString(new CellSign(2, 3, 1), "second");

            var file = Path.Combine(Path.GetTempPath(), "pmcell-" + System.Guid.NewGuid() + ".cll");
            Assert.True(cell.CopySheetToFile(file, 1, 0));
            var copy = new PMCell();
            Assert.True(copy.LoadData(File.ReadAllBytes(file)));
            File.Delete(file);
            Assert.Equal(1, copy.GetTotalSheets());
            Assert.Equal("second", copy.GetCellString(new CellSign(2, 3, 0)));
        }

        [Fact]
        public void RightClick_GivesTheMenuTheClickedColumnAndRow()
        {
            var parent = new Panel();
            var cell = NewSheet(new PMCell(parent));
            CellRClickEventArgs args = null;
            cell.OnCellRClickMenu += (s, e) => args = e;
            // Columns are 30 wide and rows 26 high: (75, 140) lies in column 2, row 5.
            typeof(System.Windows.Forms.Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(parent.Controls[0], new object[] { new MouseEventArgs(MouseButtons.Right, 1, 75, 140, 0) });
            Assert.Equal(new[] { 2, 5 }, new[] { args.Col, args.Row });
        }

        [Fact]
        public void AdaptPrintPage_EndsOnASheetThatNeverSpillsToASecondPage()
        {
            // A sheet with no rows or columns prints on one page at any scale.
            PMCellUFactory.CreatePMCell(out IPMCellU workbook, out IPMCellUEvent events);
            workbook.SetRows(0, 0);
            workbook.SetCols(0, 0);
            var cell = new PMCell(workbook);
            var fit = Task.Run(() => cell.AdaptPrintPage());
            Assert.True(fit.Wait(10000));
            Assert.True(fit.Result);
            // The last scale set is the last one below the cap that still fitted.
            Assert.InRange(workbook.PrintGetScale(), 9.8, 10.0);
        }
    }
}
