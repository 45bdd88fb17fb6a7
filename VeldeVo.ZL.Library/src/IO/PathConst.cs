namespace VeldeVo.ZL.Library.IO
{
    /// <summary>
    /// 工程目录下各数据文件夹的名称
    /// </summary>
    public static class PathConst
    {
        /// <summary>
        /// 数据文件
        /// </summary>
        public const string DataResource = "Datas";

        /// <summary>
        /// 历史数据
        /// </summary>
        public const string DataHistory = "History";

        /// <summary>
        /// 临时文件
        /// </summary>
        public const string DataTmp = "Temp";

        /// <summary>
        /// 图片
        /// </summary>
        public const string DataImage = "Images";

        /// <summary>
        /// 示例文件
        /// </summary>
        public const string Example = "Example";
    }
}
