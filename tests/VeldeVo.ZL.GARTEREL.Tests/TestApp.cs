using System.IO;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.GARTEREL.Bussiness;

namespace VeldeVo.ZL.GARTEREL.Tests
{
    /// <summary>
    /// What the program's start (App_OnStartup) does before any job, once per test run: the
    /// AutoMapper profile, and the folder of the system database (node types come from it).
    /// </summary>
    internal static class TestApp
    {
        static TestApp()
        {
            AutoMapperInitialize.Initialize();
            Directory.CreateDirectory(Path.GetDirectoryName(Variable.SystemDbFile));
        }

        internal static void Start()
        {
        }
    }
}
