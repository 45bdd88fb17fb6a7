/*
 * Opens an edit dialog for one cell of a catalog row and rebinds or creates the catalog entry
 * behind it. DoEditRowData looks at the current column's field name and picks a level: chapter,
 * section, section entry, clause or part name. For the first three levels it loads matching
 * template nodes, groups them under their parent names and preselects the node already bound, then
 * shows UpdateItemView. For clauses it builds a whole template tree and shows SelectCldNodesView.
 * The chosen node is then written back through SetCatalog or InsertCatalog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Architecture.Function;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Architecture.Views;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Library.CommonParam;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
namespace VeldeVo.ZL.Architecture.ViewModels
{
	/// <summary>
	/// 体系目录
	/// </summary>
	public partial class ArchitetureCatalogViewModel : ViewModelBase
	{
		/// <summary>
		/// Does nothing unless both the row model and CurrColumn are set. ProjectMge holds the
		/// project's catalog rows and TemplateMge holds the template nodes that those rows are
		/// bound to.
		/// </summary>
		private void DoEditRowData(Part model)
		{
			var parentId = string.Empty;
			var projectId = model?.ProjectId;
			var packId = default(string);
			// The pack id comes from the first template catalog entity and is null when there are
			// none; the tree and insert steps below rely on it.
			packId = TemplateMge.ArchitectureCatalogMge.Entities.Select(x => x.TemplatePackId).FirstOrDefault();
			var typeId = Constant.NodeType.SectionClassifyNode;
			var tempId = string.Empty;
			var setId = string.Empty;
			if (model != null && CurrColumn != null)
			{
				var sectionClassifyView = default(UpdateItemView);
				// The dialog is created before the branch is chosen so that each branch can fill
				// its item lists and selection.
				sectionClassifyView = WindowsLoadManager.CreateWindow<UpdateItemView>(View);
				var fieldName = CurrColumn.FieldName;
				if (fieldName == "")
				{
					// 章编辑
					typeId = Constant.NodeType.SectionClassifyNode;
					var nodes = default(List<NodeTypeSelectDto>);
					nodes = TemplateMge.NodeMge.Entities.Where(x => x.TypeId == typeId).Select(x => new NodeTypeSelectDto
					{
						NodeId = x.NodeId,
						ParentId = x.ParentId,
						TempId = x.Id,
						NodeName = x.NodeName
					}).ToList();
					var items = new ObservableCollection<NodeTypeSelectDto>();
					foreach (var item in nodes)
					{
						items.Add(item);
					}
					sectionClassifyView.ViewModel.SectionClassifyItems = items;
					// A null id is turned into the empty-Guid string, which the code below reads
					// as "nothing bound at this level".
					parentId = (model.CldProId == null ? Guid.Empty.ToString() : model.CldProId);
					tempId = (model.SectionId == null ? Guid.Empty.ToString() : model.SectionId);
					// setId keeps the project catalog row id, while tempId is changed below into a
					// template node id, so both start from the same value.
					setId = (model.SectionId == null ? Guid.Empty.ToString() : model.SectionId);
					if (parentId != Guid.Empty.ToString())
					{
						// Maps the project catalog row id to its NodeId. SingleOrDefault gives
						// null when no row matches and throws when more than one does.
						parentId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == parentId).Select(x => x.NodeId).SingleOrDefault();
					}
					if (tempId != Guid.Empty.ToString())
					{
						// A catalog row's BindingNodeId is the template node's Id, so matching it
						// against TempId (set from x.Id) preselects the node currently bound.
						tempId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == tempId).Select(x => x.BindingNodeId).SingleOrDefault();
						sectionClassifyView.ViewModel.SelectedSectionClassifyItem = nodes.Where(x => x.TempId == tempId).FirstOrDefault();
					}
				}
				else if (fieldName == "")
				{
					// 节编辑
					typeId = Constant.NodeType.SubSectionClassifyNode;
					var nodes = default(List<SubSectionClassifySelectDto>);
					var nodesSelect = new List<SubSectionClassifySelectDto>();
					{
						nodes = TemplateMge.NodeMge.Entities.Where(x => x.TypeId == Constant.NodeType.SectionClassifyNode).Select(x => new SubSectionClassifySelectDto
						{
							NodeId = x.NodeId,
							ParentId = x.ParentId,
							TempId = x.Id,
							NodeName = x.NodeName
						}).ToList();
						nodesSelect = TemplateMge.NodeMge.Entities.Where(x => x.TypeId == typeId).Select(x => new SubSectionClassifySelectDto
						{
							NodeId = x.NodeId,
							ParentId = x.ParentId,
							TempId = x.Id,
							NodeName = x.NodeName
						}).ToList();
					}
					var items = new ObservableCollection<SubSectionClassifySelectDto>();
					var nodesKeyValue = new Dictionary<int, string>();
					// Builds a NodeId to name map of chapter nodes; with duplicate NodeIds the
					// first one wins.
					foreach (var item in nodes)
					{
						if (nodesKeyValue.Keys.Contains(item.NodeId) == false)
						{
							nodesKeyValue.Add(item.NodeId, item.NodeName);
						}
					}
					foreach (var item in nodesSelect)
					{
						// Example: a section with ParentId 5, where chapter NodeId 5 is named A,
						// gets GroupSectionClassify 5 and GroupName A. Sections with no matching
						// chapter are still listed, just without a group.
						if (nodesKeyValue.Keys.Contains(item.ParentId))
						{
							item.GroupSectionClassify = item.ParentId;
							item.GroupName = nodesKeyValue[item.ParentId];
						}
						items.Add(item);
					}
					sectionClassifyView.ViewModel.SubSectionClassifyItems = items;
					parentId = model.SectionId;
					tempId = (model.SubSectionId == null ? Guid.Empty.ToString() : model.SubSectionId);
					setId = (model.SubSectionId == null ? Guid.Empty.ToString() : model.SubSectionId);
					if (parentId != Guid.Empty.ToString())
					{
						parentId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == parentId).Select(x => x.NodeId).SingleOrDefault();
					}
					if (tempId != Guid.Empty.ToString())
					{
						tempId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == tempId).Select(x => x.BindingNodeId).SingleOrDefault();
						sectionClassifyView.ViewModel.SelectSubSectionClassifyItem = nodesSelect.Where(x => x.TempId == tempId).FirstOrDefault();
					}
				}
				else if (fieldName == "")
				{
					// 节条目编辑
					typeId = Constant.NodeType.SubentryClassifyNode;
					var listType = new List<int>()
					{
						Constant.NodeType.SectionClassifyNode,
						Constant.NodeType.SubSectionClassifyNode
					};
					var nodes = default(List<SubentryCollectSelectDto>);
					nodes = TemplateMge.NodeMge.Entities.Where(x => listType.Contains(x.TypeId)).Select(x => new SubentryCollectSelectDto
					{
						NodeId = x.NodeId,
						ParentId = x.ParentId,
						TempId = x.Id,
						NodeName = x.NodeName
					}).ToList();
					var nodesSelect = default(List<SubentryCollectSelectDto>);
					nodesSelect = TemplateMge.NodeMge.Entities.Where(x => x.TypeId == typeId).Select(x => new SubentryCollectSelectDto
					{
						NodeId = x.NodeId,
						ParentId = x.ParentId,
						TempId = x.Id,
						NodeName = x.NodeName
					}).ToList();
					var items = new ObservableCollection<SubentryCollectSelectDto>();
					// This map holds both chapters and sections, so a section entry can be
					// resolved two levels up through its parent section.
					var nodesKeyValue = new Dictionary<int, SubentryCollectSelectDto>();
					foreach (var item in nodes)
					{
						if (nodesKeyValue.Keys.Contains(item.NodeId) == false)
						{
							nodesKeyValue.Add(item.NodeId, item);
						}
					}
					foreach (var item in nodesSelect)
					{
						if (nodesKeyValue.Keys.Contains(item.ParentId))
						{
							item.GroupSubSectionClassify = item.ParentId;
							item.SubSectiongroupName = nodesKeyValue[item.ParentId].NodeName;
							item.GroupSectionClassify = nodesKeyValue[item.ParentId].ParentId;
							// Example: an entry under section 7, whose parent is chapter 5, gets
							// GroupSubSectionClassify 7, the section's name, GroupSectionClassify
							// 5 and chapter 5's name. The indexer throws if the section's parent
							// chapter is missing from the map.
							item.GroupName = nodesKeyValue[item.GroupSectionClassify].NodeName;
						}
						items.Add(item);
					}
					sectionClassifyView.ViewModel.SubentryCollectSelectItems = items;
					parentId = model.SubSectionId;
					tempId = (model.SubentryId == null ? Guid.Empty.ToString() : model.SubentryId);
					setId = (model.SubentryId == null ? Guid.Empty.ToString() : model.SubentryId);
					if (parentId != Guid.Empty.ToString())
					{
						parentId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == parentId).Select(x => x.NodeId).SingleOrDefault();
					}
					if (tempId != Guid.Empty.ToString())
					{
						tempId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == tempId).Select(x => x.BindingNodeId).SingleOrDefault();
						sectionClassifyView.ViewModel.SelectSubentryCollectItem = nodesSelect.Where(x => x.TempId == tempId).FirstOrDefault();
					}
				}
				else if (fieldName == "")
				{
					// 条文编辑
					typeId = Constant.NodeType.ParSubentryNode;
					parentId = model.SubentryId;
					setId = (model.SubentryPartId == null ? Guid.Empty.ToString() : model.SubentryPartId);
				}
				else if (fieldName == "")
				{
					// Part-name edits open no dialog; they send the part id and name through the
					// default Messenger on the modify token and return.
					setId = model.PartId;
					var modifyTreeMessage = new ArchitetureModifyMessage();
					modifyTreeMessage.PartId = setId;
					modifyTreeMessage.PartName = model.PartName;
					Messenger.Default.Send(modifyTreeMessage, Constant.MessageTokens.ArchitetureModifyToken);
					return;
				}

				// Clause edits use a tree picker built from every chapter, section, clause and
				// entry template node, not the item dialog.
				if (typeId == Constant.NodeType.ParSubentryNode)
				{
					var treeModels = new List<CatalogTreeModel>();
					var catalog = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == setId).FirstOrDefault();
					var listTypes = new List<int>()
					{
						Constant.NodeType.SectionClassifyNode,
						Constant.NodeType.SubSectionClassifyNode,
						Constant.NodeType.ParSubentryNode,
						Constant.NodeType.SubentryClassifyNode
					};
					var templateNodes = TemplateMge.NodeMge.Entities.Where(x => listTypes.Contains(x.TypeId)).ToList();
					var nodeGuids = new Dictionary<int, Guid>();
					// Nodes are taken in OrderId order, so the tree models keep template order.
					var orderedNodes = templateNodes.OrderBy(x => x.OrderId).ToList();
					// Each NodeId gets a new Guid on every call, so tree node ids are not stable
					// between edits. Duplicate NodeIds share the first Guid.
					foreach (var item in orderedNodes)
					{
						var guid = Guid.NewGuid();
						if (nodeGuids.Keys.Contains(item.NodeId) == false)
						{
							nodeGuids.Add(item.NodeId, guid);
						}
					}
					foreach (var node in orderedNodes)
					{
						var nodeGuid = nodeGuids[node.NodeId];
						// Chapter nodes are roots, with the empty Guid as their parent.
						var parentGuid = Guid.Empty;
						if (node.TypeId == Constant.NodeType.SectionClassifyNode)
						{
							parentGuid = Guid.Empty;
						}
						else if (node.TypeId == Constant.NodeType.ParSubentryNode)
						{
							// Both paths resolve to node.ParentId. The nodeGuids indexer throws
							// KeyNotFoundException if that parent NodeId is not among the loaded
							// type 30/31/33/489 nodes.
							var parentNodeId = orderedNodes.Where(x => x.NodeId == node.ParentId).Select(x => x.NodeId).FirstOrDefault();
							// FirstOrDefault on an int gives 0 when no node has that NodeId.
							if (parentNodeId != 0)
							{
								parentGuid = nodeGuids[parentNodeId];
							}
							else
							{
								parentGuid = nodeGuids[node.ParentId];
							}
						}
						else
						{
							// Types 31 and 489 also require their parent NodeId to be present in
							// nodeGuids.
							parentGuid = nodeGuids[node.ParentId];
						}
						var treeModel = new CatalogTreeModel()
						{
							NodeId = nodeGuid,
							PackId = (packId == null ? Guid.Empty : new Guid(packId)),
							NodeName = node.NodeName,
							OrderId = node.OrderId,
							ParentId = parentGuid,
							StructId = CommonHelp.GetStructIdByNode(node),
							BindingNode = node.Id,
							TemplateNodeId = new Guid(node.Id),
							TypeId = node.TypeId,
							IsSelected = false
						};
						// Preselects the template node that the existing catalog row for setId is
						// bound to.
						if (catalog?.BindingNodeId == node.Id)
						{
							treeModel.IsSelected = true;
						}
						treeModels.Add(treeModel);
					}
					var selectView = WindowsLoadManager.CreateWindow<SelectCldNodesView>(View);
					selectView._listCatalogTreeModels = treeModels;
					// The picker is put into set mode and filtered to clause nodes only.
					selectView.ViewModel.IsSet = true;
					var filterTypes = new List<int>();
					filterTypes.Add(Constant.NodeType.ParSubentryNode);
					selectView.mFilterTypes = filterTypes;
					var selectedModels = new List<CatalogTreeModel>();
					if (selectView.ShowDialog() == true)
					{
						var listTypeIds = new List<int>();
						listTypeIds.Add(Constant.NodeType.ParSubentryNode);
						// Only selected clause nodes count. Zero or more than one selection shows
						// a warning and changes nothing.
						selectedModels = selectView._listCatalogTreeModels.Where(x => x.IsSelected == true && listTypeIds.Contains(x.TypeId)).ToList();
						if (selectedModels.Count != 1)
						{
							CommonHelp.ShowConfirmBox(MessageBoxType.Warning, "");
							return;
						}
						SetCatalog(selectedModels[0], setId);
					}
				}
				else
				{
					// Tells the dialog which level's list and selection to use.
					sectionClassifyView.ViewModel.CurrentTemplateNodeType = typeId;
					if (sectionClassifyView.ShowDialog() == true)
					{
						// GetSelectModel builds the tree model from the dialog's selection for
						// this level, under the resolved parent NodeId.
						var selectModel = GetSelectModel(typeId, parentId, sectionClassifyView.ViewModel);
						// An empty-Guid setId means the row had no binding at this level, so a
						// new catalog node is inserted; otherwise the existing catalog row setId
						// is rebound to the chosen template node.
						if (setId.Equals(Guid.Empty.ToString()))
						{
							var insertModels = new List<CatalogTreeModel>();
							insertModels.Add(selectModel);
							// InsertCatalog receives a one-item list, the row's project id and the
							// pack id.
							InsertCatalog(insertModels, projectId, packId, null, selectModel);
						}
						else
						{
							SetCatalog(selectModel, setId);
						}
					}
				}
			}
		}
	}
}
