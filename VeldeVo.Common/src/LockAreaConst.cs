namespace VeldeVo.Common
{
    /// <summary>
    /// Area ids are const, so other assemblies compile them in; changing one requires rebuilding
    /// callers.
    /// </summary>
    public class LockAreaConst
    {
        /// <summary>
        /// 浙江区域
        /// </summary>
        public const int AreaIdZhejiang = 1;
        /// <summary>
        /// 上海地区
        /// </summary>
        public const int AreaIdShanghai = 210;
        /// <summary>
        /// 湖南地区
        /// </summary>
        public const int AreaIdHunan = 8;
        /// <summary>
        /// 中国地区
        /// </summary>
        public const int AreaIdChina = 100;
    }
}
