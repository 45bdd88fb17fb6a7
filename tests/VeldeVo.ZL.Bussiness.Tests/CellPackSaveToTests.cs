using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.DBSqlite.DbContexts.CellConfig;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.GARTEREL.Pack;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class CellPackSaveToTests
    {
        /// <summary>
        /// Saving an opened pack under a new name (CellPack.SaveTo) packs the configuration
        /// extracted from the opened pack, so the new file opens with it.
        /// </summary>
        [Fact]
        public void SaveTo_NewFile_KeepsTheCellConfiguration()
        {
            string dir = TestFiles.NewDir();
            string packFile = CellPack.Create(TestFiles.NewSheetFile(dir, new Dictionary<string, Tuple<CellSign, string>>()));
            var pack = new CellPack();
            pack.Open(packFile, new PMCell());
            using (var db = new CellConfigDbContext(pack.CellConfig.DbFile))
            {
                db.VarConfigMge.Add(new DbVarConfig { Id = 1, VarName = "a", VarValue = "1" });
            }
            string copy = Path.Combine(dir, "copy.zps");
            Assert.True(pack.SaveTo(copy));
            pack.Dispose();

            var reopened = new CellPack();
            reopened.Open(copy, new PMCell());
            Assert.Equal(new[] { "a" }, reopened.CellConfig.GetVarConfigs().Select(v => v.VarName));
            reopened.Dispose();
        }
    }
}
