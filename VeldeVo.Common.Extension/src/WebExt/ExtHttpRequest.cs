/*
 * Reads request values by key through HttpRequest's indexer, which searches query string, form,
 * cookies and server variables. It returns trimmed text or reports whether a key exists.
 */
using System;
using System.Web;

namespace VeldeVo.Common.Extension.WebExt {
	public static class ExtHttpRequest {
		/// <summary>
		/// 根据键获取字符串
		/// </summary>
		public static string GetString(this HttpRequest source, string key) {
			if (string.IsNullOrEmpty(key)) {
				return string.Empty;
			}
			string value = source[key];
			if (string.IsNullOrEmpty(value)) {
				return string.Empty;
			}
			return value.Trim();
		}
		/// <summary>
		/// 判断是否具有参数
		/// </summary>
		public static bool HasParameter(this HttpRequest source, string key) {
			if (string.IsNullOrEmpty(key)) {
				return false;
			}
			// A key whose value is empty still counts as present, though GetString returns empty
			// for it.
			return source[key] != null;
		}
	}
}
