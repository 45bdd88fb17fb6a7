using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.Bussiness.CellDataOper;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.DBSqlite.DbContexts.CellConfig;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Pack;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class VarConfigTests
    {
        /// <summary>
        /// The variables dialog of the learning data (CellLearningDataOper) saves the values the user
        /// entered through CellConfigOper.UpdateVarConfig into the sheet's cell configuration; numbers
        /// are stored, other text is skipped.
        /// </summary>
        [Fact]
        public void EnteredNumbers_AreStoredInTheCellConfiguration()
        {
            string packFile = CellPack.Create(TestFiles.NewSheetFile(TestFiles.NewDir(), new Dictionary<string, Tuple<CellSign, string>>()));
            var pack = new CellPack();
            pack.Open(packFile, new PMCell());
            using (var db = new CellConfigDbContext(pack.CellConfig.DbFile))
            {
                db.VarConfigMge.Add(new DbVarConfig { Id = 1, VarName = "a", VarValue = "1" });
                db.VarConfigMge.Add(new DbVarConfig { Id = 2, VarName = "b", VarValue = "2" });
            }

            new CellConfigOper { _cellPack = pack }.UpdateVarConfig(new List<VarConfigModel>
            {
                new VarConfigModel { Id = 1, VarValue = "2.5" },
                new VarConfigModel { Id = 2, VarValue = "x" }
            });

            Assert.Equal(new[] { "2.5", "2" }, pack.CellConfig.GetVarConfigs().OrderBy(v => v.Id).Select(v => v.VarValue));
            pack.Dispose();
        }
    }
}
