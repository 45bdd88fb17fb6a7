/*
 * Chooses the DevExpress grid cell template for InfoStoreModel rows, and records the table view it
 * last saw in a static property. The NodeName column always gets TitleTemplate; for other columns
 * the row's Content type picks a collection template first, then two node-name checks pick the
 * file-name input or date template, with CommonTemplate as the fallback. Cells that are not grid
 * cell data, or whose row is not an InfoStoreModel, get the base selector's result.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using VeldeVo.ZL.Entity.Models;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class GeneralCellDataTemplateSelector : DataTemplateSelector
    {
        #region properties

        public DataTemplate ProjectTypeTemplate { get; set; }
        public DataTemplate ProjectStructTemplate { get; set; }
        public DataTemplate CommonTemplate { get; set; }
        public DataTemplate FileNamInputTemplate { get; set; }
        public DataTemplate TitleTemplate { get; set; }
        public DataTemplate CommonTemplateList { get; set; }
        public DataTemplate DateTemplate { get; set; }
        /// <summary>
        /// Static, so it is shared by every instance of this selector and holds whichever table
        /// view was seen most recently.
        /// </summary>
        public static TableView CurrentTableView { get; set; }
        #endregion
        /// <summary>
        /// 选择模板
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            EditGridCellData editGridCellData = item as EditGridCellData;
            if (editGridCellData == null)
            {
                return base.SelectTemplate(item, container);
            }
            TableView tableView;
            //获取表格视图
            if ((tableView = editGridCellData.View as TableView) != null)
            {
                // Updated on each template selection, before any column or row check, so even
                // title cells refresh it.
                CurrentTableView = tableView;
            }

            if (editGridCellData.Column.FieldName == "NodeName") return TitleTemplate;
            InfoStoreModel infoStoreModel = editGridCellData.RowData.Row as InfoStoreModel;
            if (infoStoreModel != null)
            {
                 // Content type is tested before the node-name checks, so a node whose Content is
                 // one of these collections gets the collection template even if its name matches
                 // a later check.
                 if (infoStoreModel.Content is ObservableCollection<ProjectTypeModel>)
                {
                    return ProjectTypeTemplate;
                }
                if (infoStoreModel.Content is ObservableCollection<StructTypeModel>)
                {
                    return ProjectStructTemplate;
                }
                if (infoStoreModel.Content is ObservableCollection<InfoStoreModel>)
                {
                    return CommonTemplateList;
                }
                // The node-name comparisons are exact, case-sensitive string equality against the
                // literals written here.
                if (infoStoreModel.NodeName == "拟建名称")
                {
                    return FileNamInputTemplate;
                }
                if (infoStoreModel.NodeName == "开工日期" || infoStoreModel.NodeName == "竣工日期")
                {
                    return DateTemplate;
                }
                return CommonTemplate;
            }

            return base.SelectTemplate(item, container);
        }
    }
}
