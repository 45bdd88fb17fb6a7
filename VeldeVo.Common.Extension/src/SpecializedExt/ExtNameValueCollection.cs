/*
 * Reads a named entry from a NameValueCollection as trimmed text. A caller-supplied fallback, or
 * an empty string, is returned when the name or the stored value is null or empty.
 */
using System;
using System.Collections.Specialized;

namespace VeldeVo.Common.Extension.SpecializedExt {
	/// <summary>
	/// NameValueCollection扩展
	/// </summary>
	public static class ExtNameValueCollection {
		/// <summary>
		/// 获取String类型的值
		/// </summary>
		public static string GetString(this NameValueCollection source, string name) {
			return GetString(source, name, string.Empty);
		}
		/// <summary>
		/// 获取String类型的值
		/// </summary>
		public static string GetString(this NameValueCollection source, string name, string defaultValue) {
			if (defaultValue == null) {
				defaultValue = string.Empty;
			}
			if (string.IsNullOrEmpty(name)) {
				return defaultValue;
			}
			string value = source.Get(name);
			if (string.IsNullOrEmpty(value)) {
				return defaultValue;
			}
			// Emptiness is checked before trimming, so a value of "   " passes the check and comes
			// back as an empty string rather than the default.
			return value.Trim();

		}
	}
}
