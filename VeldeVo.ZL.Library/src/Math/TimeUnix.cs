using System;

namespace VeldeVo.ZL.Library.Math
{
    /// <summary>
    /// Unix时间戳转换
    /// </summary>
    public static class TimeUnix
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Unix时间戳转本地时间；超过10位的按毫秒处理
        /// </summary>
        public static DateTime ConvertTimeStampToDateTime(this long timeStamp)
        {
            return (timeStamp > 9999999999L ? Epoch.AddMilliseconds(timeStamp) : Epoch.AddSeconds(timeStamp)).ToLocalTime();
        }
    }
}
