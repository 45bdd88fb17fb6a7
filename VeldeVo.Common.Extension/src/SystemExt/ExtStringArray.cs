/*
 * Copies a string array into a new List, trimming each element when needTrim is set. A null
 * element then throws.
 */
using System;
using System.Collections.Generic;

namespace VeldeVo.Common.Extension.SystemExt {
	/// <summary>
	/// string[] 扩展方法
	/// </summary>
	public static class ExtStringArray {
		/// <summary>
		/// 转换为List集合
		/// </summary>
		public static List<string> ToList(this string[] source, bool needTrim) {
			List<string> res = new List<string>();
			foreach (string item in source) {
				res.Add(needTrim ? item.Trim() : item);
			}
			return res;
		}
	}
}
