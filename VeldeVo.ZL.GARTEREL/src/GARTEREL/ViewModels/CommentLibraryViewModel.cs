/*
 * Holds a nullable dialog result that a parameterless command sets to true, raising change
 * notification so a view bound to DialogResultValue can react.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using DevExpress.Mvvm.DataAnnotations;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 常用意见库编辑器
    /// </summary>
    [POCOViewModel]
    public class CommentLibraryViewModel: ViewModelBase
    {
        /// <summary>
        /// Stays null until the command runs; nothing here sets it to false.
        /// </summary>
        private bool? _dialogResult;

        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            // Set raises PropertyChanged only when the value changes, so a second run of the
            // command notifies nothing.
            set { Set(ref _dialogResult, value); }
        }

        public System.Windows.Input.ICommand DialogResultTrueCommand { get; set; }
        private void DialogResultTrueClick()
        {
            DialogResultValue = true;
        }
        /// <summary>
        /// 构造
        /// </summary>
        public CommentLibraryViewModel()
        {
            // Without a canExecute delegate the command can always execute.
            DialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
        }
    }
}
