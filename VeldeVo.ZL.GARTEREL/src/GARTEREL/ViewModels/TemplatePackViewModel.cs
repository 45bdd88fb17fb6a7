/*
 * Drives a tree of template packs and opens the dialogs that create new cells from template nodes.
 * Messenger messages load, unload or create from packs through one shared TemplateOperation, which
 * also fills the building-structure and formula caches keyed by pack GUID. Tree events arrive as
 * relay commands: expanding loads children on demand, and focusing a row records the current node,
 * asks for its document and updates the menus. The new-cell commands pick one of three dialogs by
 * the node's type id and data id. Register must run before messages arrive, and TreeListControl
 * must be set before tree commands fire, because its setter builds the TemplateTree they use.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Linq.Expressions;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Bussiness.TreeListBestFit;
using VeldeVo.ZL.Bussiness.TreeListOper;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service.TreeListOper;
using TemplateOperation = VeldeVo.ZL.Bussiness.TemplateOperation;
using DXSplashScreen = VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// Registers with the messenger through IMessageRegistor and exposes commands and visibility
    /// flags that the tree view binds to.
    /// </summary>
    public class TemplatePackViewModel : PMBaseViewModel, IMessageRegistor
    {
        /// <summary>
        /// Created in the constructor and kept for the view model's lifetime; it holds the loaded
        /// packs and the TemplateTree that wraps the grid control.
        /// </summary>
        private readonly TemplateOperation _templateOperation;

        public DevExpress.Xpf.Grid.TreeListControl TreeListControl
        {
            get => _templateOperation.TemplateTree.TreeList;
            // Each set wraps the given control in a new TemplateTree, so a later set replaces the
            // tree the commands work on; the getter reads the control back through that wrapper.
            set => _templateOperation.TemplateTree = new TemplateTree(value);
        }

        public TemplateRightKeyDisplayModel TemplateDisplayMenu
        {
            get { return templateDisplayMenu; }
            set
            {
                templateDisplayMenu = value;
                this.RaisePropertyChanged($"TemplateDisplayMenu");
            }
        }

        /// <summary>
        /// Set by SetMenuDisplay from the focused node's type id and raises a change notification
        /// on every set, even when the value is the same.
        /// </summary>
        public bool TemplateOperationVisible
        {
            get
            {
                return _templateOperationVisible;
            }
            set
            {
                _templateOperationVisible = value;
                this.RaisePropertyChanged("TemplateOperationVisible");
            }
        }

        public bool NewCellVisible
        {
            get { return _newCellVisible; }
            // Updated through the base Set helper by SetMenuDisplay and bound to the new-cell menu
            // item.
            set { Set(ref _newCellVisible, value); }
        }

        public PopupMenu TemplatePopupMenu { get; set; }

        public ICommand ExpandNodeCommand => _expandNodeCommand;
        public ICommand FlodNodeCommand => _flodNodeCommand;
        public ICommand NewCellCommand { get; set; }
        public ICommand ShowPopMenuCommand => _showPopMenuCommand;
        public ICommand GridMenuOpeningCommand => _gridMenuOpeningCommand;
        public ICommand ExpandCommand => _expandCommand;
        public ICommand CollapsedCommand { get; set; }
        public ICommand FocusedRowHandleChanged => _focusedRowHandleChanged;
        public ICommand RemoveTemplatePackCommand => removeTemplatePackCommand;
        public ICommand MouseDoubleClickCommand => _mouseDoubleClickCommand;
        /// <summary>
        /// One-shot permission: GridMenuOpening sets it just before opening the popup, and
        /// SetHeaderMenu_Opening consumes it, so only openings it grants get through.
        /// </summary>
        private bool _showPopupMenu;
        /// <summary>
        /// Captured from ProjectService each time a pack load message arrives; the dialog methods
        /// check it for null, which covers the time before any load.
        /// </summary>
        private ProjectOperation projectOperation;
        private ICommand _expandCommand;
        private ICommand _focusedRowHandleChanged;
        private ICommand _showPopMenuCommand;
        private ICommand _gridMenuOpeningCommand;
        private ICommand _expandNodeCommand;
        private ICommand _flodNodeCommand;
        private ICommand removeTemplatePackCommand;
        private ICommand _mouseDoubleClickCommand;
        private TemplateRightKeyDisplayModel templateDisplayMenu;
        private bool _templateOperationVisible;
        private bool _newCellVisible;
        /// <summary>
        /// The project tree's node that was current when CreateNewCell ran; its ProjectId becomes
        /// the target project of the new-cell dialogs.
        /// </summary>
        private ProjectTreeNode currentNode;

        /// <summary>
        /// Static, so one call turns focus handling on or off for every instance at once.
        /// </summary>
        public static void SetFocuseRowEvent(bool focuseRowEvent)
        {
            _focuseRowEvent = focuseRowEvent;
        }
        /// <summary>
        /// Starts true so focus events are handled until something turns them off, as Expand does
        /// while it loads children.
        /// </summary>
        private static bool _focuseRowEvent = true;

        /// <summary>
        /// Each message type is bound to its own token, so only sends that use the matching token
        /// reach these handlers; Unregister removes the same three pairs.
        /// </summary>
        public void Register()
        {
            Messenger.Default.Register<LoadPackMessage>(this, Constant.MessageTokens.LoadTemplateMessageToken, LoadTemplate);
            Messenger.Default.Register<UnloadTemplateMessage>(this, Constant.MessageTokens.UnloadTemplateMessageToken, UnloadTemplate);
            Messenger.Default.Register<CreateNewCellByTemplateMessage>(this, Constant.MessageTokens.CreateNewCellByTemplateToken, CreateNewCellByTemplate);
        }

        public void Unregister()
        {
            Messenger.Default.Unregister<LoadPackMessage>(this, Constant.MessageTokens.LoadTemplateMessageToken, LoadTemplate);
            Messenger.Default.Unregister<UnloadTemplateMessage>(this, Constant.MessageTokens.UnloadTemplateMessageToken, UnloadTemplate);
            Messenger.Default.Unregister<CreateNewCellByTemplateMessage>(this, Constant.MessageTokens.CreateNewCellByTemplateToken, CreateNewCellByTemplate);
        }

        /// <summary>
        /// CreateCommands only wraps method groups, so it can run before _templateOperation exists;
        /// the commands touch that field only when they are executed.
        /// </summary>
        public TemplatePackViewModel()
        {
            CreateCommands();

            _templateOperation = new TemplateOperation();
        }

        private void CreateCommands()
        {
            _expandCommand = new RelayCommand<TreeListNode>(Expand);
            CollapsedCommand = new RelayCommand<TreeListNode>(Collapsed);
            _focusedRowHandleChanged = new RelayCommand<TemplateTreeNode>(OnFocusedRowHandleChanged);
            _expandNodeCommand = new RelayCommand(ExpandNode);
            _flodNodeCommand = new RelayCommand(FlodNode);
            removeTemplatePackCommand = new RelayCommand(RemoveTemplatePack);
            _showPopMenuCommand = new RelayCommand<CancelEventArgs>(SetHeaderMenu_Opening);
            _gridMenuOpeningCommand = new RelayCommand<ContextMenuEventArgs>(GridMenuOpening);
            NewCellCommand = new RelayCommand(DoNewCellCommand);
            _mouseDoubleClickCommand = new RelayCommand(OnDoubleClickCommand);
        }

        /// <summary>
        /// Reacts only when the right-click came from an in-place editor of exactly that type.
        /// Closing and reopening the popup moves it to the mouse point, and the flag is set first
        /// so the opening handler lets this opening through.
        /// </summary>
        public void GridMenuOpening(ContextMenuEventArgs e)
        {
            if (e.OriginalSource.GetType() == typeof(InplaceBaseEdit))
            {
                _showPopupMenu = true;
                TemplatePopupMenu.IsOpen = false;
                TemplatePopupMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
                TemplatePopupMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Cancels any opening that GridMenuOpening did not grant, then clears the flag so each
        /// later opening needs a new grant.
        /// </summary>
        private void SetHeaderMenu_Opening(CancelEventArgs e)
        {
            if (!_showPopupMenu) e.Cancel = true;
            _showPopupMenu = false;
        }

        /// <summary>
        /// Adds a root-level node named after the missing file, with type id 1, and makes it not
        /// expandable.
        /// </summary>
        private void AddNotFoundNode(string nodeName)
        {
            TemplateTreeNode nodeInfo=new TemplateTreeNode
            {
                NodeName = string.Format("{0} (未找到模板文件)", nodeName),
                TypeId = 1
            };
            var node = _templateOperation.TemplateTree.AddNode(null,nodeInfo);
            _templateOperation.TemplateTree.SetAllowExpand(node, false);
        }

        /// <summary>
        /// A missing file only adds a placeholder node. When OpenTemplate returns an empty GUID,
        /// nothing is loaded and no cache entry is added. On success the tree is loaded, the shared
        /// TemplateOperation is handed back on the message, and both caches are keyed by the pack
        /// GUID.
        /// </summary>
        private void LoadTemplate(LoadPackMessage msg)
        {
            projectOperation = ProjectService.Instance.ProjectOpetation;
            if (File.Exists(msg.PackFile))
            {
                string packGuid =_templateOperation.OpenTemplate(msg.PackFile);
                if (packGuid!=string.Empty)
                {
                    _templateOperation.LoadTemplateTree(packGuid);
                    msg.TemplateOperation = _templateOperation;
                    TemplateBuildingStructManager.AddTemplateBuildingStructCache(packGuid, _templateOperation.GetBuildingStruct(packGuid));
                    TemplateFormulaManager.AddTemplateFormulaCache(packGuid,_templateOperation.GetTemplateFormulas(packGuid));
                }
            }
            else
            {
                AddNotFoundNode(Path.GetFileNameWithoutExtension(msg.PackFile));
            }
        }

        /// <summary>
        /// Unloads every pack, not only one, whatever the message carries.
        /// </summary>
        public void UnloadTemplate(UnloadTemplateMessage msg)
        {
            _templateOperation?.UnloadPacks();
        }

        /// <summary>
        /// Focus handling is switched off while children load and focus is restored, so the focus
        /// changes this causes do not load documents or reset menus. It is switched back on before
        /// the expanded row is scrolled into view.
        /// </summary>
        private void Expand(TreeListNode node)
        {
            _focuseRowEvent = false;
            var curNode = TreeListControl.View.FocusedNode;
            _templateOperation.LoadChildNodes(node);
            BestFitColumns();
            _templateOperation.TemplateTree.FocusNode(curNode, false);
            _focuseRowEvent = true;
            TreeListControl.View.ScrollIntoView(node.RowHandle);
        }

        /// <summary>
        /// Moves the selection to the focused node and refits the columns, since collapsing can
        /// change the widest visible cell.
        /// </summary>
        private void Collapsed(TreeListNode node)
        {
            _templateOperation.TemplateTree.SetSelectItemByFocusedNode();
            BestFitColumns();
        }
        private void BestFitColumns()
        {
            TreeListBestFitColumns.BestFitColumns(TreeListControl);
        }

        /// <summary>
        /// Runs only while the static flag is on and a project is open; the type test also filters
        /// out null. On the project's first template focus event, the node is recorded and the
        /// menus are set, but no document is loaded, and the first-event flag is then cleared. The
        /// view gets focus back in every case.
        /// </summary>
        private void OnFocusedRowHandleChanged(TemplateTreeNode node)
        {
            if (_focuseRowEvent)
            {
                if (projectOperation.Opened())
                {
                    if (node is TemplateTreeNode templateNode)
                    {
                        SetCurrentTemplateNode(templateNode);
                        if (!ProjectService.Instance.ProjectOpetation.IsFirstTemplatefocuseRowEvent)
                        {
                            LoadCellByNode(templateNode);
                            SetCurTreeNodeClickSource(TreeNodeClickSourceType.TemplateTreeNode);
                        }
                        SetMenuDisplay(templateNode);
                        ProjectService.Instance.ProjectOpetation.IsFirstTemplatefocuseRowEvent = false;
                    }
                }
            }
            TreeListControl?.View?.Focus();
        }

        /// <summary>
        /// Sends a load request in Normal edit mode on the document token; a null node sends
        /// nothing.
        /// </summary>
        private void LoadCellByNode(TemplateTreeNode nodeInfo)
        {
            if (nodeInfo != null)
            {
                var docMsg=new LoadDocumentMessage
                {
                    Node = nodeInfo,
                    Mode = DocumentEditMode.Normal
                };
                Messenger.Default.Send(docMsg
                , Constant.MessageTokens.LoadDocumentMessageToken);
            }
        }

        private void ProjectControlFocusChanged()
        {
        }

        /// <summary>
        /// For example, type id 12 sets both flags to true, while type id 60 shows the template
        /// operations as hidden and hides the new-cell item. The ten excluded ids match the list in
        /// CreateNewCell, so the menu item and the command agree only while both lists stay the
        /// same.
        /// </summary>
        private void SetMenuDisplay(TemplateTreeNode node)
        {
            TemplateOperationVisible = node.TypeId == 12 || node.TypeId == 11;
            NewCellVisible = node.TypeId != 489 &&
                             node.TypeId != 60 &&
                             node.TypeId != 61 &&
                             node.TypeId != 62 &&
                             node.TypeId != 63 &&
                             node.TypeId != 64 &&
                             node.TypeId != 501 &&
                             node.TypeId != 513 &&
                             node.TypeId != 514 &&
                             node.TypeId != 515;
        }

        /// <summary>
        /// The finally block closes the waiting view even when the node is not found and the method
        /// returns early.
        /// </summary>
        public void ExpandNode()
        {
            if (CurrentTemplateNode != null)
            {
                DXSplashScreen.WaitingView.Show(string.Format("目录展开中,请稍等...", "请稍后"));
                try
                {
                    var node = TreeListControl.View.GetNodeByContent(CurrentTemplateNode);
                    if (node == null) return;
                    node.ExpandAll();
                }
                finally
                {
                    DXSplashScreen.WaitingView.Close();
                }
            }
        }

        /// <summary>
        /// A node that cannot be found from the current template node is skipped.
        /// </summary>
        public void FlodNode()
        {
            if (CurrentTemplateNode != null)
            {
                var node = TreeListControl.View.GetNodeByContent(CurrentTemplateNode);
                node?.CollapseAll();
            }
        }

        /// <summary>
        /// The message is sent and its Result is read back from the same object, so the receiver
        /// writes the outcome into it. Only Succeed unloads the pack, False and ExceptionInfo show
        /// a warning or an error box, and any other result does nothing.
        /// </summary>
        public void RemoveTemplatePack()
        {
            var removePackMeg = new RemoveTemplatePackMessage() {PackGuid = CurrentTemplateNode.PackGuid};

            Messenger.Default.Send(removePackMeg, Constant.MessageTokens.RemoveTemplateMessagePackToken);
            switch (removePackMeg.Result)
            {
                case W_DataOrderType.Succeed:
                    _templateOperation.UnloadPack(CurrentTemplateNode.PackGuid);
                    break;
                case W_DataOrderType.False:
                    PmShowBox.ShowConfirmBox(MessageBoxType.WARRING, Constant.DeleteFailMsg);
                    break;
                case W_DataOrderType.ExceptionInfo:
                    PmShowBox.ShowConfirmBox(MessageBoxType.ERROR, Constant.DeleteFailMsg);
                    break;
            }
        }

        /// <summary>
        /// Expands the focused row, then creates a cell with the double-click flag set, so a node
        /// with an empty data id does not open the current-node dialog.
        /// </summary>
        private void OnDoubleClickCommand()
        {
            TreeListControl.View.FocusedNode.IsExpanded = true;
            CreateNewCell(CurrentTemplateNode, true);
        }

        private void DoNewCellCommand()
        {
            CreateNewCell(CurrentTemplateNode);
        }

        /// <summary>
        /// 创建新构件
        /// </summary>
        /// <param name="curTemplateNode"></param>
        private void CreateNewCell(TemplateTreeNode curTemplateNode, bool isDoubleClick = false)
        {
            // The project pack view model's save-path flag stays on while a dialog is open and is
            // switched off after it returns.
            ProjectPackViewModel.SetSaveTreeNodePathFlag(true);
            if (curTemplateNode != null)
            {
                // Null-conditional reads leave currentNode null when no project or current project
                // node exists; the dialog methods then do nothing.
                currentNode = projectOperation?.ProjectTree?.CurNode?.Content as ProjectTreeNode;
                // Type id 33 opens the template dialog. Otherwise, a node with a data id opens the
                // common dialog unless its type id is one of the ten excluded ids, and a node
                // without a data id opens the current-node dialog on menu use only. For example,
                // type id 60 with a data id opens nothing.
                if (curTemplateNode.TypeId == 33) //自定义构件
                {
                    DisplayNewCell(curTemplateNode);
                }
                else if (curTemplateNode.DataId != Guid.Empty)
                {
                    if (curTemplateNode.TypeId != 489 &&
                            curTemplateNode.TypeId != 60 &&
                            curTemplateNode.TypeId != 61 &&
                            curTemplateNode.TypeId != 62 &&
                            curTemplateNode.TypeId != 63 &&
                            curTemplateNode.TypeId != 64 &&
                            curTemplateNode.TypeId != 501 &&
                            curTemplateNode.TypeId != 513 &&
                            curTemplateNode.TypeId != 514 &&
                            curTemplateNode.TypeId != 515)
                    {
                        DisplayCommNewCell();
                    }
                }
                else
                {
                    if (!isDoubleClick)
                    {
                        DisplayCurNewCell();
                    }
                }
            }
            ProjectPackViewModel.SetSaveTreeNodePathFlag(false);
        }

        /// <summary>
        /// 通过模板创建构件、
        /// </summary>
        /// <param name="obj"></param>
        private void CreateNewCellByTemplate(CreateNewCellByTemplateMessage obj)
        {
            // The node comes from the message and is passed to DisplayNewCell, but DisplayCurNewCell
            // and DisplayCommNewCell still read CurrentTemplateNode. Those reads agree only when the
            // two nodes are the same.
            CreateNewCell(obj.CurrentTemplateNode);
        }

        /// <summary>
        /// 自定义构件
        /// </summary>
        public void DisplayNewCell()
        {
            DisplayNewCell(CurrentTemplateNode);
        }

        /// <summary>
        /// 自定义构件
        /// </summary>
        public void DisplayNewCell(TemplateTreeNode templateNode)
        {
            if (projectOperation != null && currentNode != null)
            {
                CreateCellByTemplate(templateNode);
            }
        }

        /// <summary>
        /// Finds the project's pack with the node's pack GUID and opens a modal new-cell window on
        /// that pack's file, with the node's id as its template. Unlike DisplayCurNewCell, it hides
        /// the template tree column by setting its width to 0 and uses the node it is given.
        /// </summary>
        private void CreateCellByTemplate(TemplateTreeNode currentTemplateNode)
        {
            IProjectTemplatePacksMge projectTemplateMge = projectOperation.ProjectMge.TemplatePacksMge;
            // The query result may be null, so FirstOrDefault runs only on a result; no match
            // leaves templatePack null and no window opens.
            var templatePack = projectTemplateMge.Get(item => item.PackGuid == currentTemplateNode.PackGuid)
                ?.FirstOrDefault();
            if (templatePack != null)
            {
                var packFile = new PackFileModel()
                {
                    Name = templatePack.PackName,
                    File = GetTemplateDbFilePath(templatePack.PackName),
                    ImageSource = null,
                    TemplateId = currentTemplateNode.Id.ToString()
                };
                var newCellWin = WindowsLoadManager.CreateWindow<NewCellView>();
                newCellWin.ViewModel.ProjectOperation = projectOperation;
                newCellWin.ViewModel.TargetProjectId = currentNode.ProjectId;
                newCellWin.ViewModel.View = newCellWin;
                newCellWin.LoadTemplateTree(packFile.File, currentTemplateNode.Id.ToString());
                newCellWin.SetTemplateTreeVisible(new GridLength(0));
                newCellWin.ShowDialog();
            }
        }

        /// <summary>
        /// 当前构件树点击插入
        /// </summary>
        public void DisplayCurNewCell()
        {
            // Same steps as CreateCellByTemplate, but the pack and template id come from
            // CurrentTemplateNode and the template tree stays visible.
            if (projectOperation != null && currentNode != null)
            {
                IProjectTemplatePacksMge projectTemplateMge = projectOperation.ProjectMge.TemplatePacksMge;
                var templatePack = projectTemplateMge.Get(item => item.PackGuid == CurrentTemplateNode.PackGuid)
                    ?.FirstOrDefault();
                if (templatePack != null)
                {
                    var packFile = new PackFileModel()
                    {
                        Name = templatePack.PackName,
                        File = GetTemplateDbFilePath(templatePack.PackName),
                        ImageSource = null,
                        TemplateId = CurrentTemplateNode.Id.ToString()
                    };
                    var newCellWin = WindowsLoadManager.CreateWindow<NewCellView>();
                    newCellWin.ViewModel.ProjectOperation = projectOperation;
                    newCellWin.ViewModel.TargetProjectId = currentNode.ProjectId;
                    newCellWin.ViewModel.View = newCellWin;
                    newCellWin.LoadTemplateTree(packFile.File, CurrentTemplateNode.Id.ToString());
                    newCellWin.ShowDialog();
                }
            }
        }

        /// <summary>
        /// 通用构件
        /// </summary>
        public void DisplayCommNewCell()
        {
            // Sets the cell type and title through the window's DataContext, then passes the
            // current template node, the project operation and the captured project node before
            // the window opens modally.
            if (projectOperation != null && currentNode != null)
            {
                var newCellWin = WindowsLoadManager.CreateWindow<NewCommCellView>();
                var bobj = newCellWin.DataContext as NewCommCellViewModel;
                bobj.NewCellType = NewCellType.CellType;
                bobj.NewCellTitle = "新建构件";
                newCellWin.ViewModel.TemplateTreeNode = CurrentTemplateNode;
                newCellWin.ViewModel.SetCondition(projectOperation, currentNode);
                newCellWin.ViewModel.View = newCellWin;
                newCellWin.ShowDialog();
            }
        }
    }
}
