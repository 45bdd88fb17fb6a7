/*
 * Converts integers into Chinese text: digit-by-digit numerals in ordinary or formal characters,
 * weekday names, and lunar day and month names. Each table is a static array built on first use by
 * a private getter. The weekday, day and month methods check the range before indexing, so
 * out-of-range input yields an empty string instead of an exception.
 */
using System;
using System.Text;

namespace VeldeVo.Common.Extension.SystemExt {
	public static class ExtInt32 {
		private static char[] GetLowerArray() {
			if (lowerArray == null) {
				lowerArray = new char[] { '〇', '一', '二', '三', '四', '五', '六', '七', '八', '九' };
			}
			return lowerArray;
		}
		private static char[] GetUpperArray() {
			if (upperArray == null) {
				upperArray = new char[] { '零', '壹', '贰', '叁', '肆', '伍', '陆', '柒', '捌', '玖' };
			}
			return upperArray;
		}
		private static char[] GetWeekDayArray() {
			if (weekDayArray == null) {
				// Index 7 repeats 日, so both 0 and 7 name Sunday.
				weekDayArray = new char[] { '日', '一', '二', '三', '四', '五', '六','日' };
			}
			return weekDayArray;
		}
		private static string[] GetDayArray() {
			if (dayArray == null) {
				// Index 0 is an empty placeholder so a day number 1 to 30 indexes its name
				// directly.
				dayArray = new string[] {
					"",               
				   "初一",				"初二",				"初三",				"初四",				"初五",				"初六",				"初七",				"初八",				"初九",				"初十",
				   "十一",				"十二",				"十三",				"十四",				"十五",				"十六",				"十七",				"十八",				"十九",				"二十",
				   "廿一",				"廿二",				"廿三",				"廿四",				"廿五",				"廿六",				"廿七",				"廿八",				"廿九",				"三十" };
			}
			return dayArray;
		}
		private static char[] GetMonthArray() {
			if (monthArray == null) {
				// Index 0 is a placeholder so month numbers 1 to 12 index directly; 11 and 12 use
				// 冬 and 腊.
				monthArray = new char[] { ' ', '正', '二', '三', '四', '五', '六', '七', '八', '九', '十', '冬', '腊' };
			}
			return monthArray;
		}
		/// <summary>
		/// 转为单个的数字中文
		/// </summary>
		public static string ToSingleCn(this Int32 source,bool isLower) {
			char[] digits = isLower ? GetLowerArray() : GetUpperArray();
			// Only -9 through 9 are handled; -3 with isLower gives "负三".
			if (source <= -10 || source >= 10) {
				return string.Empty;
			}
			if (source < 0) {
				return "负" + digits[Math.Abs(source)];
			}
			return digits[source].ToString();
		}
		/// <summary>
		///  转为中文数字存储
		/// </summary>
		public static string ToCn(this Int32 source, bool isLower) {
			char[] digits = isLower ? GetLowerArray() : GetUpperArray();
			StringBuilder res = new StringBuilder();
			if (source < 0) {
				res.Append("负");
			}
			// Math.Abs throws OverflowException for int.MinValue.
			source = Math.Abs(source);
			string numStr = source.ToString();
			string digit = string.Empty;
			// Each decimal digit maps on its own with no place units, so -105 with isLower becomes
			// "负一〇五".
			for (int i = 0; i < numStr.Length; i++) {
				digit = numStr.Substring(i, 1);
				res.Append(digits[Convert.ToInt32(digit)]);
			}
			return res.ToString();
		}
		/// <summary>
		/// 转为周几
		/// </summary>
		public static string ToWeekDayCn(this Int32 source,string prefix){
			if(source<0||source>7){
				return string.Empty;
			}
			if (string.IsNullOrEmpty(prefix)) {
				// A null or empty prefix falls back to 星期, so 3 gives "星期三".
				prefix = "星期";
			}
			char[] digits = GetWeekDayArray();
			return prefix + digits[source];
		}
		/// <summary>
		/// 转为农历日
		/// </summary>
		public static string ToDayCn(this Int32 source) {
			if (source < 1 || source > 30) {
				return string.Empty;
			}
			string[] days = GetDayArray();
			// For example, 21 returns "廿一".
			return days[source];
		}
		/// <summary>
		/// 转为月份
		/// </summary>
		public static string ToMonthCn(this Int32 source){
			if(source<1||source>12){
				return string.Empty;
			}
			char[] days = GetMonthArray();
			// For example, 1 gives "正月" and 12 gives "腊月".
			return days[source] + "月";
		}
		private static char[] lowerArray = null;
		private static char[] upperArray = null;
		private static char[] weekDayArray = null;
		private static string[] dayArray = null;
		private static char[] monthArray = null;
	}
}
