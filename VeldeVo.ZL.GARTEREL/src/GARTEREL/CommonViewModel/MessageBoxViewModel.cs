/*
 * View model for a message dialog. Setting BoxType chooses the icon, title and cancel-button
 * visibility. For a question box it also decides which button is the default, using
 * DefaultButtonType. The two commands put true or false into DialogResultValue for the view to act
 * on. Properties raise change notices through MVVM Light's Set, which signals only when the value
 * really changes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace VeldeVo.ZL.GARTEREL.CommonViewModel
{
    public class MessageBoxViewModel : ViewModelBase
    {
        /// <summary>
        /// Executed through DialogResultTrueCommand; the false command below does the same with
        /// false, and the view reads DialogResultValue to close with that result.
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
            // Built once in the constructor; the command properties only expose these fields and
            // have no setters.
            _dialogResultTrueCommand = new RelayCommand(DialogResultTrueClick, false);
            _dialogResultFalseCommand = new RelayCommand(DialogResultFalseClick, false);
        }
        /// <summary>
        /// OK starts as the default button both in the flag and in DefaultButtonType. The flag is
        /// set on its field, so no change notice is raised during construction.
        /// </summary>
        public MessageBoxViewModel()
        {
            _isDefaultOkButton = true;
            CreateCommands();

            _defaultButtonType = MessageBoxDefaultButtonType.OkButton;
            OkButtonDisplayContent = "确定";
            CancelButtonDisplayContent = "取消";
        }

        private string _message;

        private string _title;

        private ImageSource _image;

        private MessageBoxType _boxType;

        private bool? _dialogResult;

        /// <summary>
        /// Left at Visible, the enum's zero value, until BoxType is set, so the cancel button shows
        /// unless a box type hides it.
        /// </summary>
        private Visibility _btnCancelVisibility;
        /// <summary>
        /// Stays null until a command runs, so the view can tell an open dialog from one answered
        /// true or false.
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set("DialogResultValue", ref _dialogResult, value); }

        }

        public bool IsDefaultCancelButton
        {
            get { return _isDefaultCancelButton; }
            set
            {
                Set("IsDefaultCancelButton", ref _isDefaultCancelButton, value);
            }
        }

        public bool IsDefaultOkButton
        {
            get { return _isDefaultOkButton; }
            set
            {
                Set("IsDefaultOkButton", ref _isDefaultOkButton, value);
            }
        }

        private ICommand _dialogResultTrueCommand;

        private ICommand _dialogResultFalseCommand;

        private MessageBoxDefaultButtonType _defaultButtonType;

        private bool _isDefaultOkButton;

        private bool _isDefaultCancelButton;

        private string _cancelButtonDisplayContent;
        public string CancelButtonDisplayContent
        {
            get { return _cancelButtonDisplayContent; }
            set
            {
                Set("CancelButtonDisplayContent", ref _cancelButtonDisplayContent, value);
            }
        }

        private string _okButtonDisplayContent;
        public string OkButtonDisplayContent
        {
            get { return _okButtonDisplayContent; }
            set
            {
                Set("OkButtonDisplayContent", ref _okButtonDisplayContent, value);
            }
        }

        public MessageBoxDefaultButtonType DefaultButtonType
        {
            get
            {
                return _defaultButtonType;
            }
            set
            {
                Set("DefaultButtonType", ref _defaultButtonType, value);
            }
        }

        public string Message
        {
            get { return _message; }
            set { Set("Message", ref _message, value); }
        }

        public ImageSource Image
        {
            get
            {
                return _image;
            }

            set
            {
                Set("Image", ref _image, value);
            }
        }

        /// <summary>
        /// The field is set directly, so BoxType itself raises no change notice; only Image, Title,
        /// BtnCancelVisibility and, for a question, the default-button flags notify.
        /// </summary>
        public MessageBoxType BoxType
        {
            get
            {
                return _boxType;
            }

            set
            {
                _boxType = value;
                switch (value)
                {
                    case MessageBoxType.Information:
                        {
                            Image = Variable.Resources.Success16Image as ImageSource;
                            Title = "成功提示";
                            BtnCancelVisibility = Visibility.Collapsed;
                        }
                        break;
                    case MessageBoxType.Error:
                        {
                            Image = Variable.Resources.Error16Image as ImageSource;
                            Title = "错误提示";
                            BtnCancelVisibility = Visibility.Collapsed;
                        }
                        break;
                    case MessageBoxType.Warning:
                        {
                            Image = Variable.Resources.Hint16Image as ImageSource;
                            Title = "警告提示";
                            BtnCancelVisibility = Visibility.Collapsed;
                        }
                        break;
                    // Only a question shows the cancel button and recomputes the default-button
                    // flags. For other types the flags keep their earlier values, such as OK from
                    // the constructor.
                    case MessageBoxType.Question:
                        {
                            Image = Variable.Resources.Hint16Image as ImageSource;

                            Title = "提问提示";
                            BtnCancelVisibility = Visibility.Visible;

                            // Reads DefaultButtonType as it is right now, so it must be set before
                            // BoxType. For example, setting CancelButton first makes
                            // IsDefaultCancelButton true and IsDefaultOkButton false, while
                            // setting it afterwards has no effect on them.
                            IsDefaultCancelButton = DefaultButtonType == MessageBoxDefaultButtonType.CancelButton;
                            IsDefaultOkButton = !IsDefaultCancelButton;
                        }
                        break;
                    // Title is not touched here, so any earlier title stays.
                    default:
                        {
                            Image = Variable.Resources.Hint16Image as ImageSource;
                            BtnCancelVisibility = Visibility.Collapsed;
                        }
                        break;
                }
            }
        }

        public ICommand DialogResultTrueCommand
        {
            get
            {
                return _dialogResultTrueCommand;
            }
        }

        public ICommand DialogResultFalseCommand
        {
            get
            {
                return _dialogResultFalseCommand;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                Set("Title", ref _title, value);
            }
        }

        public Visibility BtnCancelVisibility
        {
            get
            {
                return _btnCancelVisibility;
            }

            set
            {
                Set("BtnCancelVisibility", ref _btnCancelVisibility, value);
            }

        }
    }
}
