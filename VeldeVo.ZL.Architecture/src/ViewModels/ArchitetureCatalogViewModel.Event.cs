/*
 * Adds project catalogue rows for the selected Part, choosing the node level from the field name
 * of the current grid column. For the section, sub-section and subentry columns it fills an
 * AddItemView with template choices. It then builds the new node through GetSelectModel,
 * optionally with a copied subtree and its parts. That subtree comes from the sample template
 * catalogue, from another project's node, or from the tree checked in the dialog. For the
 * subentry-part column it builds a four-level template tree and lets the user pick part-subentry
 * nodes in SelectCldNodesView, then inserts those not already under the parent. For level 34 it
 * opens AddPartView on the parts of the selected row. Each insert path gives the inserted nodes
 * new Ids and NodeIds and hands them to InsertCatalog with the Part's project pack id and the
 * template pack id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.Architecture.Function;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Architecture.Views;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public partial class ArchitetureCatalogViewModel
    {
        /// <summary>
        /// 添加 目录构成数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoAddRowData(Part model)
        {
            // typeId starts at 0, so a column name that no case matches falls through the switch
            // and reaches the generic add dialog at the end with level 0 and an empty parentId.
            int typeId = 0;
            string parentId = string.Empty;
            // The project pack id later passed to InsertCatalog; it is null only when no Part is
            // given, and in that case the check below skips everything.
            var packId = model != null ? model.ProjectId : null;
            // The template pack id is taken from the first template catalogue row. If that set is
            // empty this is null, and the type-33 tree below takes Guid.Empty as its pack id.
            var packId2 = TemplateMge.ArchitectureCatalogMge.Entities.Select(r => r.TemplatePackId).FirstOrDefault();
            // Both a Part and a current column are required; without either the method returns
            // without opening any dialog.
            if (model != null && CurrColumn != null)
            {
                // The add dialog is created for every column, but it is configured and shown only
                // in the final else branch; the switch cases only fill its choice lists.
                var addItemView = WindowsLoadManager.CreateWindow<AddItemView>(View);
                // Each case sets typeId, the level of node being added, and parentId, which is the
                // owning catalogue row. In most cases a row Id from the Part is translated to that
                // row's NodeId through ProjectMge.ArchitectureCatalogMge.
                switch (CurrColumn.FieldName)
                {
                    case "Parts":
                        typeId = (int)TreeNodeType.SectionClassify;
                        // Offers every section-type template node, sorted by parent and then by
                        // order so that siblings stay together in the list.
                        var sectionClassifyItems = TemplateMge.NodeMge.Entities.Where(r => r.TypeId == typeId).Select(r => new NodeTypeSelectDto()
                            {
                                NodeId = r.NodeId,
                                ParentId = r.ParentId,
                                TempId = r.Id,
                                OrderId = r.OrderId,
                                NodeName = r.NodeName
                            }).OrderBy(r => r.ParentId).ThenBy(r => r.OrderId).ToList();
                        var nSectionObs = new ObservableCollection<NodeTypeSelectDto>();
                        foreach (var item in sectionClassifyItems)
                        {
                            nSectionObs.Add(item);
                        }
                        addItemView.ViewModel.SectionClassifyItems = nSectionObs;
                        //父级id
                        parentId = model.CldProId ?? model.ProjectId;

                        // A child project id is preferred over the project id. A real row Id is
                        // mapped to its NodeId. An empty id, or one equal to the Guid.Empty
                        // string, puts the section directly under the Project-type row.
                        // SingleOrDefault gives null when nothing matches and throws when more
                        // than one row matches.
                        if (!string.IsNullOrEmpty(parentId) && parentId != Guid.Empty.ToString())
                        {
                            parentId = ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.Id == parentId).Select(r => r.NodeId).SingleOrDefault();
                        }
                        else
                        {
                            parentId = ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.TypeId == (int)TreeNodeType.Project).Select(r => r.NodeId).SingleOrDefault();
                        }
                        break;
                    case "SubSectionClassify":
                        typeId = (int)TreeNodeType.SubSectionClassify;
                        // GetTemplateTypeNodes resolves the Part's section to its template node;
                        // without that node there is no parent to list sub-sections under, so the
                        // user is told and nothing is added.
                        var listsectionClassify = GetTemplateTypeNodes(model.SectionId);
                        if (listsectionClassify == null)
                        {
                            CommonHelp.ShowConfirmBox(MessageBoxType.Error, "所属模板类型为空");
                            return;
                        }
                        // Only sub-section template nodes whose parent is exactly that section
                        // node are offered.
                        var subSectionClassifyItems = TemplateMge.NodeMge.Entities.Where(r => r.TypeId == typeId && r.ParentId == listsectionClassify.NodeId).Select(r => new SubSectionClassifySelectDto()
                            {
                                NodeId = r.NodeId,
                                ParentId = r.ParentId,
                                TempId = r.Id,
                                OrderId = r.OrderId,
                                NodeName = r.NodeName
                            }).OrderBy(r => r.ParentId).ThenBy(r => r.OrderId).ToList();
                        var nSubSectionObs = new ObservableCollection<SubSectionClassifySelectDto>();
                        Dictionary<int, string> sectionNames = new Dictionary<int, string>();
                        // The dictionary only ever holds this one section, keyed by its NodeId.
                        // Every listed item was filtered to that parent, so each one gets the
                        // section as its group and the section name as its group label.
                        if (!sectionNames.Keys.Contains(listsectionClassify.NodeId))
                        {
                            sectionNames.Add(listsectionClassify.NodeId, listsectionClassify.NodeName);
                        }
                        foreach (var item in subSectionClassifyItems)
                        {
                            if (sectionNames.Keys.Contains(item.ParentId))
                            {
                                item.GroupSectionClassify = item.ParentId;
                                item.GroupName = sectionNames[item.ParentId];
                            }
                            nSubSectionObs.Add(item);
                        }
                        addItemView.ViewModel.SubSectionClassifyItems = nSubSectionObs;
                        //父级id
                        parentId = model.SectionId;
                        // Unlike the section case, there is no fallback row here. An id equal to
                        // the Guid.Empty string is kept unchanged as the parent, and any other
                        // value is looked up as it is.
                        if (parentId != Guid.Empty.ToString())
                        {
                            parentId = ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.Id == parentId).Select(r => r.NodeId).SingleOrDefault();
                        }
                        break;
                    case "SubentryCollect":
                        typeId = (int)TreeNodeType.Subentry;
                        // Both the section and the sub-section template nodes must resolve; each
                        // missing one stops the add with its own message.
                        var sectionModel = GetTemplateTypeNodes(model.SectionId);
                        if (sectionModel == null)
                        {
                            CommonHelp.ShowConfirmBox(MessageBoxType.Error, "所属模板类型为空");
                            return;
                        }
                        var sunSectionModel = GetTemplateTypeNodes(model.SubSectionId);
                        if (sunSectionModel == null)
                        {
                            CommonHelp.ShowConfirmBox(MessageBoxType.Error, "专业类型为空");
                            return;
                        }
                        // The candidates are the subentry-type template children of the
                        // sub-section node.
                        var subInfo = GetTemplateCldNodes(sunSectionModel.NodeId, (int)TreeNodeType.Subentry);
                        var sectionClassifyItems2 = new List<SubentryCollectSelectDto>();
                        sectionClassifyItems2.Add(sectionModel);
                        sectionClassifyItems2.Add(sunSectionModel);
                        var subITems = new ObservableCollection<SubentryCollectSelectDto>();
                        // Indexes the two ancestor nodes by NodeId so each candidate can be
                        // labelled with its sub-section and section; if both share a NodeId, the
                        // first entry is kept.
                        Dictionary<int, SubentryCollectSelectDto> subIds = new Dictionary<int, SubentryCollectSelectDto>();
                        foreach (var item in sectionClassifyItems2)
                        {
                            if (!subIds.Keys.Contains(item.NodeId))
                            {
                                subIds.Add(item.NodeId, item);
                            }
                        }
                        // Candidates whose parent is neither ancestor are still listed, only
                        // without group fields.
                        foreach (var item in subInfo)
                        {
                            if (subIds.Keys.Contains(item.ParentId))
                            {
                                item.GroupSubSectionClassify = item.ParentId;
                                item.SubSectiongroupName = subIds[item.ParentId].NodeName;
                                // The section group is read from the parent's own ParentId. This
                                // assumes the parent is the sub-section, whose ParentId is the
                                // section's NodeId; any other value makes the next dictionary
                                // lookup throw KeyNotFoundException.
                                item.GroupSectionClassify = subIds[item.ParentId].ParentId;
                                item.GroupName = subIds[item.GroupSectionClassify].NodeName;
                            }
                            subITems.Add(item);
                        }
                        addItemView.ViewModel.SubentryCollectSelectItems = subITems;
                        //父级id
                        parentId = model.SubSectionId;
                        // Same NodeId translation as the sub-section case, applied to the Part's
                        // sub-section row.
                        if (parentId != Guid.Empty.ToString())
                        {
                            parentId = ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.Id == parentId).Select(r => r.NodeId).SingleOrDefault();
                        }
                        break;
                    case "SubentryPart":
                        typeId = (int)TreeNodeType.ParSubentry;
                        parentId = model.SubentryId;
                        // The parent of the new part-subentry nodes is the NodeId of the Part's
                        // subentry row. The branch after the switch parses it with new Guid, so it
                        // must end up a Guid string.
                        if (parentId != Guid.Empty.ToString())
                        {
                            parentId = ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.Id == parentId).Select(r => r.NodeId).SingleOrDefault();
                        }
                        break;
                    case "SubentryCollectPart":
                        // Level 34 uses the Part's subentry-part row Id directly as parentId, with
                        // no NodeId translation; its branch below edits that row's parts instead
                        // of adding catalogue nodes.
                        typeId = 34;
                        parentId = model.SubentryPartId;
                        break;
                    // Any other column leaves typeId at 0 and parentId empty, and still reaches
                    // the generic add dialog.
                    default:

                        break;
                }

                //需要导入数据
                //類型33：分冊目録層次
                //类型34：分冊目录ー部件条目层次
                #region 多选结构
                if (typeId == (int)TreeNodeType.ParSubentry)
                {
                    // models is the template tree shown for selection; newIds maps each template
                    // NodeId to a freshly made Guid, so the displayed tree does not reuse template
                    // ids.
                    List<CatalogTreeModel> models = new List<CatalogTreeModel>();

                    Dictionary<int, Guid> newIds = new Dictionary<int, Guid>();
                    //分冊目録（節） 分冊目録（小節）分冊目録（分冊条目）
                    var firstNode = GetTemplateTypeNodes(model.SectionId);
                    // The section, sub-section and subentry template nodes are resolved from the
                    // Part in turn; a missing level stops the add with a message naming that
                    // level.
                    if (firstNode == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.Error, "目录节点不存在");
                        return;
                    }
                    var secondNode = GetTemplateTypeNodes(model.SubSectionId);
                    if (secondNode == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.Error, "目录小节不存在");
                        return;
                    }
                    var thirdNode = GetTemplateTypeNodes(model.SubentryId);
                    if (thirdNode == null)
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.Error, "目录条目不存在");
                        return;
                    }
                    // The part-subentry candidates are the ParSubentry-type template children of
                    // the subentry node, forming the fourth level beneath the three ancestors.
                    var fourthNode = GetTemplateCldNodes(thirdNode.NodeId, (int)TreeNodeType.ParSubentry);
                    var dtos = new List<SubentryCollectSelectDto>();
                    dtos.Add(firstNode);
                    dtos.Add(secondNode);
                    dtos.Add(thirdNode);
                    dtos.AddRange(fourthNode);
                    // collectId will hold the new id of the subentry node, and every part-subentry
                    // node is placed under it whatever its own template parent is.
                    var collectId = Guid.Empty;
                    //生成新id
                    foreach (var item in dtos)
                    {
                        // A Guid is made for every item, but a repeated template NodeId keeps its
                        // first mapping. collectId takes the Guid made for the last Subentry-type
                        // item in the list.
                        var newId = Guid.NewGuid();
                        if (!newIds.Keys.Contains(item.NodeId))
                        {
                            newIds.Add(item.NodeId, newId);
                        }
                        if (item.TypeId == (int)TreeNodeType.Subentry) collectId = newId;
                    }
                    foreach (var item in dtos)
                    {
                        // Parents are resolved in a second pass so that every new id exists before
                        // it is looked up. Sections become roots with Guid.Empty, part-subentries
                        // go under collectId, and anything else uses its template parent's new id;
                        // that parent must be among the listed nodes or the lookup throws.
                        var nodeId = newIds[item.NodeId];
                        var parentId2 = Guid.Empty;
                        if (item.TypeId == (int)TreeNodeType.SectionClassify) parentId2 = Guid.Empty;
                        else if (item.TypeId == (int)TreeNodeType.ParSubentry) parentId2 = collectId;
                        else parentId2 = newIds[item.ParentId];
                        // TempId must parse as a Guid for TemplateNodeId and is also kept as a
                        // string in BindingNode; the nodes start unselected so the choice is left
                        // to the dialog.
                        var treeModel = new CatalogTreeModel()
                        {
                            NodeId = nodeId,
                            PackId = (packId2 == null ? Guid.Empty : new Guid(packId2)),
                            NodeName = item.NodeName,
                            OrderId = item.OrderId,
                            ParentId = parentId2,
                            StructId = Guid.Empty,
                            BindingNode = item.TempId,
                            TemplateNodeId = new Guid(item.TempId),
                            TypeId = item.TypeId,
                            IsSelected = false
                        };
                        models.Add(treeModel);
                    }
                    //结构插入
                    var selectView = WindowsLoadManager.CreateWindow<SelectCldNodesView>(View);
                    // The select dialog receives the built tree through its list field, with
                    // ParSubentry as its only filter type and IsSet turned off on its view model.
                    selectView._listCatalogTreeModels = models;
                    var filterTypes = new List<int>();
                    filterTypes.Add((int)TreeNodeType.ParSubentry);
                    selectView.ViewModel.IsSet = false;
                    selectView.mFilterTypes = filterTypes;
                    var linkModel = new List<CatalogTreeModel>();

                    // ShowDialog returns a nullable bool; only an explicit true continues, so
                    // cancelling or closing adds nothing.
                    var r = selectView.ShowDialog();
                    if (r == true)
                    {
                        var listTypeIds = new List<int>();
                        listTypeIds.Add((int)TreeNodeType.ParSubentry);
                        // After the dialog, every ParSubentry-type entry left in the view's list
                        // is taken; the three ancestor levels serve only as context and are never
                        // inserted here.
                        linkModel = selectView._listCatalogTreeModels.Where(p => listTypeIds.Contains(p.TypeId)).ToList();
                        // Template node ids are compared as strings against the project rows
                        // already under parentId. Part-subentries that are already present are
                        // skipped; for example, if two are chosen and one already exists, only the
                        // other is inserted.
                        var listAdd = linkModel.Select(p => p.TemplateNodeId.ToString()).ToList();
                        var list = ProjectMge.ArchitectureCatalogMge.Entities
                                .Where(p => p.ParentId == parentId && listAdd.Contains(p.TemplateNodeId))
                                .Select(r2 => r2.TemplateNodeId).ToList();
                        var listold = new List<CatalogTreeModel>();
                        foreach (var item in linkModel)
                        {
                            if (list.Contains(item.TemplateNodeId.ToString())) continue;
                            item.Id = Guid.NewGuid().ToString();
                            // Each remaining row gets a fresh Id and NodeId, and is reparented
                            // from the display-only collectId to the subentry row's NodeId.
                            item.ParentId = new Guid(parentId);
                            item.NodeId = Guid.NewGuid();
                            listold.Add(item);
                        }
                        if (listold != null && listold.Count > 0)
                        {
                            // InsertCatalog runs only when at least one new row remains, with the
                            // first chosen model as its last argument.
                            InsertCatalog(listold, packId, packId2, null, linkModel.FirstOrDefault());
                        }
                    }

                }
                #endregion
                #region 目录部件
                else if (typeId == 34)
                {
                    // Level 34 needs a subentry-part row to attach parts to; without one the user
                    // is told and nothing opens.
                    if (string.IsNullOrEmpty(model.SubentryPartId))
                    {
                        CommonHelp.ShowConfirmBox(MessageBoxType.Error, "所属分册目录部件为空");
                        return;
                    }
                    // AddPartView's view model gets both managers, the owning row Id, and its own
                    // view and grid so it can act on them.
                    var partview = WindowsLoadManager.CreateWindow<AddPartView>(View);
                    partview.ViewModel.ProjectMge = ProjectMge;
                    partview.ViewModel.TemplateMge = TemplateMge;
                    partview.ViewModel.ArchitectureId = model.SubentryPartId;
                    partview.ViewModel.PartView = partview;
                    partview.ViewModel.GridControl = partview.GridControl;

                    // The row's existing parts are loaded in OrderId order and converted for
                    // display in the editor.
                    var projectLists = ProjectMge.ArchitecturePartsMge.Entities.Where(r => r.ArchitectureId == model.SubentryPartId).OrderBy(r => r.OrderId).ToList();
                    ObservableCollection<PartViewDto> part = new ObservableCollection<PartViewDto>();

                    foreach (var item in projectLists)
                    {
                        part.Add(ConvertPartViewDto(item));
                    }
                    var maxOrderId = projectLists.Count > 0 ? projectLists.Max(r => r.OrderId) : 1;
                    // The editor's cell layout is found in three steps: the row's template node
                    // id, then the DataId of that node's default mapping, then the CellPath of
                    // that data record. If any step yields nothing, no dialog is shown and the
                    // method simply returns.
                    var tempNodeId = ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.Id == model.SubentryPartId).Select(r => r.TemplateNodeId).SingleOrDefault();
                    if (!string.IsNullOrEmpty(tempNodeId))
                    {
                        var newTNodeId = TemplateMge.NodeMappeMge.Entities.Where(r => r.NodeId == tempNodeId && r.IsDefault).Select(r => r.DataId).FirstOrDefault();
                        var cellPath = TemplateMge.DataMge.Entities.Where(r => r.Id == newTNodeId).Select(r => r.CellPath).SingleOrDefault();
                        if (!string.IsNullOrEmpty(cellPath))
                        {
                            partview.ViewModel.ArchitecturePartSource = part;
                            partview.ViewModel.InitCellConfig(cellPath);
                            // Cleanup runs after the dialog closes, whatever its result.
                            var result = partview.ShowDialog();
                            partview.ViewModel.Cleanup();
                            if (result == true)
                            {
                                Task.Factory.StartNew(() =>
                                {
                                });
                            }
                        }
                    }
                    // This level never continues into the generic add path below.
                    return;
                }
                #endregion 
                else
                {
                    // The generic path covers the section, sub-section and subentry levels, and
                    // level 0 for unmatched columns; the dialog gets the level, the default
                    // template pack id and both managers.
                    addItemView.ViewModel.CurrentTemplateNodeType = typeId;
                    addItemView.ViewModel.DefaultPackId = packId2;
                    addItemView.ViewModel.TemplateMge = TemplateMge;
                    addItemView.ViewModel.ProjectMge = ProjectMge;
                    var dbOper = new ArchitetureDbOper(ProjectMge);

                    // Possible source projects for copying are gathered from unit-project,
                    // sub-unit-project and project rows, with NodeId used as each entry's Id.
                    List<ProjectSelectDto> otherselectData = ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.TypeId == (int)TreeNodeType.UnitProject).Select(r => new ProjectSelectDto()
                    {
                        Id = r.NodeId,
                        ProjectName = r.NodeName,
                    }).ToList();

                    List<ProjectSelectDto> allselectData = ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.TypeId == (int)TreeNodeType.SubUnitProject).Select(r => new ProjectSelectDto()
                    {
                        Id = r.NodeId,
                        ProjectName = r.NodeName,
                    }).ToList();

                    // FirstOrDefault returns null when there is no Project-type row, and the check
                    // below reads its Id, so this path needs that row to exist.
                    var mainSelect = ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.TypeId == (int)TreeNodeType.Project).Select(r => new ProjectSelectDto()
                        {
                            Id = r.NodeId,
                            ProjectName = r.NodeName
                        }).FirstOrDefault();
                    //当前选中
                    List<ProjectSelectDto> selectData = new List<ProjectSelectDto>();

                    // Only projects that already have at least one section child are offered, in
                    // this order: main project, then unit projects, then sub-unit projects.
                    if (ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.ParentId == mainSelect.Id && r.TypeId == (int)TreeNodeType.SectionClassify).Count() > 0)
                    {
                        selectData.Add(mainSelect);
                    }
                    foreach (var item in otherselectData)
                    {
                        if (ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.ParentId == item.Id && r.TypeId == (int)TreeNodeType.SectionClassify).Count() > 0)
                        {
                            selectData.Add(item);
                        }
                    }

                    foreach (var item in allselectData)
                    {
                        if (ProjectMge.ArchitectureCatalogMge.Entities.Where(r => r.ParentId == item.Id && r.TypeId == (int)TreeNodeType.SectionClassify).Count() > 0)
                        {
                            selectData.Add(item);
                        }
                    }

                    // The filtered list is copied into an ObservableCollection for binding before
                    // the dialog is shown modally.
                    ObservableCollection<ProjectSelectDto> nObs = new ObservableCollection<ProjectSelectDto>();
                    foreach (var item in selectData)
                    {
                        nObs.Add(item);
                    }
                    addItemView.ViewModel.ProjectSelectDtos = nObs;
                    var dialogResult = addItemView.ShowDialog();

                    // Nothing is added unless the dialog returns true.
                    if (dialogResult == true)
                    {
                        List<DbProjectArchitectureParts> listparts = new List<DbProjectArchitectureParts>();
                        List<CatalogTreeModel> models = new List<CatalogTreeModel>();
                        // GetSelectModel is given the level, the parent NodeId and the dialog's
                        // view model; a null result stops without inserting anything. The node it
                        // returns comes first in models and is the attachment point for any copied
                        // subtree.
                        var selectModel = GetSelectModel(typeId, parentId, addItemView.ViewModel);
                        if (selectModel == null)
                        {
                            return;
                        }
                        selectModel.Id = Guid.NewGuid().ToString();
                        models.Add(selectModel);

                        List<CatalogTreeModel> listModels = new List<CatalogTreeModel>();
                        // With SelectMark set, the subtree and its parts come from what was
                        // checked in the dialog; otherwise they are copied according to CopyPlan.
                        if (addItemView.ViewModel.SelectMark)
                        {
                            listModels = SrotCheckNodes(addItemView.ViewModel.SelectCatalogTreeModels);
                            listparts = addItemView.ViewModel.listSelectProjectArchitectureParts;
                        }
                        else
                        {
                            // tempId comes from the first non-null selection, in section,
                            // sub-section, subentry order; with nothing selected, neither copy
                            // plan adds anything and only the new node is inserted.
                            string tempId = string.Empty;
                            if (addItemView.ViewModel.SelectedSectionClassifyItem != null)
                            {
                                tempId = addItemView.ViewModel.SelectedSectionClassifyItem.TempId;
                            }
                            else if (addItemView.ViewModel.SelectSubSectionClassifyItem != null)
                            {
                                tempId = addItemView.ViewModel.SelectSubSectionClassifyItem.TempId;
                            }
                            else if (addItemView.ViewModel.SelectSubentryCollectItem != null)
                            {
                                tempId = addItemView.ViewModel.SelectSubentryCollectItem.TempId;
                            }

                            CatalogOper oper = new CatalogOper(ProjectMge, TemplateMge);
                            // The Example plan copies from the sample template catalogue: the
                            // sample row matched by tempId and the rows GetExampleCatalogs returns
                            // for its NodeId.
                            if (addItemView.ViewModel.CopyPlan == CopyPlan.Example)
                            {
                                if (!string.IsNullOrEmpty(tempId))
                                {
                                    List<DbTemplateArchitectureCatalog> allSelect = new List<DbTemplateArchitectureCatalog>();
                                    var selectCatlog = oper.GetSelectExampleCatalog(tempId);
                                    if (selectCatlog != null)
                                    {
                                        allSelect.AddRange(oper.GetExampleCatalogs(selectCatlog.NodeId));
                                        foreach (var item in allSelect)
                                        {
                                            // Sample rows use types 1 to 4 for section,
                                            // sub-section, subentry and part-subentry; any other
                                            // value stays at the section level it started with.
                                            // For example, a sample row of type 3 becomes a
                                            // Subentry node.
                                            int type = (int)TreeNodeType.SectionClassify;
                                            switch (item.TypeId)
                                            {
                                                case 1:
                                                    type = (int)TreeNodeType.SectionClassify;
                                                    break;
                                                case 2:
                                                    type = (int)TreeNodeType.SubSectionClassify;
                                                    break;
                                                case 3:
                                                    type = (int)TreeNodeType.Subentry;
                                                    break;
                                                case 4:
                                                    type = (int)TreeNodeType.ParSubentry;
                                                    break;
                                                default:
                                                    break;
                                            }
                                            // NodeId, TemplatePackId, ParentId, StructId and
                                            // BindingNodeId must all be Guid strings or the
                                            // constructors throw; TemplateNodeId takes the binding
                                            // node id, which the parts are matched on.
                                            var catalogModel = new CatalogTreeModel()
                                            {
                                                NodeId = new Guid(item.NodeId),
                                                PackId = new Guid(item.TemplatePackId),
                                                NodeName = item.NodeName,
                                                OrderId = item.OrderId,
                                                ParentId = new Guid(item.ParentId),
                                                StructId = new Guid(item.StructId),
                                                BindingNode = item.Id,
                                                TemplateNodeId = new Guid(item.BindingNodeId),
                                                TypeId = type,
                                                IsSelected = true
                                            };
                                            listModels.Add(catalogModel);
                                        }

                                        // Sample parts are fetched for every copied node's
                                        // template node id and keep their sample Ids; only their
                                        // ArchitectureId is changed later.
                                        var allIds = listModels.Select(r => r.TemplateNodeId.ToString()).ToList();

                                        var lists = TemplateMge.ArchitecturePartsMge.Entities.Where(
                                                    r => allIds.Contains(r.ArchitectureId)).Select(p => new DbProjectArchitectureParts()
                                                    {
                                                        ArchitectureId = p.ArchitectureId,
                                                        Capacity = p.Capacity,
                                                        CapacityNote = p.CapacityNote,
                                                        Id = p.Id,
                                                        OrderId = p.OrderId,
                                                        PartName = p.PartName
                                                    }).ToList();


                                        listparts = lists;
                                        listModels = SrotCheckNodes(listModels);
                                    }
                                }
                            }
                            //移植事件
                            else if (addItemView.ViewModel.CopyPlan == CopyPlan.Exists)
                            {
                                // The Exists plan needs both a template selection and a source
                                // project. It copies the rows GetAllCldsByPid returns for that
                                // project's matching node, ordered by OrderId.
                                if (!string.IsNullOrEmpty(tempId) && addItemView.ViewModel.SelectProjectItem != null)
                                {
                                    var projectId = addItemView.ViewModel.SelectProjectItem.Id;
                                    List<DbProjectArchitectureCatalog> allSelect = new List<DbProjectArchitectureCatalog>();
                                    var selectCatlog = oper.GetSelectProjectCatalog(projectId, tempId);
                                    if (selectCatlog != null)
                                    {
                                        allSelect.AddRange(oper.GetAllCldsByPid(selectCatlog.NodeId).OrderBy(r => r.OrderId).ToList());
                                    }
                                    foreach (var item in allSelect)
                                    {
                                        // Project rows keep their own Id here so their parts can
                                        // be matched to them; an empty StructId becomes
                                        // Guid.Empty.
                                        var catalogModel = new CatalogTreeModel()
                                        {
                                            Id = item.Id,
                                            NodeId = new Guid(item.NodeId),
                                            PackId = new Guid(item.TemplatePackId),
                                            NodeName = item.NodeName,
                                            OrderId = item.OrderId,
                                            ParentId = new Guid(item.ParentId),
                                            StructId = string.IsNullOrEmpty(item.StructId) ? Guid.Empty : new Guid(item.StructId),
                                            BindingNode = item.Id,
                                            TemplateNodeId = new Guid(item.TemplateNodeId),
                                            TypeId = item.TypeId,
                                            IsSelected = true
                                        };
                                        listModels.Add(catalogModel);
                                    }
                                    var allids = listModels.Select(r => r.Id).ToList();
                                    // ToList before Select loads the matched parts first. Each
                                    // copied part then gets a new Guid Id, while its
                                    // ArchitectureId still points at the source row.
                                    var lists = ProjectMge.ArchitecturePartsMge.Entities.Where(
                                                r => allids.Contains(r.ArchitectureId)).ToList().Select(p => new DbProjectArchitectureParts()
                                                {
                                                    ArchitectureId = p.ArchitectureId,
                                                    Capacity = p.Capacity,
                                                    CapacityNote = p.CapacityNote,
                                                    Id = Guid.NewGuid().ToString(),
                                                    OrderId = p.OrderId,
                                                    PartName = p.PartName
                                                }).ToList();
                                    listparts = lists;
                                    listModels = SrotCheckNodes(listModels);
                                }
                            }

                        }

                        // Every copied node gets a new NodeId, and oldNewIds maps each original
                        // NodeId to it. A repeated original NodeId keeps its first mapping,
                        // although the later node still gets its own new id.
                        Dictionary<Guid, Guid> oldNewIds = new Dictionary<Guid, Guid>();

                        foreach (var item in listModels)
                        {
                            var newId = Guid.NewGuid();
                            if (!oldNewIds.ContainsKey(item.NodeId))
                            {
                                oldNewIds.Add(item.NodeId, newId);
                            }
                            item.NodeId = newId;
                        }

                        // This pass runs after all NodeIds are replaced, so any parent inside the
                        // copied set can be found. A node whose parent is outside the set goes
                        // under the new node; for example, copying A (parent P) and B (parent A)
                        // puts A' under selectModel and B' under A'.
                        foreach (var item in listModels)
                        {
                            if (!oldNewIds.ContainsKey(item.ParentId))
                            {
                                item.ParentId = selectModel.NodeId;
                            }
                            else
                            {
                                item.ParentId = oldNewIds[item.ParentId];
                            }
                            // Each copied row gets a new Id, and its parts are moved to it before
                            // the Id changes, so parts follow their node. Sample parts are
                            // matched by template node id, project parts by row Id.
                            var newId = Guid.NewGuid().ToString();

                            // Parts must be matched on the old key before item.Id is overwritten.
                            // Each part is retargeted only once, so if two copied nodes share a
                            // template node id, its parts go to the first of them, whose new Id no
                            // longer matches the second.
                            if (addItemView.ViewModel.CopyPlan == CopyPlan.Example)
                            {
                                listparts.ForEach(r =>
                                {
                                    if (r.ArchitectureId == item.TemplateNodeId.ToString())
                                    {
                                        r.ArchitectureId = newId;
                                    }
                                });
                                item.Id = newId;
                            }
                            else
                            {
                                // Any plan other than Example matches parts on the node's old row
                                // Id.
                                listparts.ForEach(r =>
                                {
                                    if (r.ArchitectureId == item.Id)
                                    {
                                        r.ArchitectureId = newId;
                                    }
                                });
                                item.Id = newId;
                            }
                            
                            // models ends as the new node followed by the copied nodes, in the
                            // order listModels holds them.
                            models.Add(item);
                        }
                        // InsertCatalog receives the project and template pack ids, the retargeted
                        // parts and the new node; listparts stays empty when no plan or checked
                        // selection supplied parts.
                        InsertCatalog(models, packId, packId2, listparts, selectModel);
                    }
                }
            }
        }
    }
}
