/*
 * Backs a dialog for picking one product name from a bindable list: the Open command sets
 * DialogResultValue to true only when a name is selected, otherwise it shows an information box
 * and leaves the result unchanged, while Cancel sets it to false. Every property raises change
 * notification through MvvmLight's Set, so the view can react to the dialog result and redraw the
 * list. IsRemCAD is only stored and exposed here.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// CAD列表视图模型
    /// </summary>
    public class AutoCADListViewModel : ViewModelBase
    {
        public string SelectProductName
        {
            get { return _selectProductName; }
            set
            {
                // Set compares the old and new values and raises PropertyChanged only when the
                // value actually changes.
                Set("SelectProductName", ref _selectProductName, value);
            }
        }

        public ObservableCollection<string> ProductNameList
        {
            get { return _productNameList; }
            set
            {
                Set("ProductNameList", ref _productNameList, value);
            }
        }

        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set
            {
                Set("DialogResultValue", ref _dialogResult, value);
            }
        }

        public bool IsRemCAD
        {
            get { return _isRemCAD; }
            set
            {
                Set("IsRemCAD", ref _isRemCAD, value);
            }
        }

        public ICommand OpenCommand { get; set; }

        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCommand { get; set; }

        public AutoCADListViewModel()
        {
            // Starts with an empty list so bindings never see null; replacing the whole list later
            // also notifies the view.
            ProductNameList = new ObservableCollection<string>();
            OpenCommand = new RelayCommand(DoOpenCommand);
            CancelCommand = new RelayCommand(DoCancelCommand);
        }

        #region 数据

        private string _selectProductName;
        private ObservableCollection<string> _productNameList;
        private bool? _dialogResult;
        private bool _isRemCAD;

        #endregion

        #region 方法

        private void DoCancelCommand()
        {
            DialogResultValue = false;
        }

        private void DoOpenCommand()
        {
            // Null and an empty string both count as no selection, so the dialog stays open and
            // the user is asked to choose a product.
            if (!String.IsNullOrEmpty(SelectProductName))
            {
                DialogResultValue = true;
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Information, "请选择产品名称！");
            }            
        }

        #endregion
    }
}
