using System;
using System.Collections.Generic;
using VeldeVo.ZL.Bussiness.CellDataOper;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Library;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class MortarVerdictTests
    {
        static MortarVerdictTests()
        {
            // ConcreteJudgeTests registers the map the program's start registers (once per process).
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ConcreteJudgeTests).TypeHandle);
        }

        /// <summary>
        /// A mortar sheet whose template has no verdict cell is still judged: the average is written.
        /// </summary>
        [Fact]
        public void MortarBatch_WithoutAVerdictCell_WritesTheAverage()
        {
            var cells = new Dictionary<string, Tuple<CellSign, string>>
            {
                { "grade", Tuple.Create(new CellSign(1, 1, 0), "M10") },
                { "avg", Tuple.Create(new CellSign(2, 10, 0), "") },
                { "d0", Tuple.Create(new CellSign(2, 3, 0), "12") },
            };
            string pack = CellPack.Create(TestFiles.NewSheetFile(TestFiles.NewDir(), cells));
            TestFiles.AddPreConfigs(pack,
                Tuple.Create("混凝土浇筑-拌合站", new string[0]),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_STRENGTH_LEVEL, new[] { "grade" }),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_AVERAGEMF2, new[] { "avg" }),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_Datas, new[] { "d0" }));

            var cellPack = new CellPack();
            var sheet = new PMCell();
            cellPack.Open(pack, sheet);
            new ConcreteJudgeOper(cellPack).ConcreteJudge();
            Assert.Equal("12.00", sheet.GetCellString(new CellSign(2, 10, 0)));
        }
    }
}
