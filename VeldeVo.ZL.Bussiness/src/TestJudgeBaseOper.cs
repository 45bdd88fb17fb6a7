/*
 * Turns JSON lists of cell markers into cell positions through the cell operator in _cellOper,
 * which must be assigned before either lookup runs. The row, column and config properties are
 * plain settings for callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Service.Configuration.ConfigModel;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 判断基类模块
    /// </summary>
    public class TestJudgeBaseOper
    {
        /// <summary>
        /// 统计表起始行
        /// </summary>
        public int StartRow { get; set; }

        /// <summary>
        /// 统计表截止行
        /// </summary>
        public int EndRow { get; set; }

        /// <summary>
        /// 统计表配置
        /// </summary>
        public EvaluateSummaryConfig evaluateSummaryConfig { get; set; }

        /// <summary>
        /// 检测数据列
        /// </summary>
        public int TestDataCol { get; set; }


        /// <summary>
        /// 操作单元
        /// </summary>
        public IPMCell _cellOper { get; set; }

        /// <summary>
        /// 获取位置对象
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public CellSign GetPosition(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            // Only the first entry is used: if the first item has an empty CellVar, the result is
            // null even when later items have one.
            var lstSign = Converter<List<CellSignExt>>.JsonDeserialize(str);

            var sign = lstSign.FirstOrDefault();
            if (!string.IsNullOrEmpty(sign?.CellVar))
            {
                return _cellOper.GetCellPos(sign.CellVar);
            }
            return null;
        }

        public List<CellSign> GetPositions(string str)
        {
            var retSign = new List<CellSign>();
            if (string.IsNullOrEmpty(str))
            {
                // Empty input gives an empty list, never null.
                return retSign;
            }
            var lstSign = Converter<List<CellSignExt>>.JsonDeserialize(str);

            // Entries with a null or empty CellVar are skipped, so three entries with one blank
            // give a list of two positions, in input order.
            foreach (var item in lstSign.ToList())
            {
                if (!string.IsNullOrEmpty(item?.CellVar))
                {
                    var sign = _cellOper.GetCellPos(item.CellVar);
                    retSign.Add(sign);
                }
            }
            return retSign;
        }
    }
}
