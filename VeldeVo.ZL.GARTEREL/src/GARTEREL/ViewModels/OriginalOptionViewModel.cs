/*
 * Holds the state of a dialog that sets filter conditions for original data. Two commands set a
 * nullable dialog result, a command with an int parameter writes CheckUpItemsShow, and two pairs
 * of booleans behave like radio buttons. The integer properties and DialogResultValue go through
 * ViewModelBase.Set, which raises PropertyChanged only when the value changes, while the boolean
 * pairs raise it on every assignment. DialogResultValue starts null, so a view bound to it sees no
 * result until one of the two dialog commands runs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 原始数据过滤条件设置
    /// </summary>
    public class OriginalOptionViewModel : ViewModelBase
    {
        public OriginalOptionViewModel()
        {
            // The command parameter the view supplies to DoCheckProject reaches CheckProject as an
            // int and is stored in CheckUpItemsShow.
            _doCheckProject = new RelayCommand<int>(CheckProject);
            // dialogresult命令
            DialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
            DialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
        }

        ICommand dialogResultTrueCommand;
        ICommand dialogResultFalseCommand;
        public ICommand DialogResultTrueCommand
        {
            get { return dialogResultTrueCommand; }
            set { dialogResultTrueCommand = value; }
        }
        public ICommand DialogResultFalseCommand
        {
            get { return dialogResultFalseCommand; }
            set { dialogResultFalseCommand = value; }
        }

        void DialogResultFalseClick()
        {
            DialogResultValue = false;
        }

        void DialogResultTrueClick()
        {
            DialogResultValue = true;
        }
        /// <summary>
        /// dialogresult的值
        /// </summary>
        private bool? _dialogResult;
        public bool? DialogResultValue
        {
            get
            {
                return _dialogResult;
            }
            set
            {
                Set(ref _dialogResult, value);
            }
        }
        private int _checkUpItemsShow;
        public int CheckUpItemsShow
        {
            get { return _checkUpItemsShow; }
            set { Set(ref _checkUpItemsShow, value); }
        }
        private int _multipleAcceptItem;
        public int MultipleAcceptItem
        {
            get { return _multipleAcceptItem; }
            set { Set(ref _multipleAcceptItem, value); }
        }
        private int _dataType;
        public int DataType
        {
            get { return _dataType; }
            set { Set(ref _dataType, value); }
        }
        private ICommand _doCheckProject;
        public ICommand DoCheckProject
        {
            get
            {
                return _doCheckProject;
            }
            set
            {
                _doCheckProject = value;
            }
        }
        private bool _isCheckedUpItemsShow = false;
        public bool IsCheckedUpItemsShow
        {
            get { return _isCheckedUpItemsShow; }
            set
            {
                // Setting true first clears the partner, whose setter only calls back here when
                // its own value is true, so the mutual calls stop after one step. For example,
                // assigning true here sets UnCheckedUpItemsShow to false, then this field to true.
                // Both may be false at once.
                if (value)
                {
                    UnCheckedUpItemsShow = false;
                }
                _isCheckedUpItemsShow = value;
                // Raised on every assignment, unlike Set, so assigning the same value again still
                // notifies the view.
                this.RaisePropertyChanged("IsCheckedUpItemsShow");
            }
        }
        private bool _unCheckedUpItemsShow = false;
        public bool UnCheckedUpItemsShow
        {
            get { return _unCheckedUpItemsShow; }
            set
            {
                if (value)
                {
                    IsCheckedUpItemsShow = false;
                }
                _unCheckedUpItemsShow = value;
                this.RaisePropertyChanged("UnCheckedUpItemsShow");
            }
        }
        private bool _ismultipleAcceptItem = false;
        public bool IsmultipleAcceptItem
        {
            get { return _ismultipleAcceptItem; }
            set
            {
                // The same exclusive pairing as the up-items pair; assigning false leaves the
                // partner unchanged.
                if (value)
                {
                    UnmultipleAcceptItem = false;
                }
                _ismultipleAcceptItem = value;
                this.RaisePropertyChanged("IsmultipleAcceptItem");
            }
        }
        private bool _unmultipleAcceptItem = false;
        public bool UnmultipleAcceptItem
        {
            get { return _unmultipleAcceptItem; }
            set
            {
                if (value)
                {
                    IsmultipleAcceptItem = false;
                }
                _unmultipleAcceptItem = value;
                this.RaisePropertyChanged("UnmultipleAcceptItem");
            }
        }
        void CheckProject(int value)
        {
            CheckUpItemsShow = value;
        }
    }
}
