/*
 * Picks the button template for a DevExpress grid cell from the TemplateSelectMode stored in its
 * column's Tag, choosing either SingleSelectTemplate or MultipleSelectTemplate. In single mode
 * inside the view named "TemplateSelectGridView", it also moves the focused row to the
 * AuthoritativePackModel that FindIndex finds with Selected set. Focusing a row is therefore a
 * side effect of selecting a template.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Entity.Models;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    internal class TemplateSelectButtonTemplateSelector : DataTemplateSelector
    {
        #region Properties


        public DataTemplate SingleSelectTemplate { get; set; }

        public DataTemplate MultipleSelectTemplate { get; set; }

        #endregion

        /// <summary>
        /// When overridden in a derived class, returns a
        /// <see cref="T:System.Windows.DataTemplate" /> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the
        /// template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.DataTemplate" /> or null. The
        /// default value is null.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not grid cell data are handed to the base selector.
            if (!(item is EditGridCellData gridCellData))
            {
                return base.SelectTemplate(item, container);
            }
            // A column whose Tag is null or not a TemplateSelectMode defaults to single select and
            // skips the focus step.
            if (!(gridCellData.Column.Tag is TemplateSelectMode selectMode))
            {
                return SingleSelectTemplate;
            }
            //找到要选中的行索引

            switch (selectMode)
            {
                case TemplateSelectMode.TsmSingle:
                {
                    // The focus step runs only when all three checks pass: a TableView, that exact
                    // name, and an ObservableCollection<AuthoritativePackModel> as the grid's
                    // ItemsSource. Otherwise the template is returned unchanged.
                    if (gridCellData.View is TableView tableView)
                    {
                        if (tableView.Name == "TemplateSelectGridView")
                        {
                            if ((tableView.Parent as GridControl)
                                ?.ItemsSource is System.Collections.ObjectModel.ObservableCollection<
                                AuthoritativePackModel> collection)
                            {
                                var selectIndex = collection.FindIndex(m => m.Selected);
                                if (selectIndex > -1)
                                {
                                    // The list index is converted to a row handle because the
                                    // grid's row order can differ from the list order. For
                                    // example, index 1 is moved to the handle of whichever row
                                    // currently shows that item.
                                    var rowHandle =
                                        (tableView.Parent as GridControl)?.GetRowHandleByListIndex(selectIndex);
                                    // If the parent is not a GridControl, the handle is null, and
                                    // GetValueOrDefault turns that null into 0.
                                    tableView.FocusedRowHandle = rowHandle.GetValueOrDefault();
                                }
                            }
                        }
                    }

                    return SingleSelectTemplate;
                }
                case TemplateSelectMode.TsmMultiple:
                {
                    return MultipleSelectTemplate;
                }
                default:
                {
                    // Any TemplateSelectMode value other than the two handled here throws instead
                    // of returning a template.
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
