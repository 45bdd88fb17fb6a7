namespace VeldeVo.ZL.CloudService.Common
{
    /// <summary>
    /// 同步记录的操作类型（ITableEntity.OptType的取值）
    /// </summary>
    public static class OptType
    {
        public const int Add = 1;

        public const int Upd = 2;

        /// <summary>
        /// 云端已删、本地仍在用而重新启用的记录
        /// </summary>
        public const int Stopped = 3;

        public const int Del = 4;
    }

    /// <summary>
    /// 同OptType，以枚举表示
    /// </summary>
    public enum TableEntityOptType
    {
        Add = OptType.Add,
        Update = OptType.Upd,
        Delete = OptType.Del
    }
}
