/*
 * Manages the project tree grid: loading a project into it, creating top-level and child projects
 * through dialog windows, importing and backing up zipped project folders, importing templates
 * into the open project, and reacting to tree selection and project-merge events. Most operations
 * go through the shared _projectOperation and _templateOperation objects and write back into the
 * _projectTree list bound to TreeListControl. The two new-project dialogs save changes in a fixed
 * order: save through _projectOperation, remember the database file, unload, reopen that file,
 * re-enable project authority, then reload the tree. Long operations show a waiting splash screen
 * and close it in a finally block, so the splash closes even on a thrown exception or an early
 * return.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Apply.Project;
using VeldeVo.ZL.Bussiness.Global;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Cell.Service;
using VeldeVo.ZL.CloudService.Constant;
using VeldeVo.ZL.CloudService.Modles.ProjectS;
using VeldeVo.ZL.CloudService.Services;
using VeldeVo.ZL.Core.FileCompareInfo;
using VeldeVo.ZL.Core.Observable;
using VeldeVo.ZL.DBSqlite.DbContexts;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.Document;
using VeldeVo.ZL.Entity;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.System;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Library.Windows.Controller;
using VeldeVo.ZL.Pack;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using VeldeVo.ZL.GARTEREL.Controls.Controls;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Document;
using VeldeVo.ZL.Service.FilePackInfo;
using VeldeVo.ZL.Service.Project;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Win32.WinPrinter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WinForms = System.Windows.Forms;
using Xpf = DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Entity.Models.Gcsc;
using VeldeVo.ZL.DBSqlite.DbContexts.Gcsc;
using VeldeVo.ZL.CloudService.Exception;
using VeldeVo.ZL.Library.Windows.Controls;
using System.Threading;
using VeldeVo.ZL.Cell.Entity.Cell;
using VeldeVo.ZL.Core.FPContrastInfo;
using VeldeVo.ZL.GARTEREL.Controls.Controls.FPContrastView;
using System.Diagnostics;
using GalaSoft.MvvmLight.Ioc;
using VeldeVo.ZL.Entity.ZLProject;
using VeldeVo.ZL.Library.Html;
using VeldeVo.ZL.CloudService.ExchangeApp.Constant;
using VeldeVo.ZL.Service.Core;
using System.Windows.Media.TextFormatting;
using VeldeVo.ZL.Service.BuildStruct;
using VeldeVo.ZL.CloudService.Manager;
using AutoMapper;
using VeldeVo.ZL.GARTEREL.LINQMapping;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 工程包管理ViewModel
    /// </summary>
    public partial class ProjectPackViewModel : PMBaseViewModel, IMessageRegistor, VeldeVo.ZL.Core.Observable.IObserver<PackAuthorityMan>
    {

        #region 事件
        /// <summary>
        /// Routes a tree-change notification to the add, update or delete helper according to its
        /// message type; any other message type falls through the switch and changes nothing.
        /// </summary>
        private void UpdateProjectTreeEventHandler(ProjectTreeModel projectTreeModel, ProjectTreeNodeMessageType messageType)
        {
            switch (messageType)
            {
                case ProjectTreeNodeMessageType.ADD:
                    AddProjectTreeModelNode(projectTreeModel);
                    break;
                case ProjectTreeNodeMessageType.UPDATE:
                    UpdateProjectTreeModelNode(projectTreeModel);
                    break;
                case ProjectTreeNodeMessageType.DELETE:
                    DeleteProjectTreEMoldeNode(projectTreeModel);
                    break;

            }
        }
        #endregion

        #region 项目管理

        /// <summary>
        /// 加载项目事件
        /// </summary>
        /// <param name="obj">当前节点</param>
        private void LoadProject(object obj)
        {
            // Stays empty unless a ProjectTreeNode of type P is selected, so LoadProjectOperation
            // gets an empty id in every other case.
            var projectId = string.Empty;

            // A selected DbProjectProjectTree with an Id counts as already loaded: its model in
            // _projectTree is moved to the root and the grid refreshed, and LoadProjectOperation
            // is never called.
            var selectedProject = this.TreeListControl.SelectedItem as DbProjectProjectTree;
            if (selectedProject?.Id != null)
            {
                var project = this._projectTree.FirstOrDefault(x => x.Id == selectedProject.Id);

                if (project != null)
                {
                    // Setting ParentId to ROOT makes the grid show this project as a top-level
                    // node after RowDataRefresh.
                    project.ParentId = ProjectConstant.ROOT;
                }
                this.RowDataRefresh();
                return;
            }

            // Only a node whose PType is P supplies its Id; selecting a node of any other kind
            // leaves projectId empty.
            if (this.TreeListControl.SelectedItem is ProjectTreeNode selectItem)
            {
                if (selectItem.PType == ProjectOperationType.P)
                {
                    projectId = selectItem.Id;
                }
            }

            _projectOperation.LoadProjectOperation(projectId);

            // The grid is changed only when the load actually opened a project; a failed or
            // cancelled load leaves the tree as it was.
            if (_projectOperation.IsOpened)
            {
                this.SelectedProject = this._projectOperation.SelectedProject;
                // Forces the opened project to the root so that it becomes a top-level node in the
                // grid.
                this.SelectedProject.ParentId = ProjectConstant.ROOT;

                // Past the early return, selectedProject is either null or has a null Id; the null
                // case replaces the whole tree with one node for the opened project.
                if (selectedProject == null)
                {
                    // The as-cast gives null when CurrentUser is not a User, and the ?. below then
                    // leaves AccessToken null instead of throwing.
                    User user = global::VeldeVo.ZL.Bussiness.UserService.Instance.CurrentUser as User;

                    ProjectTreeModel projectTree = new ProjectTreeModel()
                    {
                        Id = SelectedProject.Id,
                        Code = StringHelper.GetStringByMaxLengthWithOmit(SelectedProject.Name, 10),
                        CreateDate = SelectedProject.CreateDate,
                        CreateUser = SelectedProject.CreateUser,
                        Name = SelectedProject.Name,
                        ParentId = SelectedProject.ParentId,
                        ProjectFilePath = SelectedProject.FilePath,
                        ProjectFileName = SelectedProject.FileName,
                        Type = (int)ProjectTreeModelType.PROJECT,
                        ProjectAppId = SelectedProject.AppId,
                        AccessToken = user?.Token,
                        NodeText = SelectedProject.Name,
                        Authority = SelectedProject.Authority,
                        User=user,
                    };

                    // BeginUpdate and EndUpdate wrap the reset so the grid redraws once; nodes and
                    // the old source are cleared before the one-element list is bound, and that
                    // list also replaces _projectTree.
                    this.TreeListControl.BeginUpdate();
                    this.TreeListControl.Nodes.Clear();
                    this.TreeListControl.ItemsSource = null;
                    this.TreeListControl.ItemsSource = _projectTree = new List<ProjectTreeModel> { projectTree };
                    // Row handle 0 is the single project row; collapsing and then expanding leaves
                    // every node open.
                    this.TreeListControl.FocusedRowHandle = 0;
                    this.TreeListControl.CollapseAllNodes();
                    this.TreeListControl.ExpandAllNodes();
                    this.TreeListControl.EndUpdate();
                }
                else
                {

                    // A DbProjectProjectTree with a null Id was selected, so the matching model is
                    // updated from the opened project instead of rebuilding the tree.
                    DbProjectProjectTree setting = SelectedProject;
                    ProjectTreeModel project = _projectTree.FirstOrDefault(x => x.Id == setting.Id);

                    if (project != null)
                    {

                        project.Name = setting.Name;
                        project.Code = setting.Code;
                        project.Code = setting.Code;

                        if (setting.ParentId != ProjectConstant.ROOT)
                        {
                            project.ParentId = setting.ParentId;
                        }

                        this.TreeListControl.BeginUpdate();
                        // Nulling ItemsSource and assigning the same list again makes the grid
                        // rebind, so the changed name and code are shown.
                        this.TreeListControl.ItemsSource = null;
                        this.TreeListControl.ItemsSource = _projectTree;
                        this.TreeListControl.SelectedItem = project;
                        this.TreeListControl.EndUpdate();
                    }
                }
                ProjectTreeModel projectModel = _projectTree.FirstOrDefault(x => x.Id == selectedProject?.Id);
                if (projectModel != null)
                {
                    this.TreeListControl.SelectedItem = projectModel;
                }


            }

        }
        #endregion
        #region 新建工程包
        /// <summary>
        ///  新建工程包
        /// </summary>
      
        private void NewProject(object isSubProject)
        {
            // isSubProject is the command parameter; null or empty text leaves isSub true, and
            // bool.Parse throws FormatException on any text other than true or false (any casing).
            ProjectTreeModel parentTreeModel = this.TreeListControl.SelectedItem as ProjectTreeModel;
            bool isSub = true;
            if (!string.IsNullOrEmpty(isSubProject?.ToString()))
            {
                isSub = bool.Parse(isSubProject.ToString());
            }
            // 判断父结点
            if (parentTreeModel != null && !isSub)
            {
                // For a sibling project (isSub false), the selection is moved to the parent of the
                // selected node for the dialog and restored afterwards; a parent Id with no model,
                // such as ROOT, gives null, which opens the dialog for a top-level project.
                this.TreeListControl.SelectedItem = this._projectTree.FirstOrDefault(p => p.Id == parentTreeModel.ParentId);

                this.OpenNewProjectWindow(this.TreeListControl.SelectedItem as ProjectTreeModel);

                this.TreeListControl.SelectedItem = parentTreeModel;
            }
            else
            {
                this.OpenNewProjectWindow(this.TreeListControl.SelectedItem as ProjectTreeModel);
            }

        }

        /// <summary>
        /// 打开新建工程窗体
        /// </summary>
        /// <param name="parentTreeModel">父结点</param>
        private void OpenNewProjectWindow(ProjectTreeModel parentTreeModel)
        {
            // Opening is refused with an alert when the global ZLXFProject observes this view
            // model and already has a pack number.
            if (Global.Instance().ZLXFProject != null)
            {
                ZLXFProject project = Global.Instance().ZLXFProject as ZLXFProject;

                if (project.IsObserver(this) && project.HavePacknumber())
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Alert, ProjectMessageContent.TIP_PACK_EXIST);
                    return;
                }
            }

            // Collection nodes cannot take a new project; a null parent means a top-level project.
            if (parentTreeModel?.Type == (int)ProjectTreeModelType.COLLECTION)
            {
                return;
            }

            // The dialog gets the parent node and a new list holding the same models as
            // _projectTree, so adding to the dialog's list does not grow _projectTree itself.
            var view = new NewParentProjectWindow();
            view.ViewModel.ParentTreeModel = parentTreeModel;
            view.ViewModel.ProjectTreeModels = new List<ProjectTreeModel>();

            if (this._projectTree != null)
            {
                view.ViewModel.ProjectTreeModels.AddRange(this._projectTree);


            }
            // The dialog is pre-filled with one default project under the given parent, or under
            // ROOT when there is none, pointing at the file FileCompare currently holds.
            if (parentTreeModel != null)
            {
                // 设置默认项目
                DbProjectProjectTree tree = new DbProjectProjectTree();
                tree.ParentId = parentTreeModel.Id;
                tree.FilePath = VeldeVo.ZL.Cell.Util.FileCompare.Instance().CurFile;
                if (VeldeVo.ZL.Cell.Util.FileCompare.Instance().CurFile != null)
                    tree.FileName = new FileInfo(VeldeVo.ZL.Cell.Util.FileCompare.Instance().CurFile).Name.Split('.')[0];
                tree.Name = "新建项目";
                view.Projects.Add(tree);
                view.SelectedProjectTreeModel = tree;
            }
            else
            {
                // 设置默认项目
                DbProjectProjectTree tree = new DbProjectProjectTree();
                tree.ParentId = ProjectConstant.ROOT;
                tree.FilePath = VeldeVo.ZL.Cell.Util.FileCompare.Instance().CurFile;
                if (VeldeVo.ZL.Cell.Util.FileCompare.Instance().CurFile != null)
                    tree.FileName = new FileInfo(VeldeVo.ZL.Cell.Util.FileCompare.Instance().CurFile).Name.Split('.')[0];
                tree.Name = "新建项目";
                view.Projects.Add(tree);
                view.SelectedProjectTreeModel = tree;
            }



            // The handler runs after the dialog closes and uses Dispatcher.Invoke so the splash
            // screen and tree updates happen on the UI thread.
            PMWindowController.Instance.ShowDialogWindow(view, new EventHandler((temp, args) =>
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonControls.DXSplashScreen.WaitingView.Show(InformationInfo.I_SAVE_DATA_ING);
                    try
                    {
                        // A null NewProjects list skips saving; AddProjectTree returning false
                        // also skips the reload.
                        if (view.NewProjects != null && _projectOperation.AddProjectTree(
                                    view.NewProjects.ToList(), parentTreeModel, view.SelectedProjectTreeModel, view.DataSourceType))
                        {
                            // The database path is read before UnloadProject so the same file can
                            // be reopened; only a return value of 1 from OpenProject leads to
                            // authority being enabled and the tree reloaded.
                            string file = this._projectOperation.ProjectMge.DbFile;
                            this._projectOperation.UnloadProject();
                            if (_projectOperation.OpenProject(file) == 1)
                            {
                                AuthorityController.Instance.EnableProjectAuthority(true);
                                // isRefreshSel: true asks LoadProjectTree to refresh the
                                // selection, using the parent the dialog was opened for.
                                this._projectOperation.LoadProjectTree(parentTreeModel, isRefreshSel: true);
                            }
                        }
                    }
                    finally
                    {
                        CommonControls.DXSplashScreen.WaitingView.Close();
                    }
                }));

            }));

        }
        #endregion
        #region 新建子工程包
        /// <summary>
        /// 新建子工程包
        /// </summary>
        private void NewCldProject()
        {
            // Nothing happens without a selected ProjectTreeModel; pro is the selected node's
            // parent model, or null when the parent Id matches no model.
            ProjectTreeModel selectPro = this.TreeListControl.SelectedItem as ProjectTreeModel;
            if (selectPro == null) return;
            ProjectTreeModel pro = this._projectTree.FirstOrDefault(p => p.Id == selectPro.ParentId);
            ProjectTreeModel parentTreeModel1 = this.TreeListControl.SelectedItem as ProjectTreeModel;
            // IsProjectNode stays true until the loop below finds a PROJECT-type node, starting
            // with the selected node itself.
            bool IsProjectNode = true;
            // Walks up parent links to the nearest node of project type, stopping at the root or
            // at a missing parent.
            while (parentTreeModel1 != null && parentTreeModel1.Id != ProjectConstant.ROOT && IsProjectNode)
            {
                if (parentTreeModel1.Type == (int)ProjectTreeModelType.PROJECT)
                {
                    IsProjectNode = false;
                    break;
                }
                parentTreeModel1 = this._projectTree.FirstOrDefault(p => p.Id == parentTreeModel1.ParentId);
            }
            // Once a project ancestor is found, the selection climbs until its parent is that
            // ancestor or ROOT. Example: chapter C under workplace W under project P gives
            // parentTreeModel1 = P; C's parent is W, not P, so W is selected, and since W's parent
            // is P the loop stops and the dialog opens for P.
            if (!IsProjectNode)
            {
                // If a parent lookup finds no model, SelectedItem becomes null, the is-check fails
                // and the loop ends.
                while (this.TreeListControl.SelectedItem is ProjectTreeModel && (this.TreeListControl.SelectedItem as ProjectTreeModel).ParentId != parentTreeModel1.Id && (this.TreeListControl.SelectedItem as ProjectTreeModel).ParentId != ProjectConstant.ROOT)
                {
                    this.TreeListControl.SelectedItem = this._projectTree.FirstOrDefault(p => p.Id == (this.TreeListControl.SelectedItem as ProjectTreeModel).ParentId);
                }
                this._projectOperation.OpenNewCldProjectWindow(parentTreeModel1);
                return;
            }
            // Reached only when no PROJECT-type node lies on the path to the root; the dialog then
            // opens for the selected node's parent, which may be null.
            if (selectPro.ParentId != ProjectConstant.ROOT) // 选中的树结点父结点非本地工程
            {
                ProjectTreeModel parentTreeModel = this.TreeListControl.SelectedItem as ProjectTreeModel;

                // 先将父亲结点定位树型列表中的父亲结点
                this.TreeListControl.SelectedItem = this._projectTree.FirstOrDefault(p => p.Id == parentTreeModel.ParentId);

                // The selection stays on the parent while the dialog is open and is put back on
                // the original node once OpenNewCldProjectWindow returns.
                this._projectOperation.OpenNewCldProjectWindow(pro);

                this.TreeListControl.SelectedItem = parentTreeModel;
            }
            else // 选中的树结点父结点为本地工程
            {
                this._projectOperation.OpenNewCldProjectWindow(pro);
            }
        }
     
        /// <summary>
        /// 打开新建子工程窗体
        /// </summary>
        /// <param name="parentTreeModel">父结点</param>
        private void OpenNewCldProjectWindow(ProjectTreeModel parentTreeModel)
        {
            // A null parent or a COLLECTION node cannot take a child project, so the dialog is not
            // opened.
            if (parentTreeModel == null || parentTreeModel.Type == (int)ProjectTreeModelType.COLLECTION)
            {
                return;
            }

            // The dialog gets the parent and a new list holding the same models as _projectTree.
            var view = new NewCldProWindow();

            view.ViewModel.ParentProject = parentTreeModel;

            view.ViewModel.ProjectTreeModels = new List<ProjectTreeModel>();

            if (this._projectTree != null)
            {
                view.ViewModel.ProjectTreeModels.AddRange(this._projectTree);


            }

            // Runs after the dialog closes; the save, unload, reopen and reload steps happen on
            // the UI thread behind the splash screen.
            PMWindowController.Instance.ShowDialogWindow(view, new EventHandler((temp, args) =>
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonControls.DXSplashScreen.WaitingView.Show(InformationInfo.I_SAVE_DATA_ING);
                    try
                    {
                        if (view.NewSubProjects != null )
                        {
                            // The parent chosen inside the dialog, not parentTreeModel, receives
                            // the new sub-projects and is the node the tree reloads; a null choice
                            // saves nothing.
                            ProjectTreeModel choseProjectTreeModel =view.ParentProject;
                            if(choseProjectTreeModel ==null)
                            {
                                // Returning here still runs the finally block, so the splash
                                // screen closes.
                                return;
                            }
                            if (this._projectOperation.AddCldProjectTree(

                                view.NewSubProjects.ToList(), choseProjectTreeModel, view.SourceProject, view.DataSourceType))
                            {
                                // The database path is read before unloading so the same file can
                                // be reopened; OpenProject must return 1 before authority and the
                                // tree are restored.
                                string file = this._projectOperation.ProjectMge.DbFile;
                                this._projectOperation.UnloadProject();
                                if (_projectOperation.OpenProject(file) == 1)
                                {
                                    AuthorityController.Instance.EnableProjectAuthority(true);
                                    this._projectOperation.LoadProjectTree(choseProjectTreeModel, isRefreshSel: true);
                                }
                            }
                        }
                    }
                    finally
                    {
                        CommonControls.DXSplashScreen.WaitingView.Close();
                    }
                }));

            }));
        }
        #endregion
       
        #region 导入备份项目
        /// <summary>
        /// Extracts the chosen zip into a new GUID-named folder under TempFloder. Each top-level
        /// folder that holds a template-suffix file is moved into ProjectFolder under that file's
        /// name, then loaded through a LoadPackMessage.
        /// </summary>
        private void ImportBackupProject()
        {
            if (FileDialog.Open(FileDialog.OpenFileType.ZIP, out string path))
            {
                var zipHelper = new SharpCompressHelper();
                CommonControls.DXSplashScreen.WaitingView.Show(string.Format(WindowInfo.TIP_BODY_LOADING_DEFAULT, InformationInfo.I_LOAD_TEMPLATE_DATA_ZH)); ;
                
                string projectPath = path;

                string tmpGuid = Guid.NewGuid().ToString();

                //临时目标目录
                string tempDir = global::VeldeVo.ZL.Entity.Constant.Variable.TempFloder + "\\" + tmpGuid;
                try
                {
                    // Extraction runs inside the try, so a failed extraction still closes the
                    // splash screen and removes the temp folder.
                    zipHelper.DeCompressFileWithDir(path, tempDir);
                    var wdir = new System.IO.DirectoryInfo(tempDir);
                    foreach (var dir in wdir.GetDirectories())
                    {

                        // Only the first matching file names the project: a folder holding X plus
                        // the template suffix becomes ProjectFolder\X.
                        string[] wbkFiles = Directory.GetFiles(dir.FullName, $"*{Suffix.TEMPLATEFILESUFFIX}");
                        if (wbkFiles.Length > 0)
                        {
                            string wbkFile = wbkFiles[0];
                            string fileName = Path.GetFileNameWithoutExtension(wbkFile);
                            projectPath = Path.Combine(Variable.ProjectFolder, fileName); ;

                            //是否存在工程目录
                            if (Directory.Exists(projectPath))
                            {

                                // The choice box defaults to its second button; a false result
                                // cancels the import before any existing project files are
                                // touched.
                                if (!PmShowBox.ShowChooseMessageBox("已存在当前项目名称，导入后会覆盖原工程下所有文件！", MessageBoxDefaultButtonType.Button2))
                                {
                                    // Cancelling deletes the whole shared temp folder, not only
                                    // this import's GUID subfolder.
                                    ProjectOper.DeleteDir(global::VeldeVo.ZL.Entity.Constant.Variable.TempFloder);
                                    return;
                                }
                                //关闭当前工程
                                this._projectOperation.UnloadProject();
                                // The existing folder is replaced only when DeleteDir reports
                                // success; any empty directory left behind is removed because
                                // DirectoryInfo.MoveTo throws when the destination already exists.
                                if (ProjectOper.DeleteDir(projectPath))
                                {

                                    if (Directory.Exists(projectPath))
                                    {
                                        Directory.Delete(projectPath);
                                    }
                                    dir.MoveTo(projectPath);
                                }

                            }
                            else
                            {
                                //关闭当前工程
                                this._projectOperation.UnloadProject();
                                dir.MoveTo(projectPath);
                            }

                            // After the move, the template file sits directly inside projectPath
                            // under its original name.
                            string dbFile = System.IO.Path.Combine(projectPath, System.IO.Path.GetFileName(wbkFile));
                            if (!string.IsNullOrEmpty(dbFile) || System.IO.File.Exists(dbFile))
                            {
                                // Open packs are unloaded first; the message sent with
                                // LoadProjectMessageToken goes to whichever recipient is
                                // registered for that token to open the file.
                                this._templateOperation.UnloadPacks();
                                Messenger.Default.Send(new LoadPackMessage { PackFile = dbFile }, global::VeldeVo.ZL.Entity.Constant.Constant.MessageTokens.LoadProjectMessageToken);
                            }
                          
                        }
                        
                        // DirectoryInfo.MoveTo updates dir to its new location, so for a moved
                        // folder these four subfolders are ensured inside the imported project;
                        // for a folder without a template file they are made under the temp
                        // folder, which is removed below.
                        var xmlFolder = Path.Combine(dir.FullName, "xml");
                        var ejsgxzFolder = Path.Combine(dir.FullName, "ejsgx");
                        var tempFolder = Path.Combine(dir.FullName, "temp");
                        var wbkFolder = Path.Combine(dir.FullName, "wbk");
                        if (!Directory.Exists(xmlFolder)) Directory.CreateDirectory(xmlFolder);
                        if (!Directory.Exists(ejsgxzFolder)) Directory.CreateDirectory(ejsgxzFolder);
                        if (!Directory.Exists(tempFolder)) Directory.CreateDirectory(tempFolder);
                        if (!Directory.Exists(wbkFolder)) Directory.CreateDirectory(wbkFolder);
                    }
                }
                finally
                {
                    // Runs on success, on an exception and on the cancel return, so the splash
                    // screen always closes and the temp folder is removed.
                    CommonControls.DXSplashScreen.WaitingView.Close();
                    if (System.IO.Directory.Exists(global::VeldeVo.ZL.Entity.Constant.Variable.TempFloder))
                    {
                        ProjectOper.DeleteDir(global::VeldeVo.ZL.Entity.Constant.Variable.TempFloder);
                    }
                }
                // Shown only when the import completes without throwing or being cancelled.
                PmShowBox.ShowConfirmBox(MessageBoxType.Alert, "导入工程包成功");
            }
        }

        #endregion

        #region 备份/恢复工程包
        private readonly List<string> _zipNames = new List<string>();//每次备份的文件集合
        //备份工程包
        private void BackupProject(bool isSystemAutoZip)
        {
            // Manual backups ask for confirmation and a save path; automatic backups build the
            // target path from ProjectBackupSetting without asking.
            string title, destFilePath, destFileName = "", projectName;
            bool isBackup;//是否需保存记录
            DateTime currentTime = DateTime.Now;
            ZipProgressView processView;

            if (!isSystemAutoZip)
            {
                if (PmShowBox.ShowConfirmBox(MessageBoxType.Confirm, InformationInfo.I_BACK_UP_ZIP_TIP, "温馨提醒"))
                {
                    // The name is the first template file's name without extension, an underscore
                    // and a 14-digit yyyyMMddHHmmss timestamp.
                    destFileName = Path.GetFileNameWithoutExtension(_templateOperation.TemplateMgeCollection.Select(t => t.TemplateFile).FirstOrDefault()) + "_" + currentTime.ToString("yyyyMMddHHmmss");
                    // Cancelling the save dialog ends the backup before anything is copied.
                    if (!FileDialog.Saved(FileDialog.SaveFileType.ZIP, out destFilePath, destFileName)) return;

                    title = "工程备份";
                    isBackup = true;
                }
                else return;
            }
            else
            {
                string oldPath = ProjectBackupSetting.Current.SelectedSavePath;
                // The automatic name comes from the open project's database file, or from the
                // project name in the settings when IsCurrentProjectPath is false.
                if (ProjectBackupSetting.Current.IsCurrentProjectPath)
                {
                    projectName = _projectOperation.ProjectMge.DbFile;
                }
                else
                {
                    projectName = ProjectSettingService.Instance.SettingInfo.ProjectName;
                }

                // A null Suffix counts as empty, so Road.prjdb with suffix _auto gives Road_auto_
                // plus the timestamp, saved as a .zip in SelectedSavePath.
                destFileName = Path.GetFileNameWithoutExtension(projectName) +
                               (ProjectBackupSetting.Current.Suffix ?? "") + "_" +
                               currentTime.ToString("yyyyMMddHHmmss");
                destFilePath = ProjectBackupSetting.Current.SelectedSavePath + "\\" + destFileName + ".zip";

                ProjectBackupSetting.Current.SelectedSavePath = oldPath;

                title = "自动备份";
                isBackup = true;

            }
            title = string.Format(InformationInfo.I_DOUBLE_EXPORT_ZH, ProjectMessageContent.PACK_FILE, title);
            // Automatic backups end with isBackup false, so only manual backups are recorded
            // through SaveProjectBackup after compression.
            if (isSystemAutoZip) isBackup = false;
            processView = new ZipProgressView { Title = title };
            var zipHelper = new SharpCompressHelper();
           
            
            //临时目标目录
            var tempDir =  ProjectBackupSetting.Current.TempBackupPath +
                          "\\" + _projectOperation.ProjectMge.DbFile.Substring(
                              _projectOperation.ProjectMge.DbFile.LastIndexOf("\\") + 1,
                              _projectOperation.ProjectMge.DbFile.LastIndexOf(".prjdb") -
                              _projectOperation.ProjectMge.DbFile.LastIndexOf("\\") - 1);
            //复制工程文件目录到临时目录
            string projectDir=_projectOperation.ProjectMge.DbFile.Substring(0,
                              _projectOperation.ProjectMge.DbFile.LastIndexOf("\\"));
            // With a DbFile ending in \Road\Road.prjdb, the folder holding it is copied to
            // TempBackupPath\Road and that copy is zipped. The Substring calls above need DbFile
            // to contain both a backslash and .prjdb; otherwise the computed length is invalid and
            // Substring throws.
            CopyProjectDirectory(projectDir, tempDir);
            //通过进度；通知回调进度信息
            zipHelper.OnProcess += (obj, e) =>
            {
                // Progress events are marshalled to the UI thread; the progress window closes and
                // success is reported only when CurProgress equals MaxProgress exactly.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    processView.ViewModel.CurProgress = e.Process;
                    if (processView.ViewModel.CurProgress == processView.ViewModel.MaxProgress)
                    {
                        processView.Close();
                        PmShowBox.ShowConfirmBox(MessageBoxType.Alert, title + InformationInfo.I_EXPORT_SUCCESS_ZH);
                    }

                }));

            };

            // Compression runs as a background task so the UI thread stays free to handle progress
            // updates.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // The non-short-circuit & always runs CompressDirectory; a result above zero
                // counts as success, and a record is saved only when isBackup is also true.
                if (zipHelper.CompressDirectory(tempDir, destFilePath) > 0 & isBackup)
                {
                    //写入工程备份数据
                    ProjectBackupService.Current.SaveProjectBackup(new ProjectBackupInfo()
                    {
                        CreateDate = currentTime,
                        IsSystemAutoCreate = isSystemAutoZip,
                        ProjectPath = this._projectOperation.ProjectMge.DbFile,
                        ProjectBackupName = destFileName,
                        ProjectBackupPath = destFilePath
                    });
                }
            });
        }

        /// <summary>
        /// 复制目录及其下所有文件
        /// </summary>
        private static void CopyProjectDirectory(string sourceDir, string destDir)
        {
            // Copies the tree recursively and overwrites files already in destDir; CreateDirectory
            // does nothing when the folder already exists.
            Directory.CreateDirectory(destDir);
            foreach (string file in Directory.GetFiles(sourceDir))
            {
                File.Copy(file, Path.Combine(destDir, Path.GetFileName(file)), true);
            }
            foreach (string dir in Directory.GetDirectories(sourceDir))
            {
                CopyProjectDirectory(dir, Path.Combine(destDir, Path.GetFileName(dir)));
            }
        }
        #endregion

        #region 导入预设项目
        /// <summary>
        /// Does the same extract, move and load steps as ImportBackupProject, but picks the file
        /// through a WinForms dialog with no file filter.
        /// </summary>
        private void LoadDefaultProject()
        {
            WinForms.OpenFileDialog openFileDialog = new WinForms.OpenFileDialog();
            if (openFileDialog.ShowDialog() == WinForms.DialogResult.OK)
            {
                var zipHelper = new SharpCompressHelper();
               
                string projectPath = openFileDialog.FileName;

                // The task at once invokes back onto the UI dispatcher, so the extraction,
                // prompts, folder moves and messages all run on the UI thread.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        CommonControls.DXSplashScreen.WaitingView.Show(string.Format(WindowInfo.TIP_BODY_LOADING_DEFAULT, InformationInfo.I_LOAD_DEFAULT_PRJ_ZH)); ;

                        string path = openFileDialog.FileName;

                        string tmpGuid = Guid.NewGuid().ToString();

                        //临时目标目录
                        string tempDir = global::VeldeVo.ZL.Entity.Constant.Variable.TempFloder + "\\" + tmpGuid;
                        // Extraction happens before the try block, so only the steps after it are
                        // covered by the finally cleanup.
                        zipHelper.DeCompressFileWithDir(path, tempDir);

                        try
                        {
                            var wdir = new System.IO.DirectoryInfo(tempDir);
                            foreach (var dir in wdir.GetDirectories())
                            {

                                string[] wbkFiles = Directory.GetFiles(dir.FullName, $"*{Suffix.TEMPLATEFILESUFFIX}");
                                if (wbkFiles.Length > 0)
                                {
                                    string wbkFile = wbkFiles[0];
                                    string fileName = Path.GetFileNameWithoutExtension(wbkFile);
                                    projectPath = Path.Combine(Variable.ProjectFolder, fileName); ;

                                    //是否存在工程目录
                                    if (Directory.Exists(projectPath))
                                    {

                                        // Returning from the lambda on cancel skips the success
                                        // message, but the finally block still closes the splash
                                        // screen and deletes the temp folder.
                                        if (!PmShowBox.ShowChooseMessageBox("已存在当前项目名称，导入后会覆盖原工程下所有文件！", MessageBoxDefaultButtonType.Button2))
                                        {
                                            ProjectOper.DeleteDir(global::VeldeVo.ZL.Entity.Constant.Variable.TempFloder);
                                            return;
                                        }
                                        //关闭当前工程
                                        this._projectOperation.UnloadProject();
                                        if (ProjectOper.DeleteDir(projectPath))
                                        {

                                            if (Directory.Exists(projectPath))
                                            {
                                                Directory.Delete(projectPath);
                                            }
                                            dir.MoveTo(projectPath);
                                        }

                                    }
                                    else
                                    {
                                        //关闭当前工程
                                        this._projectOperation.UnloadProject();
                                        dir.MoveTo(projectPath);
                                    }

                                    string dbFile = System.IO.Path.Combine(projectPath, System.IO.Path.GetFileName(wbkFile));
                                    if (!string.IsNullOrEmpty(dbFile) || System.IO.File.Exists(dbFile))
                                    {
                                        this._templateOperation.UnloadPacks();
                                        Messenger.Default.Send(new LoadPackMessage { PackFile = dbFile }, global::VeldeVo.ZL.Entity.Constant.Constant.MessageTokens.LoadProjectMessageToken);
                                    }

                                }

                                var xmlFolder = Path.Combine(dir.FullName, "xml");
                                var ejsgxzFolder = Path.Combine(dir.FullName, "ejsgx");
                                var tempFolder = Path.Combine(dir.FullName, "temp");
                                var wbkFolder = Path.Combine(dir.FullName, "wbk");
                                if (!Directory.Exists(xmlFolder)) Directory.CreateDirectory(xmlFolder);
                                if (!Directory.Exists(ejsgxzFolder)) Directory.CreateDirectory(ejsgxzFolder);
                                if (!Directory.Exists(tempFolder)) Directory.CreateDirectory(tempFolder);
                                if (!Directory.Exists(wbkFolder)) Directory.CreateDirectory(wbkFolder);
                            }
                        }
                        finally
                        {
                            CommonControls.DXSplashScreen.WaitingView.Close();
                            if (System.IO.Directory.Exists(global::VeldeVo.ZL.Entity.Constant.Variable.TempFloder))
                            {
                                ProjectOper.DeleteDir(global::VeldeVo.ZL.Entity.Constant.Variable.TempFloder);
                            }
                        }
                        // Reached only when the import neither threw nor was cancelled.
                        PmShowBox.ShowConfirmBox(MessageBoxType.Alert, "导入工程包成功");
                    }));
                });
            }
        }
       

        #endregion
        #region 点击结点时使工作区文档任务定位
        /// <summary>
        /// A WORKPLACE node maps to DocSiteCode; PF, CHAPTER, any other type and a null node all
        /// give DocNo.
        /// </summary>
        private DocumentTemplateCode SetLocationTree(ProjectTreeModel projectTreeModel)
        {
            DocumentTemplateCode code = DocumentTemplateCode.DocNo;
            switch (projectTreeModel?.Type)
            {
                case (int)ProjectOperationType.PF:
                    break;
                case (int)ProjectTreeModelType.CHAPTER:
                    code = DocumentTemplateCode.DocNo;
                    break;
                case (int)ProjectTreeModelType.WORKPLACE:
                    code = DocumentTemplateCode.DocSiteCode;
                    break;
            }
            return code;
        }
        #endregion

        /// <summary>
        /// 工程树选中节点改变后，的激活文档工作区的方法
        /// </summary>
        
        private static bool _excuteing = false;
        private void SelectedNodeChanged(ProjectTreeNode node)
        {
            // The static flag drops a selection change that arrives while an earlier one is still
            // pending, across every instance of this view model.
            if (_excuteing)
            {
                return;
            }
            _excuteing = true;
            var isChangeDocumentLoadExample = Properties.Settings.Default.isChangeDocumentLoadExample;
            // The work waits 50 ms and then runs on the UI dispatcher, after the current click
            // source has been set to DOCUMENT.
            DispatcherExtension.InvokeByNew(new Action(() =>
            {
                Thread.Sleep(50);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    #region 活动的树节点位置不改变时，文档工作区不跳转;节点定位和跳转代码

                    var selectedItem = this.TreeListControl.SelectedItem;
                    #region 记录活动树节点
                    //记录当前已选树节点
                    SetCurTreeNodeClickSource(TreeNodeClickSourceType.DOCUMENT);
                    #endregion
                    DoFocusedRowHandle(node, isChangeDocumentLoadExample);

                    this.TreeListControl?.View?.Focus();

                    // The flag is cleared before reading the grid's focused node, so later
                    // selection changes are accepted again.
                    _excuteing = false;
                    var activeNode = (this.TreeListControl.View.FocusedNode as DevExpress.Data.TreeList.TreeListNodeBase)?.Content as ProjectTreeNode;
                    var currentNode = this.TreeListControl.SelectedItem;
                    // If focus has moved to another node during the delay, that node is handled
                    // too, so the document view follows the focused row.
                    if (activeNode != node && activeNode != null)
                    {
                        DoFocusedRowHandle(activeNode, isChangeDocumentLoadExample);
                    }

                    #endregion
                }));
            }));
        }

       

       
        /// <summary>
        /// 获得资料软件库
        /// </summary>
        /// <returns></returns>
        private List<AuthoritativePackModel> GetAuthPacks()
        {
            // Returns a new list copied from AppConstant.PackAuthority; it is empty, never null,
            // when no pack authority is set.
            List<AuthoritativePackModel> packs = new List<AuthoritativePackModel>();
            if (AppConstant.PackAuthority != null)
            {
                foreach (AuthoritativePackModel item in AppConstant.PackAuthority)
                {
                    packs.Add(item);
                }
            }
            return packs;
        }
        #region 从列表中导入模板

        /// <summary>
        /// Returns null for a null or empty list, so the caller's ?.ShowDialog() shows nothing;
        /// both buttons close the window through the same handler.
        /// </summary>
        private TemplateLockWarning TemplateLockWarning(List<string> files)
        {
            if (files == null || !files.Any()) return null;
            TemplateLockWarning view = new TemplateLockWarning(files);
            view.BtnLeft.Click += OnkExtensionWarning_Click;
            view.BtnRight.Click += OnkExtensionWarning_Click;
            return view;
        }

        /// <summary>
        /// lock文件提示框确定
        /// </summary>
        private void OnkExtensionWarning_Click(object sender, RoutedEventArgs e)
        {
            (((DependencyObject)sender)?.GetParent<TemplateLockWarning>()).Close();
        }
        
     
        /// <summary>
        /// 导入模板按钮点击
        /// </summary>
       
        private void LoadTemplate(object obj)
        {
            // Collects each pack added in this import, for the lock warning and the load messages
            // that follow.
            List<PackFileModel> templates = new List<PackFileModel>();
            // ShowTemplateLoader calls back with the chosen packs; the callback sets args.Allow
            // and args.Message to accept or reject them, and result afterwards decides whether
            // examples are refreshed.
            var result = _projectOperation.ShowTemplateLoader((sender, args) =>
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    CommonControls.DXSplashScreen.WaitingView.Show(string.Format(WindowInfo.TIP_BODY_LOADING_DEFAULT, InformationInfo.I_LOAD_TEMPLATE_DATA_ZH));
                    try
                    {
                        // Validation finishes before anything is added: a PackGuid chosen twice or
                        // already in TemplatePacksMge rejects the whole selection with a message
                        // naming that pack.
                        foreach (var packModel in args.SelectedPacks)
                        {
                            if (args.SelectedPacks.Where(item => item.PackGuid == packModel.PackGuid).Count() > 1)
                            {
                                args.Allow = false;
                                args.Message = string.Format("所选资料重复：{0}", packModel.PackName);
                                return;
                            }
                            if (_projectOperation.ProjectMge.TemplatePacksMge.Get(pmp => pmp.PackGuid == packModel.PackGuid).Length != 0)
                            {
                                args.Allow = false;
                                args.Message = string.Format("资料已存在于工程中：{0}", packModel.PackName);
                                return;
                            }
                        }

                        // SelectedPacks has passed the duplicate check, so each pack is added once
                        // to the project's template packs and to templates.
                        args.SelectedPacks?.ForEach(item => {
                            var projectTemplates = _projectOperation.ProjectMge.TemplatePacksMge;
                            // Splits the pack's folder path into segments, with empty entries
                            // removed, to read area and spec names from it.
                            string[] paths = Path.GetDirectoryName(item.File)?.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                            // When there are more than three segments, the area and spec names are
                            // the third and second from the end: a pack in
                            // root\lib\AreaX\SpecY\Pack gives AreaX and SpecY. Otherwise they are
                            // looked up in the system database by AreaId and SpecId, and stay null
                            // when no row matches.
                            projectTemplates.Add(new DbProjectTemplatePacks()
                            {
                                Id = Guid.NewGuid().ToString(),
                                PackGuid = item.PackGuid,
                                PackName = Path.GetFileNameWithoutExtension(item.File),
                                AreaName = paths != null && paths.Length > 3 ? paths[paths.Length - 3] : SystemDbContextFactory.Instance.AreaMge.Get(a => a.AreaCode == item.AreaId).FirstOrDefault()?.AreaName,
                                SoftId = item.SoftId,
                                SpecName = paths != null && paths.Length > 3 ? paths[paths.Length - 2] : SystemDbContextFactory.Instance.SpecMge.Get(s => s.SpecCode == item.SpecId).FirstOrDefault()?.SpecName,
                                IsDefault = false,
                            });

                            templates.Add(new PackFileModel()
                            {
                                Name = Path.GetFileNameWithoutExtension(item.File),
                                File = item.File,
                                TemplateId = item.PackGuid
                            });
                            // Reports each added pack through SoftService.SensorsCommand with its
                            // soft id, area and spec names.
                            SoftService.SensorsCommand("新建工程", item.SoftId.ToString(), item.AreaName, item.SpecName);
                        });

                        // The lock warning lists every added file and blocks until one of its
                        // buttons closes it.
                        TemplateLockWarning(templates.Select(p => p.File).ToList())?.ShowDialog();

                        // One message object is reused for all sends; each Send carries the
                        // PackGuid and PackFile set just before it.
                        LoadPackMessage msg = new LoadPackMessage();
                        TemplateOperation templateOperation = new TemplateOperation();
                        foreach (var item in templates)
                        {
                            msg.PackGuid = item.TemplateId;
                            msg.PackFile = item.File;
                            Messenger.Default.Send(msg, global::VeldeVo.ZL.Entity.Constant.Constant.MessageTokens.LoadTemplateMessageToken);
                            //只有资料的Id未加载过时才进行加载
                            if (!_projectOperation.HavePackBuildingStruct(item.TemplateId))
                            { //加载工程对应的部位
                                // Opens the template to get its guid, then copies the building
                                // structures it defines into the project's BuildingStructMge.
                                string fileGuid = templateOperation.OpenTemplate(item.File);
                                var dbBuildingStructArray = templateOperation.GetDbProjectBuildingStructByTemplate(fileGuid);
                                _projectOperation.ProjectMge.BuildingStructMge.AddRange(dbBuildingStructArray.ToArray());
                            }

                        }
                        // When msg.TemplateOperation is non-null after the sends, it replaces this
                        // view model's _templateOperation.
                        if (msg.TemplateOperation != null)
                        {
                            this._templateOperation = msg.TemplateOperation;
                        }
                        //重新保值工程数据，因在检查PackGuid存在时，追加了新数据
                        ProjectService.Instance.ProjectOpetation = _projectOperation;
                        // Allow is set true only after every pack has been added and loaded; the
                        // early returns above leave it false.
                        args.Allow = true;
                    }
                    finally
                    {
                        CommonControls.DXSplashScreen.WaitingView.Close();
                    }
                }));
            });

            // Examples are refreshed only after a successful import and only when
            // isChangeDocumentLoadExample is enabled.
            if (result)
            {
                if (Properties.Settings.Default.isChangeDocumentLoadExample)
                {
                    ExampleService.Instance().RefreshExample(); //刷新示例库内容
                }                   
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        ///  当工作计划包被选中时，更改当前节点选中格式
        /// </summary>
        /// <param name="packInfo"></param>
        /// <param name="bkgImg"></param>
        private void SetBkgImageByPackInfo(FilePackInfo packInfo, ImageSource bkgImg)
        {
            // Picks ProRequireWorkplanNewSubImg when ChangeRequireSubmissionInfoFileStatus returns
            // true, otherwise ProRequireWorkplanNewImg.
            if (packInfo.ChangeRequireSubmissionInfoFileStatus())
            {
                bkgImg = PmResources.Project.ProRequireWorkplanNewSubImg;
            }
            else
            {
                bkgImg = PmResources.Project.ProRequireWorkplanNewImg;
            }
        }

        #region 跳转到指定行

        private void DoFocusedRowHandle(ProjectTreeNode node, bool isChangeDocumentLoadExample)
        {
            // 测试工作节点定位是否存在，请勿删除
            var selectedItem = this.TreeListControl.SelectedItem;
            // Focuses the grid, then queues the one-argument overload onto the grid's dispatcher
            // from a worker task; the overload runs only when isChangeDocumentLoadExample is true.
            this.TreeListControl.Focus();
           
            // When called on the UI thread, as SelectedNodeChanged does, the worker's
            // Dispatcher.Invoke can only run after the current dispatcher work ends, so the node
            // handling is deferred.
            new System.Threading.Tasks.Task(() =>
            {
                if (this.TreeListControl.Dispatcher != null)
                {
                    this.TreeListControl.Dispatcher.Invoke(new Action(() =>
                    {
                        if (isChangeDocumentLoadExample)
                        {
                            DoFocusedRowHandle(node);
                        }
                    }));
                }
            }).Start();


            // Passes 2500 to FilePackInfoMge right after queuing the task, without waiting for it.
            FilePackInfoMge.Current.SetFilePackInfoMgeUpadateCtrlInvoke(2500);
        }


        /// <summary>
        /// 切换文档显示视图,检查当前树节点信息，并判断文档显示视图显示内容
        /// </summary>
        /// <param name="node"></param>
        public void DoFocusedRowHandle(ProjectTreeNode node)
        {
            // Only a WORKPLACE node moves focus to the grid; a null node or any other type does
            // nothing.
            if (node != null && node.NType == (int)ProjectTreeModelType.WORKPLACE)
            {
                if (node.NType == (int)ProjectTreeModelType.WORKPLACE)
                {
                    this.TreeListControl.Focus();
                }
            }
        }
        #endregion

        #endregion

        public void SetCurTreeNodeClickSource(TreeNodeClickSourceType type)
        {
            // Stores the source in the static TreeNodeClickHelper, so every reader of
            // CursorClickSource sees the last value set.
            TreeNodeClickHelper.CursorClickSource = type;
        }
       
     

        #region 项目合并
        /// <summary>
        /// 项目合并
        /// </summary>
        /// <param name="pm"></param>
        /// <param name="prntId"></param>
        public void BindProjectMererSubscriber(ProjectMerer pm, string prntId)
        {
            #region 处理项目合并事件
#pragma warning disable CS0618 // 类型或成员已过时
            // A successful merge clears and unbinds the grid before reporting the count;
            // file-load, file-not-found and access errors show warnings, and any other error shows
            // an error box.
            pm.MergerPackCompletedEvent += (fromFile, toFile, count, error) =>
            {
                if (error == null)
                {
                    //更新树节点
                    this.TreeListControl.BeginUpdate();
                    this.TreeListControl.Nodes.Clear();
                    this.TreeListControl.SelectedItem = null;
                    this.TreeListControl.ItemsSource = null;
                    this.TreeListControl.FocusedRowHandle = 0;
                    this.TreeListControl.CollapseAllNodes();
                    this.TreeListControl.ExpandAllNodes();
                    this.TreeListControl.EndUpdate();
                }
                if (error == null)
                {
                    // The count replaces the {0} placeholder in the success text, so count 3 fills
                    // in 3.
                    PmShowBox.ShowConfirmBox(MessageBoxType.OK, ProjectMessageContent.SUCCESS_MERER.Replace("{0}", count.ToString()));
                }
                else if (error is FileLoadException)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, error.Message);
                }
                else if (error is FileNotFoundException)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, error.Message);
                }
                else if (error is UnauthorizedAccessException)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, error.Message);
                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, error.Message);
                }
                // Closes the splash screen that MergeBeginEvent opened, whatever the outcome.
                CommonControls.DXSplashScreen.WaitingView.Close();
            };
#pragma warning restore CS0618 // 类型或成员已过时
            #endregion

            #region 项目合并，处理项目列表控件 开始事件
            pm.MergeBeginEvent += (maxProgress) =>
            {
                // Shows the waiting screen when a merge begins; the completion handler closes it.
                CommonControls.DXSplashScreen.WaitingView.Show(InformationInfo.I_MERGE_PRJ_ING);
            };
            #endregion

            #region 项目合并，处理项目列表控件 结束事件
            pm.MergeEndEvent += (m, e) =>
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                }));
            };
            #endregion

        }
        #endregion
        #region 光标事件

        /// <summary>
        /// 当前树节点类型，1工作区树选中，2项目树选中
        /// </summary>
        /// <returns></returns>
        public TreeNodeClickSourceType GetCurTreeNodeClickSource()
        {
            // Reads the static value last stored by SetCurTreeNodeClickSource.
            return TreeNodeClickHelper.CursorClickSource;
        }
        #endregion

        #region 录音数据同步
        private string recordFolder = string.Empty;
        private void AutoDataloading()
        {
            // Stops unless recordFolder is non-empty; the global database folder must also be set.
            if (string.IsNullOrEmpty(recordFolder)) return;
            string dbFolder = Global.Instance().DBFileFolderPath;
            if (string.IsNullOrEmpty(dbFolder)) return;
            
            string recordFile = Global.Instance().ProjectManRecordFile;

            // ProjectManRecordFile is checked with Directory.Exists, so it must name a folder;
            // only then is the alert opened and PostDataLoadingFindNewFileByCopy called with the
            // database folder and that path.
            if (Directory.Exists(recordFile)) 
            {
                Alert.AlertProjectManRecordDataLoad.Instance.OpenCut();

                FolderDataLoading.PostDataLoadingFindNewFileByCopy(dbFolder, recordFile);
            }
        }
        #endregion
     
    } // end class
} // end namespace
