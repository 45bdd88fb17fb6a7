/*
 * Holds the state of a catalog-node selection dialog: a tree list exposed for binding, and a
 * nullable result that the two button commands set to true or false. Two value converters turn a
 * grid row handle into a row value. They look the row up through the view's static ListControl, so
 * they depend on that view being created first. One converter returns whether the row's node is
 * selected. The other returns 1 or 0 depending on whether the node's TypeId is in the view's
 * static FilterTypes list.
 */
using System;
using System.Linq;
using VeldeVo.ZL.Architecture.Model;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using System.Windows.Data;
using System.Globalization;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Architecture.Views;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public class SelectCldNodesViewModel : ViewModelBase
    {
        private ObservableCollection<CatalogTreeModel> _treeList;
        private bool _isChecked;
        private ICommand _checkCommand;
        /// <summary>
        /// Stays null until one of the dialog button commands runs. After that it holds true or
        /// false.
        /// </summary>
        private bool? _dialogResult;
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set
            {
                // With broadcast false, MvvmLight raises PropertyChanged only when the value
                // actually changes, and sends no message through the Messenger.
                Set<bool?>(ref _dialogResult, value, broadcast: false);
            }
        }
        public ICommand DialogResultTrueCommand
        {
            get; set;
        }
        public ICommand DialogResultFalseCommand
        {
            get; set;
        }
        private void DialogResultTrueClick()
        {
            DialogResultValue = true;
        }
        private void DialogResultFalseClick()
        {
            DialogResultValue = false;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public SelectCldNodesViewModel()
        {
            // Wires CheckCommand to SyncChildNodeCount, which receives the command parameter
            // untyped as object.
            _checkCommand = new RelayCommand<object>(SyncChildNodeCount);
            DialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
            DialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
        }

        #region 属性

        public bool IsSet { get; set; }

        #endregion

        private void SyncChildNodeCount(object o)
        {
           
        }

        /// <summary>
        /// 目录树集合属性
        /// </summary>
        public ObservableCollection<CatalogTreeModel> TreeList
        {
            get { return _treeList; }
            set
            {
                // PropertyChanged is raised on every assignment, even when the same collection
                // instance is assigned again.
                _treeList = value;
                RaisePropertyChanged(() => TreeList);
            }
        }

        /// <summary>
        /// 选中状态改变命令
        /// </summary>
        public ICommand CheckCommand
        {
            get { return _checkCommand; }
            set { _checkCommand = value; }
        }
    }
    public class ControlSetCheckedConverter : IValueConverter
    {

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing expects an int row handle. A null or any other type throws here.
            int rowHandle = (int)value;
            // Reads from a static member of the view, so the view must have set ListControl before
            // this binding is evaluated.
            object obj = SelectCldNodesView.ListControl.GetRow(rowHandle);
            CatalogTreeModel entity = (CatalogTreeModel)obj;
            // Any value other than true yields false.
            if (entity.IsSelected == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The reverse conversion returns 0 whatever the input.
            return 0;
        }

        #endregion
    }

    public class ControlCheckbOxConverter : IValueConverter
    {

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int rowHandle = (int)value;
            object obj = SelectCldNodesView.ListControl.GetRow(rowHandle);
            var filterTypes = SelectCldNodesView.FilterTypes;
            CatalogTreeModel node =(CatalogTreeModel)obj;
            // A null or empty filter list gives 0 for every row. For example, with filter types
            // {3, 5}, a node with TypeId 5 gives 1 and one with TypeId 4 gives 0.
            if (filterTypes!=null&&filterTypes.Count>0)
            {
                if (filterTypes.Contains(node.TypeId))
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }

        #endregion
    }
}
