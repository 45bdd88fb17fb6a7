namespace VeldeVo.ZL.Entity
{
    /// <summary>
    /// Settings shared by the pack (database) files.
    /// </summary>
    public static class ZLWork3_PackGlobal
    {
        /// <summary>
        /// Password of the SQLite files opened through DbHelper. None: the SQLite library used
        /// here has no encryption, so the files are plain.
        /// </summary>
        public const string CONST_SQLITE_PASSWORD = null;
    }

    /// <summary>
    /// ADO.NET provider invariant names.
    /// </summary>
    public static class DbProviderNames
    {
        public const string Sqlite = "System.Data.SQLite";
    }
}
