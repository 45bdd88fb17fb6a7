namespace VeldeVo.ZL.Library.Helper
{
    /// <summary>
    /// 表格列号与列名的转换
    /// </summary>
    public static class ExcelConvert
    {
        /// <summary>
        /// 列号（从1开始）转列名：1为A，26为Z，27为AA；小于1时为空字符串
        /// </summary>
        public static string ToName(int index)
        {
            string name = string.Empty;
            while (index > 0)
            {
                index--;
                name = (char)('A' + index % 26) + name;
                index /= 26;
            }
            return name;
        }
    }
}
