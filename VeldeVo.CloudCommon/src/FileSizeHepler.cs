/*
 * Formats a byte count as text in the largest unit it strictly exceeds, using powers of 1024 and
 * two decimal places.
 */
namespace VeldeVo.CloudCommon
{
    /// <summary>
    /// 处理文件size的助手类
    /// </summary>
    public static class FileSizeHepler
    {
        /// <summary>
        /// 将文件的字节数转换为容易识别的文本字符串。
        /// </summary>
        /// <param name="currentSize"></param>
        /// <param name="isShowB"></param>
        /// <param name="isShowZero"></param>
        /// <returns></returns>
        public static string ConvertSizeToString(long currentSize, bool isShowB = false, bool isShowZero = false)
        {
            ///文件大小为T的情况下
            if (currentSize / 1024.0 / 1024 / 1024 / 1024 > 1)
            {
                return ((float)currentSize / 1024 / 1024 / 1024 / 1024).ToString("f2") + (isShowB ? " TB" : " T");
            }
            ///文件大小为G的情况下
            if (currentSize / 1024.0 / 1024 / 1024 > 1)
            {
                return ((float)currentSize / 1024 / 1024 / 1024).ToString("f2") + (isShowB ? " GB" : " G");
            }
            ///文件大小为M的情况下
            else if (currentSize / 1024.0 / 1024 > 1)
            {
                return ((float)currentSize / 1024 / 1024).ToString("f2") + (isShowB ? " MB" : " M");
            }
            ///文件大小为K的情况下
            else if ((currentSize) / 1024f > 1)
            {
                // Each test is strictly greater than 1, so exactly 1024 bytes falls through to
                // 1024 B, while 1025 gives 1.00 K and 1536 gives 1.50 K. isShowB changes only the
                // K and larger suffixes, into KB, MB, GB and TB.
                return ((float)currentSize / 1024).ToString("f2") + (isShowB ? " KB" : " K");
            }
            ///文件大小为B的情况下
            else if (currentSize > 0)
            {
                return currentSize + " B";
            }
            ///文件大小为0的情况下
            else if (isShowZero)
            {
                return "0";
            }
            // Zero and negative sizes end up here: 0 when isShowZero is set, otherwise an empty
            // string.
            return string.Empty;
        }
    }
}
