/*
 * Supplies the tree-list node icon for nodes whose content is an InfoStoreModel, choosing by its
 * GridStyle: private, shared and template grids each get their own image and any other style gets
 * the spreadsheet icon.
 */
using System;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using VeldeVo.ZL.Entity.Models;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    ///信息库节点图标类
    /// </summary>
    public class InfoStoreNodeImgeSelector : TreeListNodeImageSelector
    {
        /// <summary>
        /// A new BitmapImage is created on every call, so nodes showing the same icon do not share
        /// an image instance.
        /// </summary>
        public override ImageSource Select(TreeListRowData rowData)
        {
            //判断是否信息库节点
            var infoStore = rowData?.Node?.Content as InfoStoreModel;
            // The null-conditional chain above makes a null rowData or node end up here as null
            // too.
            if (infoStore != null)
            {
                //判断是私有模块
                if (infoStore.GridStyle == Entity.Enum.GridStyle.ProjectPrivateGrid)
                {

                    // Pack URI naming an image resource compiled into the controls assembly; the
                    // path must match that resource exactly.
                    return new BitmapImage(new Uri("pack://application:,,,/VeldeVo.ZL.GARTEREL.Controls;component/Resources/Images/TreeListImages/OpenDocument_16x16.png"));
                }
                //判断是共有模块
                if (infoStore.GridStyle == Entity.Enum.GridStyle.ProjectShareGrid)
                {
                    return new BitmapImage(new Uri("pack://application:,,,/VeldeVo.ZL.GARTEREL.Controls;component/Resources/Images/TreeListImages/OpenThreeProject_16x16.png"));
                }
                //判断是模板模块
                if (infoStore.GridStyle == Entity.Enum.GridStyle.TemplateGrid)
                {
                    return new BitmapImage(new Uri("pack://application:,,,/VeldeVo.ZL.GARTEREL.Controls;component/Resources/Images/TreeListImages/QueryTemplate_16x16.png"));
                }
                //判断是公用表格
                return new BitmapImage(new Uri("pack://application:,,,/VeldeVo.ZL.GARTEREL.Controls;component/Resources/Images/TreeListImages/ExcelDocument_16x16.png"));
            }
            // Returning null leaves the node without an icon.
            return null;
        }
    }
}
