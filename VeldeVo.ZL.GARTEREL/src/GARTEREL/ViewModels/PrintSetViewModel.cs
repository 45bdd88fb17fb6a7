using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 打印设置：所打印的表格、其打印设置，以及页眉页脚、打印范围两页是否显示
    /// </summary>
    public class PrintSetViewModel : ViewModelBase
    {
        private PrintSet _printSet;
        private IPrint _printObject;
        private Visibility _openHeaderAndFooter = Visibility.Visible;
        private Visibility _openPrintSheetSet = Visibility.Visible;
        private bool? _dialogResult;

        public PrintSetViewModel()
        {
            DialogResultTrueCommand = new RelayCommand(() => DialogResultValue = true);
        }

        public PrintSet PrintSet
        {
            get { return _printSet; }
            set { Set(ref _printSet, value); }
        }

        public IPrint PrintObject
        {
            get { return _printObject; }
            set { Set(ref _printObject, value); }
        }

        public Visibility OpenHeaderAndFooter
        {
            get { return _openHeaderAndFooter; }
            set { Set(ref _openHeaderAndFooter, value); }
        }

        public Visibility OpenPrintSheetSet
        {
            get { return _openPrintSheetSet; }
            set { Set(ref _openPrintSheetSet, value); }
        }

        /// <summary>
        /// 反回值
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }

        /// <summary>
        /// 确定，返回真值
        /// </summary>
        public ICommand DialogResultTrueCommand { get; set; }

        /// <summary>
        /// 加载打印设置：有打印表格时取其当前设置，否则保留已给的设置
        /// </summary>
        public void LoadPrintSet()
        {
            if (PrintObject != null)
            {
                PrintSet = PrintObject.GetPrintSet();
            }
        }
    }
}
