using System.Text.RegularExpressions;
using VeldeVo.ZL.Library.Helper;

namespace VeldeVo.ZL.Cell.WinCell.Base
{
    /// <summary>
    /// 单元格名称（列字母加行号，如 "D12"；列 A 为 1）与位置的转换
    /// </summary>
    public static class CellHelper
    {
        /// <summary>
        /// 名称转位置，工作表为 -1；不是这种名称时列和行都为 -1
        /// </summary>
        public static CellSign GetCellPos(string name)
        {
            Match match = Regex.Match(name ?? string.Empty, @"^\s*([A-Za-z]+)(\d+)\s*$");
            if (!match.Success)
            {
                return new CellSign(-1, -1, -1);
            }
            int col = 0;
            foreach (char c in match.Groups[1].Value.ToUpperInvariant())
            {
                col = col * 26 + (c - 'A' + 1);
            }
            return new CellSign(col, int.Parse(match.Groups[2].Value), -1);
        }

        /// <summary>
        /// 位置转名称；没有列或行时为空字符串
        /// </summary>
        public static string GetCellName(CellSign pos)
        {
            return pos == null || pos.Col < 1 || pos.Row < 0 ? string.Empty : ExcelConvert.ToName(pos.Col) + pos.Row;
        }
    }
}
