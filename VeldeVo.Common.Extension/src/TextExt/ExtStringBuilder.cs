using System;
using System.Text;

namespace VeldeVo.Common.Extension.TextExt {
	public static class ExtStringBuilder {
		/// <summary>
		/// 右移除
		/// </summary>
		public static StringBuilder RightRemove(this StringBuilder source, string removeValue,int rightCount) {
			// When the builder is shorter than rightCount, removal spans the whole text.
			if (source.Length < rightCount) {
				return source.Replace(removeValue,string.Empty);
			}
			// Only matches lying fully inside the last rightCount characters are removed.
			return source.Replace(removeValue,string.Empty,source.Length-rightCount,rightCount);
		}
		/// <summary>
		/// 左移除
		/// </summary>
		public static StringBuilder LeftRemove(this StringBuilder source, string removeValue, int leftCount) {
			if (0 > leftCount) {
				return source;
			}
			// When the builder is shorter than leftCount, removal spans the whole text.
			if (source.Length < leftCount) {
				return source.Replace(removeValue,string.Empty);
			}
			return source.Replace(removeValue,string.Empty,0,leftCount);
		}
	}
}
