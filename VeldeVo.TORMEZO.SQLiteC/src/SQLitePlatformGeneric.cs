/*
 * Bundles the generic SQLite API and reflection service as one ISQLitePlatform, both created once
 * in the constructor.
 */
namespace VeldeVo.TORMEZO.SQLiteC
{
    using VeldeVo.TORMEZO.SQLiteC.Interop;

    public class SQLitePlatformGeneric : ISQLitePlatform
    {
        public SQLitePlatformGeneric()
        {
            this.SQLiteApi = new SQLiteApiGeneric();
            this.ReflectionService = new ReflectionServiceGeneric();
        }

        public ISQLiteApi SQLiteApi { get; }

        public IReflectionService ReflectionService { get; }
    }
}
