/*
 * Drives a window where the user picks nodes in a template tree and chooses which related nodes to
 * create as cells in a project. LoadPacks or LoadPacksTree opens templates into the tree wrapped
 * by _templateOperation and expands the roots. Focusing a node builds a SelectedObject, caches it
 * in the node's Tag, fills the bound selection lists and sets Mode. Execute then checks the
 * selection and hands the chosen objects to ProjectOperation on a task, waiting for the result.
 * Success sets DialogResultValue to true, and Cancel sets it to false. _focuseRowEvent lets
 * ExpandNode refocus a node without FocusNode rebuilding the selection.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.Xpf.Printing;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.TreeListBestFit;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.DBSqlite.DbContexts;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.Service.TreeListOper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DXSplashScreen = VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class NewCellViewModel : PMBaseViewModel
    {
        /// <summary>
        /// While false, FocusNode ignores incoming focus changes; ExpandNode clears it while it
        /// restores the previously focused row, then sets it back.
        /// </summary>
        private bool _focuseRowEvent;

        /// <summary>
        /// Owns the template tree and its node loading; created once in the constructor, and the
        /// TreeListControl property reads and replaces its TemplateTree.
        /// </summary>
        private readonly TemplateOperation _templateOperation;

        private TemplateTreeNode _selectedTreeNode;

        private NewCellDisplayMode _mode;

        private SelectedObject _selectedObject;

        private bool? _dialogResult;

        private ICommand _expandCommand;

        private ICommand _focusNodeCommand;

        private ICommand _executeCommand;

        private ICommand _cancelCommand;

        /// <summary>
        /// Passed unchanged to ProjectOperation.CreateCells or CreatePartCells as the target of
        /// creation.
        /// </summary>
        private string _targetProjectId;

        #region property
        /// <summary>
        /// Entries of the focused ParSubentry node's SelectedObject.Nodes whose TypeId is
        /// ParSubentry. They are the same SelectableTreeNode instances, so toggling Selected here
        /// changes what CreateCell later collects.
        /// </summary>
        public ObservableCollection<SelectableTreeNode> ParSubentrirs
        { get; set; }

        /// <summary>
        /// Entries of the same SelectedObject.Nodes whose TypeId is Audit, filled alongside
        /// ParSubentrirs.
        /// </summary>
        public ObservableCollection<SelectableTreeNode> ParSubentrirsAudit
        { get; set; }

        /// <summary>
        /// Entries of the same SelectedObject.Nodes whose TypeId is SG, filled alongside
        /// ParSubentrirs.
        /// </summary>
        public ObservableCollection<SelectableTreeNode> ParSubentrirsSg
        { get; set; }

        /// <summary>
        /// All selectable child nodes of a focused node that is not of type ParSubentry; Mode is
        /// NcmCommon while these are shown.
        /// </summary>
        public ObservableCollection<SelectableTreeNode> CommonNodes
        { get; set; }

        /// <summary>
        /// Chooses the creation path in Execute: true runs CreatePartCell for the current template
        /// node only, false runs CreateCell over the whole tree after validation.
        /// </summary>
        public bool NewPartCell
        { get; set; }

        /// <summary>
        /// Project node whose NodeName CreatePartCell appends to the selected object's Parts, and
        /// which it passes to CreatePartCells.
        /// </summary>
        public ProjectTreeNode CurProjectNode
        { get; set; }

        /// <summary>
        /// The getter reads through _templateOperation.TemplateTree, so it throws until the setter
        /// has run. Each set wraps the control in a new TemplateTree, replacing the previous
        /// wrapper.
        /// </summary>
        public TreeListControl TreeListControl
        {
            get
            {
                return _templateOperation.TemplateTree.TreeList;
            }
            set
            {
                _templateOperation.TemplateTree = new Pack.TreeListOper.TemplateTree(value);
            }
        }
        /// <summary>
        /// Stays null until OpenPView's handler sets it; DoAddPosition raises OpenPView only while
        /// this is null.
        /// </summary>
        public PositionView PView { get; set; }

        public event EventHandler OpenPView;

        public TemplateTreeNode SelectedTreeNode
        {
            get
            {
                return _selectedTreeNode;
            }
            set
            {
                Set(ref _selectedTreeNode, value);
            }
        }

        /// <summary>
        /// NcmParSubentry, NcmCommon or NcmNone, set by FocusNode according to the focused node's
        /// type and whether it has selectable children.
        /// </summary>
        public NewCellDisplayMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                Set(ref _mode, value);
            }
        }

        /// <summary>
        /// Selection state of the last node FocusNode accepted: Parts holds the part names, Nodes
        /// the selectable nodes. It is the same object stored in that node's Tag.
        /// </summary>
        public SelectedObject SelectedObject
        {
            get
            {
                return _selectedObject;
            }
            set
            {
                Set(ref _selectedObject, value);
            }
        }

        /// <summary>
        /// Null until Execute succeeds (true) or Cancel runs (false); raises change notification
        /// through Set.
        /// </summary>
        public bool? DialogResultValue
        {
            get
            {
                return _dialogResult;
            }
            set
            {
                Set(ref _dialogResult, value);
            }
        }

        public ProjectOperation ProjectOperation { get; set; }

        public Window View { get; set; }

        public ICommand ExpendCommand
        {
            get
            {
                return _expandCommand;
            }
        }

        public ICommand CollapsedCommand { get; set; }

        public ICommand FocusNodeCommand
        {
            get
            {
                return _focusNodeCommand;
            }
        }

        public ICommand ExecuteCommand
        {
            get
            {
                return _executeCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand;
            }
        }

        public ICommand AddPosition
        {
            get; set;
        }

        public ICommand SelectAllCommonCellSelector
        { get; set; }

        public ICommand ContrarySelectCommonCellSelector
        { get; set; }

        public ICommand SelectAllParSubentryCellSelector
        { get; set; }

        public ICommand ContrarySelectParSubentryCellSelector
        { get; set; }

        public ICommand ADCheckedCommand
        { get; set; }

        public ICommand SGCheckedCommand
        { get; set; }

        public ICommand PSCheckedCommand
        { get; set; }

        public ICommand ContentRenderedCommand
        { get; set; }

        public ICommand MouseDoubleClick
        { get; set; }
        public string TargetProjectId
        {
            get
            {
                return _targetProjectId;
            }

            set
            {
                _targetProjectId = value;
            }
        }
        #endregion

        /// <summary>
        /// Wires every command to its handler; called once from the constructor. Some commands live
        /// in backing fields behind getter-only properties, the rest in settable properties.
        /// </summary>
        private void CreateCommands()
        {
            _expandCommand = new RelayCommand<TreeListNode>(ExpandNode);
            CollapsedCommand = new RelayCommand<TreeListNode>(Collapsed);
            _focusNodeCommand = new RelayCommand<TemplateTreeNode>(FocusNode);
            _executeCommand = new RelayCommand(Execute);
            _cancelCommand = new RelayCommand(Cancel);
            AddPosition = new RelayCommand(DoAddPosition);
            SelectAllCommonCellSelector = new RelayCommand(DoSelectAllCommonCellSelector);
            ContrarySelectCommonCellSelector = new RelayCommand(DoContrarySelectCommonCellSelector);
            SelectAllParSubentryCellSelector = new RelayCommand<ParSubentryCellType>(DoSelectAllParSubentryCellSelector);
            ContrarySelectParSubentryCellSelector = new RelayCommand<ParSubentryCellType>(DoContrarySelectParSubentryCellSelector);
            ADCheckedCommand = new RelayCommand<RoutedEventArgs>(DoADCheckedCommand);
            SGCheckedCommand = new RelayCommand<RoutedEventArgs>(DoSGCheckedCommand);
            PSCheckedCommand = new RelayCommand<RoutedEventArgs>(DoPSCheckedCommand);
            ContentRenderedCommand = new RelayCommand<EventArgs>(OnViewShowed);
            MouseDoubleClick = new RelayCommand<MouseButtonEventArgs>(OnMouseDoubleClick);
        }

        /// <summary>
        /// Starts with empty collections so bindings never see null, the NcmNone mode and focus
        /// handling enabled.
        /// </summary>
        public NewCellViewModel()
        {
            this._focuseRowEvent = true;
            NewPartCell = false;
            PView = null;

            ParSubentrirs = new ObservableCollection<SelectableTreeNode>();
            ParSubentrirsAudit = new ObservableCollection<SelectableTreeNode>();
            ParSubentrirsSg = new ObservableCollection<SelectableTreeNode>();
            CommonNodes = new ObservableCollection<SelectableTreeNode>();

            this._templateOperation = new TemplateOperation();
            this._mode = NewCellDisplayMode.NcmNone;
            CreateCommands();
        }

        /// <summary>
        /// Fits the tree columns once the window content has been rendered.
        /// </summary>
        private void OnViewShowed(EventArgs obj)
        {
            BestFitColumns();
        }

        /// <summary>
        /// Handles a left-button double-click on a row cell by collapsing the rest of the tree and
        /// leaving only the clicked node's branch open and focused.
        /// </summary>
        private void OnMouseDoubleClick(MouseButtonEventArgs obj)
        {
            TreeListView view = TreeListControl.View;
            if (view != null)
            {
                // Hit-tests the click position relative to the view, so clicks outside row cells
                // are ignored.
                TreeListViewHitInfo viewHitInfo = view.CalcHitInfo(obj.GetPosition(view));
                if (viewHitInfo.InRowCell && obj.LeftButton == MouseButtonState.Pressed)
                {
                    TreeListNode node = view.GetNodeByRowHandle(viewHitInfo.RowHandle);
                    // Loads the clicked node's children before expanding, so the expanded node has
                    // content to show.
                    _templateOperation?.LoadChildNodesForCreateCell(node);
                    // Collapses everything first; the next lines then reopen only the clicked node
                    // and its ancestors.
                    TreeListControl.View.CollapseAllNodes();
                    node.IsExpanded = true;
                    _templateOperation.TemplateTree.ExpandedAllParentNode(node);
                    _templateOperation.TemplateTree.FocusNode(node, true);
                }
            }
        }

        /// <summary>
        /// Lazily loads a node's children, refits the columns and restores the focus the loading
        /// may have moved. The focus handler is muted meanwhile, so the restore does not rebuild
        /// the selection lists.
        /// </summary>
        private void ExpandNode(TreeListNode node)
        {
            _focuseRowEvent = false;
            var focusedNode = TreeListControl.View.FocusedNode;
            _templateOperation?.LoadChildNodesForCreateCell(node);
            BestFitColumns();
            // Refocuses the row that was focused before loading; false is passed here, while
            // double-click and validation rollback pass true.
            _templateOperation.TemplateTree.FocusNode(focusedNode, false);
            _focuseRowEvent = true;
            // Scrolls the expanded node, not the refocused one, into view.
            _templateOperation.TemplateTree.TreeList.View.ScrollIntoView(node.RowHandle);
        }

        private void BestFitColumns()
        { TreeListBestFitColumns.BestFitColumns(TreeListControl); }

        /// <summary>
        /// Re-syncs the tree's selected item with the focused node after a collapse and refits the
        /// columns.
        /// </summary>
        private void Collapsed(TreeListNode node)
        {
            _templateOperation.TemplateTree.SetSelectItemByFocusedNode();
            BestFitColumns();
        }

        /// <summary>
        /// Runs on focus changes. It first refuses to leave a node whose selection is half filled
        /// in, then builds or reuses that node's SelectedObject and fills the lists that match its
        /// type.
        /// </summary>
        private void FocusNode(TemplateTreeNode node)
        {
            if (_focuseRowEvent)
            {
                string result = null;
                // The check only applies when moving to a different node. Example: the previous
                // object has Parts ["A"] but no selected node; focusing another node sets result,
                // and focus is sent back.
                if (SelectedObject != null && SelectedObject.TemplateNode != node)
                {
                    if (SelectedObject.Parts.Count > 0 && SelectedObject.Nodes.Where(m => m.Selected).Count() == 0)
                    {
                        result = "要创建的分部分项不能没有单据";
                    }
                    else if (SelectedObject.Parts.Count == 0 && SelectedObject.Nodes.Where(m => m.Selected).Count() > 0)
                    {
                        result = "要创建的单据没有添加分部分项";
                    }
                }
                if (string.IsNullOrEmpty(result))
                {
                    var treeNode = node;
                    if (treeNode == null)
                    {
                        return;
                    }
                    // ParSubentry nodes get the three typed lists; any other node gets
                    // CommonNodes.
                    if (treeNode.TypeId == (int)TreeNodeType.ParSubentry)
                    {
                        // A Tag set on an earlier visit is reused, which keeps the user's earlier
                        // Selected flags.
                        if (treeNode.Tag is SelectedObject SObject)
                        {
                            SelectedObject = SObject;
                            this.ParSubentrirs.Clear();
                            this.ParSubentrirs.AddRange(SObject.Nodes.Where(x => x.Node.TypeId == (int)TreeNodeType.ParSubentry).ToArray());
                            this.ParSubentrirsAudit.Clear();
                            this.ParSubentrirsAudit.AddRange(SObject.Nodes.Where(x => x.Node.TypeId == (int)TreeNodeType.Audit).ToArray());
                            this.ParSubentrirsSg.Clear();
                            this.ParSubentrirsSg.AddRange(SObject.Nodes.Where(x => x.Node.TypeId == (int)TreeNodeType.SG).ToArray());
                        }
                        else
                        {
                            var templateMge = treeNode.TemplateMge;
                            // The node's BindingNode string is split on "##" with empty parts
                            // dropped. Example: "a##b##" gives ["a","b"]; GetTreeNodes resolves
                            // these to template nodes.
                            string[] bindings = templateMge.NodeMge.Get(treeNode.Id.ToString()).BindingNode?.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
                            var selectableTreeNodes = _templateOperation.GetTreeNodes(bindings, treeNode.TemplateMge);
                            // Caching the new SelectedObject in Tag lets later visits and
                            // CreateCell find it.
                            treeNode.Tag = new SelectedObject() { TemplateNode = node };
                            foreach (var item in selectableTreeNodes)
                            {
                                // When OrgTemplateIds was supplied, only bound nodes whose Id
                                // string is in that list are offered; when it is null, every bound
                                // node is offered.
                                if (OrgTemplateIds != null)
                                {
                                    if (OrgTemplateIds.Contains(item.Id.ToString()))
                                    {
                                        (treeNode.Tag as SelectedObject).Nodes.Add(new SelectableTreeNode(item) { Selected = false });
                                    }
                                }
                                else
                                {
                                    (treeNode.Tag as SelectedObject).Nodes.Add(new SelectableTreeNode(item) { Selected = false });
                                }
                            }
                            (treeNode.Tag as SelectedObject).Nodes.Add(new SelectableTreeNode(treeNode) { Selected = false });
                            // The focused node itself was appended last, so it appears among the
                            // ParSubentry entries next to any bound ParSubentry nodes.
                            this.ParSubentrirs.Clear();
                            this.ParSubentrirs.AddRange((treeNode.Tag as SelectedObject).Nodes.Where(x => x.Node.TypeId == (int)TreeNodeType.ParSubentry).ToArray());
                            this.ParSubentrirsAudit.Clear();
                            this.ParSubentrirsAudit.AddRange((treeNode.Tag as SelectedObject).Nodes.Where(x => x.Node.TypeId == (int)TreeNodeType.Audit).ToArray());
                            this.ParSubentrirsSg.Clear();
                            this.ParSubentrirsSg.AddRange((treeNode.Tag as SelectedObject).Nodes.Where(x => x.Node.TypeId == (int)TreeNodeType.SG).ToArray());
                        }
                        SelectedObject = treeNode.Tag as SelectedObject;
                        Mode = NewCellDisplayMode.NcmParSubentry;
                    }
                    else
                    {
                        if (treeNode.Tag is SelectedObject SObject)
                        {
                            SelectedObject = SObject;
                            this.CommonNodes.Clear();
                            this.CommonNodes.AddRange(SObject.Nodes);
                            Mode = NewCellDisplayMode.NcmCommon;
                        }
                        else
                        {
                            // Offers only children that are not ParSubentry and whose DataId is
                            // not the empty Guid string; the Tag is created only when at least one
                            // child qualifies.
                            var nodes = _templateOperation.GetCldTreeNodes(treeNode, c => c.TypeId != (int)TreeNodeType.ParSubentry && !c.DataId.Equals(Guid.Empty.ToString()));
                            if (nodes.Length > 0)
                            {
                                treeNode.Tag = new SelectedObject() { TemplateNode = node };
                                foreach (var item in nodes)
                                {
                                    (treeNode.Tag as SelectedObject).Nodes.Add(new SelectableTreeNode(item) { Selected = false });
                                }
                                SelectedObject = treeNode.Tag as SelectedObject;
                                this.CommonNodes.Clear();
                                this.CommonNodes.AddRange(SelectedObject.Nodes);
                                Mode = NewCellDisplayMode.NcmCommon;
                            }
                            else
                            {
                                // No selectable children: the tree node gets no Tag, so CreateCell
                                // never picks it up.
                                Mode = NewCellDisplayMode.NcmNone;
                            }
                        }
                    }
                }
                else
                {
                    // Rolls focus back to the node whose selection failed the check. If that
                    // refocus re-enters FocusNode, the node equals SelectedObject.TemplateNode, so
                    // the check is skipped.
                    var curNode = TreeListControl.View.GetNodeByContent(SelectedObject.TemplateNode);
                    _templateOperation.TemplateTree.FocusNode(curNode, true);
                    PmShowBox.ShowConfirmBox(MessageBoxType.Exclamation, result);
                }
            }
        }

        /// <summary>
        /// Creates the selected cells behind a waiting view. The helper's code 1 sets
        /// DialogResultValue, -1 shows a failure message, and any other code (CreateCell returns
        /// -2) shows the authority hint.
        /// </summary>
        private void Execute()
        {
            if (!NewPartCell)
            {
                string result = null;
                // The whole-tree path repeats FocusNode's check for the currently focused object
                // only; other nodes are filtered inside CreateCell.
                if (SelectedObject != null)
                {
                    if (SelectedObject.Parts.Count > 0 && SelectedObject.Nodes.Where(m => m.Selected).Count() == 0)
                    {
                        result = "要创建的分部分项不能没有单据";
                    }
                    else if (SelectedObject.Parts.Count == 0 && SelectedObject.Nodes.Where(m => m.Selected).Count() > 0)
                    {
                        result = "要创建的单据没有添加分部分项";
                    }
                }
                if (string.IsNullOrEmpty(result))
                {
                    DXSplashScreen.WaitingView.Show(string.Format(Strings.WaitingText, ZLService.GetService<ILocalizeService>().GetStringResource((int)StringResourceKey.CL_Create)));
                    try
                    {
                        int IntValue = CreateCell();
                        if (IntValue == 1)
                        {
                            DialogResultValue = true;
                        }
                        else if (IntValue == -1)
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Error, Strings.OperateFail);
                        }
                        else
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Exclamation, ConfigurationManager.StringResource.CreateCellAuthorityHint);
                        }
                        // The return inside try skips the message below, which is only reached
                        // when validation set result; finally still closes the waiting view.
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Exceptions, including ones rethrown from the creation task, are reported
                        // and shown as a failed operation instead of escaping the command.
                        SubmitException(ex);
                        PmShowBox.ShowConfirmBox(MessageBoxType.Error, Strings.OperateFail);
                        return;
                    }
                    finally
                    {
                        DXSplashScreen.WaitingView.Close();
                    }
                }
                PmShowBox.ShowConfirmBox(MessageBoxType.Exclamation, result);
            }
            else
            {
                // The part-cell path has no validation; CreatePartCell itself skips objects with
                // no selected node.
                DXSplashScreen.WaitingView.Show(string.Format(Strings.WaitingText, ZLService.GetService<ILocalizeService>().GetStringResource((int)StringResourceKey.CL_Create)));
                try
                {
                    int IntValue = CreatePartCell();
                    if (IntValue == 1)
                    {
                        DialogResultValue = true;
                    }
                    else if (IntValue == -1)
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Error, Strings.OperateFail);
                    }
                    else
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Exclamation, ConfigurationManager.StringResource.CreateCellAuthorityHint);
                    }
                    return;
                }
                catch (Exception ex)
                {
                    SubmitException(ex);
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, Strings.OperateFail);
                    return;
                }
                finally
                {
                    DXSplashScreen.WaitingView.Close();
                }
            }
        }

        /// <summary>
        /// Collects, across all roots, every visited node's SelectedObject that has at least one
        /// selected node and at least one part. It checks creation authority and runs
        /// ProjectOperation.CreateCells. Returns 1 on success, -1 on failure or missing
        /// ProjectOperation, -2 when authority is refused.
        /// </summary>
        private int CreateCell()
        {
            if (ProjectOperation != null)
            {
                List<SelectedObject> selectedObjects = new List<SelectedObject>();
                foreach (var item in _templateOperation.TemplateTree.GetRoots())
                {
                    // Walks the nodes under each root; nodes never focused have no Tag and are
                    // passed over.
                    _templateOperation.TemplateTree.ForEachNode((i) =>
                    {
                        if (i.Content is TemplateTreeNode templateNode && templateNode.Tag is SelectedObject obj)
                        {
                            if (obj.Nodes.Count(x => x.Selected) > 0 && obj.Parts.Count > 0)
                            {
                                selectedObjects.Add(obj);
                            }
                        }
                        return 0;
                    }, item, true);
                }
                if (!CheckNewCellAuthoriy(selectedObjects))
                {
                    return -2;
                }
                var parentNode = ProjectOperation?.ProjectTree?.CurNode.ParentNode;
                // Saves the expansion state under the current project node's parent so it can be
                // restored after creation rebuilds the tree.
                ProjectOperation.SaveProjectTreeNodeState(parentNode);
                // Remembers the focused project node as the node to relocate when the creation
                // result names no other.
                ProjectTreeNode projectTreeNode = ProjectOperation.ProjectTree.TreeList.View.FocusedNode?.Content as ProjectTreeNode;
                Task<Tuple<bool, string>> task = new Task<Tuple<bool, string>>(() =>
                {
                    return ProjectOperation.CreateCells(selectedObjects, TargetProjectId);
                });
                task.Start();
                // GetResult blocks the calling thread until the task finishes and rethrows any
                // exception from CreateCells, which Execute catches.
                var value = task.GetAwaiter().GetResult();
                // A non-empty Item2 is resolved through GetProjectNode and located instead of the
                // earlier focused node.
                if (value.Item2 != string.Empty)
                {
                    projectTreeNode = ProjectOperation.GetProjectNode(value.Item2);
                }
                ProjectOperation.RecoverProjectTreeNodeState(parentNode);
                ProjectOperation.LocateNode(projectTreeNode, true);
                return value.Item1 ? 1 : -1;
            }
            return -1;
        }

        /// <summary>
        /// Creates cells only from the template tree's current node. When its SelectedObject has a
        /// selected node, CurProjectNode's name is added to its Parts before passing it to
        /// CreatePartCells. Return codes match CreateCell.
        /// </summary>
        private int CreatePartCell()
        {
            if (ProjectOperation != null)
            {
                List<SelectedObject> selectedObjects = new List<SelectedObject>();
                if (_templateOperation.TemplateTree.CurNode.Content is TemplateTreeNode treeNode)
                {
                    if (treeNode.Tag is SelectedObject obj)
                    {
                        if (obj.Nodes.Count(x => x.Selected) > 0)
                        {
                            // Adds to the cached object itself, so the name stays in Parts after
                            // this call.
                            obj.Parts.Add(CurProjectNode.NodeName);
                            selectedObjects.Add(obj);
                        }
                    }
                }
                if (!CheckNewCellAuthoriy(selectedObjects))
                {
                    return -2;
                }
                var parentNode = ProjectOperation?.ProjectTree?.CurNode.ParentNode;
                ProjectOperation.SaveProjectTreeNodeState(parentNode);
                ProjectTreeNode projectTreeNode = ProjectOperation.ProjectTree.TreeList.View.FocusedNode?.Content as ProjectTreeNode;
                Task<Tuple<bool, string>> task = new Task<Tuple<bool, string>>(() =>
                {
                    return ProjectOperation.CreatePartCells(selectedObjects, TargetProjectId, CurProjectNode);
                });
                task.Start();
                var value = task.GetAwaiter().GetResult();
                if (value.Item2 != string.Empty)
                {
                    projectTreeNode = ProjectOperation.GetProjectNode(value.Item2);
                }
                ProjectOperation.RecoverProjectTreeNodeState(parentNode);
                ProjectOperation.LocateNode(projectTreeNode, true);
                return value.Item1 ? 1 : -1;
            }
            return -1;
        }

        /// <summary>
        /// Delegates the authority check to ProjectOperation for the objects about to be created.
        /// </summary>
        private bool CheckNewCellAuthoriy(List<SelectedObject> selectedObjects)
        {
            return ProjectOperation.CheckNewCellAuthoriy(selectedObjects);
        }

        private void Cancel()
        {
            DialogResultValue = false;
        }

        /// <summary>
        /// Opens each given template and loads its tree into the shared template tree, then expands
        /// every root so its children are loaded. TreeListControl must already be set.
        /// </summary>
        public void LoadPacks(List<String> templates)
        {
            templates.ForEach(x => { string templateId = _templateOperation.OpenTemplate(x); _templateOperation.LoadTemplateTree(templateId); });
            foreach (var item in _templateOperation.TemplateTree.GetRoots())
            {
                ExpandNode(item);
            }
        }

        /// <summary>
        /// Restricts bound nodes offered in FocusNode when non-null; set only by LoadPacksTree.
        /// </summary>
        private List<string> OrgTemplateIds;
        /// <summary>
        /// Loads a single template around the node templateId and stores the id filter. It then
        /// expands the roots and focuses the returned node, building its selection at once. The
        /// filter is stored before FocusNode because that method reads it.
        /// </summary>
        public void LoadPacksTree(string template, string templateId, List<String> templateIds = null)
        {
            var treeId = _templateOperation.OpenTemplate(template);
            var selectedItem = _templateOperation.LoadTemplateTreeByNodeId(templateId, treeId);
            OrgTemplateIds = templateIds;
            foreach (var item in _templateOperation.TemplateTree.GetRoots())
            {
                ExpandNode(item);
            }
            this.FocusNode(selectedItem);
        }

        /// <summary>
        /// Appends part names to the current selection and raises SelectedObject's change
        /// notification so bound views refresh; null parts or no current selection add nothing.
        /// </summary>
        public void AddCellCreatedContent(List<string> parts)
        {
            if (parts != null)
            {
                SelectedObject?.Parts?.AddRange(parts);
                RaisePropertyChanged(nameof(SelectedObject));
            }
        }

        /// <summary>
        /// Opens the position-adding window modally, owned by View, and hands it the current
        /// SelectedObject's Parts list, so SelectedObject must not be null. On confirm it asks for
        /// PView if missing, refreshes it when both ids are set, then reports success.
        /// </summary>
        private void DoAddPosition()
        {
            var positionView = WindowsLoadManager.CreateWindow<PositionAddView>(View);
            PositionAddViewModel posModel = (PositionAddViewModel)positionView.DataContext;
            posModel.LoadPositionTypeList();
            posModel.AddContent = SelectedObject.Parts;
            var rst = positionView.ShowDialog();
            if (rst == true)
            {
                if (PView == null)
                {
                    OpenPView?.Invoke(this, null);
                }
                // Ids of -1 or lower leave PView unrefreshed.
                if (posModel.PositionNodeId > -1 && posModel.PositionNodeParentId > -1)
                {
                    PView?.ViewModel.LoadComponentRefresh(posModel.PositionNodeId, posModel.PositionNodeParentId);
                }
                PmShowBox.ShowConfirmBox(MessageBoxType.Information, "新增岗位成功");
            }
        }

        /// <summary>
        /// Marks every common node selected.
        /// </summary>
        private void DoSelectAllCommonCellSelector()
        {
            if (CommonNodes != null)
            {
                CommonNodes.ForEach((m) => { m.Selected = true; });
            }
        }

        /// <summary>
        /// Flips each common node's Selected flag independently.
        /// </summary>
        private void DoContrarySelectCommonCellSelector()
        {
            if (CommonNodes != null)
            {
                CommonNodes.ForEach((m) => { m.Selected = !m.Selected; });
            }
        }

        /// <summary>
        /// Selects all of one list and cascades: Audit also selects ParSub, Sg also selects ParSub
        /// and Audit, and ParSub also selects Audit. Any is true whenever the list has items, so
        /// the cascade runs unless that list is empty.
        /// </summary>
        private void DoSelectAllParSubentryCellSelector(ParSubentryCellType obj)
        {
            if (obj == ParSubentryCellType.Audit)
            {
                this.ParSubentrirsAudit?.ForEach((m) => { m.Selected = true; });
                if (this.ParSubentrirsAudit.Any(m => m.Selected))
                {
                    this.ParSubentrirs?.ForEach((m) => { m.Selected = true; });
                }
            }
            else if (obj == ParSubentryCellType.Sg)
            {
                this.ParSubentrirsSg?.ForEach((m) => { m.Selected = true; });
                if (this.ParSubentrirsSg.Any(m => m.Selected))
                {
                    this.ParSubentrirs?.ForEach((m) => { m.Selected = true; });
                    this.ParSubentrirsAudit?.ForEach((m) => { m.Selected = true; });
                }
            }
            else if (obj == ParSubentryCellType.ParSub)
            {
                this.ParSubentrirs?.ForEach((m) => { m.Selected = true; });
                if (this.ParSubentrirs.Any(m => m.Selected))
                {
                    this.ParSubentrirsAudit?.ForEach((m) => { m.Selected = true; });
                }
            }
        }

        /// <summary>
        /// Inverts one list and applies the same cascade only if something is still selected
        /// afterwards. Example: Audit flags [true,false] become [false,true], so all ParSub entries
        /// get selected; [true,true] become all false and nothing cascades.
        /// </summary>
        private void DoContrarySelectParSubentryCellSelector(ParSubentryCellType obj)
        {
            if (obj == ParSubentryCellType.Audit)
            {
                this.ParSubentrirsAudit?.ForEach((m) => { m.Selected = !m.Selected; });
                if (this.ParSubentrirsAudit.Any(m => m.Selected))
                {
                    this.ParSubentrirs?.ForEach((m) => { m.Selected = true; });
                }
            }
            else if (obj == ParSubentryCellType.Sg)
            {
                this.ParSubentrirsSg?.ForEach((m) => { m.Selected = !m.Selected; });
                if (this.ParSubentrirsSg.Any(m => m.Selected))
                {
                    this.ParSubentrirs?.ForEach((m) => { m.Selected = true; });
                    this.ParSubentrirsAudit?.ForEach((m) => { m.Selected = true; });
                }
            }
            else if (obj == ParSubentryCellType.ParSub)
            {
                this.ParSubentrirs?.ForEach((m) => { m.Selected = !m.Selected; });
                if (this.ParSubentrirs.Any(m => m.Selected))
                {
                    this.ParSubentrirsAudit?.ForEach((m) => { m.Selected = true; });
                }
            }
        }

        /// <summary>
        /// Marks every ParSubentrirs entry selected.
        /// </summary>
        private void DoADCheckedCommand(RoutedEventArgs obj)
        {
            this.ParSubentrirs?.ForEach((m) => { m.Selected = true; });
        }

        /// <summary>
        /// Marks every ParSubentrirs and ParSubentrirsAudit entry selected.
        /// </summary>
        private void DoSGCheckedCommand(RoutedEventArgs obj)
        {
            this.ParSubentrirs?.ForEach((m) => { m.Selected = true; });
            this.ParSubentrirsAudit?.ForEach((m) => { m.Selected = true; });
        }

        /// <summary>
        /// Marks every ParSubentrirsAudit entry selected.
        /// </summary>
        private void DoPSCheckedCommand(RoutedEventArgs obj)
        {
            this.ParSubentrirsAudit?.ForEach((m) => { m.Selected = true; });
        }
    }
}
