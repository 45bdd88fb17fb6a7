/*
 * Backs a message-box dialog. Callers set DefaultButtonType and Message, then BoxType, whose
 * setter fills in the icon, title and cancel-button visibility that a view can bind to. Two relay
 * commands report a button press by writing true or false into DialogResultValue. The OkCancel
 * branch reads DefaultButtonType only at the moment BoxType is assigned, so DefaultButtonType must
 * be set first. Changing it afterwards leaves the default-button flags as they were.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using VeldeVo.ZL.Entity.Constant;
using static VeldeVo.ZL.Entity.Constant.Variable;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public class MessageBoxViewModel : ViewModelBase
    {
        #region 字段

        private string _message;
        private string _title;
        private ImageSource _image;
        private MessageBoxType _boxType;
        private bool? _dialogResult;
        private Visibility _btnCancelVisibility;
        private ICommand _dialogResultTrueCommand;
        private ICommand _dialogResultFalseCommand;
        /// <summary>
        /// These defaults make OK the default button until an OkCancel box says otherwise. Other
        /// box types never touch the two flags.
        /// </summary>
        private MessageBoxDefaultButtonType _defaultButtonType = MessageBoxDefaultButtonType.OkButton;
        private bool _isDefaultOkButton = true;
        private bool _isDefaultCancelButton = false;
        #endregion

        #region 命令回调事件
        /// <summary>
        /// Bound through DialogResultTrueCommand; DialogResultFalseClick mirrors it with false.
        /// </summary>
        private void DialogResultTrueClick()
        {
            DialogResultValue = true;
        }

        private void DialogResultFalseClick()
        {
            DialogResultValue = false;
        }

        private void CreateCommands()
        {
            // No canExecute delegate is given, so both commands are always enabled.
            _dialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
            _dialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
        }
        #endregion
        #region 构造函数

        public MessageBoxViewModel()
        {
            // The command fields are filled here, so the command getters return non-null values
            // once the object is constructed.
            CreateCommands();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 对话框返回值信息
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            // MvvmLight's Set raises PropertyChanged only when the value changes. Pressing OK
            // twice notifies once, and so does leaving it null.
            set { Set(ref _dialogResult, value); }
        }

        /// <summary>
        /// Set only by the OkCancel branch of BoxType, where it is always the opposite of
        /// IsDefaultOkButton.
        /// </summary>
        public bool IsDefaultCancelButton
        {
            get { return _isDefaultCancelButton; }
            set { Set(ref _isDefaultCancelButton, value); }
        }

        public bool IsDefaultOkButton
        {
            get { return _isDefaultOkButton; }
            set { Set(ref _isDefaultOkButton, value); }
        }

        /// <summary>
        /// 默认按钮类型
        /// </summary>
        public MessageBoxDefaultButtonType DefaultButtonType
        {
            get { return _defaultButtonType; }
            set { Set(ref _defaultButtonType, value); }
        }

        /// <summary>
        /// 消息正文
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { Set(ref _message, value); }
        }

        /// <summary>
        /// 图像
        /// </summary>
        public ImageSource Image
        {
            get { return _image; }
            set { Set(ref _image, value); }
        }
        /// <summary>
        /// 选择框类型(不同类型界面效果不同)
        /// </summary>
        public MessageBoxType BoxType
        {
            get { return _boxType; }
            set
            {
                // The field is written directly, and the switch then pushes notifications through
                // the other properties' setters.
                _boxType = value;
                switch (value)
                {
                    case MessageBoxType.Success:
                        // With "as", a resource that is not an ImageSource gives a null Image
                        // rather than an exception.
                        Image= Resources.Success16Image as ImageSource;//成功
                        Title = "操作成功";
                        BtnCancelVisibility = Visibility.Collapsed;
                        break;
                    case MessageBoxType.Error:
                        Image = Resources.Error16Image as ImageSource; //错误
                        Title = "操作失败";
                        BtnCancelVisibility = Visibility.Collapsed;
                        break;
                    case MessageBoxType.Hint:
                        Image = Resources.Hint16Image as ImageSource;//提示
                        Title = "操作提示";
                        BtnCancelVisibility = Visibility.Collapsed;
                        break;
                    case MessageBoxType.OkCancel:
                        Image = Resources.Hint16Image as ImageSource;//请确认
                        Title = "请确认";
                        BtnCancelVisibility = Visibility.Visible;

                        // For example, with DefaultButtonType set to CancelButton, this gives
                        // IsDefaultCancelButton true and IsDefaultOkButton false. With the initial
                        // OkButton value, the result is the reverse.
                        IsDefaultCancelButton = DefaultButtonType ==
                                                MessageBoxDefaultButtonType.CancelButton;
                        IsDefaultOkButton = !IsDefaultCancelButton;
                        break;
                    // Unlisted types keep whatever Title was set before, since only the image and
                    // cancel visibility are assigned.
                    default:
                        Image = Resources.Hint16Image as ImageSource;//请确认
                        BtnCancelVisibility = Visibility.Collapsed;
                        break;
                }
            }
        }
        /// <summary>
        /// 确定命令
        /// </summary>
        public ICommand DialogResultTrueCommand { get { return _dialogResultTrueCommand; } }
        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand DialogResultFalseCommand { get { return _dialogResultFalseCommand; } }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { Set(ref _title, value); }
        }

        /// <summary>
        /// 取消按钮的显示状态
        /// </summary>
        public Visibility BtnCancelVisibility
        {
            get { return _btnCancelVisibility; }
            set { Set(ref _btnCancelVisibility, value); }
        }
        #endregion
    }
}
