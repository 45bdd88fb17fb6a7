/*
 * Packs and backs up the opened project, and drives the project tree: adding template packs,
 * expanding, drag-to-move and loading a document when focus changes. ZipProject copies the project
 * folder to a temp folder and zips it on a background task, while a progress window follows the
 * zip helper's events. The tree mouse handlers share state across calls: mouse down records the
 * source node and position, mouse move marks a drag once the cursor has moved 10 units and
 * AllowMove agrees, and mouse up opens the move popup. Focus changes send a node message at once
 * and queue the document load through the dispatcher. The static flags _focuseRowEvent, _excuteing
 * and _isAllExpand guard that load, and expanding and moving turn them off and back on around
 * their work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.GARTEREL.Pack;
using DevExpress.Xpf.Grid.TreeList;
using System.Windows.Input;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Core.Log;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Service.TreeListOper;
using System.Threading.Tasks;
using VeldeVo.ZL.GARTEREL.Models;
using DevExpress.Xpf.Grid.Printing;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.IModule.SDK.Model;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.Cloud.Logger;

using System.IO;
using VeldeVo.ZL.Bussiness.ContextMenu;
using VeldeVo.ZL.Bussiness.TreeListBestFit;
using VeldeVo.ZL.Authority;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Grid.TreeList.Native;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Bars;
using ProjectOper = VeldeVo.ZL.GARTEREL.Pack.ProjectOper;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 项目包视图模型类
    /// </summary>
    public partial class ProjectPackViewModel : PMBaseViewModel, IMessageRegistor, VeldeVo.ZL.Core.Observable.IObserver<PackAuthorityMan>
    {
        # region 打包命令处理方法

        /// <summary>
        /// 压缩项目
        /// </summary>
        /// <param name="orgPath">原始路径</param>
        /// <param name="destPath">目标路径</param>
        /// <param name="extension">扩展名 为工程：.zpj，为估价工程：.bpj</param>
        /// <param name="title">标题栏文字</param>
        /// <param name="isSystemAutoZip">是否系统自动打包</param>
        public void ZipProject(string orgPath, string destPath, string extension, string title, bool isSystemAutoZip = false)
        {
            // The drive is the part of destPath before its first colon, so destPath must contain
            // one; without a colon IndexOf gives -1 and Substring throws before anything is
            // copied.
            long freeDisk = FileHelper.GetHardDiskSpace(destPath.Substring(0, destPath.IndexOf(':')));

            // Integer division truncates at each of the three steps, so any size below one full
            // unit of the last step counts as zero.
            long length = FileHelper.GetDirectorySize(orgPath) / 1024 / 1024 / 1024;

            // When this check fails, a warning is shown and the method returns before the temp
            // folder is touched or a progress window is created.
            if (freeDisk < (length / 1024 + 10))
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0001"));
                return;
            }

            SharpCompressHelper zipHelper = new SharpCompressHelper();

            // Only the backup extension gets a timestamp in the file name, so repeated backups of
            // one project sit side by side. Any other extension reuses the project name, and each
            // new pack targets the same file name.
            bool isBackup = extension == Variable.BackupProjectExtension;
            // The project file name without extension names both the temp folder and the archive.
            // For example, project file Demo.db gives temp folder TempFloder\Demo and archive
            // Demo.zpj, or Demo--yyyy_MM_dd_HH_mm_ss plus the backup extension for a backup.
            string projectFile = Path.GetFileNameWithoutExtension(_projectOperation.ProjectMge.DbFile);

            //压缩包临时目录
            string tempDir = Variable.TempFloder + @"\" + projectFile;  
            // The time is taken once, so the archive name and the logged path use the same
            // timestamp.
            DateTime currentTime = DateTime.Now;

            //压缩包文件名
            string destFileName = isBackup ? string.Format("{0}--{1}", projectFile, currentTime.ToString("yyyy_MM_dd_HH_mm_ss")) : projectFile;
            string destFilePath = Path.Combine(destPath, string.Format("{0}{1}", destFileName, extension));
            ZipProgressView view = null;
            try
            {
                // A temp folder left by an earlier run is deleted first, so files no longer in the
                // project are not packed again.
                if (Directory.Exists(tempDir))
                {
                    ProjectOper.DeleteDir(tempDir);
                }
                // The zip reads from this copy, not from orgPath.
                FileHelper.CopyDir(orgPath, tempDir);

                // The file count of the copy becomes the progress maximum and the bar starts at
                // zero.
                int total = FileHelper.GetFilesCount(new DirectoryInfo(tempDir));
                
                view = WindowsLoadManager.CreateWindow<ZipProgressView>();
                view.ViewModel.MaxProgress = total;
                view.ViewModel.CurProgress = 0;
                
                view.Show();
                view.Title = title;
                view.ViewModel.TitleContent = title;
                // Until the first progress event arrives, the window shows the fixed prefix plus
                // the project name.
                view.ViewModel.MessageContent = LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0002") + Path.GetFileNameWithoutExtension(_projectOperation.ProjectMge.DbFile);

                // For each progress event, the bar takes the helper's DonePercent. The message
                // shows the current path with the temp folder prefix cut off, so only the path
                // inside the package is displayed, plus the auto-pack text when isSystemAutoZip is
                // set.
                zipHelper.ProcessEvent += (o, arg) =>
                {
                    view.ViewModel.CurProgress = arg.DonePercent;
                    view.ViewModel.MessageContent = LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0002") + " " + (isSystemAutoZip ? LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0003") : String.Empty) + " " + arg.CurrentPath.Substring(tempDir.Length);
                };
                // The zip runs on a thread-pool task, so ZipProject returns as soon as the window
                // is shown. The surrounding catch covers only the steps before this call, not the
                // work inside the task.
                Task.Run(() =>
                {
                    // The archive name is destFileName plus extension inside destPath, which is
                    // the same file recorded in destFilePath for the log.
                    zipHelper.Zip(tempDir, destPath, destFileName + extension);
                    // The progress window is closed after the zip call returns and before the log
                    // entry is written.
                    view.Close();

                    // Automatic packing writes its project log through UserLogManager with the
                    // auto-pack text. A user-started pack instead sends a UserLogMessage on the
                    // logger token for whichever recipient is registered.
                    if (isSystemAutoZip)
                    {
                        UserLogManager.SendProjectLogMessage(OperationUserAction.Pack, LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0007") + LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0003") + extension + LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0004") + destFilePath); 
                    }
                    else
                    {
                        Messenger.Default.Send(new UserLogMessage(OperationUserAction.Pack, LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0005") + extension + LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0004") + destFilePath), VeldeVo.Cloud.Logger.Constant.Constant.MessageTokens.LoggerMessageToken);
                    }
                });
            }
            catch (Exception ex)
            {
                // Failures while copying or preparing the window are logged and the window is
                // closed if it was created. The temp folder is left as it is, and the next call
                // deletes it.
                PmLogFactory.Instance.Error("发生错误", ex);
                view?.Close();
            }
        }
        #endregion

        # region 工程备份与恢复

        /// <summary>
        /// 功能区的备份按钮：打开备份恢复窗口
        /// </summary>
        private void BackUpProject(BackUpProjectMessage msg)
        {
            // The ribbon message carries nothing used here; the backup and restore dialog is
            // opened with the main window as owner.
            DoBackupProjectClick(Application.Current.MainWindow);
        }

        /// <summary>
        /// 备份恢复
        /// </summary>
        /// <param name="owner"></param>
        private void DoBackupProjectClick(Window owner)
        {
            // Backup and restore need an opened project; otherwise the user is warned and no
            // dialog is created.
            if (!_projectOperation.Opened())
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0009"));
                return;
            }
            var view = WindowsLoadManager.CreateWindow<ProjectBackupRecoveryView>(owner);
            // The dialog works on the same template operation instance this view model holds.
            view.ViewModel.TemplateOperation = _templateOperation;
            // A confirmed restore in the dialog goes to the same recovery as a recovery message.
            view.ViewModel.DoProjectBackupHandler += _backupManage_BackupsProject;
            // ShowDialog blocks until the dialog closes, so any restore triggered inside it
            // finishes before this method returns.
            view.ShowDialog();
        }

        #endregion

        /**********************************树操作***************************************/
        #region 树操作

        private void OnDoubleClickCommand()
        {
            // A double click only expands the focused node; a node that is already expanded is
            // left open, not collapsed.
            TreeListNode node = this.TreeListControl.View.FocusedNode;
            if (!node.IsExpanded)
            {
                node.IsExpanded = true;
            }
        }
        private void Expand( TreeListNode node)
        {
            // Focus-row events are switched off so that focus moves caused by loading children do
            // not start a document load in OnFocusedRowHandleChanged.
            _focuseRowEvent = false;
            // DoFocusedRowHandle reads this flag and skips the document reload while an expand is
            // in progress.
            isExpandOperation = true;
            
            TreeListNode expandNode = null;
            if (!_isAllExpand)
            {
                // During an all-expand, the focused node is not remembered, and the column
                // fitting, refocusing and scrolling below are skipped for every node.
                expandNode = TreeListControl.View.FocusedNode;
            }
            
            // Children are loaded on demand when the node is expanded.
            _projectOperation.LoadChildNodes(node);
            if (!_isAllExpand)
            {
                BestFitColumns();
                if (expandNode != null)
                {
                    // The node that had focus before loading is focused again without a
                    // focus-change side effect.
                    Control.FocusNode(expandNode, false);
                }
            }
            // Both flags are restored only after loading and refocusing are done, so later focus
            // changes load documents again.
            isExpandOperation = false;
            _focuseRowEvent = true;
            if (!_isAllExpand)
            {
                // Scrolls the expanded node's row into view so its new children can be seen.
                Control.TreeList.View.ScrollIntoView(node.RowHandle);
            }
        }

        private void Collapsed( TreeListNode node)
        {
            // After a collapse, the tree's selected item is synced to the focused node, and the
            // columns are refit to the rows still visible.
            _projectOperation.ProjectTree.SetSelectItemByFocusedNode();
            BestFitColumns();           
        }
        private void BestFitColumns()
        {
            // Column fitting is delegated to the shared best-fit helper for the whole tree
            // control.
            TreeListBestFitColumns.BestFitColumns(this.TreeListControl);
        }
        private void SetProjectPopupMenuMultiSelect(bool isMove)
        {
            // Switches the context menu between its move layout (true, used after a drag) and its
            // multi-select layout (false).
            DisplayRightKeyMenu.SetMenuDisplayMultiSelect(isMove);
        }

        public void SetTemplateOperation()
        {
            // Each template file mapped to the project is opened in the view model's template
            // operation, one by one in the order returned.
            _projectOperation.GetMappeTemplates().Select(_ => _.File).ToList().ForEach(_ =>
            {
                _templateOperation.OpenTemplate(_);
            });
        }

        public void RemoveTemplatePack(RemoveTemplatePackMessage msg)
        {
            // The delete result is written back into the message, so the sender reads it after
            // Send returns.
            msg.Result = _projectOperation.DeletePackInfor(msg.PackGuid);
        }

        public void AddTemplatePack(Window owner)
        {
            // When another user is logged in, nothing is opened.
            if (IsOtherUserLogined(false))
            {
                return;
            }
            List<PackFileModel> templates = new List<PackFileModel>();
            try
            {
                // The project creation dialog is reused in add-template mode: the confirm button
                // is shown, the next button and sample-project tab are hidden, and several packs
                // can be picked.
                var view = WindowsLoadManager.CreateWindow<CreateProjectView>(owner);
                var list = _projectOperation.GetAllRelativeTemplatePack();
                view.ViewModel.View = view;
                view.ViewModel.ContentRendered(list);
                view.ViewModel.ButtonVisibleController.AddTemplateSureVisibility = Visibility.Visible;
                view.ViewModel.ButtonVisibleController.NextButtonVisibility = Visibility.Collapsed;
                view.ViewModel.ButtonVisibleController.TabFromSampleProjectVisibility = Visibility.Collapsed;
                view.ViewModel.StepOneViewModel.TemplateSelectMode = TemplateSelectMode.TsmMultiple;
                // Before the dialog adds the chosen packs, it calls the private overload, which
                // accepts them by setting Allow or refuses them by setting Message.
                view.ViewModel.BeforeAddTemplateEventHandler += (s, tlist) => AddTemplatePack(tlist);
                view.ShowDialog();

            }
            catch (ModuleException mex)
            {
                
                // A ModuleException whose message equals the other-user-login error code shows the
                // login warning and calls IsOtherUserLogined with true. Any other module error
                // shows its own message. Exceptions of other types are not caught here.
                if (mex.Message == Variable.ErrorCode_IsOtherUserLogin.ToString())
                {
                    PmShowBox.ShowConfirmBox(Entity.Enum.MessageBoxType.Warning, LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0006"));
                    IsOtherUserLogined(true);
                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, mex.Message);
                }
                
            }
        }

        /// <summary>
        /// 将所选资料加入已打开的工程：记入工程资料表，补上资料的部位，再加载到模板树
        /// </summary>
        private void AddTemplatePack(BeforeAddTemplateEventArgs args)
        {
            // A pack chosen twice, or one the project already holds, refuses the whole selection.
            foreach (var packModel in args.SelectedPacks)
            {
                // Each pack is counted against the whole selection, so a GUID picked twice is
                // found on its first occurrence and the whole selection is refused.
                if (args.SelectedPacks.Count(item => item.PackGuid == packModel.PackGuid) > 1)
                {
                    args.Message = string.Format("所选资料重复：{0}", packModel.PackName);
                    return;
                }
                // Get returns the matching project rows; a non-empty result means the pack is
                // already in the project. All checks finish before anything is added, so a refused
                // selection leaves the project unchanged.
                if (_projectOperation.ProjectMge.TemplatePacksMge.Get(pmp => pmp.PackGuid == packModel.PackGuid).Length != 0)
                {
                    args.Message = string.Format("资料已存在于工程中：{0}", packModel.PackName);
                    return;
                }
            }
            // A separate template operation is used only to read building structures and is
            // disposed after the loop. _templateOperation is the one handed on to the loaded
            // packs.
            using (var templateOperation = new VeldeVo.ZL.Bussiness.TemplateOperation())
            {
                foreach (var item in args.SelectedPacks)
                {
                    // Area and spec names come from the pack file's folder path when it has more
                    // than three parts. For example, folder C:\r\A\S\P splits into five parts,
                    // giving area A and spec S; the last folder P is skipped. Shorter paths, or a
                    // file at a root with no directory, use the names from the pack model.
                    string[] paths = Path.GetDirectoryName(item.File)?.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                    _projectOperation.ProjectMge.TemplatePacksMge.Add(new DbProjectTemplatePacks()
                    {
                        Id = Guid.NewGuid().ToString(),
                        PackGuid = item.PackGuid,
                        PackName = Path.GetFileNameWithoutExtension(item.File),
                        AreaName = paths != null && paths.Length > 3 ? paths[paths.Length - 3] : item.AreaName,
                        SpecName = paths != null && paths.Length > 3 ? paths[paths.Length - 2] : item.SpecName,
                        SoftId = item.SoftId,
                    });
                    // Building structure is copied from the template only when the project has
                    // none for this pack GUID, so it is never added twice for one pack.
                    if (!_projectOperation.HavePackBuildingStruct(item.PackGuid))
                    {
                        // Opening the template returns the file GUID used to look up its building
                        // structures.
                        var fileGuid = templateOperation.OpenTemplate(item.File);
                        _projectOperation.ProjectMge.BuildingStructMge.AddRange(templateOperation.GetDbProjectBuildingStructByTemplate(fileGuid).ToArray());
                    }
                    var msg = new LoadPackMessage { PackGuid = item.PackGuid, PackFile = item.File, TemplateOperation = _templateOperation };
                    // The pack is loaded into the template tree by whoever receives this message
                    // on the load-template token.
                    Messenger.Default.Send(msg, Constant.MessageTokens.LoadTemplateMessageToken);
                    // The receiver may replace the template operation in the message; a non-null
                    // replacement is kept, and null keeps the current one.
                    _templateOperation = msg.TemplateOperation ?? _templateOperation;
                }
            }
            // The dialog is allowed to continue only after every selected pack has been recorded
            // and sent for loading.
            args.Allow = true;
        }

        private void SyncSetting()
        {

            // Sync settings need an opened project; otherwise the user is warned and no dialog is
            // created.
            if (!_projectOperation.Opened())
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, LanguageHelper.GetString("PMZL_ProjectPackViewModel_IDS0009"));
                return;
            }
            var view = WindowsLoadManager.CreateWindow<SyncSettingView>();

            // The dialog gets the current tree node (possibly null) together with the project
            // operation.
            view.ViewModel.LoadData(_currentNode, _projectOperation);
            view.ShowDialog();
        }

        /// <summary>
        /// 授权变化的时候触发
        /// </summary>
        /// <param name="item"></param>
        public void Update(PackAuthorityMan item)
        {
            // Runs as the observer of PackAuthorityMan. It clears the item's status, then enables
            // lock authority only when the pack check for the current node's pack GUID returns 1.
            // With no current node, a null GUID is checked.
            item.ClearStatus();
            AuthorityController.Instance.EnableLockAuthority(item.CheckPackAuthority(_currentNode?.TemplatePackGuid) == 1);
        }

        /// <summary>
        /// 设置展开事件的标志
        /// </summary>
        public static void SetAllExpandEvent(bool isAllExpand)
        {
            // Static and shared by every instance: while true, Expand skips column fitting,
            // refocusing and scrolling for each node.
            _isAllExpand = isAllExpand;
        }

        /// <summary>
        ///  设置是否触发行焦点变化请求事件
        /// </summary>
        /// <param name="focuseRowEvent"></param>
        public static void SetFocuseRowEvent(bool focuseRowEvent)
        {
            // Static switch read by OnFocusedRowHandleChanged; while false, focus changes still
            // send the node message but start no document load.
            _focuseRowEvent = focuseRowEvent;
        }

        /// <summary>
        /// 设置是否正在执行当前节点变化
        /// </summary>
        /// <param name="excuteing"></param>
        public static void SetExcuteing(bool excuteing)
        {
            // Static busy flag of the focus-driven load; while true, new focus changes are dropped
            // instead of queued.
            _excuteing = excuteing;
        }
        #endregion

        # region 树形列表控件

        /// <summary>
        /// 获取或设置左侧树Control
        /// </summary>
        public INodeTree<ProjectTreeNode> Control
        {
            get { return _control; }
            set
            {
                // The context menu, when it exists, is pointed at the same tree, so menu actions
                // such as moving work on the control being shown.
                _control = value;

                if (_curContextMenu != null)
                {
                    _curContextMenu.Control = value;
                }
            }
        }

        # endregion
        /**********************************右键菜单***************************************/
        #region 右键菜单
        #region 树菜单

        /// <summary>
        /// 获取当前菜单选择的项
        /// </summary>
        private List<TreeNode> bad;

        /// <summary>
        /// Holds the selection taken when a drag first passes AllowMove during one mouse press.
        /// Mouse up puts the selection back from it, and the next mouse down clears it.
        /// </summary>
        private List<TreeNode> CurMoveSelectedItems
        {
            set { bad = value; }
            get { return bad; }
        }

        private void OnNodeSelectionChanged(TreeListSelectionChangedEventArgs obj)
        {
            // Selection changes are passed to the tree control only once one has been set.
            if (_control != null)
            {
                _control.SetNodeSelection();
            }
        }


        private void OnTreeNodeMouseUp(MouseButtonEventArgs obj)
        {
            // The press has ended, so later mouse moves no longer count as dragging.
            _mMouseInTreeNode = false;
            try
            {
                // When a drag snapshot exists, the tree selection is cleared and rebuilt from it,
                // so the nodes picked before the drag are the ones the move menu acts on.
                if (CurMoveSelectedItems != null)
                {
                    Control.ClearSelection();
                    foreach (TreeNode node in CurMoveSelectedItems)
                    {
                        Control.TreeList.SelectedItems.Add(node);
                    }
                }
      

                // The tree control's own view is used when one is set; otherwise the grid
                // control's view.
                var curListView = Control != null ? Control.TreeList.View : TreeListControl.View;

                if (curListView != null)
                {
                    // The node that showed the move icon during the last mouse move gets its saved
                    // image back.
                    if (_dragDNode != null)
                    {
                        //恢复之前被替换为移动图标的节点
                        _dragDNode.Image = _dragDNodeImage;
                    }
                    TreeListNode node = GetCurrentTreeNode(curListView, obj);

                    // A move is offered only if a drag was marked during mouse move and the node
                    // under the cursor at release still passes AllowMove.
                    if (_mMouseInDrag && AllowMove(curListView, node))
                    {
                        _mMouseInDrag = false;

                        _dragDNode = node;

                        if ((_dragDNode != null) && (_curNode != null))
                        {
                            if (_curNode.Content != null && _dragDNode.Content != null)
                            {
                                var itemSource = (ProjectTreeNode)_curNode.Content;
                                var itemTarget = (ProjectTreeNode)_dragDNode.Content;
                            }
                            // The context menu receives the source node, target node and view it
                            // needs to perform the move.
                            _curContextMenu.CurNode = _curNode;
                            _curContextMenu.DragDNode = _dragDNode;
                            _curContextMenu.CurListView = curListView;
                            // The move popup opens at the mouse only when the menu has a control
                            // and the last mouse move showed the move icon.
                            if (_curContextMenu.Control != null && _mImageWithMove)
                            {
                                SetProjectPopupMenuMultiSelect(true);

                                ClearMenu();
                                _showPopupMenu = true;
                                ProjectPopupMenu.Placement = PlacementMode.MousePoint;
                                ProjectPopupMenu.IsOpen = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the console and the mouse-up is otherwise ignored.
                Console.WriteLine(ex);
            }
            finally
            {
                //移动操作无论如何要设置为false
                _mImageWithMove = false;
            }
        }

        /// <summary>
        /// 上移节点
        /// </summary>
        public static void DoMoveUp()
        {
            // Focus events are suppressed while the node is moved, so reordering does not trigger
            // a document load. Nothing happens when no context menu exists.
            _focuseRowEvent = false;
            _curContextMenu?.MoveNode(MoveType.Up);
            _focuseRowEvent = true;
        }

        /// <summary>
        /// 下移节点
        /// </summary>
        public static void DoMoveDown()
        {
            // Same suppression as DoMoveUp, for a downward move.
            _focuseRowEvent = false;
            _curContextMenu?.MoveNode(MoveType.Down);
            _focuseRowEvent = true;
        }

        /// <summary>
        /// 获取当前树形节点
        /// </summary>
        /// <param name="curListView"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public TreeListNode GetCurrentTreeNode(TreeListView curListView, MouseButtonEventArgs obj)
        {
            // The mouse position relative to the view is hit-tested, and the hit row handle gives
            // the node under the cursor.
            Point point = obj.GetPosition(curListView);
            TreeListViewHitInfo hitInfo = curListView.CalcHitInfo(point);
            return curListView.GetNodeByRowHandle(hitInfo.RowHandle);
        }

        /// <summary>
        /// 左键树节点单击
        /// </summary>
        /// <param name="obj"></param>
        private void OnTreeNodeMouseDown(MouseEventArgs obj)
        {
            // Every press closes the popup and resets drag state: no move icon, inside the tree,
            // and no selection snapshot.
            ClearMenu();

            _mImageWithMove = false;
            _mMouseInTreeNode = true;
            try
            {
                CurMoveSelectedItems = null;
                var curListView = Control?.TreeList.View;
                // This position is where the 10-unit drag distance in OnTreeNodeMove is measured
                // from.
                _lastMouseDown = obj.GetPosition(curListView);
                if (curListView != null)
                {
                    var hitInfo = curListView.CalcHitInfo(_lastMouseDown);
                    if (hitInfo.InRowCell)
                    {
                        TreeListNode node = curListView.GetNodeByRowHandle(hitInfo.RowHandle);
                        // The pressed node becomes the drag source that AllowMove and the context
                        // menu work with.
                        _curNode = node;

                        _mMouseInDrag = false;

                        if (obj.RightButton == MouseButtonState.Pressed)
                        {

                            // With several nodes selected, the multi-select menu layout is used.
                            if (Control.TreeList.SelectedItems.Count > 1)
                            {
                                SetProjectPopupMenuMultiSelect(false);
                            }
                            else
                            {
                                TreeNode treeNode = Control.TreeList.SelectedItem as TreeNode;
                                var treeListNode = Control.TreeList.View.GetNodeByContent(treeNode);

                                //是否右键单击了此节点却没有选中此节点
                                if (treeListNode != Control.TreeList.View.FocusedNode)
                                {
                                    SetProjectPopupMenuMultiSelect(false);
                                }
                                else if (Control.TreeList.SelectedItems.Count == 1)
                                {
                                    ProjectTreeNode temp;
                                    if ((temp = treeNode as ProjectTreeNode) != null)
                                    {

                                        // The flag is true only for a node of type
                                        // FILE_TYPE_CXYGJLSBX whose parent is missing or is not of
                                        // type FILE_TYPE_DANWEIESTIMATE; every other node passes
                                        // false.
                                        bool isDanweiEvaluate = false;
                                        //判断节点的上一层不能是单位估价
                                        if (temp.TypeId == (int)FileTypes.FILE_TYPE_CXYGJLSBX)
                                        {

                                            var parentNode = treeListNode.ParentNode?.Content as ProjectTreeNode;
                                            if (parentNode?.TypeId != (int)FileTypes.FILE_TYPE_DANWEIESTIMATE)
                                            {
                                                isDanweiEvaluate = true;
                                            }
                                        }
                                        DisplayRightKeyMenu.SetMenuDisplay(temp, isDanweiEvaluate);
                                    }
                                }


                            }
                            // On any right click inside a row cell, the popup opens at the mouse
                            // position after the menu layout is chosen.
                            _showPopupMenu = true;
                            ProjectPopupMenu.Placement = PlacementMode.MousePoint;
                            ProjectPopupMenu.IsOpen = true;
                        }
                    }
                    else
                    {
                        // A press outside a row cell only closes the popup; _curNode keeps its
                        // last value.
                        ClearMenu();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

        }
        private void ClearMenu()
        {
            ProjectPopupMenu.IsOpen = false;
        }
        /// <summary>
        /// 树移动
        /// </summary>
        /// <param name="obj"></param>
        private void OnTreeNodeMove(MouseEventArgs obj)
        {
            // The flag is reset on every move, so at mouse up it says only whether the most recent
            // move showed the move icon.
            _mImageWithMove = false;
            if (_mMouseInTreeNode)
            {
                try
                {
                    var curListView = Control?.TreeList.View;
                    if (curListView != null && obj.LeftButton == MouseButtonState.Pressed)
                    {
                        Point curMouseDown = obj.GetPosition(curListView);
                        // A drag starts only after the cursor is at least 10 units from the
                        // mouse-down point with the left button held; shorter movements clear the
                        // drag flag.
                        var distance = TreeNodeMoveContextMenu.CalPointsDistance(_lastMouseDown, curMouseDown);

                        if (distance >= 10)
                        {
                            var hitInfo = curListView.CalcHitInfo(curMouseDown);
                            if (hitInfo.InRowCell)
                            {
                                TreeListNode node = curListView.GetNodeByRowHandle(hitInfo.RowHandle);

                                ImageSource icon = new BitmapImage(new Uri("Resources/TreeNodeMove.png", UriKind.Relative));

                                // Only one node shows the move icon at a time: the previous one
                                // gets its saved image back before the new node's image is saved
                                // and replaced.
                                if (_dragDNode != null)
                                {
                                    _dragDNode.Image = _dragDNodeImage;
                                }
                                _dragDNode = node;
                                _dragDNodeImage = node.Image;
                                if (_dragDNode != null)
                                {
                                    node.Image = icon;
                                    _mImageWithMove = true;
                                }
                                //鼠标拖动不允许改变当前选择节点
                                if (AllowMove(curListView, node))
                                {
                                    try
                                    {
                                        _mMouseInDrag = true;
                                        //禁止选择改变触发
                                        _focuseRowEvent = false;
                                        // The snapshot is taken once per press, on the first
                                        // allowed drag step, so selection changes during the drag
                                        // do not overwrite it.
                                        if (CurMoveSelectedItems == null)
                                        {
                                            CurMoveSelectedItems = new List<TreeNode>();
                                            foreach (var temp in Control.TreeList.SelectedItems)
                                            {
                                                CurMoveSelectedItems.Add((TreeNode)temp);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        //允许选择改变行触发
                                        _focuseRowEvent = true;
                                    }
                                }
                                else
                                {
                                    // When the target is not allowed, the cursor shows No and no
                                    // drag is marked, but the move icon stays on the node.
                                    Mouse.SetCursor(Cursors.No);
                                    _mMouseInDrag = false;
                                }
                            }
                            else
                            {
                                _mMouseInDrag = false;
                            }

                        }
                        else
                        {
                            _mMouseInDrag = false;
                        }

                    }
                    else
                    {
                        _mMouseInDrag = false;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }


            }
        }

        /// <summary>
        /// 是否允许移动
        /// </summary>
        /// <param name="curListView"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool AllowMove(TreeListView curListView, TreeListNode node)
        {

            // No move without a target, without a source, or onto the pressed node itself.
            if (node == null || _curNode == null || node == _curNode)
            {
                return false;
            }
            // With one selected node, source and target must have different node IDs and the same
            // parent ID, and the source's type must be movable.
            if (Control.TreeList.SelectedItems.Count == 1)
            {

                var source = _control.GetNodeInfo(_curNode);
                var target = _control.GetNodeInfo(node);
                if (source.NodeId == target.NodeId)
                {
                    return false;
                }
                if (source.ParentId != target.ParentId)
                {
                    return false;
                }

                if (!TreeNodeMoveContextMenu.IsAllowMoveNodeType(source.TypeId))
                {
                    return false;
                }

            }
            // With several selected nodes, every one must have a parent, be of a movable type, and
            // have the same parent as both the pressed node and the target. In effect, all of them
            // must be siblings of the target.
            if (Control.TreeList.SelectedItems.Count > 1)
            {
                var source = _control.GetNodeInfo(_curNode.ParentNode);
                var target = _control.GetNodeInfo(node.ParentNode);
                if (source == null || target == null)
                {
                    return false;
                }
                foreach (TreeNode temp in Control.TreeList.SelectedItems)
                {
                    var tempNode = Control.TreeList.View.GetNodeByContent(temp);
                    if (tempNode.ParentNode == null)
                    {
                        return false;
                    }
                    if (!TreeNodeMoveContextMenu.IsAllowMoveNodeType(_control.GetNodeInfo(tempNode).TypeId))
                    {
                        return false;
                    }
                    var tempNodeParent = _control.GetNodeInfo(tempNode.ParentNode);
                    if (tempNodeParent.NodeId != source.NodeId || tempNodeParent.NodeId != target.NodeId)
                    {
                        return false;
                    }
                }
            }
            // With no selected items, neither check runs and the move is allowed.
            return true;
        }
        #endregion

        #endregion

        # region 当前节点变化，加载节点

        private void OnFocusedRowHandleChanged(ProjectTreeNode node)
        {
            // A null node is ignored, so no message is sent and no load starts.
            if (node == null)
            {
                return;
            }
            //更新当前节点并发送消息
            Messenger.Default.Send(new ChangeProjectNodeMessage { CurrentNode = node },
                Constant.MessageTokens.ProjectNodeMessageToken);

            //判断是否更新示例文档内容
            
            bool isChangeDocumentLoadExample = IsChangeDocumentLoadExample(node);

            _currentNode = node;

            if (_focuseRowEvent)
            {
                if (node == null)
                {
                    _excuteing = false;
                }
                //过滤快速点击
                if (_excuteing)
                {
                    return;
                }
                _excuteing = true;

                // The document load is queued from a task back to the UI thread (it works on the
                // tree, the document and the example window), so the focus change returns first.
                // The example flag is computed beforehand and passed in. Clicks that come while
                // it runs are filtered out; the flag is cleared when it is done.
                Task.Factory.StartNew(() =>
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        DoFocusedRowHandle(node, isChangeDocumentLoadExample);
                        _excuteing = false;
                    }));
                });
            }
        }

        /// <summary>
        /// Runs on the UI thread from the queued action in OnFocusedRowHandleChanged.
        /// </summary>
        private void DoFocusedRowHandle(ProjectTreeNode node, bool isChangeDocumentLoadExample)
        {
            //展开事件不会影响文档数据的变化
            if (!isExpandOperation)
            {
                ProjectTreeNode temp;
                if ((temp = node as ProjectTreeNode) != null)
                {
                    RefreshExampleCurNode();
                    DoLoacCell(temp, isChangeDocumentLoadExample);
                }
            }

            //进行保存树节点路径

            if (!_isSaveTreeNodePath)
            {
                SaveTreeNodePathAsync(TreeListControl.View.FocusedNode);
            }
        }

        private void DoLoacCell(ProjectTreeNode nodeInfo, bool isChangeDocumentLoadExample)
        {
            // The document load is requested first; the editor and lock authorities are set
            // afterwards.
            LoadCellByNode(nodeInfo, isChangeDocumentLoadExample);
            // Editing is enabled only for nodes with a non-empty cell path.
            AuthorityController.Instance.EnableEditorAuthority(!string.IsNullOrEmpty(nodeInfo.CellPath));
            // Locking is enabled only when the pack check for the node's pack GUID returns 1.
            AuthorityController.Instance.EnableLockAuthority(
                PackAuthorityMan.Instance.CheckPackAuthority(nodeInfo.TemplatePackGuid) == 1);
        }

        private void LoadCellByNode(ProjectTreeNode nodeInfo, bool isChangeDocumentLoadExample)
        {
            if (nodeInfo != null)
            {
                //尝试加载此节点的电子表格
                Messenger.Default.Send(new LoadDocumentMessage { Node = nodeInfo, Mode = DocumentEditMode.Edit, IsChangeDocumentLoadExample = isChangeDocumentLoadExample },
                   Constant.MessageTokens.LoadDocumentMessageToken);
            }
        }

        private void TemplateControlFocusChanged()
        {
        }
        # endregion       
    }
}
