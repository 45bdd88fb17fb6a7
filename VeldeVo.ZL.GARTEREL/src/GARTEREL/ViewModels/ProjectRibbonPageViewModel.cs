/*
 * Backs a ribbon page of project actions. The constructor builds relay commands, and most of their
 * handlers only broadcast a message on the MVVM Light default messenger under a token, so the real
 * work is done by whatever registers for that token. New-project shows a modal dialog and sends a
 * load message, flagged as a newly created project, only when the dialog returns true. Opening a
 * project first asks for current data to be saved, stores the given popup menu and shows the open
 * dialog. That stored menu is refilled from the project history whenever a string arrives on the
 * history-bar token, which happens only between Register and Unregister.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Bars;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.IModule.SDK.Model;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls;
using VeldeVo.ZL.GARTEREL.Views;
using MessageTokens = VeldeVo.ZL.Entity.Constant.Constant.MessageTokens;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class ProjectPackViewModel : PMBaseViewModel, IMessageRegistor, VeldeVo.ZL.Core.Observable.IObserver<PackAuthorityMan>
    {
    }
    public class ProjectRibbonPageViewModel : PMBaseViewModel, IMessageRegistor
    {
        #region 业务属性
        //项目历史菜单
        private PopupMenu _projectHistoryPopupMenu;
        /// <summary>
        /// Menu that SetProjectHistoryBar refills; it is assigned by OpenProject from its command
        /// parameter, and while it is null history refreshes do nothing.
        /// </summary>
        public PopupMenu ProjectHistoryPopupMenu
        {
            get { return this._projectHistoryPopupMenu; }
            set { this._projectHistoryPopupMenu = value; }
        }
        #endregion

        #region Method

        #region command method
        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="owner"></param>
        private void NewProject(Window owner)
        {
            //如果是其他用户已登陆的话，返回不创建
            if (IsOtherUserLogined(false)) return;

            try
            {
                // The view model gets its View and a ContentRendered(null) call by hand before
                // ShowDialog, so any setup it does there is in place before the dialog shows.
                CreateProjectView view = WindowsLoadManager.CreateWindow<CreateProjectView>(owner);
                view.ViewModel.View = view;
                view.ViewModel.ContentRendered(null);
                var dialogResult = view.ShowDialog();
                // ShowDialog returns a nullable bool, so both false and null skip the load
                // message.
                if (dialogResult == true)
                {
                    Messenger.Default.Send(new LoadPackMessage
                    {
                        PackFile = view.ProjectFile,
                        IsCreatedProject = true
                    }, MessageTokens.LoadProjectMessageToken);
                }
            }
            catch (ModuleException e)
            {
                // Only a ModuleException whose message equals the other-user-login error code, as
                // a string, gets the localized message and the IsOtherUserLogined(true) call; any
                // other ModuleException shows its own message, and other exception types are not
                // caught here.
                if (e.Message == Variable.ErrorCode_IsOtherUserLogin.ToString())
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, MultilingualService.GetValueByKey(StringTable.CLOUD_DATAISDELETED));
                    this.IsOtherUserLogined(true);
                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, e.Message);
                }
            }
        }
        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="popupMenu">父菜单选项，如果是在顶部菜单弹出，就是Null,如果是右键菜单弹出，传菜单本身进来</param>
        private void OpenProject(PopupMenu popupMenu)
        {
            // Sent before the dialog opens, so current data is saved even if the user then
            // cancels.
            Messenger.Default.Send(new SaveCellMessage(), MessageTokens.SaveDataMessageToken);//打开前先保存当前数据
            // A null parameter, from the top menu, clears any menu stored earlier, and later
            // history refreshes then return at once.
            this.ProjectHistoryPopupMenu = popupMenu;
            OpenProjectView view = WindowsLoadManager.CreateWindow<OpenProjectView>(Application.Current.MainWindow);

            view.ShowDialog();
        }
        /// <summary>
        /// 打开项目
        /// </summary>
        private void OpenProjectByHistory(string obj)
        {
            // The full project path comes from the CommandParameter set on each history menu item.
            Messenger.Default.Send(new LoadPackMessage { PackFile = obj }, MessageTokens.LoadProjectMessageToken);
        }
        //项目概况
        private void ProjectGeneralEdit()
        {
            Messenger.Default.Send(new EditProjectGeneralMessage(), MessageTokens.EditProjectGeneralMessageToken);
        }
        //添加子项目
        private void AddSubProject()
        {
            Messenger.Default.Send(new AddProjectMessage(), MessageTokens.AddProjectMessageToken);
        }

        private void BackUpProject()
        {
            Messenger.Default.Send(new BackUpProjectMessage(), MessageTokens.BackUpProjectToken);
        }
        public void ExportProject()
        {
            Messenger.Default.Send(new ExportProjectMessage(), MessageTokens.ExportProjectToken);
        }

        public void ImportProject()
        {
            Messenger.Default.Send(new ImportProjectMessage(), MessageTokens.ImportProjectToken);
        }

        public void UploadProject()
        {
            // The token name is used as it stands and must match the one the receiver registered
            // with.
            Messenger.Default.Send(new UploadCloudProjectMessage(), MessageTokens.UnloadCloudProjectMessageToken);
        }
        #endregion
        /// <summary>
        /// Called once from the constructor; these fields have no setters or change notification,
        /// so bindings see the commands only because they exist before any binding reads them.
        /// </summary>
        private void CreateCommands()
        {
            _newProjectCommand = new RelayCommand<Window>(NewProject);
            _openProjectCommand = new RelayCommand<PopupMenu>(OpenProject);
            _projectGeneralEditCommand = new RelayCommand(ProjectGeneralEdit);
            _addSubProjectCommand = new RelayCommand(AddSubProject);
            _backUpProjectCommand = new RelayCommand(BackUpProject);
            _exportProjectCommand = new RelayCommand(ExportProject);
            _importProjectCommand = new RelayCommand(ImportProject);
            _openProjectByHistoryCommand = new RelayCommand<String>(this.OpenProjectByHistory);
            _uploadProjectCommand = new RelayCommand(UploadProject);
        }

        public ProjectRibbonPageViewModel()
        {

            CreateCommands();
        }

        /// <summary>
        /// 设置打开项目历史右键菜单
        /// </summary>
        /// <param name="msg"></param>
        public void SetProjectHistoryBar(string msg)
        {
            if (this.ProjectHistoryPopupMenu == null)
                return;
            try
            {
                // Existing items are removed before the rebuild, so repeated messages do not stack
                // duplicates; the msg argument itself is not read.
                this.ProjectHistoryPopupMenu.Items?.Clear();
                // Limits the history to the logged-in cloud user's name; when no user is logged
                // in, an empty string is passed as the filter.
                ProjectHistoryService.Current.SetUserNameFilter(ModuleService.Current.CloudService.IsLogined ? ModuleService.Current.CloudService.GetUserInfo().UserName : string.Empty);
                foreach (ProjectHistoryInfo projectHistory in ProjectHistoryService.Current.GetProjectHistoryList())
                {
                    var icon_path = projectHistory.ProjectIcon;
                    var path = projectHistory.ProjectPath;
                    // Paths longer than 44 characters keep their first 11 and last 30 characters
                    // around "\...": a 60-character path becomes 11 + 4 + 30 = 45 characters,
                    // while a 44-character path is shown whole. The full path stays in the tooltip
                    // and the command parameter.
                    var shortName = projectHistory.ProjectPath.Length > 44 ? projectHistory.ProjectPath.Substring(0, 11) + (@"\...") + path.Substring(path.Length - 30, 30) : projectHistory.ProjectPath;
                    AuthorityBarButtonItem item = new AuthorityBarButtonItem
                    {
                        NNodeName = shortName,
                        Content = shortName,
                        ParentId = -1,
                        AuthorityGroup = AuthorityConstant.AuthorityGroup.OpenProject,
                        Command = _openProjectByHistoryCommand,
                        CommandParameter = projectHistory.ProjectPath,
                        Glyph = new BitmapImage(new Uri(icon_path, UriKind.RelativeOrAbsolute)),
                        ToolTip = projectHistory.ProjectPath,
                    };
                    this.ProjectHistoryPopupMenu.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged at debug level, and items added before it stay in the
                // menu, so the menu can end up partly filled.
                PmLogFactory.Instance.Debug(ex.StackTrace.ToString());
            }
        }

        public void Register()
        {
            // Subscribes this instance to history-bar refreshes; Unregister must pass the same
            // token and handler to remove it.
            Messenger.Default.Register<string>(this, MessageTokens.SetProjectHistoryBarToken, SetProjectHistoryBar);
        }

        public void Unregister()
        {
            Messenger.Default.Unregister<string>(this, MessageTokens.SetProjectHistoryBarToken, SetProjectHistoryBar);
        }
        #endregion

        #region Command

        private ICommand _newProjectCommand;
        public ICommand NewProjectCommand
        {
            get { return _newProjectCommand; }
        }
        /// <summary>
        /// 打开项目命令
        /// </summary>
        private ICommand _openProjectCommand;
        public MainViewModel Main { get; set; }
        public ICommand OpenProjectCommand
        {
            get { return _openProjectCommand; }

        }

        private ICommand _projectGeneralEditCommand;

        public ICommand ProjectGeneralEditCommand
        {
            get { return _projectGeneralEditCommand; }
        }
        private ICommand _addSubProjectCommand;

        public ICommand AddSubProjectCommand
        {
            get { return _addSubProjectCommand; }
        }

        private ICommand _backUpProjectCommand;

        public ICommand BackUpProjectCommand
        {
            get { return _backUpProjectCommand; }
        }

        private ICommand _exportProjectCommand;

        public ICommand ExportProjectCommand
        {
            get { return _exportProjectCommand; }
        }

        private ICommand _importProjectCommand;

        public ICommand ImportProjectCommand
        {
            get { return _importProjectCommand; }
        }

        private ICommand _uploadProjectCommand;

        public ICommand UploadProjectCommand
        {
            get { return _uploadProjectCommand; }
        }

        /// <summary>
        /// Has no public getter; it is reached only as the Command of each history menu item built
        /// in SetProjectHistoryBar.
        /// </summary>
        private ICommand _openProjectByHistoryCommand;
        #endregion
    }

}
