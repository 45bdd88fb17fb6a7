using System;
using System.IO;

// Mono has no WPF. Entity Framework looks at every type of VeldeVo.ZL.Entity when it builds a
// model, and two of those types hold WPF values; these stand-ins let them load under Mono.
namespace System.Windows
{
    public enum Visibility { Visible, Hidden, Collapsed }
}

namespace System.Windows.Media
{
    public abstract class ImageSource { }
}

namespace VeldeVo.ZL.DBSqlite.Tests
{
    internal static class TestDb
    {
        static TestDb()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
                e.Name.StartsWith("PresentationCore,") ? typeof(TestDb).Assembly : null;
        }

        /// <summary>
        /// Path of a database file that does not exist yet, in a temp folder.
        /// </summary>
        internal static string NewFile()
        {
            var dir = Path.Combine(Path.GetTempPath(), "VeldeVo.ZL.DBSqlite.Tests");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, Guid.NewGuid().ToString("N") + ".db");
        }
    }
}
