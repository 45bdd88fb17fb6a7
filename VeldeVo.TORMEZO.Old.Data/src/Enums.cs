namespace VeldeVo.TORMEZO.Old.Data
{
    #region Sqlite 相关

    /// <summary>
    /// DB 缓存大小
    /// </summary>
    public enum DBCacheSize
    {
        /// <summary>
        /// 默认缓存大小
        /// </summary>
        Default = 2000,

        /// <summary>
        /// 普通缓存大小
        /// </summary>
        Normal = 8000,

        /// <summary>
        /// 最大缓存大小
        /// </summary>
        Highest = 20000
    }

    /// <summary>
    /// synchronous
    /// </summary>
    public enum DBSynchronous
    {
        /// <summary>
        /// 完全
        /// </summary>
        FULL = 2,
        /// <summary>
        /// 正常
        /// </summary>
        NORMAL = 1,
        /// <summary>
        /// 关闭
        /// </summary>
        OFF = 0
    }
    #endregion
}
