using System;
using System.Collections.Generic;
using System.IO;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    /// <summary>
    /// The steps of DocumentViewModel.ShowAerationBuildOriginalView (merge mode) on a record form.
    /// </summary>
    public class OriginalRecordTests
    {
        static OriginalRecordTests()
        {
            // The view copies the document into a cell resolved by name, as the app registers it.
            AopClassBuilder.GetInstance().RegisterTypeAsImplement<PMCell, IPMCell>("ZL");
            AopClassBuilder.GetInstance().Build();
        }

        private static CellOper OpenForm(bool withLayout)
        {
            var cells = new Dictionary<string, Tuple<CellSign, string>>
            {
                { "name", Tuple.Create(new CellSign(2, 2, 0), "一号楼") },
                { "num", Tuple.Create(new CellSign(1, 4, 0), "编号") },
                { "pro", Tuple.Create(new CellSign(2, 4, 0), "检查项目") },
                { "pos", Tuple.Create(new CellSign(3, 4, 0), "检查部位") },
                { "rec", Tuple.Create(new CellSign(4, 4, 0), "实测记录") },
                { "rem", Tuple.Create(new CellSign(14, 4, 0), "备注") },
                { "first", Tuple.Create(new CellSign(1, 5, 0), "") },
                { "last", Tuple.Create(new CellSign(1, 14, 0), "") },
                { "who", Tuple.Create(new CellSign(3, 16, 0), "") },
            };
            string dir = TestFiles.NewDir();
            string pack = CellPack.Create(TestFiles.NewSheetFile(dir, cells));
            if (withLayout)
            {
                TestFiles.AddPreConfigs(pack,
                    Tuple.Create("原件起始行", new[] { "first" }),
                    Tuple.Create("原件截止行", new[] { "last" }),
                    Tuple.Create("原件编号", new[] { "num" }),
                    Tuple.Create("原件检查项目", new[] { "pro" }),
                    Tuple.Create("原件检查部位", new[] { "pos" }),
                    Tuple.Create("部分（原始记录表）", new[] { "rec" }),
                    Tuple.Create("原件备注", new[] { "rem" }),
                    Tuple.Create("原件交表人", new[] { "who" }),
                    Tuple.Create(nameof(OriginalViewDto.ProjectName), new[] { "name" }));
            }
            var oper = new CellOper(new PMCell());
            oper.Open(pack);
            return oper;
        }

        [Fact]
        public void BuildOriginalRecord_WritesTheRecordPageAfterTheBaseInfoSheet()
        {
            CellOper oper = OpenForm(true);
            var dto = new OriginalViewDto();
            OriginalCellOper view = oper.PmPack.ViewData(dto, -1);
            string file = Path.GetTempFileName();
            oper.SaveAsFile(file);
            Assert.True(oper.AddOriginalSheet(file, 1));
            oper.PmPack.SetActiveSheet(oper.PmPack.InfoStartSheet);
            Assert.True(view.IntegrationBuildBaseInfo(true));
            oper.PmPack.UpdataCellPack();
            Assert.Equal(1, oper.PmPack.OriginalRecordPage);
            Assert.Equal("一号楼", dto.ProjectName);
            Assert.Equal(2, dto.ProjectRow);

            // BuildOriginalSheet: the copy is the continuation page template.
            view.DoSetSheetLabel(0, "(续页用)");
            view.SaveAsFile(file);
            Assert.True(oper.AddOriginalSheet(file, 1));
            view.CloseFile();
            File.Delete(file);

            view.PmPack.SheetIndex = 2;
            int row = view.COriginCellPositionStartRowIndex;
            view.InsertOriginalMarkInfo(view.COriginCellNumColumn, row, "1");
            view.InsertDataSubitem(view.COriginCellProColumn, row, "轴线位置");
            view.InsertPositionInfo(view.COriginCellPositionColumn, view.COriginCellRecordColumn, row, "1轴", "3", true);
            view.InsertContinueOriginalMarkInfo(view.COriginCellNumColumn, view.COriginCellProColumn, row + 1, "5");
            CellSign who = CellHelper.GetCellPos(view.COriginCellPositionHandinPeopleSign);
            view.CellSetString(who.Col, who.Row, "张三");

            IPMCell sheet = oper.PmCell;
            Assert.Equal(3, sheet.GetTotalSheets());
            Assert.Equal("轴线位置", sheet.GetCellString(new CellSign(2, 5, 2)));
            Assert.Equal("1轴", sheet.GetCellString(new CellSign(3, 5, 2)));
            Assert.True(sheet.IsRangeCellCol(new CellSign(4, 5, 2)));
            Assert.Equal("3", sheet.GetCellString(new CellSign(4, 5, 2)));
            Assert.Equal("1", sheet.GetCellNote(new CellSign(1, 6, 2)));
            Assert.Equal("5", sheet.GetCellString(new CellSign(4, 6, 2)));
            Assert.Equal("张三", sheet.GetCellString(new CellSign(3, 16, 2)));
            Assert.Equal("", sheet.GetCellString(new CellSign(2, 5, 0)));
        }

        [Fact]
        public void FormWithoutRecordLayout_IsRefused()
        {
            CellOper oper = OpenForm(false);
            OriginalCellOper view = oper.PmPack.ViewData(null, -1);
            Assert.False(view.IntegrationBuildBaseInfo());
            Assert.Equal(0, oper.PmPack.OriginalRecordPage);
        }
    }
}
