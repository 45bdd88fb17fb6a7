/*
 * Backs a dialog for setting a sheet name: two relay commands set DialogResultValue to true or
 * false, which raises a change notification for the bound view. No name text is held or checked
 * here.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 设置sheet名称
    /// </summary>
    public class SetNameViewModel : ViewModelBase
    {
        public SetNameViewModel()
        {
            DialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
            DialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
        }

        /// <summary>
        /// 对话框的结果
        /// </summary>
        /// <remarks>
        /// 用于直接关闭窗口
        /// </remarks>
        private bool? _dialogResult;

        /// <summary>
        /// 对话框的结果
        /// </summary>
        /// <remarks>
        /// 用于直接关闭窗口
        /// </remarks>
        public bool? DialogResultValue
        {
            get => _dialogResult;
            // MvvmLight's Set notifies only when the value actually changes.
            set => Set(ref _dialogResult, value);
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        private ICommand _dialogResultTrueCommand;

        public ICommand DialogResultTrueCommand
        {
            get => _dialogResultTrueCommand;
            set => _dialogResultTrueCommand = value;
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        private ICommand _dialogResultFalseCommand;

        public ICommand DialogResultFalseCommand
        {
            get => _dialogResultFalseCommand;
            set => _dialogResultFalseCommand = value;
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        private void DialogResultFalseClick()
        {
            // Cancel only reports false and resets no other state.
            DialogResultValue = false;
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        private void DialogResultTrueClick()
        {
            // OK reports true without checking any entered name.
            DialogResultValue = true;
        }
    }
}
