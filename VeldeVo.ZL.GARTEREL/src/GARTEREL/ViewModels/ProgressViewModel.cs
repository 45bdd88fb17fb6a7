/*
 * Holds the bindable state of a progress dialog: title, message, percentage text, maximum and
 * current progress, a dialog result and a command that starts printing. Every setter except
 * StartPrint goes through MvvmLight's Set, which raises PropertyChanged only when the value
 * changes, so the view updates as code assigns new progress values.
 */
using GalaSoft.MvvmLight;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.CommandWpf;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class ProgressViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as null until a result is assigned.
        /// </summary>
        private bool? _dialogResult;
        public bool? DialogResultValue
        {
            get => _dialogResult;
            set => Set(() => DialogResultValue, ref _dialogResult, value);
        }

        public ProgressViewModel()
        {
        }

        private string _titleContent;
        /// <summary>
        /// 标题
        /// </summary>
        public string TitleContent
        {
            set => Set(() => TitleContent, ref _titleContent, value);
            get => _titleContent;
        }

        private string _messageContent;
        /// <summary>
        /// 消息
        /// </summary>
        public string MessageContent
        {
            set => Set(() => MessageContent, ref _messageContent, value);
            get => _messageContent;
        }

        /// <summary>
        /// Kept as text, so the caller formats the percentage; nothing here derives it from
        /// CurProgress and MaxProgress.
        /// </summary>
        private string _precent;
        /// <summary>
        /// 进度占比百分比
        /// </summary>
        public string Precent
        {
            set => Set(() => Precent, ref _precent, value);
            get => _precent;
        }

        private long _maxProgress;
        /// <summary>
        /// 进度最大值
        /// </summary>
        public long MaxProgress
        {
            set => Set(() => MaxProgress, ref _maxProgress, value);
            get => _maxProgress;
        }

        private long _curProgress;
        /// <summary>
        /// 当前进度
        /// </summary>
        public long CurProgress
        {
            set => Set(() => CurProgress, ref _curProgress, value);
            get => _curProgress;
        }


        /// <summary>
        /// The setter has no change notification, so assign the command before the view binds to
        /// it.
        /// </summary>
        private ICommand _startPrint;
        /// <summary>
        /// 启动打印
        /// </summary>
        public ICommand StartPrint
        {
            set { _startPrint = value; }
            get
            {
                return _startPrint;
            }
        }

    }
}
