using System;
using System.Collections.Generic;
using VeldeVo.ZL.Bussiness.CellDataOper;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class ConcreteJudgeTests
    {
        static ConcreteJudgeTests()
        {
            // The program's start registers this map (EntitiesModelProFile): without a user ini the
            // judge takes the evaluation defaults through it.
            AutoMapper.Mapper.Initialize(cfg => cfg.CreateMap<EvaluateSummaryConfig, IniEvaluateSummaryConfig>());
        }

        private static string MortarPack(params string[] values)
        {
            var cells = new Dictionary<string, Tuple<CellSign, string>>
            {
                { "grade", Tuple.Create(new CellSign(1, 1, 0), "M10") },
                { "avg", Tuple.Create(new CellSign(2, 10, 0), "") },
                { "min", Tuple.Create(new CellSign(3, 10, 0), "") },
                { "f11", Tuple.Create(new CellSign(4, 10, 0), "") },
                { "f085", Tuple.Create(new CellSign(5, 10, 0), "") },
                { "sym1", Tuple.Create(new CellSign(6, 10, 0), "") },
                { "sym2", Tuple.Create(new CellSign(7, 10, 0), "") },
                { "result", Tuple.Create(new CellSign(8, 10, 0), "old") },
            };
            for (int i = 0; i < values.Length; i++)
            {
                cells.Add("d" + i, Tuple.Create(new CellSign(2, 3 + i, 0), values[i]));
            }
            string dir = TestFiles.NewDir();
            string pack = CellPack.Create(TestFiles.NewSheetFile(dir, cells));
            var data = new List<string>();
            for (int i = 0; i < values.Length; i++) data.Add("d" + i);
            TestFiles.AddPreConfigs(pack,
                Tuple.Create("混凝土浇筑-拌合站", new string[0]),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_STRENGTH_LEVEL, new[] { "grade" }),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_AVERAGEMF2, new[] { "avg" }),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_MINF2, new[] { "min" }),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_11F, new[] { "f11" }),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_085F, new[] { "f085" }),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_JUDGE_SYMBOL1, new[] { "sym1" }),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_JUDGE_SYMBOL2, new[] { "sym2" }),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_JUDGERESULT, new[] { "result" }),
                Tuple.Create(LibConstant.STR_PRE_SYMBOL_MORTAR_Datas, data.ToArray()));
            return pack;
        }

        private static IPMCell Judge(string packFile)
        {
            var pack = new CellPack();
            var sheet = new PMCell();
            pack.Open(packFile, sheet);
            new ConcreteJudgeOper(pack).ConcreteJudge();
            return sheet;
        }

        [Fact]
        public void MortarBatch_WritesAverageMinimumAndVerdict()
        {
            var sheet = Judge(MortarPack("12", "11.5", "10.5"));
            Assert.Equal("11.33", sheet.GetCellString(new CellSign(2, 10, 0)));
            Assert.Equal("10.50", sheet.GetCellString(new CellSign(3, 10, 0)));
            Assert.Equal("11.00", sheet.GetCellString(new CellSign(4, 10, 0)));
            Assert.Equal(LibConstant.STR_COMM_SIGN_GREATER, sheet.GetCellString(new CellSign(6, 10, 0)));
            Assert.Equal(LibConstant.STR_COMM_EVALUATE_GG, sheet.GetCellString(new CellSign(8, 10, 0)));
        }

        [Fact]
        public void MortarBatch_WithALowAverage_Fails()
        {
            var sheet = Judge(MortarPack("10", "10.5", "11"));
            Assert.Equal(LibConstant.STR_COMM_SIGN_LESS, sheet.GetCellString(new CellSign(6, 10, 0)));
            Assert.Equal(LibConstant.STR_COMM_EVALUATE_BUGG, sheet.GetCellString(new CellSign(8, 10, 0)));
        }
    }
}
