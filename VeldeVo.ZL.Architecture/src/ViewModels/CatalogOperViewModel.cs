/*
 * Backs a dialog where the user picks a catalog node at the section, subsection or subentry level
 * and then chooses which of its descendant nodes to take over. DoSelectCldCommand reads CopyPlan
 * to choose the source: template nodes for Empty, example catalogs for Example, and a chosen
 * project's catalog for any other plan. It converts those records into CatalogTreeModel items and
 * shows them in SelectCldNodesView, filtered to the child node types. When that dialog returns
 * true, it keeps the checked child items in SelectCatalogTreeModels and loads their architecture
 * parts into listSelectProjectArchitectureParts. ProjectMge, TemplateMge, DefaultPackId and
 * CurrentTemplateNodeType are read here but never assigned, so the caller sets them before the
 * command runs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Architecture.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using VeldeVo.ZL.Architecture.Function;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Architecture.Views;
using VeldeVo.ZL.Core;
using System.Windows.Input;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using System.Windows;
using VeldeVo.ZL.DBSqlite.DbContexts;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    /// <summary>
    /// Holds the selections for the three catalog levels, the copy source and the result of the
    /// last node selection; the bound view reads the result after DoSelectCldCommand finishes.
    /// </summary>
    public class CatalogOperViewModel : ViewModelBase
    {
        private ObservableCollection<NodeTypeSelectDto> _sectionClassifyItems;

        private ObservableCollection<SubSectionClassifySelectDto> _subSectionClassifyItems;

        private ObservableCollection<SubentryCollectSelectDto> _subentryCollectSelectItems;

        private NodeTypeSelectDto _selectedSectionClassifyItem;
        
        private SubSectionClassifySelectDto _selectSubSectionClassifyItem;
        
        private SubentryCollectSelectDto _selectSubentryCollectItem;
        
        /// <summary>
        /// Holds a TreeNodeType value as an int; it picks which of the three selection properties
        /// DoSelectCldCommand reads and which child types the picker shows.
        /// </summary>
        private int _currentTemplateNodeType;

        private Part _parentPart;

        /// <summary>
        /// Picks the source that DoSelectCldCommand reads from; the constructor starts it at
        /// CopyPlan.Empty.
        /// </summary>
        private CopyPlan _copyPlan;

        /// <summary>
        /// Passed to CatalogOper and used for the parts lookup in the Empty plan and the
        /// project-based plan.
        /// </summary>
        public IProjectMge ProjectMge { get; set; }

        /// <summary>
        /// Passed to CatalogOper; in the Example plan its ArchitecturePartsMge supplies the parts,
        /// so it must be set before that plan runs.
        /// </summary>
        public ITemplateMge TemplateMge { get; set; }

        private string _itemTitle;

        private string _selectButtonContent;

        private bool? _dialogResult;

        /// <summary>
        /// Raises a change notification through Set, and only when the value actually differs, so a
        /// view bound to it reacts when it becomes true.
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }

        private ICommand _dialogResultTrueCommand;

        public ICommand DialogResultTrueCommand
        {
            get { return _dialogResultTrueCommand; }

            set { _dialogResultTrueCommand = value; }
        }

        /// <summary>
        /// Only ever sets the value to true; nothing in this class sets it back to false or null.
        /// </summary>
        private void DialogResultTrueClick()
        {
            DialogResultValue = true;
        }


        /// <summary>
        /// Second, independent dialog-result flag with its own command, handled the same way as
        /// DialogResultValue.
        /// </summary>
        private bool? _dialogResultTwo;

        public bool? DialogResultValueTwo
        {
            get { return _dialogResultTwo; }
            set { Set(ref _dialogResultTwo, value); }
        }

        private ICommand _dialogResultTrueCommandTwo;

        public ICommand DialogResultTrueCommandTwo
        {
            get { return _dialogResultTrueCommandTwo; }

            set { _dialogResultTrueCommandTwo = value; }
        }

        private void DialogResultTrueClickTwo()
        {
            DialogResultValueTwo = true;
        }

        /// <summary>
        /// Sets up defaults so that the command and the result list can be used before the caller
        /// assigns anything else.
        /// </summary>
        public CatalogOperViewModel()
        {
            _copyPlan = CopyPlan.Empty;
            _selectCldCommand = new RelayCommand(DoSelectCldCommand);

            // Starts with an empty list so that readers never see null before the first confirmed
            // selection.
            SelectCatalogTreeModels = new List<CatalogTreeModel>();
            SelectMark = false;

            _dialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
            _dialogResultTrueCommandTwo = new RelayCommand(DialogResultTrueClickTwo);
        }

        public Part ParentPart
        {
            get { return _parentPart; }
            set { _parentPart = value; }
        }

        public int CurrentTemplateNodeType
        {
            get
            {
                return _currentTemplateNodeType;
            }
            // For the three known levels, also sets the title and button text that go with it; for
            // any other value, the earlier texts stay as they were.
            set
            {
                _currentTemplateNodeType = value;
                switch (_currentTemplateNodeType)
                {
                    case (int)TreeNodeType.SectionClassify:
                        ItemTitle = "分部";
                        SelectButtonContent = "选择分部";
                        break;
                    case (int)TreeNodeType.SubSectionClassify:
                        ItemTitle = "分项";
                        SelectButtonContent = "选择分项";
                        break;
                    case (int)TreeNodeType.Subentry:
                        ItemTitle = "子分项";
                        SelectButtonContent = "选择子分项";
                        break;
                    default:
                        break;
                }

                // Raised after the label setters have raised their own notifications, so the level
                // change is announced last.
                RaisePropertyChanged("CurrentTemplateNodeType");
            }
        }

        public string SelectButtonContent
        {
            get
            {
                return _selectButtonContent;
            }
            set
            {
                _selectButtonContent = value;
                RaisePropertyChanged("SelectButtonContent");
            }
        }

        public string ItemTitle
        {
            get
            {
                return _itemTitle;
            }
            set
            {
                _itemTitle = value;
                RaisePropertyChanged("ItemTitle");
            }
        }

        public ObservableCollection<NodeTypeSelectDto> SectionClassifyItems
        {
            get { return _sectionClassifyItems; }
            set
            {
                _sectionClassifyItems = value;
                RaisePropertyChanged("SectionClassifyItems");
            }
        }

        public ObservableCollection<SubSectionClassifySelectDto> SubSectionClassifyItems
        {
            get { return _subSectionClassifyItems; }
            set
            {
                _subSectionClassifyItems = value;
                RaisePropertyChanged("SubSectionClassifyItems");
            }
        }

        public ObservableCollection<SubentryCollectSelectDto> SubentryCollectSelectItems
        {
            get { return _subentryCollectSelectItems; }
            set
            {
                _subentryCollectSelectItems = value;
                RaisePropertyChanged("SubentryCollectSelectItems");
            }
        }

        public CopyPlan CopyPlan
        {
            get
            {
                return _copyPlan;
            }
            set
            {
                _copyPlan = value;
                RaisePropertyChanged("CopyPlan");
            }
        }

        /// <summary>
        /// Must be a GUID string when the Empty plan runs, because new Guid(DefaultPackId) throws
        /// on null or on any other format.
        /// </summary>
        public string DefaultPackId { get; set; }

        public NodeTypeSelectDto SelectedSectionClassifyItem
        {
            get { return _selectedSectionClassifyItem; }
            set
            {
                _selectedSectionClassifyItem = value;
                RaisePropertyChanged("SelectedSectionClassifyItem");
            }
        }

        private ICommand _selectCldCommand;

        public ICommand SelectCldCommand
        {
            get { return _selectCldCommand; }
            set { _selectCldCommand = value; }
        }

        /// <summary>
        /// Replaced, not appended to, each time the picker is confirmed; if the picker is
        /// cancelled, it keeps the previous selection.
        /// </summary>
        public List<CatalogTreeModel> SelectCatalogTreeModels { get; set; }

        public SubSectionClassifySelectDto SelectSubSectionClassifyItem
        {
            get { return _selectSubSectionClassifyItem; }
            set
            {
                _selectSubSectionClassifyItem = value;
                RaisePropertyChanged("SelectSubSectionClassifyItem");
            }
        }

        public SubentryCollectSelectDto SelectSubentryCollectItem
        {
            get { return _selectSubentryCollectItem; }
            set
            {
                _selectSubentryCollectItem = value;
                RaisePropertyChanged("SelectSubentryCollectItem");
            }
        }

        private ObservableCollection<ProjectSelectDto> projectSelectDtos;

        public ObservableCollection<ProjectSelectDto> ProjectSelectDtos
        {
            get { return projectSelectDtos; }
            set
            {
                projectSelectDtos = value;

                RaisePropertyChanged("ProjectSelectDtos");
            }
        }

        private ProjectSelectDto selectProjectItem;

        public ProjectSelectDto SelectProjectItem
        {
            get { return selectProjectItem; }
            set
            {
                selectProjectItem = value;

                RaisePropertyChanged("SelectProjectItem");
            }
        }

        /// <summary>
        /// Filled only after a confirmed pick; in the Example plan it holds template parts copied
        /// into new DbProjectArchitectureParts objects that keep the same Id.
        /// </summary>
        public List<DbProjectArchitectureParts> listSelectProjectArchitectureParts { get; set; }

        /// <summary>
        /// Set to true once a plan branch is entered. In the Empty and Example branches this
        /// happens before the level selection is checked, so it stays true even when the method
        /// returns at the prompt.
        /// </summary>
        public bool SelectMark { get; set; }

        /// <summary>
        /// Builds the candidate tree, shows the child picker and stores what the user confirmed.
        /// Each plan branch checks that the item for the current level is selected. If it is not,
        /// the branch shows a prompt and returns before the picker opens. If
        /// CurrentTemplateNodeType matches none of the three levels, the list stays empty, but the
        /// picker still opens.
        /// </summary>
        public void DoSelectCldCommand()
        {
            var catalog = new CatalogOper(ProjectMge, TemplateMge);

            var listModels = new List<CatalogTreeModel>();

            // Empty plan: template nodes get fresh GUIDs, and their int parent links are rebuilt
            // as GUID links.
            if (CopyPlan == CopyPlan.Empty)
            {
                SelectMark = true;

                var listTempNode = new List<DbTemplateNodes>();
                // Type of the node that becomes the root of the tree; it stays SectionClassify
                // unless the subsection or subentry branch changes it.
                var selectNodeTypeId = (int)TreeNodeType.SectionClassify;
                if (_currentTemplateNodeType == (int)TreeNodeType.SectionClassify)
                {
                    if (SelectedSectionClassifyItem == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.information, "请先选择分部");
                        return;
                    }

                    // The selected node itself comes first; its descendants are loaded by NodeId,
                    // not by TempId.
                    listTempNode.Add(catalog.GetTemplateNodes(SelectedSectionClassifyItem.TempId));

                    listTempNode.AddRange(catalog.GetCldTemplateNodes(SelectedSectionClassifyItem.NodeId));
                }

                if (_currentTemplateNodeType == (int)TreeNodeType.SubSectionClassify)
                {
                    if (SelectSubSectionClassifyItem == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.information, "请先选择分项");
                        return;
                    }

                    listTempNode.Add(catalog.GetTemplateNodes(SelectSubSectionClassifyItem.TempId));

                    listTempNode.AddRange(catalog.GetCldTemplateNodes(SelectSubSectionClassifyItem.NodeId));

                    selectNodeTypeId = (int)TreeNodeType.SubSectionClassify;
                }

                if (_currentTemplateNodeType == (int)TreeNodeType.Subentry)
                {
                    if (SelectSubentryCollectItem == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.information, "请先选择子分项");
                        return;
                    }

                    listTempNode.Add(catalog.GetTemplateNodes(SelectSubentryCollectItem.TempId));

                    listTempNode.AddRange(catalog.GetCldTemplateNodes(SelectSubentryCollectItem.NodeId));

                    selectNodeTypeId = (int)TreeNodeType.Subentry;
                }

                // Maps each template int NodeId to a new GUID, so the same template node always
                // gets the same new id and parent links can be translated.
                var dicTemplateNodes = new Dictionary<int, Guid>();
                // The second OrderBy makes OrderId the main sort key. Because LINQ ordering is
                // stable, TypeId only decides between nodes that share an OrderId.
                var listTemplateNodes = listTempNode
                    .OrderBy(x => x.TypeId)
                    .OrderBy(x => x.OrderId)
                    .ToList();

                // If a NodeId appears twice, only the first GUID is kept. Both records then share
                // one NodeId in the output.
                foreach (var node in listTemplateNodes)
                {
                    var id = Guid.NewGuid();
                    if (!dicTemplateNodes.Keys.Contains(node.NodeId))
                    {
                        dicTemplateNodes.Add(node.NodeId, id);
                    }
                }

                // Second pass, once every NodeId has a GUID, so that a parent listed after its
                // child can still be resolved.
                foreach (var model in listTemplateNodes)
                {
                    var nodeId = dicTemplateNodes[model.NodeId];
                    Guid parentId = Guid.Empty;
                    // A node of the selected level becomes the root, with a Guid.Empty parent; any
                    // other node needs its parent found in the dictionary.
                    if (model.TypeId == selectNodeTypeId)
                    {
                        parentId = Guid.Empty;
                    }
                    else
                    {
                        // A ParSubentry is attached by matching fields first. It goes under the
                        // Subentry node with the same Section and Subentry and the same
                        // SubSection, where an empty SubSection only matches another empty one.
                        if (model.TypeId == (int)TreeNodeType.ParSubentry)
                        {
                            var parentNodeId = listTemplateNodes
                                .Where(m => m.Section == model.Section
                                    && (string.IsNullOrEmpty(model.SubSection) ? string.IsNullOrEmpty(m.SubSection) : m.SubSection == model.SubSection)
                                    && m.Subentry == model.Subentry
                                    && m.TypeId == (int)TreeNodeType.Subentry)
                                .Select(m => m.NodeId)
                                .FirstOrDefault();

                            // A NodeId of 0 is the int default from FirstOrDefault and is read as
                            // no match, so the stored ParentId is used instead.
                            if (parentNodeId != 0)
                            {
                                parentId = dicTemplateNodes[parentNodeId];
                            }
                            else
                            {
                                // If that ParentId is not among the collected nodes, the
                                // dictionary indexer throws KeyNotFoundException.
                                parentId = dicTemplateNodes[model.ParentId];
                            }
                        }
                        else
                        {
                            parentId = dicTemplateNodes[model.ParentId];
                        }
                    }

                    // Each item is built with IsSelected set to true, so the picker opens with
                    // every node checked. Here the template record's Id is stored both as the
                    // BindingNode string and as the GUID in TemplateNodeId.
                    var itemModel = new CatalogTreeModel()
                    {
                        NodeId = nodeId,
                        PackId = new Guid(DefaultPackId),
                        NodeName = model.NodeName,
                        OrderId = model.OrderId,
                        ParentId = parentId,
                        StructId = CommonHelp.GetStructIdByNode(model),
                        BindingNode = model.Id,
                        TemplateNodeId = new Guid(model.Id),
                        TypeId = model.TypeId
                        ,
                        IsSelected = true
                    };

                    listModels.Add(itemModel);
                }
            }
            else if (CopyPlan == CopyPlan.Example)
            {
                // Example plan: catalog records already carry GUID strings for node, parent, pack
                // and struct ids, so they are parsed without any remapping.
                SelectMark = true;
                var selectNodeTypeId = (int)TreeNodeType.SectionClassify;
                var listExampleCatalog = new List<DbTemplateArchitectureCatalog>();
                if (_currentTemplateNodeType == (int)TreeNodeType.SectionClassify)
                {
                    if (SelectedSectionClassifyItem == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.information, "请先选择分部");
                        return;
                    }

                    var data = catalog.GetSelectExampleCatalog(SelectedSectionClassifyItem.TempId);
                    // If there is no example catalog for the selected TempId, nothing is added.
                    // The picker then opens with an empty tree instead of showing a prompt.
                    if (data != null)
                    {
                        listExampleCatalog.Add(data);
                        listExampleCatalog.AddRange(catalog.GetExampleCatalogs(data.NodeId));
                    }
                }

                if (_currentTemplateNodeType == (int)TreeNodeType.SubSectionClassify)
                {
                    if (SelectSubSectionClassifyItem == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.information, "请先选择分项");
                        return;
                    }

                    var data = catalog.GetSelectExampleCatalog(SelectSubSectionClassifyItem.TempId);
                    if (data != null)
                    {
                        listExampleCatalog.Add(data);
                        listExampleCatalog.AddRange(catalog.GetExampleCatalogs(data.NodeId));
                        selectNodeTypeId = (int)TreeNodeType.SubSectionClassify;
                    }
                }

                if (_currentTemplateNodeType == (int)TreeNodeType.Subentry)
                {
                    if (SelectSubentryCollectItem == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.information, "请先选择子分项");
                        return;
                    }

                    var data = catalog.GetSelectExampleCatalog(SelectSubentryCollectItem.TempId);
                    if (data != null)
                    {
                        listExampleCatalog.Add(data);
                        listExampleCatalog.AddRange(catalog.GetExampleCatalogs(data.NodeId));
                        selectNodeTypeId = (int)TreeNodeType.Subentry;
                    }
                }

                // Every GUID field is parsed with new Guid, so a null or badly formatted value in
                // any record throws here.
                foreach (var model in listExampleCatalog)
                {
                    // Converts the stored TypeId into a TreeNodeType value: 1 is section, 2
                    // subsection, 3 subentry and 4 ParSubentry. Any other value falls back to
                    // SectionClassify.
                    var templateType = (int)TreeNodeType.SectionClassify;
                    switch (model.TypeId)
                    {
                        case 1:
                            templateType = (int)TreeNodeType.SectionClassify;
                            break;
                        case 2:
                            templateType = (int)TreeNodeType.SubSectionClassify;
                            break;
                        case 3:
                            templateType = (int)TreeNodeType.Subentry;
                            break;
                        case 4:
                            templateType = (int)TreeNodeType.ParSubentry;
                            break;
                    }

                    // BindingNode keeps the catalog record's Id; after confirmation, this Example
                    // plan uses it to find the template parts.
                    var itemModel = new CatalogTreeModel()
                    {
                        NodeId = new Guid(model.NodeId),
                        PackId = new Guid(model.TemplatePackId),
                        NodeName = model.NodeName,
                        OrderId = model.OrderId,
                        ParentId = new Guid(model.ParentId),
                        StructId = new Guid(model.StructId),
                        BindingNode = model.Id,
                        TemplateNodeId = new Guid(model.BindingNodeId),
                        TypeId = templateType,
                        IsSelected = true
                    };

                    listModels.Add(itemModel);
                }
            }
            else
            {
                // Project-based plan: this needs a source project in addition to the level
                // selection, and that is checked first.
                if (SelectProjectItem == null)
                {
                    CommonHelp.ShowConfirmBox(MessageBoxType.information, "还未选择任何工程");
                    return;
                }

                SelectMark = true;
                var listDbCatalogs = new List<DbProjectArchitectureCatalog>();

                if (_currentTemplateNodeType == (int)TreeNodeType.SectionClassify)
                {
                    if (SelectedSectionClassifyItem == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.information, "请先选择分部");
                        return;
                    }

                    // Looks up the project's catalog record by the chosen project's Id and the
                    // selected item's TempId; if null, the tree stays empty.
                    var data = catalog.GetSelectProjectCatalog(SelectProjectItem.Id, SelectedSectionClassifyItem.TempId);
                    if (data != null)
                    {
                        listDbCatalogs.Add(data);

                        // The children come back sorted only by OrderId and are added after the
                        // root record.
                        var cldCatalogs = catalog.GetAllCldsByPid(data.NodeId)
                            .OrderBy(x => x.OrderId)
                            .ToList();
                        listDbCatalogs.AddRange(cldCatalogs);
                    }
                }

                if (_currentTemplateNodeType == (int)TreeNodeType.SubSectionClassify)
                {
                    if (SelectSubSectionClassifyItem == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.information, "请先选择分项");
                        return;
                    }

                    var data = catalog.GetSelectProjectCatalog(SelectProjectItem.Id, SelectSubSectionClassifyItem.TempId);
                    if (data != null)
                    {
                        listDbCatalogs.Add(data);

                        var cldCatalogs = catalog.GetAllCldsByPid(data.NodeId)
                            .OrderBy(x => x.OrderId)
                            .ToList();
                        listDbCatalogs.AddRange(cldCatalogs);
                    }
                }

                if (_currentTemplateNodeType == (int)TreeNodeType.Subentry)
                {
                    if (SelectSubentryCollectItem == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.information, "请先选择子分项");
                        return;
                    }

                    var data = catalog.GetSelectProjectCatalog(SelectProjectItem.Id, SelectSubentryCollectItem.TempId);
                    if (data != null)
                    {
                        listDbCatalogs.Add(data);

                        var cldCatalogs = catalog.GetAllCldsByPid(data.NodeId)
                            .OrderBy(x => x.OrderId)
                            .ToList();
                        listDbCatalogs.AddRange(cldCatalogs);
                    }
                }

                foreach (var model in listDbCatalogs)
                {
                    // Only this plan copies the record's Id into the model; StructId falls back to
                    // Guid.Empty when it is null or empty, but the other GUID strings must parse.
                    var itemModel = new CatalogTreeModel()
                    {
                        Id = model.Id,
                        NodeId = new Guid(model.NodeId),
                        PackId = new Guid(model.TemplatePackId),
                        NodeName = model.NodeName,
                        OrderId = model.OrderId,
                        ParentId = new Guid(model.ParentId),
                        StructId = string.IsNullOrEmpty(model.StructId)
                            ? Guid.Empty : new Guid(model.StructId),
                        BindingNode = model.Id,
                        TemplateNodeId = new Guid(model.TemplateNodeId),
                        TypeId = model.TypeId,
                        IsSelected = true
                    };

                    listModels.Add(itemModel);
                }
            }

            // The candidate list is handed to the picker window by reference through its field,
            // and the confirmed selection is read back from that same field after the dialog
            // closes.
            var window = WindowsLoadManager.CreateWindow<SelectCldNodesView>(CommonHelp.CatalogView);
            window._listCatalogTreeModels = listModels;
            // Shows only the levels below the current one. For example, SubSectionClassify gives
            // {Subentry, ParSubentry}, and Subentry gives only {ParSubentry}.
            var listTypeIds = new List<int>();
            switch (CurrentTemplateNodeType)
            {
                case (int)TreeNodeType.SectionClassify:
                    listTypeIds.Add((int)TreeNodeType.SubSectionClassify);
                    listTypeIds.Add((int)TreeNodeType.Subentry);
                    listTypeIds.Add((int)TreeNodeType.ParSubentry);
                    break;
                case (int)TreeNodeType.SubSectionClassify:
                    listTypeIds.Add((int)TreeNodeType.Subentry);
                    listTypeIds.Add((int)TreeNodeType.ParSubentry);
                    break;
                case (int)TreeNodeType.Subentry:
                    listTypeIds.Add((int)TreeNodeType.ParSubentry);
                    break;
            }

            window.mFilterTypes = listTypeIds;
            // ShowDialog blocks until the window closes; only a true result changes
            // SelectCatalogTreeModels or the parts list.
            var result = window.ShowDialog();
            if (result.HasValue && result.Value == true)
            {
                // The same child-type set is rebuilt here. Filtering by it drops the root node of
                // the current level, so only descendants are kept.
                var listTypeIds2 = new List<int>();
                switch (CurrentTemplateNodeType)
                {
                    case (int)TreeNodeType.SectionClassify:
                        listTypeIds2.Add((int)TreeNodeType.SubSectionClassify);
                        listTypeIds2.Add((int)TreeNodeType.Subentry);
                        listTypeIds2.Add((int)TreeNodeType.ParSubentry);
                        break;
                    case (int)TreeNodeType.SubSectionClassify:
                        listTypeIds2.Add((int)TreeNodeType.Subentry);
                        listTypeIds2.Add((int)TreeNodeType.ParSubentry);
                        break;
                    case (int)TreeNodeType.Subentry:
                        listTypeIds2.Add((int)TreeNodeType.ParSubentry);
                        break;
                }
                // An IsSelected of null counts as selected, just like true; only items explicitly
                // set to false are dropped.
                SelectCatalogTreeModels = window._listCatalogTreeModels.Where(m => (listTypeIds2.Contains(m.TypeId)) && (m.IsSelected == true || m.IsSelected == null)).ToList();

                // The Example plan reads parts from the template store, keyed by BindingNode,
                // while the other two plans read from the project store, keyed by Id.
                if (CopyPlan == CopyPlan.Example)
                {
                    var listAIds = SelectCatalogTreeModels
                        .Select(m => m.BindingNode)
                        .ToList();

                    // Each matching template part is copied field by field into a new
                    // DbProjectArchitectureParts; any field not listed stays at its default.
                    listSelectProjectArchitectureParts = TemplateMge.ArchitecturePartsMge.Entities
                        .Where(m => listAIds.Contains(m.ArchitectureId))
                        .Select(m => new DbProjectArchitectureParts()
                        {
                            ArchitectureId = m.ArchitectureId,
                            Capacity = m.Capacity,
                            CapacityNote = m.CapacityNote,
                            Id = m.Id,
                            OrderId = m.OrderId,
                            PartName = m.PartName
                        })
                        .ToList();
                }
                else if (CopyPlan == CopyPlan.Empty)
                {
                    // Matches project parts whose ArchitectureId is among the Id values of the
                    // confirmed models.
                    var listAIds = SelectCatalogTreeModels
                        .Select(m => m.Id)
                        .ToList();

                    listSelectProjectArchitectureParts = ProjectMge.ArchitecturePartsMge.Entities
                        .Where(m => listAIds.Contains(m.ArchitectureId))
                        .ToList();
                }
                else
                {
                    // Project-based plan: here Id holds the source catalog record's Id, so the
                    // parts of those records are loaded.
                    var listAIds = SelectCatalogTreeModels
                        .Select(m => m.Id)
                        .ToList();

                    listSelectProjectArchitectureParts = ProjectMge.ArchitecturePartsMge.Entities
                        .Where(m => listAIds.Contains(m.ArchitectureId))
                        .ToList();
                }
            }
        }

        /// <summary>
        /// Returns the nodes ordered like a depth-first walk, using the dotted index keys built by
        /// GetParentsIndex. SortedDictionary.Add throws ArgumentException if two nodes get the same
        /// key, which happens when the same node object appears twice in the list.
        /// </summary>
        private List<DbTemplateNodes> SrotCheckNodes(List<DbTemplateNodes> list)
        {
            var returnList = new List<DbTemplateNodes>();
            // Keys use the default string comparer, not numeric order, so "0.10" sorts before
            // "0.2".
            var dic = new SortedDictionary<string, DbTemplateNodes>();
            foreach (var model in list)
            {
                dic.Add(GetParentsIndex(list, model), model);
            }
            foreach (var model in dic)
            {
                returnList.Add(model.Value);
            }
            return returnList;
        }

        /// <summary>
        /// Builds a dotted key from the list positions of a node and its ancestors. Take A at index
        /// 0 with no parent, B at index 1 whose ParentId is A's NodeId, and C at index 2 under B:
        /// they give "0", "0.1" and "0.1.2".
        /// </summary>
        private string GetParentsIndex(List<DbTemplateNodes> list, DbTemplateNodes node)
        {
            var sb = new StringBuilder();
            // SingleOrDefault throws InvalidOperationException if more than one node in the list
            // has the parent's NodeId; a parent that is not in the list makes the node a root.
            var parentNode = list.SingleOrDefault(n => n.NodeId == node.ParentId);
            if (parentNode != null)
            {
                // Each segment is the node's position in the whole list, not among its siblings,
                // and it is found with IndexOf, which returns the first match.
                sb.Append(GetParentsIndex(list, parentNode) + ".");
                sb.Append(list.IndexOf(node));
            }
            else
            {
                sb.Append(list.IndexOf(node));
            }
            return sb.ToString();
        }
    }
}
