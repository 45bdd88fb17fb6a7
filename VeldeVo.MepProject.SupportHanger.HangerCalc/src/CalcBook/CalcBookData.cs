using System.Collections.Generic;

namespace VeldeVo.MepProject.SupportHanger.HangerCalc.CalcBook
{
    public enum AlignmentEnum
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// 计算书：按顺序记下的段落（文字、字体类型、对齐）
    /// </summary>
    public class CalcBookData
    {
        public enum TypefaceEnum
        {
            Title,
            Text
        }

        public class Paragraph
        {
            public string Text;
            public TypefaceEnum Typeface;
            public AlignmentEnum Alignment;
        }

        public List<Paragraph> Paragraphs { get; } = new List<Paragraph>();

        /// <summary>
        /// 在计算书末尾写一段
        /// </summary>
        public void SetWritelnToEnd(string text, TypefaceEnum typeface, AlignmentEnum alignment = AlignmentEnum.Left)
        {
            Paragraphs.Add(new Paragraph { Text = text, Typeface = typeface, Alignment = alignment });
        }
    }
}
