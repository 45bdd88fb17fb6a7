/*
 * Shows catalog tree nodes supplied by the caller. Once the tree loads, it publishes the control
 * and the filter types through static fields, so other code can reach them without holding a
 * reference to the view.
 */
using DevExpress.Data;
using VeldeVo.ZL.Architecture.Model;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

namespace VeldeVo.ZL.Architecture.Views
{
    /// <summary>
    /// SelectCldNodesView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectCldNodesView
    {

        /// <summary>
        /// This must be set before the tree loads, because it becomes the tree's items source at
        /// that point.
        /// </summary>
        public List<CatalogTreeModel> _listCatalogTreeModels { get; set; }

        public List<int> mFilterTypes { get; set; }

        public static TreeListControl ListControl;
        /// <summary>
        /// These are static, so every instance shares them, and the most recently loaded view
        /// overwrites them.
        /// </summary>
        public static List<int> FilterTypes;


        public SelectCldNodesView()
        {
            InitializeComponent();

        }

        private void treeList_Loaded(object sender, RoutedEventArgs e)
        {
            treeList.ItemsSource = _listCatalogTreeModels;
            ListControl = treeList;
            FilterTypes = mFilterTypes;
        }

        private void treeList_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
        }

        private void PART_NodeCheckBox_Checked(object sender, RoutedEventArgs e)
        {
        }
    }
}
