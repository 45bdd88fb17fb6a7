/*
 * A view model for a dialog that shows a grid of Part rows next to a tree of
 * ArchitectureCatalogModel nodes, and keeps the two in step when the user double-clicks. A double
 * click on one of six hierarchy columns in the grid takes that column's id from the focused Part,
 * finds the tree node with that id and focuses it. A double click on a tree node goes the other
 * way: the node's TypeId picks the grid column and the Part field to match, and the first matching
 * Part becomes the selection. The view must assign TreeListControl and GridControl before either
 * double-click command runs. Register and Unregister attach and detach a name-change handler on
 * the default Messenger, and tree expand, collapse and content-rendered events each refit the tree
 * columns.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Library.CommonParam;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public partial class ArchitetureCatalogViewModel : ViewModelBase
    {
        #region private fields

        /// <summary>
        /// Data-access managers are held here and exposed through plain properties that raise no
        /// change notification.
        /// </summary>
        private IProjectMge _projectMge;
        private ITemplateMge _templateMge;

        public IProjectMge ProjectMge
        {
            get { return _projectMge; }
            set { _projectMge = value; }
        }

        public ITemplateMge TemplateMge
        {
            get { return _templateMge; }
            set { _templateMge = value; }
        }

        /// <summary>
        /// Holds the owning window; assigning it raises no PropertyChanged.
        /// </summary>
        private Window _view;
        public Window View
        {
            get { return _view; }
            set { _view = value; }
        }

        #endregion

        #region PublicProperties

        public ICommand ViewMouseDoubleClick
        {
            get { return _viewMouseDoubleClick; }
            set { _viewMouseDoubleClick = value; }
        }

        public ICommand TreeMouseDoubleClick
        {
            get { return _treeMouseDoubleClick; }
            set { _treeMouseDoubleClick = value; }
        }

        /// <summary>
        /// Uses MvvmLight Set so bindings see the change; DialogResultTrueClick is the only code
        /// here that writes it.
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }
        /// <summary>
        /// 确认按钮
        /// </summary>
        public ICommand DialogResultTrueCommand
        {
            get { return _dialogResultTrueCommand; }
            set { _dialogResultTrueCommand = value; }
        }

        private ICommand _viewMouseDoubleClick;
        private ICommand _treeMouseDoubleClick;
        private bool? _dialogResult;
        private ICommand _dialogResultTrueCommand;

        #endregion

        #region Private Method

        /// <summary>
        /// Only ever sets true; nothing in this class sets it back to false or null.
        /// </summary>
        private void DialogResultTrueClick()
        {
            DialogResultValue = true;
        }
        #endregion


        #region Constractors

        /// <summary>
        /// Each command is bound to its handler once here; typed RelayCommand&lt;T&gt; handlers
        /// receive the command parameter cast to T.
        /// </summary>
        public ArchitetureCatalogViewModel()
        {
            addRowData = new RelayCommand<Part>(DoAddRowData);
            delRowData = new RelayCommand<Part>(DoDelRowData);
            editRowData = new RelayCommand<Part>(DoEditRowData);
            PlanCreateCell = new RelayCommand(DoPlanCreateCell);
            CellMergeEvent = new RelayCommand<CellMergeEventArgs>(OnCellMergeEvent);
            searchCommand = new RelayCommand(DoSearchCatalog);
            SetCapacity = new RelayCommand<Part>(DoSelectCapacity);
            CapacityCellValueChanged = new RelayCommand<CellValueChangedEventArgs>(OnCapacityCellValueChanged);
            ExpandCommand = new RelayCommand(Expand);
            CollapsedCommand = new RelayCommand(Collapsed);
            ContentRenderedCommand = new RelayCommand<EventArgs>(DoViewChanged);
            ViewMouseDoubleClick = new RelayCommand<MouseButtonEventArgs>(GridDoubleClick);
            TreeMouseDoubleClick = new RelayCommand<MouseButtonEventArgs>(DoTreeMouseDoubleClick);

            DialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
        }
#endregion

        #region DoubleClick

        public void GridDoubleClick(MouseButtonEventArgs obj)
        {
            // Only a double click with the left button held acts; any other button does nothing.
            if (obj.LeftButton == MouseButtonState.Pressed)
            {
                // These six field names are the grid columns that have a tree level;
                // GetArchitectureModel maps each one to a Part id field. CurrColumn must be
                // non-null at this point.
                if (CurrColumn.FieldName == "SectionWorkContent" ||
                    CurrColumn.FieldName == "SubsectionWorkContent" ||
                    CurrColumn.FieldName == "ProjectName" ||
                    CurrColumn.FieldName == "SubentrySpecialty" ||
                    CurrColumn.FieldName == "CellMergeSpecialty" ||
                    CurrColumn.FieldName == "CellMergeSpecialty1")
                {
                    // If the source is not a TableView or no row is focused, part ends up null and
                    // the lookup below returns null.
                    Part part = (obj?.Source as TableView)?.FocusedRowData?.Row as Part;
                    ArchitectureCatalogModel model = GetArchitectureModel(CurrColumn.FieldName, part);
                    if (model != null)
                    {
                        OtherTree otherTree = new OtherTree(TreeListControl);
                        // GetNodeByContent matches on the model instance that GetArchitectureModel
                        // took from ProjectTree.
                        TreeListNode node = TreeListControl.View.GetNodeByContent(model);
                        otherTree.FocusNode(node, true);
                    }
                }
            }
        }

        /// <summary>
        /// 树控件双击
        /// </summary>
        /// <param name="obj"></param>
        private void DoTreeMouseDoubleClick(MouseButtonEventArgs obj)
        {
            if (obj.LeftButton == MouseButtonState.Pressed)
            {
                var treeView = TreeListControl?.View;
                if (treeView != null)
                {
                    // Hit-tests the click position relative to the tree view, so clicks on headers
                    // or empty space fall outside InRowCell and are ignored.
                    var hitInfo = treeView.CalcHitInfo(obj.GetPosition(treeView));
                    if (hitInfo.InRowCell)
                    {
                        TreeListNode node = treeView.GetNodeByRowHandle(hitInfo.RowHandle);
                        // Nodes whose content is not an ArchitectureCatalogModel are ignored.
                        var treeNodeInfo = node.Content as ArchitectureCatalogModel;
                        if (treeNodeInfo != null)
                        {
                            Part part = null;
                            // Each branch pairs a node type with a grid column and a Part id
                            // field, reversing the mapping in GetArchitectureModel. For example, a
                            // UnitProject node with Id g selects the ProjectName column and the
                            // first Part whose ProjectId equals g.ToString().
                            if (treeNodeInfo.TypeId == (int)TreeNodeType.SectionClassify)
                            {
                                GridControl.CurrentColumn = GridControl.Columns["SectionWorkContent"];
                                // Ids are compared as strings, so a match needs the Part id in the
                                // exact lowercase hyphenated form that Guid.ToString() produces.
                                part = ProjectPart.FirstOrDefault(p => p.SectionId == treeNodeInfo.Id.ToString());
                            }
                            else if (treeNodeInfo.TypeId == (int)TreeNodeType.SubSectionClassify)
                            {
                                GridControl.CurrentColumn = GridControl.Columns["SubsectionWorkContent"];
                                part = ProjectPart.FirstOrDefault(p => p.SubSectionId == treeNodeInfo.Id.ToString());
                            }
                            else if (treeNodeInfo.TypeId == (int)TreeNodeType.Subentry)
                            {
                                GridControl.CurrentColumn = GridControl.Columns["SubentrySpecialty"];
                                part = ProjectPart.FirstOrDefault(p => p.SubentryId == treeNodeInfo.Id.ToString());
                            }
                            else if (treeNodeInfo.TypeId == (int)TreeNodeType.ParSubentry)
                            {
                                GridControl.CurrentColumn = GridControl.Columns["CellMergeSpecialty1"];
                                part = ProjectPart.FirstOrDefault(p => p.SubentryPartId == treeNodeInfo.Id.ToString());
                            }
                            else if (treeNodeInfo.TypeId == (int)TreeNodeType.UnitProject)
                            {
                                GridControl.CurrentColumn = GridControl.Columns["ProjectName"];
                                part = ProjectPart.FirstOrDefault(p => p.ProjectId == treeNodeInfo.Id.ToString());
                            }
                            else if (treeNodeInfo.TypeId == (int)TreeNodeType.SubUnitProject)
                            {
                                GridControl.CurrentColumn = GridControl.Columns["CellMergeSpecialty"];
                                part = ProjectPart.FirstOrDefault(p => p.CldProId == treeNodeInfo.Id.ToString());
                            }
                            // If no Part matches, or the TypeId has no branch, the selection stays
                            // the same, although a matched branch has already changed the current
                            // column.
                            if (part != null)
                            {
                                // The selection is set before scrolling because ScrollIntoView
                                // goes to whatever row is focused at that moment.
                                CurSelectItem = part;
                                GridControl.View.ScrollIntoView(GridControl.View.FocusedRowHandle);
                                GridControl.Focus();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a null part, for a field name with no case, or for an empty id.
        /// Otherwise it returns the first ProjectTree model whose Id equals the parsed Guid, or
        /// null if there is none.
        /// </summary>
        private ArchitectureCatalogModel GetArchitectureModel(string fName, Part part)
        {
            if (part == null)
            {
                return null;
            }
            string id = string.Empty;
            switch (fName)
            {
                case "ProjectName":
                    id = part.ProjectId;
                    break;
                case "CellMergeSpecialty":
                    id = part.CldProId;
                    break;
                case "SectionWorkContent":
                    id = part.SectionId;
                    break;
                case "SubsectionWorkContent":
                    id = part.SubSectionId;
                    break;
                case "SubentrySpecialty":
                    id = part.SubentryId;
                    break;
                case "CellMergeSpecialty1":
                    id = part.SubentryPartId;
                    break;
            }
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            // The Guid constructor throws FormatException if the id string is not a valid Guid.
            Guid tId = new Guid(id);
            return ProjectTree.Where(p => p.Id == tId).FirstOrDefault();
        }

        #endregion

        #region Tree

        /// <summary>
        /// Assigned by the view; DoTreeMouseDoubleClick checks it for null, but GridDoubleClick
        /// uses it directly.
        /// </summary>
        public TreeListControl TreeListControl { get; set; }
        #endregion

        /// <summary>
        /// Assigned by the view; the tree double-click handler uses it without a null check.
        /// </summary>
        public GridControl GridControl { get; set; }
        #region Command
        /// <summary>
        /// 方案更新命令
        /// </summary>
        public ICommand PlanCreateCell { get; set; }

        /// <summary>
        /// 合并命令
        /// </summary>
        public ICommand CellMergeEvent { get; private set; }
        public ICommand SetCapacity { get; set; }

        /// <summary>
        /// 项目特征
        /// </summary>
        public ICommand CapacityCellValueChanged { get; set; }

        /// <summary>
        /// 树控件完全展开
        /// </summary>
        public ICommand ExpandCommand { get; set; }

        /// <summary>
        /// 树控件完全折叠
        /// </summary>
        public ICommand CollapsedCommand { get; set; }

        /// <summary>
        /// 窗口加载命令
        /// </summary>
        public ICommand ContentRenderedCommand { get; set; }

        #endregion
        /// <summary>
        /// Subscribes ModifyPartName to ArchitetureModifyMessage, but only for messages sent with
        /// UpdateArchitetureNameToken.
        /// </summary>
        public void Register()
        {
            Messenger.Default.Register<ArchitetureModifyMessage>(this, Constant.MessageTokens.UpdateArchitetureNameToken, ModifyPartName);
        }

        public void Unregister()
        {
            // Removes the registration only when the message type, token and handler are the same
            // as the ones passed to Register.
            Messenger.Default.Unregister<ArchitetureModifyMessage>(this, Constant.MessageTokens.UpdateArchitetureNameToken, ModifyPartName);
        }

        /// <summary>
        /// Expanding the tree changes which rows are visible, so the columns are refit to the new
        /// content.
        /// </summary>
        private void Expand()
        {
            BestFitColumns();
        }

        /// <summary>
        /// Collapsing hides rows, so the columns are refit the same way as on expand.
        /// </summary>
        private void Collapsed()
        {
            BestFitColumns();
        }

        /// <summary>
        /// The event argument is not used; the handler only refits the columns after the window
        /// renders.
        /// </summary>
        private void DoViewChanged(EventArgs arg)
        {
            BestFitColumns();
        }
        private void BestFitColumns()
        {
            // Does nothing if the tree or its view has not been assigned yet.
            TreeListControl?.View?.BestFitColumns();
        }

    }
}
