using System;
using System.Collections.Generic;
using System.IO;
using VeldeVo.ZL.Bussiness.PDFCreator;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.GARTEREL.Pack;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class PdfExportTests
    {
        /// <summary>
        /// ProjectRightKeyViewModel's PDF export of the open sheet: every page goes to the PDF printer
        /// (the PDF file itself is written by the printer driver, absent here).
        /// </summary>
        [Fact]
        public void ExportSheet_AsTheNodeMenuCallsIt_PrintsToThePdfPrinter()
        {
            string dir = TestFiles.NewDir();
            var cells = new Dictionary<string, Tuple<CellSign, string>> { { "name", Tuple.Create(new CellSign(2, 2, 0), "一号楼") } };
            var oper = new CellOper(new PMCell());
            oper.Open(CellPack.Create(TestFiles.NewSheetFile(dir, cells)));

            Assert.True(new DebenuPDFCreator(false).PrintCell(Path.Combine(dir, "一号楼.pdf"), oper));
        }
    }
}
