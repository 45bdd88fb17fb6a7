/*
 * Backs a page-setup dialog: LoadPrintSet fills a list of three paper sizes, then reads the
 * current print settings from PrintObject and copies paper, margins and orientation into bindable
 * properties. Those properties raise change notifications through MvvmLight's Set, so edits made
 * in the view are stored in the fields here. The two commands only set DialogResultValue to true
 * or false. PrintObject must be assigned before LoadPrintSet runs, and the paper list has to exist
 * before a paper can be matched against it.
 */
using DevExpress.Xpf.CodeView;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Cell.WinCell.Base;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 打印页面设置
    /// </summary>
    public class PrintPageSetViewModel : ViewModelBase
    {
        #region 字段

        /// <summary>
        /// These hold the PrintSet margins after division by 10 in SetActiveSheetPrinter, not the
        /// raw stored values.
        /// </summary>
        private int _marginLeft;
        private int _marginTop;
        private int _marginRight;
        private int _marginBottom;

        /// <summary>
        /// This is the PrintSet last read from PrintObject, kept so the loaded values stay
        /// available after the dialog is shown.
        /// </summary>
        private PrintSet _activeSheetPS;

        private IPrint _printObject;

        private PrintPageOrient _printOrientation;

        private ObservableCollection<string> _papers;

        private string _paper;

        #endregion

        #region 构造

        /// <summary>
        /// 构造
        /// </summary>
        public PrintPageSetViewModel()
        {
            // Both commands can always run because no CanExecute check is supplied.
            DialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
            DialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
        }

        #region 属性 

        /// <summary>
        /// 页面设置左边距
        /// </summary>
        public int MarginLeft
        {
            get { return _marginLeft; }
            set { Set(ref _marginLeft, value); }
        }
        /// <summary>
        /// 页面设置上边距
        /// </summary>
        public int MarginTop
        {
            get { return _marginTop; }
            set { Set(ref _marginTop, value); }
        }
        /// <summary>
        /// 页面设置右边距
        /// </summary>
        public int MarginRight
        {
            get { return _marginRight; }
            set { Set(ref _marginRight, value); }
        }
        /// <summary>
        /// 页面设置下边距
        /// </summary>
        public int MarginBottom
        {
            get { return _marginBottom; }
            set { Set(ref _marginBottom, value); }
        }

        /// <summary>
        /// 当前页面的打印设置
        /// </summary>
        public PrintSet ActiveSheetPS
        {
            get { return _activeSheetPS; }
            // The setter raises no change notification, unlike the other properties, so a view
            // bound to this property does not see it update.
            private set { _activeSheetPS = value; }
        }

        /// <summary>
        /// 打印工作表
        /// </summary>
        public IPrint PrintObject
        {
            get { return _printObject; }
            set { Set(ref _printObject, value); }
        }

        /// <summary>
        /// 打印方位
        /// </summary>
        public PrintPageOrient PrintOrientation
        {
            get { return _printOrientation; }
            set { Set(ref _printOrientation, value); }
        }

        /// <summary>
        /// 打印纸张集合
        /// </summary>
        public ObservableCollection<string> Papers
        {
            get { return _papers; }
            set { Set(ref _papers, value); }
        }

        /// <summary>
        /// 打印纸张
        /// </summary>
        public string Paper
        {
            get { return _paper; }
            set { Set(ref _paper, value); }
        }

        #endregion

        #region 命令

        /// <summary>
        /// This stays null until one of the two commands runs.
        /// </summary>
        private bool? _dialogResult;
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
        /// 取消，返回假值
        /// </summary>
        public ICommand DialogResultFalseCommand { get; set; }

        #endregion

        #endregion

        #region 方法

        #region 公有方法

        /// <summary>
        /// 加载打印设置
        /// </summary>
        public void LoadPrintSet()
        {
            // A new collection is created on each load, so a repeated call replaces the list
            // instead of adding duplicate sizes to it.
            Papers = new ObservableCollection<string>();
            Papers.AddRange(GetPaperSizes());
            // This must run after the list is filled, because the paper lookup searches _papers.
            SetActiveSheetPrinter();
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 取消
        /// </summary>
        private void DialogResultFalseClick()
        {
            DialogResultValue = false;
        }
        /// <summary>
        /// 确定返回
        /// </summary>
        private void DialogResultTrueClick()
        {
            DialogResultValue = true;
        }

        /// <summary>
        /// 获取当前页的页面设置值
        /// </summary>
        private void SetActiveSheetPrinter()
        {
            // A null PrintObject throws here, so it has to be set before LoadPrintSet.
            ActiveSheetPS = PrintObject.GetPrintSet();
            // When there are no settings, the paper, margins and orientation keep their earlier
            // values.
            if (ActiveSheetPS == null) return;
            // An exact string match is needed, so a paper outside A3, A4 and A5 yields null.
            Paper = _papers.FirstOrDefault(m => m == ActiveSheetPS.PrintPaper);
            if (Paper == null)
            {
                // This fallback always finds a match because GetPaperSizes always includes A4.
                Paper = _papers.FirstOrDefault(m => m == PrintPapers.A4);
            }
            // A missing Margin counts as 0. Integer division drops the remainder, so a stored
            // value of 254 becomes 25.
            MarginLeft = (ActiveSheetPS.Margin?.Left??0) / 10;
            MarginTop = (ActiveSheetPS.Margin?.Top ?? 0) / 10;
            MarginRight = (ActiveSheetPS.Margin?.Right ?? 0) / 10;
            MarginBottom = (ActiveSheetPS.Margin?.Bottom ?? 0) / 10;
            PrintOrientation = ActiveSheetPS.PageOrient;
        }

        /// <summary>
        /// 获取打印纸张集合
        /// </summary>
        private List<string> GetPaperSizes()
        {
            // The order set here (A3, A4, A5) is the order in which the sizes are listed.
            return new List<string>() { PrintPapers.A3, PrintPapers.A4, PrintPapers.A5 };
        }


        #endregion

        #endregion
    }
}
