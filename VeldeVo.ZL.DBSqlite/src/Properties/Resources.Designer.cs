namespace VeldeVo.ZL.DBSqlite.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("VeldeVo.ZL.DBSqlite.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// TableName of the sync records kept for node changes.
        /// </summary>
        internal static string ProjectDbContext_SyncDataTableName => ResourceManager.GetString("ProjectDbContext_SyncDataTableName", Culture);
    }
}
