using DevExpress.Xpf.Editors;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows.Input;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// Dialog model for picking a date. The caller reads DialogResultValue and then ReturnText;
    /// "clear" also closes with true, so true alone does not mean a date was chosen.
    /// </summary>
    public class DateSetViewModel : ViewModelBase
    {
        public string ReturnText { get; set; }
        
        /// <summary>
        /// DateEdit
        /// </summary>
        public DateEdit DateEdit { get; set; }
        /// <summary>
        /// 对话框返回结果
        /// </summary>
        private bool? _dialogResult;

        /// <summary>
        /// 对话框返回结果
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value, nameof(DialogResultValue)); }
        }
        /// <summary>
        /// 对话框结果为True命令
        /// </summary>
        public ICommand DialogResultTrueCommand { get; set; }

        /// <summary>
        /// 对话框结果为False命令
        /// </summary>
        public ICommand DialogResultFalseCommand { get; set; }
        /// <summary>
        /// 清空命令
        /// </summary>
        public ICommand DialogResultClearCommand { get; set; }
        /// <summary>
        /// 构造函数
        /// </summary>
        public DateSetViewModel()
        {
            //初始化 "是" 按钮命令
            DialogResultTrueCommand = new RelayCommand(DialogResultTrueClick, false);

            //初始化 "否" 按钮命令
            DialogResultFalseCommand = new RelayCommand(DialogResultFalseClick, false);
            //初始化 "清空" 按钮命令
            DialogResultClearCommand = new RelayCommand(DialogResultClearClick, false);
        }

        /// <summary>
        /// "否" 按钮命令方法
        /// </summary>
        private void DialogResultFalseClick()
        {
            DialogResultValue = false;
        }

        /// <summary>
        /// "是" 按钮命令方法
        /// </summary>
        private void DialogResultTrueClick()
        {
            // ReturnText takes the editor's display text, or null when no DateEdit is attached.
            ReturnText = DateEdit?.DisplayText;
            DialogResultValue = true;
        }
        /// <summary>
        /// "清空" 按钮命令方法
        /// </summary>
        private void DialogResultClearClick()
        {
            // An empty string, distinct from the null left by a missing editor, tells the caller
            // to clear the stored date.
            ReturnText = string.Empty;
            DialogResultValue = true;
        }
    }
}
