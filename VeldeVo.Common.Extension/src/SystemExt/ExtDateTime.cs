/*
 * Renders parts of a DateTime as Chinese text: the weekday, and the month and day on the Chinese
 * lunisolar calendar. The final number-to-text lookup is delegated to ExtInt32, which yields an
 * empty string for numbers outside its tables.
 */
using System;
using System.Globalization;

namespace VeldeVo.Common.Extension.SystemExt {
	public static class ExtDateTime {
		/// <summary>
		/// 判断是否为默认的实例
		/// </summary>
		public static bool IsDefalutDateTime(this DateTime source) {
			return source == default(DateTime);
		}
		/// <summary>
		/// 获取相应的周几
		/// </summary>
		public static string GetWeekDayCn(this DateTime source,string prefix) {
			int weekday = (int)source.DayOfWeek;
			// DayOfWeek numbers Sunday as 0, which the weekday table maps to 日.
			return ExtInt32.ToWeekDayCn(weekday,prefix);
		}
		/// <summary>
		/// 获取农历月份
		/// </summary>
		public static string GetMonthCn(this DateTime source) {
			ChineseLunisolarCalendar calendar = new ChineseLunisolarCalendar();
			int month = calendar.GetMonth(source);
			int leapMonth = calendar.GetLeapMonth(calendar.GetYear(source));
			// In a leap year GetMonth counts 1 to 13, and GetLeapMonth gives the leap month's
			// position. If that is 5 (the repeated fourth month), months 5 to 13 shift down to 4
			// to 12, so the leap month shares its predecessor's name.
			if (leapMonth > 0 && month >= leapMonth) month--;
			return ExtInt32.ToMonthCn(month);
		}
		/// <summary>
		/// 获取农历日
		/// </summary>
		public static string GetDayCn(this DateTime source) {
			ChineseLunisolarCalendar calendar = new ChineseLunisolarCalendar();
			int day = calendar.GetDayOfMonth(source);
			return ExtInt32.ToDayCn(day);
		}
	}
}
