using System;
using System.Collections.Generic;
using VeldeVo.ZL.Bussiness.CellDataOper.JudgeCellOper;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.DBSqlite.DbContexts.CellConfig;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Service.Configuration.UserConfigService;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class OriginalDataJudgeTests
    {
        // The evaluation defaults are taken through the map ConcreteJudgeTests registers.
        static OriginalDataJudgeTests() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ConcreteJudgeTests).TypeHandle);

        [Fact]
        public void ReadingsInsideTheirRange_AreJudgedPassed()
        {
            var cells = new Dictionary<string, Tuple<CellSign, string>>
            {
                { "res", Tuple.Create(new CellSign(1, 1, 0), "") },
                { "deg", Tuple.Create(new CellSign(2, 1, 0), "") },
                { "rec", Tuple.Create(new CellSign(3, 3, 0), "5") },
            };
            string packFile = CellPack.Create(TestFiles.NewSheetFile(TestFiles.NewDir(), cells));
            TestFiles.AddPreConfigs(packFile, Tuple.Create("前置（成绩）", new[] { "res" }), Tuple.Create("前置（等级）", new[] { "deg" }));
            var pack = new CellPack();
            pack.Open(packFile, new PMCell());
            pack.Container.DoSetSheetLabel(0, "原始记录");
            pack.Container.SetCellNote(new CellSign(3, 3, 0), "{\"TotalCount\":1,\"CurRowCount\":1,\"GBExpress\":\"x<=10;0.8;1\"}");

            var config = EvaluateConfigService.Current.Config;
            string range = config.EvaluateResultRange;
            config.EvaluateResultRange = ScoreConfigService.last10;
            try
            {
                new NewGBJudge { _cellPack = pack }.JudgeCell(new JudgeCellMessage { OriginStartCell = 3, OriginEndCell = 3, OriginalColRecord = 3 }, true);
            }
            finally
            {
                config.EvaluateResultRange = range;
            }
            Assert.Equal("合格", pack.Container.GetCellString(new CellSign(1, 1, 0)));
            Assert.Equal("合格", pack.Container.GetCellString(new CellSign(2, 1, 0)));
            pack.Dispose();
        }

        /// <summary>
        /// The aeration judge (standard Sample_GY_2014) with the range that runs both of its blocks:
        /// each pipe temperature goes to the cell of its own pre-config.
        /// </summary>
        [Fact]
        public void AerationTemperatures_AreWrittenToTheirOwnCells()
        {
            var pack = OpenAerationPack(Tuple.Create("4号曝气进气管温度", new[] { "in" }), Tuple.Create("4号曝气出气管温度", new[] { "out" }));
            JudgeAeration(pack, "打点+判定");
            Assert.Equal("20", pack.Container.GetCellString(new CellSign(1, 1, 0)));
            Assert.Equal("35", pack.Container.GetCellString(new CellSign(2, 1, 0)));
            pack.Dispose();
        }

        /// <summary>
        /// The range that runs only the inlet block: the inlet cell gets the inlet temperature and
        /// the message reports it; the outlet cell is left alone.
        /// </summary>
        [Fact]
        public void InletOnlyRange_FillsTheInletCellFromTheInletConfig()
        {
            var pack = OpenAerationPack(Tuple.Create("4号曝气进气管温度", new[] { "in" }), Tuple.Create("4号曝气出气管温度", new[] { "out" }));
            var msgs = JudgeAeration(pack, "抽检+判定");
            Assert.Equal(new[] { "设置进气管单元格值成功,温度值:20" }, msgs);
            Assert.Equal("20", pack.Container.GetCellString(new CellSign(1, 1, 0)));
            Assert.Equal("", pack.Container.GetCellString(new CellSign(2, 1, 0)));
            pack.Dispose();
        }

        /// <summary>
        /// With the outlet preset not configured, only the inlet block reports; judging does not throw.
        /// </summary>
        [Fact]
        public void MissingOutletPreset_JudgesTheInletAlone()
        {
            var pack = OpenAerationPack(Tuple.Create("4号曝气进气管温度", new[] { "in" }));
            var msgs = JudgeAeration(pack, "打点+判定");
            Assert.Equal(new[] { "设置进气管单元格值成功,温度值:20" }, msgs);
            Assert.Equal("20", pack.Container.GetCellString(new CellSign(1, 1, 0)));
            pack.Dispose();
        }

        // A pack with cells "in" (1,1) and "out" (2,1) and the given presets; the first preset's
        // data is 20, the others' 35.
        private static CellPack OpenAerationPack(params Tuple<string, string[]>[] presets)
        {
            var cells = new Dictionary<string, Tuple<CellSign, string>>
            {
                { "in", Tuple.Create(new CellSign(1, 1, 0), "") },
                { "out", Tuple.Create(new CellSign(2, 1, 0), "") },
            };
            string packFile = CellPack.Create(TestFiles.NewSheetFile(TestFiles.NewDir(), cells));
            TestFiles.AddPreConfigs(packFile, presets);
            var pack = new CellPack();
            pack.Open(packFile, new PMCell());
            using (var db = new CellConfigDbContext(pack.CellConfig.DbFile))
            {
                foreach (var item in db.PreConfigMge.Get(m => true))
                {
                    item.CellDatas = Converter<List<CellDataExt>>.JsonSerialize(new List<CellDataExt> { new CellDataExt { TypeId = 0, Value = item.Id == 1 ? "20" : "35" } });
                    db.PreConfigMge.Update(item);
                }
            }
            return pack;
        }

        private static List<string> JudgeAeration(CellPack pack, string range)
        {
            var config = EvaluateConfigService.Current.Config;
            string old = config.EvaluateResultRange;
            config.EvaluateResultRange = range;
            try
            {
                return (List<string>)new AerationJudge { _cellPack = pack }.JudgeCell(new JudgeCellMessage(), true).Data;
            }
            finally
            {
                config.EvaluateResultRange = old;
            }
        }
    }
}
