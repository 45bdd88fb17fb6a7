/*
 * Converts between date text and DateTime: ToDateTime derives a ParseExact pattern from the
 * string's own layout and falls back to GetDefaultDateTime on null or empty input, while the
 * Convert methods write fixed date or date-time text.
 */
using System;
using System.Text;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    public class DateProcess
    {
        public static DateTime ToDateTime(string dateString)
        {
            if (string.IsNullOrEmpty(dateString))
            {
                return GetDefaultDateTime();
            }
            else
            {
                // Uses the current culture and throws FormatException when the digits do not form
                // a valid date under the derived pattern, such as a month of 13.
                return DateTime.ParseExact(dateString, GetDatePattern(dateString), System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        public  static DateTime GetDefaultDateTime()
        {
            return new DateTime(1970, 1, 1);
        }

        /// <summary>
        /// Each digit becomes the letter of its field, and each non-digit is copied literally and
        /// advances to the next field in the order year, month, day, hour, minute, second, with
        /// later fields all read as seconds; e.g. four digits, '.', one digit, '.', two digits
        /// gives 'yyyy.M.dd'.
        /// </summary>
        public static string GetDatePattern(string dateString)
        {
            //1970-01-01 08:00:00
            char[] csdate = dateString.Trim().ToCharArray();
            // Eight bare digits are read as a compact year-month-day; the field scan below would
            // turn them into eight year letters.
            if (csdate.Length == 8 && Array.TrueForAll(csdate, char.IsNumber)) return "yyyyMMdd";
            int spCount = 1;
            StringBuilder sfdate = new StringBuilder();
            for (int i = 0; i < csdate.Length; i++)
            {
                if (char.IsNumber(csdate[i]))
                {
                    if (spCount == 1)
                    {
                        sfdate.Append("y");
                    }
                    else if (spCount == 2)
                    {
                        sfdate.Append("M");
                    }
                    else if (spCount == 3)
                    {
                        sfdate.Append("d");
                    }
                    else if (spCount == 4)
                    {
                        sfdate.Append("H");
                    }
                    else if (spCount == 5)
                    {
                        sfdate.Append("m");
                    }
                    else
                    {
                        sfdate.Append("s");
                    }
                }
                else
                {
                    sfdate.Append(csdate[i]);
                    spCount++;
                }
            }
            return sfdate.ToString();
        }

        /// <summary>
        /// TimeSpan.Days truncates toward zero, so 1.9 days gives 1 and -1.9 days gives -1.
        /// </summary>
        public static int DaySpan(DateTime startDate,DateTime endDate)
        {
            TimeSpan dayspan=endDate-startDate;
            return dayspan.Days;
        }
        public static string ConvertToDBDateFormat(DateTime val)
        {
            return val.ToString("yyyy-MM-dd");
        }
        public static string ConvertToDBTimeFormat(DateTime val)
        {
            return val.ToString("yyyy-MM-dd HH:mm:ss");
        }


    }
}
