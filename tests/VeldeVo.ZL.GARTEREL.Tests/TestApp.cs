using System.IO;
using VeldeVo.ZL.Cell.WinCell.AsposeExcel;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Cell.WinCell.Control;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.GARTEREL.Bussiness;

namespace VeldeVo.ZL.GARTEREL.Tests
{
    /// <summary>
    /// What the program's start (App_OnStartup) does before any job, once per test run: the
    /// AutoMapper profile, the spreadsheet registrations, and the folders of the system database (node types come from it), of the
    /// user config database and of the user files.
    /// </summary>
    internal static class TestApp
    {
        static TestApp()
        {
            // Entity types holding WPF values load through TestDb's stand-ins under Mono.
            VeldeVo.ZL.DBSqlite.Tests.TestDb.NewFile();
            AutoMapperInitialize.Initialize();
            // The spreadsheet names App.RegisterCells gives (App itself is a WPF class Mono can't load).
            var builder = AopClassBuilder.GetInstance();
            foreach (var name in new[] { "Default", "win", "WinCell", "PMCell", "PmCell", "RedCell", "ZL" })
            {
                builder.RegisterTypeAsImplement<PMCell, IPMCell>(name);
            }
            builder.RegisterTypeAsImplement<CellControl, IPMCell>("cell");
            builder.RegisterTypeAsImplement<PMAsposeExcelCell, IPMCell>(typeof(PMAsposeExcelCell).Name);
            builder.Build();
            Directory.CreateDirectory(Path.GetDirectoryName(Variable.SystemDbFile));
            Directory.CreateDirectory(Path.GetDirectoryName(Variable.UserConfigDbFile));
            Directory.CreateDirectory(Path.GetDirectoryName(Variable.OpenProjectHistoryFilePath));
        }

        internal static void Start()
        {
        }
    }
}
