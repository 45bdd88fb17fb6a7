using System;
using System.Collections.Generic;
using VeldeVo.ZL.Bussiness.CellDataOper;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.DBSqlite.DbContexts.CellConfig;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class AerationConfigTests
    {
        /// <summary>
        /// A matched item on row 3 fills its row: second and third data get the count, and the
        /// detection limit cell gets the sum of the row's three data.
        /// </summary>
        [Fact]
        public void MatchedItem_FillsTheDetectionLimitOfItsRow()
        {
            var cells = new Dictionary<string, Tuple<CellSign, string>>
            {
                { "first", Tuple.Create(new CellSign(1, 1, 0), "") },
                { "second", Tuple.Create(new CellSign(2, 1, 0), "") },
                { "third", Tuple.Create(new CellSign(3, 1, 0), "") },
                { "limit", Tuple.Create(new CellSign(4, 1, 0), "") },
                { "acc", Tuple.Create(new CellSign(5, 3, 0), "") },
            };
            string packFile = CellPack.Create(TestFiles.NewSheetFile(TestFiles.NewDir(), cells));
            TestFiles.AddPreConfigs(packFile, Tuple.Create("FirstTarget", new[] { "first" }), Tuple.Create("SecondTarget", new[] { "second" }),
                Tuple.Create("ThirdTarget", new[] { "third" }), Tuple.Create("AbsoluteDetectionLimit", new[] { "limit" }));
            var pack = new CellPack();
            pack.Open(packFile, new PMCell());
            string formulaId = Guid.NewGuid().ToString();
            using (var db = new CellConfigDbContext(pack.CellConfig.DbFile))
            {
                db.AssConfigMge.Add(new DbAssConfig { Id = 1, AcceptObject = "[\"acc\"]", CapacityEXP = formulaId, GBAssSet = "a;0.05;b", ProjectType = 4 });
            }
            string packId = Guid.NewGuid().ToString();
            TemplateFormulaManager.AddTemplateFormulaCache(packId, new[] { new DbTemplateFormula { Id = formulaId, FormulaName = "n1", Formula = "{\"VARNAME2\":\"%n1\"}" } });

            new AerationConfigOper(pack).FillMainData(packId, new List<FormulaNoteDto> { new FormulaNoteDto { Name = "n1", Count = 5 } }, true);

            Assert.Equal("5", pack.Container.GetCellString(new CellSign(2, 3, 0)));
            Assert.Equal("5", pack.Container.GetCellString(new CellSign(3, 3, 0)));
            Assert.Equal("10", pack.Container.GetCellString(new CellSign(4, 3, 0)));
            pack.Dispose();
        }
    }
}
