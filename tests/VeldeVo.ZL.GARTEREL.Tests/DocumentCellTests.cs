using System.IO;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.GARTEREL.Pack;
using Xunit;

namespace VeldeVo.ZL.GARTEREL.Tests
{
    public class DocumentCellTests
    {
        static DocumentCellTests()
        {
            TestApp.Start();
        }

        /// <summary>
        /// The document view (DocumentViewModel.GetCellBrowser) resolves "cell" and hosts it as a
        /// WinForms control; the CellOper it builds on that cell opens a table's pack and shows its
        /// sheet.
        /// </summary>
        [Fact]
        public void DocumentCell_IsAControl_ThatOpensATablesSheet()
        {
            string sheet = Path.Combine(Path.GetDirectoryName(VeldeVo.ZL.DBSqlite.Tests.TestDb.NewFile()), System.Guid.NewGuid().ToString("N") + ".cll");
            var source = new PMCell();
            using (var stream = new MemoryStream())
            {
                source.New(stream);
                source.LoadData(stream.ToArray());
            }
            source.SetCellString(new CellSign(2, 3, 0), "一号楼");
            source.Save(sheet);
            string pack = CellPack.Create(sheet);

            IPMCell cell = AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("cell");
            Assert.IsAssignableFrom<System.Windows.Forms.Control>(cell);
            var cellOper = new CellOper(cell);
            cellOper.Open(pack);
            Assert.Equal("一号楼", cell.GetCellString(new CellSign(2, 3, 0)));
        }
    }
}
