/*
 * Picks the cell template for a DevExpress grid of company items: the ItemName column gets
 * TitleTemplate, other cells in CompanyItemModel rows get CommonTemplate, and everything else
 * falls back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using VeldeVo.ZL.Entity.Models;
using DevExpress.Xpf.Grid;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
   public class CompanyItemDataTemplateSelector : DataTemplateSelector
    {
        #region properties

        public DataTemplate TitleTemplate { get; set; }
        public DataTemplate CommonTemplate { get; set; }
        public DataTemplate CompanyNameTemplate { get; set; }
        #endregion
        /// <summary>
        /// 选择模板
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Anything that is not grid cell data goes to the base DataTemplateSelector, which by
            // default returns null.
            EditGridCellData editGridCellData = item as EditGridCellData;
            if (editGridCellData == null)
            {
                return base.SelectTemplate(item, container);
            }
            // Checked before the row type, so the ItemName column gets TitleTemplate whatever the
            // row holds.
            if (editGridCellData.Column.FieldName == "ItemName") return TitleTemplate;
            CompanyItemModel infoStoreModel = editGridCellData.RowData.Row as CompanyItemModel;
            if (infoStoreModel == null)
            {
                return base.SelectTemplate(item, container);
            }
            return CommonTemplate;
        }
    }
}
