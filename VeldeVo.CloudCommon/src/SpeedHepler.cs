/*
 * Formats a speed given in MB/s by first converting it to bytes per second. It then picks the
 * largest binary unit whose value exceeds 1. For example, 0.5 becomes 524288 B/s and prints as
 * "512.00 K/s", or "512.00 KB/s" with isShowB. Speeds of 1 B/s or less give "0/s" only when
 * isShowZero is set, and an empty string otherwise.
 */
namespace VeldeVo.CloudCommon
{
    /// <summary>
    /// Speed辅助处理静态类
    /// </summary>
    public static class SpeedHepler
    {

        /// <summary>
        /// 传进来已MB为单位
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="isShowB"></param>
        /// <param name="isShowZero"></param>
        public static string ConvertSpeedToString(float speed, bool isShowB = false, bool isShowZero = false)
        {
            var dSpeed = speed * 1048576f;//转换为B
            if (dSpeed / 1024f / 1024f / 1024f / 1024f > 1)
            {
                return (dSpeed / 1024f / 1024f / 1024f / 1024f).ToString("f2") + (isShowB ? " TB/s" : " T/s");
            }
            if (dSpeed / 1024f / 1024f / 1024f > 1)
            {
                return (dSpeed / 1024f / 1024f / 1024f).ToString("f2") + (isShowB ? " GB/s" : " G/s");
            }
            if (dSpeed / 1024.0 / 1024.0 > 1)
            {
                return (dSpeed / 1024f / 1024f).ToString("f2") + (isShowB ? " MB/s" : " M/s");
            }
            if (dSpeed / 1024f > 1)
            {
                return (dSpeed / 1024f).ToString("f2") + (isShowB ? " KB/s" : " K/s");
            }
            if (dSpeed > 1)
            {
                return dSpeed.ToString("f") + " B/s";
            }
            return isShowZero ? "0/s" : string.Empty;
        }
    }
}
