using System;
using System.Xml;

namespace VeldeVo.Common.Extension.XmlExt {
	/// <summary>
	/// XmlDocument扩展方法
	/// </summary>
	public static class ExtXmlDocument {
		/// <summary>
		/// 根据xpath路径读取指定的信息
		/// </summary>
		public static string Read(this XmlDocument source, string xpath) {
			try {
				// A bad XPath throws; it is treated like a missing node and yields an empty string.
				XmlNode root = source.SelectSingleNode(xpath);
				if (root == null) {
					return string.Empty;
				}
				return root.InnerText;
			} catch (Exception) {
				return string.Empty;
			}
		}
	}
}
