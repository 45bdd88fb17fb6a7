using System;
using System.Collections.Generic;
using System.IO;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.DBSqlite.DbContexts.CellConfig;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Objects.Convert;

namespace VeldeVo.ZL.Bussiness.Tests
{
    internal static class TestFiles
    {
        internal static string NewDir()
        {
            var dir = Path.Combine(Path.GetDirectoryName(VeldeVo.ZL.DBSqlite.Tests.TestDb.NewFile()), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// A sheet in the spreadsheet's own format, with the given cells named and filled.
        /// </summary>
        internal static string NewSheetFile(string dir, Dictionary<string, Tuple<CellSign, string>> cells)
        {
            var cell = new PMCell();
            using (var stream = new MemoryStream())
            {
                cell.New(stream);
                cell.LoadData(stream.ToArray());
            }
            foreach (var c in cells)
            {
                string name = c.Key;
                cell.DefineCellVar(c.Value.Item1, ref name);
                cell.SetCellString(c.Value.Item1, c.Value.Item2);
            }
            string file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".cll");
            cell.Save(file);
            return file;
        }

        /// <summary>
        /// Writes pre-configs into the cell configuration that travels inside the pack file.
        /// </summary>
        internal static void AddPreConfigs(string packFile, params Tuple<string, string[]>[] items)
        {
            var pack = new CellPack();
            pack.Open(packFile, new PMCell());
            using (var db = new CellConfigDbContext(pack.CellConfig.DbFile))
            {
                int id = 1;
                foreach (var item in items)
                {
                    var signs = new List<CellSignExt>();
                    foreach (var name in item.Item2)
                    {
                        signs.Add(new CellSignExt { CellVar = name });
                    }
                    db.PreConfigMge.Add(new DbPreConfig { Id = id++, ItemName = item.Item1, CellSigns = Converter<List<CellSignExt>>.JsonSerialize(signs) });
                }
            }
            pack.Save();
            pack.Dispose();
        }
    }
}
