/*
 * Handles project-level commands that arrive as messages: opening and reloading a project file,
 * creating cells and sub-projects, editing general project data, and importing, restoring and
 * exporting packed projects. Opening goes through LoadProject. It unloads any open project, opens
 * the new one through the shared project operation and records it in the history. It then
 * broadcasts one load message per mapped template and shows a lock warning built by
 * TemplateLockWarning. Import and restore unpack an archive into the project folder and then send
 * a load-project message, so whatever handler is registered for that token does the opening. The
 * static _isSaveTreeNodePath flag is raised around these operations and cleared at the end of
 * LoadProject and NewCellFromTemplate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Entity.Enum;
using System.Windows;
using VeldeVo.ZL.Authority;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Entity.Constant;
using AutoMapper;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Library.IO;
using System.Windows.Forms;
using System.IO;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Service.Configuration.UserConfigService;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Core.Observable;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Service.Configuration;
using TemplateOperation = VeldeVo.ZL.Bussiness.TemplateOperation;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 预览2模板页签数据视图模型
    /// </summary>
    public partial class ProjectPackViewModel : PMBaseViewModel, IMessageRegistor, VeldeVo.ZL.Core.Observable.IObserver<PackAuthorityMan>
    {
        /// <summary>
        /// 加载工程
        /// </summary>
        /// <param name="msg">参数</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadProject(LoadPackMessage msg)
        {
            // 赋值
            ProjectService.Instance.ProjectOpetation = _projectOperation;

            // Opened with a path checks whether that exact file is the project already open;
            // reopening it is refused here, which is why ReloadProject unloads it before calling
            // this method.
            if (_projectOperation.Opened(msg.PackFile))
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, string.Format("{0}工程已打开！", msg.PackFile));
                return;
            }

            // The user name is empty when the cloud service is not logged in; it keys both the
            // history deletion below and the history filter after a successful open.
            string userName = ModuleService.Current.CloudService.IsLogined ? ModuleService.Current.CloudService.GetUserInfo().UserName : string.Empty;

            //文件已不存在
            if (!File.Exists(msg.PackFile))
            {
                // A missing file is dropped from this user's history, and the history bar is told
                // to refresh with a null payload before the warning is shown.
                ProjectHistoryService.Current.DeleteProjectHistory(msg.PackFile, userName);
                Messenger.Default.Send<string>(null, Constant.MessageTokens.SetProjectHistoryBarToken);
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "工程模型查勘信息文件不存在！");
                return;
            }

            // Opened without arguments checks whether any project is open; that project and the
            // templates are unloaded before the new one opens, so only one project is held at a
            // time.
            if (_projectOperation.Opened())
            {
                ProjectPackViewModel._isSaveTreeNodePath = true;

                _projectOperation.UnloadProject();

                Messenger.Default.Send(new UnloadTemplateMessage(), Constant.MessageTokens.UnloadTemplateMessageToken);
            }
            // The wait view is hidden in the finally block, so it is cleared even if OpenProject
            // throws; a second wait view is then shown for the template phase.
            Messenger.Default.Send<WaitViewMessage>(new WaitViewMessage { Message = "正在加载工程数据，请稍候…", Visible = true }, Constant.MessageTokens.MainViewWaitMessageToken);
            try
            {

                // Only a return value of 1 counts as success; any other value skips tree loading,
                // authority and history, yet the template phase below still runs against the
                // project operation.
                if (_projectOperation.OpenProject(msg.PackFile) == 1)
                {
                    // 此处是为了解决服务层中有些功能需要访问VM中属性的问题
                    if (ProjectService.Instance.ProjectOpetation == null)
                    {
                        ProjectService.Instance.ProjectOpetation = _projectOperation;
                    }

                    _isSaveTreeNodePath = true;
                    AuthorityController.Instance.EnableProjectAuthority(true);

                    _projectOperation.LoadProjectTree(null, msg.IsCreatedProject);

                    //获取锁控制权限
                    var packInfoModels = _projectOperation.ProjectMge.PackInfoMge.Get(q => true);
                    // Lock authority comes from the soft, spec and area ids of the first pack-info
                    // record; with no records the lock authority is left as it was.
                    if (packInfoModels != null && packInfoModels.Length > 0)
                    {
                        bool isHasLockAuthority = LockManager.Instance.HasModulePrivilege(packInfoModels[0].SoftId, packInfoModels[0].SpecId, packInfoModels[0].AreaId);
                        AuthorityController.Instance.EnableLockAuthority(isHasLockAuthority);
                    }

                    bool isClouded = _projectOperation.ProjectMge.PackInfoMge.IsCloudProject();
                    // Formatting the date and parsing it back drops fractions of a second.
                    // ProjectStatus is 1 when logged in and the project is clouded, 3 when logged
                    // in but not clouded, and 4 when not logged in, whatever the cloud flag.
                    ProjectHistoryService.Current.SetUserNameFilter(userName)
                                                 .SaveProjectHistory(new ProjectHistoryInfo { CreateHistoryDate = DateTime.Parse(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")), CreateUser = userName, ProjectPath = msg.PackFile, ProjectId = msg.PackGuid, ProjectIcon = isClouded ? ProjectHistoryService.IsCloudedStatusIcon : ProjectHistoryService.NoUserStatusIcon, ProjectStatus = ModuleService.Current.CloudService.IsLogined ? isClouded ? 1 : 3 : 4 });
                }
            }
            finally
            {
                Messenger.Default.Send<WaitViewMessage>(new WaitViewMessage { Message = String.Empty, Visible = false }, Constant.MessageTokens.MainViewWaitMessageToken);
            }
            Messenger.Default.Send<WaitViewMessage>(new WaitViewMessage { Message = "正在加载模板数据，请稍候…", Visible = true }, Constant.MessageTokens.MainViewWaitMessageToken);

            AuthorityWarningView warningView = null;
            try
            {
                // The template files from the project's mappings feed the lock check first, so the
                // warning view is built before any template loads, but it is shown only after the
                // finally block.
                List<PackFileModel> templateList = _projectOperation.GetMappeTemplates();

                warningView = TemplateLockWarning(templateList.Select(q => q.File).ToList());

                // One message object is reused for every template and sent synchronously; a
                // handler may replace its TemplateOperation, and the last value left in it becomes
                // the view model's template operation. With an empty list the message keeps a null
                // operation and _templateOperation stays unchanged.
                LoadPackMessage loadPackMessage = new LoadPackMessage();
                foreach (PackFileModel mapTempInfo in templateList)
                {
                    loadPackMessage.PackGuid = mapTempInfo.TemplateId;
                    loadPackMessage.PackFile = mapTempInfo.File;
                    loadPackMessage.TemplateOperation = _templateOperation;
                    Messenger.Default.Send<LoadPackMessage>(loadPackMessage, Constant.MessageTokens.LoadTemplateMessageToken);
                }
                if (loadPackMessage.TemplateOperation != null)
                {
                    _templateOperation = loadPackMessage.TemplateOperation;
                }
            }
            catch (Exception msgex)
            {
                // The error is logged and rethrown, but the finally block still hides the wait
                // view, refreshes the history bar and restarts the backup timer.
                PmLogFactory.Instance.Error("", msgex);
                throw msgex;
            }
            finally
            {
                Messenger.Default.Send<WaitViewMessage>(new WaitViewMessage { Message = String.Empty, Visible = false }, Constant.MessageTokens.MainViewWaitMessageToken); //设置进度条       

                Messenger.Default.Send<string>(null, Constant.MessageTokens.SetProjectHistoryBarToken);

                // The backup timer is stopped and restarted on the database file of the project
                // just opened, so backups follow the current project.
                ProjectBackupTimerOper.Current.Stop();

                ProjectBackupTimerOper.Current.SetCurrentProjectFile(_projectOperation.ProjectMge.DbFile).Start();

                SingleSearchViewWin.GetInstance().ClearData();

                // The example list is reloaded for the current node only when example display is
                // on and its window is still open.
                if (EditRibbonPageViewModel.IsDisplayExampleWindow && !SingleExampleListWin.GetInstance().IsCloseWindow)
                {
                    SetCurTreeNodeClickSource(TreeNodeClickSourceType.PackTabControl);

                    LoadExample(new LoadExampleMessage { CurrentFocusedNode = _currentNode });
                }
            }
            // The warning dialog is modal and appears after the wait view is hidden; the flag is
            // cleared only once it closes.
            if (warningView != null)
            {
                warningView.ShowDialog();
            }

            _isSaveTreeNodePath = false;
        }

        /// <summary>
        /// 数据重新加载
        /// </summary>
        /// <param name="message"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReloadProject(ReloadProjectMessage message)
        {
            // When the file to reload is the one already open, it and the templates are unloaded
            // here, so LoadProject does not refuse it as already opened.
            if (_projectOperation.Opened(message.PackFile))
            {
                _projectOperation.UnloadProject();

                Messenger.Default.Send(new UnloadTemplateMessage(), Constant.MessageTokens.UnloadTemplateMessageToken);

                // The load is started from a background task and is not awaited, so this method
                // returns before the project is open. LoadProject itself creates windows, so the
                // task hands it to the UI thread.
                Task.Factory.StartNew(() =>
                {
                    // The flag is raised before dispatching; LoadProject raises it again and
                    // clears it at its end.
                    ProjectPackViewModel._isSaveTreeNodePath = true;

                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => LoadProject(new LoadPackMessage()
                    {
                        PackGuid = message.PackGuid,
                        PackFile = message.PackFile,
                        TemplateOperation = _templateOperation,
                        IsCreatedProject = message.IsCreatedProject
                    })));
                });
            }
            else
            {
                // When another project or none is open, LoadProject unloads the current one
                // itself; this branch does not pass IsCreatedProject, so that flag keeps its
                // default.
                Task.Factory.StartNew(() =>
                {
                    ProjectPackViewModel._isSaveTreeNodePath = true;

                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => LoadProject(new LoadPackMessage()
                    {
                        PackGuid = message.PackGuid,
                        PackFile = message.PackFile,
                        TemplateOperation = _templateOperation
                    })));
                });
            }
        }

        /// <summary>
        /// 工程加锁权限检查
        /// </summary>
        /// <param name="templateList">模板文件列表</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private AuthorityWarningView TemplateLockWarning(List<string> templateList)
        {
            // Null means no warning is needed, and LoadProject checks for null before showing the
            // dialog.
            AuthorityWarningView warningView = null;

            //主机未加锁，无任何权限
            if (!LockManager.Instance.LockExist())
            {
                // Without a lock, the warning is created with HasLock false and no template list,
                // and no template is inspected.
                warningView = WindowsLoadManager.CreateWindow<AuthorityWarningView>();
                if (warningView.AuthorityWarningViewModel != null)
                {
                    warningView.AuthorityWarningViewModel.HasLock = false;
                }
                return warningView;
            }

            List<string> regList = new List<string>();

            using (TemplateOperation TemplateOper = new TemplateOperation())
            {
                foreach (string templateFile in templateList)
                {
                    // Template files that no longer exist are skipped rather than listed as
                    // lacking authority.
                    if (!File.Exists(templateFile))
                    {
                        continue;
                    }
                    // Each template is opened only to read its root name and its authority, and is
                    // closed in finally even when the check throws.
                    string tempPackGuid = TemplateOper.OpenTemplate(templateFile);
                    try
                    {
                        DbTemplateTreeNode root = TemplateOper.GetRootNode(tempPackGuid);
                        bool isAuthority = PackAuthorityMan.Instance.CheckPackAuthority(tempPackGuid) == HasAuthorityFlag.Yes;
                        if (!isAuthority)
                        {
                            // The warning lists root node names; a null root adds a null entry.
                            regList.Add(root?.NodeName);
                        }
                    }
                    finally
                    {
                        TemplateOper.CloseTemplate(tempPackGuid);
                    }
                }

                // With a lock present, a warning is built only when at least one template lacks
                // authority; for example, three templates with one unauthorised give a one-entry
                // list.
                if (regList.Count > 0)
                {
                    warningView = WindowsLoadManager.CreateWindow<AuthorityWarningView>();
                    if (warningView.AuthorityWarningViewModel != null)
                    {
                        warningView.AuthorityWarningViewModel.HasLock = true;
                        warningView.AuthorityWarningViewModel.TemplateList = regList;
                    }
                }
            }
            return warningView;
        }

        /// <summary>
        /// 根据模板新建
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NewCellFromTemplate(NewCellMessage msg)
        {
            _isSaveTreeNodePath = true;

            // A new cell needs an open project and a selected node; the node's ProjectId becomes
            // the target of the new cell.
            if (!_projectOperation.Opened())
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请先创建或打开工程！");
                return;
            }

            if (_currentNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择一个目标预览2模板。");
                return;
            }

            List<string> templateList = _projectOperation.GetMappeTemplates().Select(q => q.File).ToList();

            // The dialog gets the project operation, the target project and the mapped template
            // files, and a reference back to itself, before it is shown modally.
            NewCellView newcellView = WindowsLoadManager.CreateWindow<NewCellView>();

            newcellView.ViewModel.ProjectOperation = _projectOperation;
            newcellView.ViewModel.TargetProjectId = _currentNode.ProjectId;
            newcellView.LoadTemplates(templateList);
            newcellView.ViewModel.View = newcellView;
            newcellView.ShowDialog();

            _isSaveTreeNodePath = false;
        }

        /// <summary>
        /// 工程通用编辑
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EditProjectGeneral(EditProjectGeneralMessage msg)
        {
            if (!_projectOperation.Opened())
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请先创建或打开工程！");
                return;
            }

            // Init runs after the dialog's tree list, the tree edit mode and the open project are
            // assigned to the view model.
            ProjectGeneralEditorView projectGeneralEditorView = WindowsLoadManager.CreateWindow<ProjectGeneralEditorView>();

            projectGeneralEditorView.ViewModel.TreeListControl = projectGeneralEditorView.TlcGeneral;
            projectGeneralEditorView.ViewModel.CurEditMode = GeneralEditMode.Tree;
            projectGeneralEditorView.ViewModel.Project = _projectOperation;
            projectGeneralEditorView.ViewModel.Init();

            projectGeneralEditorView.ShowDialog();
        }


        /// <summary>
        /// 在表格中点击新增工程
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddProject(AddProjectMessage msg)
        {
            if (_currentNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择一个目标预览2模板。");
                return;
            }

            // A null project tree ends the command without a message.
            List<DbProjectProjectTree> projectTree = _projectOperation.GetProjectTree();
            if (projectTree == null)
            {
                return;
            }

            // For a folder node the folder's own id is looked up, otherwise the id of the project
            // the node belongs to; an id not found in the tree throws, with the node's ProjectId
            // in the message.
            string projectId = _currentNode.ProjectId;
            if (_currentNode.TypeId == (short)TreeNodeType.Folder)
            {
                projectId = _currentNode.NodeId;
            }

            DbProjectProjectTree selectedProject = projectTree.FirstOrDefault(q => q.Id == projectId);
            if (selectedProject == null)
            {
                throw new Exception(string.Format("未能找到目标节点{0}", _currentNode.ProjectId));
            }

            // The entity tree is mapped to a list of models that both dialogs below work on.
            List<ProjectTreeModel> projectList = Mapper.Map<List<DbProjectProjectTree>, List<ProjectTreeModel>>(projectTree);

            switch (selectedProject.TypeId)
            {
                // For a parent project the dialog gets the whole list, and the model with the
                // selected id is passed as the parent of the new projects.
                case (short)ProjectType.Parent:
                    NewParentProjectWindow newParentProjectWindow = WindowsLoadManager.CreateWindow<NewParentProjectWindow>();

                    ProjectTreeModel parentTreeModel = projectList.FirstOrDefault(q => q.Id == selectedProject.Id);

                    newParentProjectWindow.Projects = projectList;
                    if (newParentProjectWindow.ShowDialog() == true)
                    {
                        // The add runs on a task that is not awaited; in this branch an exception
                        // is not caught inside the task, unlike the sub-project branch.
                        Task.Factory.StartNew(() =>
                        {
                            // 此操作会耗时，因此启动一个任务，并且不会等待任务完成
                            _projectOperation.AddProjectTree(newParentProjectWindow.NewProjects.ToList(), parentTreeModel, newParentProjectWindow.SelectedProjectTreeModel, newParentProjectWindow.DataSourceType);
                        });
                    }
                    break;
                case (short)ProjectType.ClmProject:
                case (short)ProjectType.CldProject:
                    NewCldProWindow newCldProWindow = WindowsLoadManager.CreateWindow<NewCldProWindow>();
                    // All models are cleared first and then only the selected project is marked,
                    // so the dialog opens with it chosen.
                    projectList.ForEach(q => q.Selected = false);
                    foreach (ProjectTreeModel projectModel in projectList)
                    {
                        if (projectModel.Id == selectedProject.Id)
                        {
                            projectModel.Selected = true;
                            break;
                        }
                    }
                    newCldProWindow.Projects = projectList;
                    if (newCldProWindow.ShowDialog() == true)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            // 此操作会耗时，因此启动一个任务，并且不会等待任务完成
                            try
                            {
                                _projectOperation.AddCldProjectTree(newCldProWindow.NewSubProjects.ToList(), newCldProWindow.ParentProject, newCldProWindow.SourceProject, newCldProWindow.DataSourceType);
                            }
                            catch (Exception addproex)
                            {
                                // Errors from the background add are shown in a message box raised
                                // from that task.
                                System.Windows.MessageBox.Show("error:" + addproex.Message);
                            }
                        });
                    }
                    break;
                // Other project types do nothing.
                default:
                    break;
            }
        }

        /// <summary>
        /// 导入工程
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ImportProject(ImportProjectMessage msg)
        {
            var zipHelper = new SharpCompressHelper();
            //开启一个文件选择器
            var openFileDialog = new OpenFileDialog();
            // Only .zlc archives are offered.
            openFileDialog.Filter = "ZL文件(*.zlc)|*.zlc";
            string projectPath = "";
            //判断用户是否选取了文件
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The path is read after the dialog has closed, and the import runs on a
                // background task, so ImportProjectFile sends its load message from that task.
                Task.Factory.StartNew(() => //使用线程加载选取的文件，防止界面卡死，如果不添加导入工程的时候界面是假死状态。
                {
                    // 文件路径
                    projectPath = openFileDialog.FileName;
                    SetCurTreeNodeClickSource(TreeNodeClickSourceType.PackTabControl);
                    ImportProjectFile(zipHelper, projectPath);
                });
            }
        }

        /// <summary>
        /// 把导入的工程包解压到工程目录，再打开其中的工程文件
        /// </summary>
        private void ImportProjectFile(SharpCompressHelper zipHelper, string zipFile)
        {
            // The archive is unpacked into a project-folder subdirectory named after it, e.g.
            // a.zlc goes to ProjectFolder\a; the first project database that Directory.GetFiles
            // returns anywhere below it is the one opened.
            string destDir = Path.Combine(Variable.ProjectFolder, Path.GetFileNameWithoutExtension(zipFile));
            zipHelper.DeCompressFileWithDir(zipFile, destDir);
            string projectFile = Directory.GetFiles(destDir, "*" + Constant.Exts.ProjectDataBase, SearchOption.AllDirectories).FirstOrDefault();
            if (projectFile == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "导入的文件中没有工程。");
                return;
            }
            // The opening is handed off through the load-project message, with the current
            // template operation attached.
            Messenger.Default.Send(new LoadPackMessage { PackFile = projectFile, TemplateOperation = _templateOperation }, Constant.MessageTokens.LoadProjectMessageToken);
        }


        /// <summary>
        /// Copies the two table options from the current table configuration into TableConfigSet as
        /// nullable values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetDelayedLoadSet(string obj)
        {
            TableConfig config = TableConfigService.Current.Config;

            TableConfigSet.AutoFillNumber = new bool?(config.AutoFillNumber);
            TableConfigSet.AutoImportLearnData = new bool?(config.AutoImportLearnData);
        }

        /// <summary>
        /// 恢复工程（恢复整个工程，而不是模板）
        /// </summary>
        /// <param name="msg">恢复工程消息</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RecoveryProject(RecoveryProjectMessage msg)
        {
            // An empty message means success; it decides both the type and the text of the final
            // box.
            string exceptionMessage = String.Empty;

            // The progress view is shown before unpacking and closed in the finally block.
            ProgressView.SetProgressStateSettings(false);
            ProgressView.ShowTitle("开始解压工程信息……");
            ProgressView.Show("");
            //先选择备份文件解压文件夹，再循环解压当前文件夹里面的所有工程文件到临时文件。
            SharpCompressHelper zipHelper = new SharpCompressHelper();
            string selectedPath = msg.FilePath;
            FileHelper.GetFileSize(selectedPath);
            string tempSaveFolder = Guid.NewGuid().ToString();
            // A new GUID g names the temp folder, and the archive goes into a same-named folder
            // inside it, giving TempFloder\g\g.
            string tempPath = Variable.TempFloder + @"\" + tempSaveFolder;
            ProgressView.Show("解压数据库文件到当前目录……");
            // The archive holds the project folder's files at its top, so it is unpacked into a
            // folder of its own below the temp folder; the loop below takes that as the project.
            zipHelper.DeCompressFileWithDir(selectedPath, Path.Combine(tempPath, tempSaveFolder));
            ProgressView.Show("解压完成……");
            try
            {
                DirectoryInfo directory = new DirectoryInfo(tempPath);
                //循环铲运文件里面的每一个文件夹
                foreach (DirectoryInfo dirInfo in directory.GetDirectories())
                {
                    //获取文件夹中工程文件名
                    string[] zlpFile = Directory.GetFiles(dirInfo.FullName, "*" + Constant.Exts.ProjectDataBase);
                    // Each extracted subfolder is treated as one project; only its first project
                    // database file is used, and folders without one are skipped.
                    if (zlpFile.Length > 0)
                    {
                        //将工程文件路径传入到打开模板的方法中（此时解压恢复文件工作也做完了）打开文件并加载文件树
                        string tempfilepath = zlpFile[0];

                        //判断程序“我的工程”中是否存在Projects
                        string fileName = Path.GetFileNameWithoutExtension(tempfilepath);
                        // The destination is named after the project database file, not the
                        // archive, so a restore replaces an existing project folder that has the
                        // same name.
                        string dstFolder = Path.Combine(Variable.ProjectFolder, fileName);
                        if (Directory.Exists(dstFolder))
                        {
                            // The open project is unloaded before its folder can be deleted or
                            // replaced.
                            _projectOperation.UnloadProject();

                            //删除工程文件夹
                            if (ProjectOper.DeleteDir(dstFolder))
                            {
                                // If DeleteDir reports success but the folder remains, a
                                // non-recursive delete removes it so MoveTo can create it; if
                                // DeleteDir reports failure, the extracted folder is not moved.
                                if (Directory.Exists(dstFolder))
                                {
                                   Directory.Delete(dstFolder);//如果文件还在就将文件夹删除
                                }
                                dirInfo.MoveTo(dstFolder);//从临时文件夹中拿到Projects文件夹中。
                            }
                        }
                        else
                        {
                            _projectOperation.UnloadProject();

                            dirInfo.MoveTo(dstFolder);//从临时文件夹中拿到Projects文件夹中。  
                        }

                        // The path opened is the database file's name inside the moved destination
                        // folder.
                        string filepath = Path.Combine(dstFolder, Path.GetFileName(tempfilepath));
                        if (!string.IsNullOrEmpty(filepath) || File.Exists(filepath))
                        {
                            ProgressView.Show("正在打开工程……");
                            // Templates are unloaded, and the project is opened through the
                            // load-project message without a template operation attached.
                            _templateOperation.UnloadPacks();  //先将之前打开的工程文件卸载掉，再加载新工程文件。

                            Messenger.Default.Send(new LoadPackMessage { PackFile = filepath }, Constant.MessageTokens.LoadProjectMessageToken);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the backup path, and its message replaces the
                // completion text in the final box.
                exceptionMessage = ex.Message;
                PmLogFactory.Instance.Error("恢复工程时出现错误：" + selectedPath, ex);
            }
            finally
            {
                // The whole temp folder is removed afterwards, which includes this restore's GUID
                // folder.
                if (Directory.Exists(Variable.TempFloder))
                {
                    ProjectOper.DeleteDir(Variable.TempFloder);
                }
                ProgressView.Close();
                // Success is shown as a warning-type box with the completion text; failure as an
                // error box with the exception message.
                PmShowBox.ShowConfirmBox(string.IsNullOrEmpty(exceptionMessage) ? MessageBoxType.Warning : MessageBoxType.Error, string.IsNullOrEmpty(exceptionMessage) ? "工程恢复完成！" : exceptionMessage);
            }
        }

        /// <summary>
        /// 导出工程
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ExportProject(ExportProjectMessage msg)
        {
            // Nothing happens when no project manager is loaded.
            if (_projectOperation.ProjectMge == null) return;

            string localProjectFilePath = Path.GetDirectoryName(_projectOperation.ProjectMge.DbFile);
            //打开文件夹选择器
            var fdb = new FolderBrowserDialog();
            //判断用户是否选择了文件
            if (fdb.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //选择的文件路径
                string selectedPath = fdb.SelectedPath;

                // The archive name is the database file name with .zlc, e.g. a database named demo
                // gives demo.zlc in the chosen folder; an existing file is overwritten only after
                // the user agrees.
                string fileName = Path.GetFileNameWithoutExtension(_projectOperation.ProjectMge.DbFile) + ".zlc";
                string filePathName = Path.Combine(selectedPath, fileName);
                if (File.Exists(filePathName) && !PmShowBox.ShowChooseMessageBox("文件已存在，是否覆盖？"))
                {
                    return;
                }

                // The directory of the project database is packed into the chosen folder;
                // ZipProject gets the extension and an all-files pattern, so the name built above
                // serves only the overwrite check.
                ZipProject(localProjectFilePath, selectedPath, ".zlc", "*.*", false);
            }
        }


    }
}
