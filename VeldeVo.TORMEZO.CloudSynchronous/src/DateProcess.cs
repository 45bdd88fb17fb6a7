/*
 * Converts between strings and DateTime, and computes calendar boundaries and spans. ToDateTime
 * relies on GetDatePattern to infer a ParseExact pattern from the string itself, and returns
 * January 1 of DefaultYear for null or empty input. The other methods are independent arithmetic
 * on DateTime values.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    /// <summary>
    /// Operate Date类
    /// </summary>
    public class DateProcess
    {
        public static readonly int DefaultYear = 1970;

        /// <summary>
        /// 转化字符串成日期,支持yyyyMMdd 2008-1-1 2008/10/1
        /// </summary>
        /// <param name="dateString"></param>
        /// <returns></returns>
        public static DateTime ToDateTime(string dateString)
        {
            if (string.IsNullOrEmpty(dateString)) return GetDefaultDateTime();

            DateTimeFormatInfo dtFormat = new System.Globalization.CultureInfo("zh-CN", false).DateTimeFormat;
            // ParseExact throws FormatException when the inferred pattern does not fit the string,
            // and also when a value is out of range, such as month 13.
            return DateTime.ParseExact(dateString, GetDatePattern(dateString), dtFormat);
        }

        /// <summary>
        /// 获取默认DateTime
        /// </summary>
        /// <returns></returns>
        public static DateTime GetDefaultDateTime()
        {
            return new DateTime(DefaultYear, 1, 1);
        }

        /// <summary>
        /// 转化为日期格式
        /// </summary>
        /// <param name="dateString"></param>
        /// <returns></returns>
        public static string GetDatePattern(string dateString)
        {
            char[] chars = dateString.Trim().ToCharArray();
            // Exactly eight digits are read as year, month and day with no separators.
            if (chars.Length == 8 && chars.All(Char.IsNumber)) return "yyyyMMdd";
            // count numbers the current field: 1 is year, 2 month, 3 day, 4 hour, 5 minute, and 6
            // and beyond second.
            int count = 1;
            StringBuilder pattern = new StringBuilder();
            // Each digit adds one letter, so field widths follow the input. Four digits, a dash,
            // one digit, a dash and two digits give yyyy-M-dd; adding a space, two digits, a colon
            // and two digits gives yyyy-M-dd HH:mm.
            for (int i = 0; i < chars.Length; i++)
            {
                if (Char.IsNumber(chars[i]))
                {
                    if (count == 1)
                    {
                        pattern.Append("y");
                    }
                    else if (count == 2)
                    {
                        pattern.Append("M");
                    }
                    else if (count == 3)
                    {
                        pattern.Append("d");
                    }
                    else if (count == 4)
                    {
                        pattern.Append("H");
                    }
                    else if (count == 5)
                    {
                        pattern.Append("m");
                    }
                    else
                    {
                        pattern.Append("s");
                    }
                }
                else
                {
                    // Every non-digit is copied as is and moves on to the next field. In a
                    // ParseExact pattern a slash or colon matches the separator of the culture
                    // used by ToDateTime.
                    pattern.Append(chars[i]);
                    count++;
                }
            }
            return pattern.ToString();
        }

        /// <summary>
        /// 计算间隔天数(开始时间~结束时间)
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static int DaySpan(DateTime startDate, DateTime endDate)
        {

            // Days is whole days truncated toward zero. A span of one day and 23 hours gives 1,
            // and an end before the start gives a negative count.
            return endDate.Subtract(startDate).Days;

        }


        /// <summary>
        /// 格式化为数据库日期格式
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string ConvertToDBDateFormat(DateTime val)
        {

            return val.ToString("yyyy-MM-dd");

        }


        /// <summary>
        /// 格式化为数据库日期格式
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string ConvertToDBTimeFormat(DateTime val)
        {

            return val.ToString("yyyy-MM-dd HH:mm:ss");

        }

        /// <summary>
        /// 获取月的最后一天
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public static DateTime LastDayOfMonth(int year, int month)
        {
            //本月的天数
            int day = DateTime.DaysInMonth(year, month);
            // DaysInMonth accounts for leap years, so February gives the 29th in a leap year. Both
            // month methods throw for a month outside 1 to 12.
            return new DateTime(year, month, day);
        }

        /// <summary>
        /// 获取月的第一天
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public static DateTime FirstDayOfMonth(int year, int month)
        {
            return new DateTime(year, month, 1);
        }

        /// <summary>
        /// 获取该时间所在周的周一
        /// 周一作为一周的开始
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public static DateTime GetWeekFirstDayMon(DateTime datetime)
        {
            //星期一为第一天
            int weeknow = Convert.ToInt32(datetime.DayOfWeek);
            //因为是以星期一为第一天，所以要判断weeknow等于0时，要向前推6天。
            weeknow = (weeknow == 0 ? 6 : weeknow - 1);
            // Sunday has DayOfWeek 0, becomes 6 and moves back six days; Wednesday, which is 3,
            // becomes 2 and moves back two days.
            int daydiff = (-1) * weeknow;
            //本周第一天
            string FirstDay = datetime.AddDays(daydiff).ToString("yyyy-MM-dd");
            // Round-tripping through a yyyy-MM-dd string drops the time of day, so the result is
            // at midnight.
            return Convert.ToDateTime(FirstDay);
        }

        /// <summary>
        /// 获取该时间所在周的周日
        /// 周一作为一周的开始
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public static DateTime GetWeekLastDaySun(DateTime datetime)
        {
            //星期天最后一天
            int weeknow = Convert.ToInt32(datetime.DayOfWeek);
            //因为是以星期天为最后一天，所以weeknow等于0时，按7计算。
            weeknow = (weeknow == 0 ? 7 : weeknow);
            // Sunday counts as 7 and moves zero days; Monday, which is 1, moves ahead six days.
            int daydiff = (7 - weeknow);
            string LastDay = datetime.AddDays(daydiff).ToString("yyyy-MM-dd");
            return Convert.ToDateTime(LastDay);
        }

        /// <summary>
        /// 相差的秒数
        /// </summary>
        /// <param name="dateBegin">开始时间</param>
        /// <param name="dateEnd"> 结束时间</param>
        /// <returns>秒</returns>
        public static int DateDiffToSecond(DateTime dateBegin, DateTime dateEnd)
        {
            TimeSpan timeSpan = dateEnd.Subtract(dateBegin);
            // Convert.ToInt32 rounds fractional seconds to the nearest whole number, with ties
            // going to even. It throws OverflowException beyond the int range, which is about 68
            // years.
            return Convert.ToInt32(timeSpan.TotalSeconds);
        }

    }
}
