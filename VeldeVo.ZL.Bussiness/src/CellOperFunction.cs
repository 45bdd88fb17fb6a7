/*
 * Wraps an IPMCell operator to place and remove background images on report cells, and to turn
 * stored JSON lists of CellSignExt into grid positions. DoInsertImages maps an InsertImage level
 * to image index 0–3 and forwards it to InsertBackgroundImage, which reorders its arguments into
 * the column-first order that the operator takes. GetOutRangeImage reads the configured level from
 * the evaluation config and casts it to InsertImage. The position helpers deserialize sign lists
 * and resolve their CellVar through the operator's GetCellPos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service.Configuration.UserConfigService;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Library;
using UserConfigService = VeldeVo.ZL.Service.Configuration.UserConfigService;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 单元格操作类
    /// </summary>
    public class CellOperFunction
    {
        /// <summary>
        /// Set only by the constructor. The image methods skip their work when it is null, while
        /// GetPosition and GetOriginalStartEndRow call it directly.
        /// </summary>
        IPMCell cellOper;
        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="oper">单元格操作函数集合</param>
        public CellOperFunction(IPMCell oper)
        {
            cellOper = oper;
        }

        /// <summary>
        /// 加急处理等级图片处理入口
        /// </summary>
        /// <param name="obj">图片操作类型</param>
        /// <param name="startrow">报文起始行</param>
        /// <param name="endrow">报文终止行</param>
        /// <param name="startcoloum">起始列</param>
        /// <param name="endcoloum">截止列</param>
        /// <param name="sheetindex">页签下标</param>
        public void DoInsertImages(InsertImage obj, int startrow, int endrow, int startcoloum, int endcoloum, int sheetindex)
        {
            // Default, Level1, Level2 and Level3 become image indexes 0, 1, 2 and 3. Any other
            // value inserts nothing.
            switch (obj)
            {
                case InsertImage.Default:
                    this.InsertBackgroundImage(0, startrow, endrow, startcoloum, endcoloum, sheetindex);
                    break;
                case InsertImage.Level1:
                    this.InsertBackgroundImage(1, startrow, endrow, startcoloum, endcoloum, sheetindex);
                    break;
                case InsertImage.Level2:
                    this.InsertBackgroundImage(2, startrow, endrow, startcoloum, endcoloum, sheetindex);
                    break;
                case InsertImage.Level3:
                    this.InsertBackgroundImage(3, startrow, endrow, startcoloum, endcoloum, sheetindex);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 获取超国家标准报文错误等级文件显示设置
        /// </summary>
        /// <returns></returns>
        public InsertImage GetOutRangeImage()
        {
            //获取图片索引
            return (InsertImage)UserConfigService.EvaluateConfigService.Current.Config.CountryThanPic;
        }

        /// <summary>
        /// 设置图片【背景颜色】
        /// </summary>
        /// <param name="imageIndex">索引指</param>
        /// <param name="startRow">起始行</param>
        /// <param name="endRow">截止行</param>
        /// <param name="startCol">起始列</param>
        /// <param name="endCol">截止列</param>
        /// <param name="sheet">页签ID</param>
        public void InsertBackgroundImage(int imageIndex, int startRow, int endRow, int startCol, int endCol, int sheet)
        {
            if (cellOper == null) return;
            // Row/column arguments become column-first pairs. For example, rows 5–9, columns 2–4,
            // sheet 0 and index 2 become InsertBackgroundImage(2, 5, 4, 9, 0, 2).
            cellOper.InsertBackgroundImage(startCol, startRow, endCol, endRow, sheet, imageIndex);
        }

        /// <summary>
        /// 去掉图片【背景颜色】
        /// </summary>
        /// <param name="col">列</param>
        /// <param name="row">行</param>
        /// <param name="sheet">页签ID</param>
        public void CellDelPic(int col, int row, int sheet)
        {
            if (cellOper == null) return;
            cellOper.CellDelPic(col, row, sheet);
        }

        /// <summary>
        /// Returns null for an empty string, or when the first deserialized entry is missing or has
        /// an empty CellVar. Only the first entry of the list is used.
        /// </summary>
        public CellSign GetPosition(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;

            var locList = Converter<List<CellSignExt>>.JsonDeserialize(str);
            var loc = locList.FirstOrDefault();

            if (!string.IsNullOrEmpty(loc?.CellVar))
            {
                return cellOper.GetCellPos(loc.CellVar);
            }
            return null;
        }

        /// <summary>
        /// 计算观察期报文的起始行
        /// </summary>
        /// <param name="listTempPre"></param>
        /// <param name="startRow"></param>
        /// <param name="endRow"></param>
        public void GetOriginalStartEndRow(List<DbPreConfig> listTempPre, out int startRow, out int endRow)
        {
            startRow = -1;
            endRow = -1;
            // Takes the first config entry whose ItemName is exactly "原件起始行", and does the same
            // for "原件截止行" on the next line. Names must match exactly.
            var scrollStart = listTempPre.Where(m => m.ItemName.Equals("原件起始行")).Select(m => m.CellSigns).FirstOrDefault();
            var scrollEnd = listTempPre.Where(m => m.ItemName.Equals("原件截止行")).Select(m => m.CellSigns).FirstOrDefault();

            // If either marker is absent or has no sign text, both outputs stay -1.
            if (string.IsNullOrEmpty(scrollStart) || string.IsNullOrEmpty(scrollEnd))
            {
                return;
            }
            var locListStart = Converter<List<CellSignExt>>.JsonDeserialize(scrollStart);
            var locListEnd = Converter<List<CellSignExt>>.JsonDeserialize(scrollEnd);

            // Unlike GetPosition, the last entry of each list is used. The row falls back to -1
            // when the list is empty or GetCellPos returns null. A list of two signs whose last
            // resolves to row 12 gives startRow 12.
            startRow = locListStart.Count == 0 ? -1 : cellOper.GetCellPos(locListStart.Last().CellVar)?.Row ?? -1;
            endRow = locListEnd.Count == 0 ? -1 : cellOper.GetCellPos(locListEnd.Last().CellVar)?.Row ?? -1;
        }
    }
}
