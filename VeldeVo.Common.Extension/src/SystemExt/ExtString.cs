/*
 * Parses strings into bool, int and DateTime, returning a fallback when parsing fails. It also
 * measures or pads strings by a display width in which every non-ASCII character counts as two.
 */
using System;
using System.Text;

namespace VeldeVo.Common.Extension.SystemExt {
	public static class ExtString {
		/// <summary>
		/// 转为boolean类型，解析失败会返回false
		/// </summary>
		public static bool ToBoolean(this string source) {
			return ToBoolean(source,false);
		}
		/// <summary>
		/// 转为boolean类型
		/// </summary>
		public static bool ToBoolean(this string source,bool defaultValue) {
			// Trim is called on source directly, so a null string throws. Surrounding spaces are
			// dropped, so " true " parses to true; "1" is not accepted.
			source = source.Trim();
			bool res = false;
			if (bool.TryParse(source, out res)) {
				return res;
			}
			return defaultValue;
		}

		/// <summary>
		/// 转为32位整数，解析失败会返回0
		/// </summary>
		public static int ToInt32(this string source) {
			return ToInt32(source, 0);
		}
		/// <summary>
		/// 转为32位整数
		/// </summary>
		public static int ToInt32(this string source,int defaultValue) {
			source = source.Trim();
			int res = 0;
			if (int.TryParse(source, out res)) {
				return res;
			}
			return defaultValue;
		}

		/// <summary>
		/// 转为DateTime，解析失败会返回默认值
		/// </summary>
		public static DateTime ToDateTime(this string source, DateTime defalultValue) {
			source = source.Trim(); 
			DateTime res = default(DateTime);
			if (DateTime.TryParse(source, out res)) {
				return res;
			}
			return defalultValue;
		}
		/// <summary>
		/// 转为DateTime，解析失败会返回默认值
		/// </summary>
		public static DateTime ToDateTime(this string source, int defaultYear, int defaultMonth, int defaultDay) {
			// The DateTime constructor throws on an invalid year, month or day even when source
			// itself would parse.
			DateTime defalultValue = new DateTime(defaultYear, defaultMonth, defaultDay);
			return ToDateTime(source, defalultValue);
		}
		/// <summary>
		/// 获取英文字符长度
		/// </summary>
		public static int GetEngLishLength(this string source){
			   if (source.Length == 0) return 0;
			   ASCIIEncoding ascii = new ASCIIEncoding();
			   int tempLen = 0;
			   byte[] bytes = ascii.GetBytes(source);
			   for (int i = 0; i < bytes.Length; i++) {
				   // ASCIIEncoding turns each non-ASCII character into '?' (63), counted as width
				   // 2, so "ab中" measures 4. A literal '?' also counts as 2.
				   if (bytes[i] == 63) {
					   tempLen += 2; 
				   } else {
					   tempLen += 1;
				   }
			   }
			   return tempLen;
		}
		/// <summary>
		/// 按照英文的长度追加空格
		/// </summary>
		public static string AddSpace(this string source, int length) {
			int currentLength = GetEngLishLength(source);
			if (length > currentLength) {
				// The bound is inclusive, so length - currentLength + 1 spaces are appended: "ab"
				// with length 5 gets 4 spaces.
				for (int i = currentLength; i <= length; i++) {
					source += " ";
				}
			}
			return source;
		}
	}
}
