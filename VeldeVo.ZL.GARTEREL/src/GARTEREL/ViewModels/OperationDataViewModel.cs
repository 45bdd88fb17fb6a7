using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 数据操作进度窗口：操作名称与当前进度说明；DialogResultValue 置值即关闭窗口
    /// </summary>
    public class OperationDataViewModel : ViewModelBase
    {
        private string _operationPrompt;
        private string _message;
        private bool? _dialogResult;

        public string OperationPrompt
        {
            get { return _operationPrompt; }
            set { Set(ref _operationPrompt, value); }
        }

        public string Message
        {
            get { return _message; }
            set { Set(ref _message, value); }
        }

        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }
    }
}
