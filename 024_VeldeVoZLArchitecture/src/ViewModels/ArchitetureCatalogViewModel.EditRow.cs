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
		private void DoEditRowData(Part model)
		{
			var xParentId = string.Empty;
			var xPPID = model?.ProjectId;
			var xPackId = default(string);
			// The pack id is taken from the first template catalog entity. It is null when there
			// are none.
			xPackId = TemplateMge.ArchitectureCatalogMge.Entities.Select(x => x.TemplatePackId).FirstOrDefault();
			var xTypeId = 30;
			var xTempId = string.Empty;
			var xSetId = string.Empty;
			if (model != null && CurrColumn != null)
			{
				var xSectionClassifyView = default(UpdateItemView);
				// The dialog is created before the field branch is known. The type-33 and part
				// branches never show it.
				xSectionClassifyView = WindowsLoadManager.CreateWindow<UpdateItemView>(View);
				var xFieldName = CurrColumn.FieldName;
				if (xFieldName == "")
				{
					// 章编辑
					xTypeId = 30;
					var xNodes = default(List<NodeTypeSelectDto>);
					xNodes = TemplateMge.NodeMge.Entities.Where(x => x.TypeId == xTypeId).Select(x => new NodeTypeSelectDto
					{
						NodeId = x.NodeId,
						ParentId = x.ParentId,
						TempId = x.Id,
						NodeName = x.NodeName
					}).ToList();
					var xItems = new ObservableCollection<NodeTypeSelectDto>();
					foreach (var item in xNodes)
					{
						xItems.Add(item);
					}
					xSectionClassifyView.ViewModel.SectionClassifyItems = xItems;
					// Missing ids are normalized to the Guid.Empty string, which later steps treat
					// as "not bound". The skip-lookup checks and the insert-or-set choice depend
					// on it.
					xParentId = (model.CldProId == null ? Guid.Empty.ToString() : model.CldProId);
					xTempId = (model.SectionId == null ? Guid.Empty.ToString() : model.SectionId);
					xSetId = (model.SectionId == null ? Guid.Empty.ToString() : model.SectionId);
					if (xParentId != Guid.Empty.ToString())
					{
						// This turns the parent catalog row Id into that row's NodeId, which
						// GetSelectModel receives. SingleOrDefault throws if two rows share the Id
						// and yields null if none match.
						xParentId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == xParentId).Select(x => x.NodeId).SingleOrDefault();
					}
					if (xTempId != Guid.Empty.ToString())
					{
						// This reads the template node the current row is bound to, so the dialog
						// opens with that node preselected. If nothing matches, the selection
						// stays null.
						xTempId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == xTempId).Select(x => x.BindingNodeId).SingleOrDefault();
						xSectionClassifyView.ViewModel.SelectedSectionClassifyItem = xNodes.Where(x => x.TempId == xTempId).FirstOrDefault();
					}
				}
				else if (xFieldName == "")
				{
					// 节编辑
					xTypeId = 31;
					var xNodes = default(List<SubSectionClassifySelectDto>);
					var xNodesSelect = new List<SubSectionClassifySelectDto>();
					{
						xNodes = TemplateMge.NodeMge.Entities.Where(x => x.TypeId == 30).Select(x => new SubSectionClassifySelectDto
						{
							NodeId = x.NodeId,
							ParentId = x.ParentId,
							TempId = x.Id,
							NodeName = x.NodeName
						}).ToList();
						xNodesSelect = TemplateMge.NodeMge.Entities.Where(x => x.TypeId == xTypeId).Select(x => new SubSectionClassifySelectDto
						{
							NodeId = x.NodeId,
							ParentId = x.ParentId,
							TempId = x.Id,
							NodeName = x.NodeName
						}).ToList();
					}
					var xItems = new ObservableCollection<SubSectionClassifySelectDto>();
					var xNodesKeyValue = new Dictionary<int, string>();
					foreach (var item in xNodes)
					{
						// On a duplicate NodeId the first node wins, and Dictionary.Add would
						// throw without this check.
						if (xNodesKeyValue.Keys.Contains(item.NodeId) == false)
						{
							xNodesKeyValue.Add(item.NodeId, item.NodeName);
						}
					}
					foreach (var xItem in xNodesSelect)
					{
						// A node whose parent is not a type-30 node stays in the list, but without
						// a group.
						if (xNodesKeyValue.Keys.Contains(xItem.ParentId))
						{
							xItem.GroupSectionClassify = xItem.ParentId;
							xItem.GroupName = xNodesKeyValue[xItem.ParentId];
						}
						xItems.Add(xItem);
					}
					xSectionClassifyView.ViewModel.SubSectionClassifyItems = xItems;
					xParentId = model.SectionId;
					xTempId = (model.SubSectionId == null ? Guid.Empty.ToString() : model.SubSectionId);
					xSetId = (model.SubSectionId == null ? Guid.Empty.ToString() : model.SubSectionId);
					if (xParentId != Guid.Empty.ToString())
					{
						xParentId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == xParentId).Select(x => x.NodeId).SingleOrDefault();
					}
					if (xTempId != Guid.Empty.ToString())
					{
						xTempId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == xTempId).Select(x => x.BindingNodeId).SingleOrDefault();
						xSectionClassifyView.ViewModel.SelectSubSectionClassifyItem = xNodesSelect.Where(x => x.TempId == xTempId).FirstOrDefault();
					}
				}
				else if (xFieldName == "")
				{
					// 节条目编辑
					xTypeId = 489;
					var xListType = new List<int>()
					{
						30,
						31
					};
					var xNodes = default(List<SubentryCollectSelectDto>);
					xNodes = TemplateMge.NodeMge.Entities.Where(x => xListType.Contains(x.TypeId)).Select(x => new SubentryCollectSelectDto
					{
						NodeId = x.NodeId,
						ParentId = x.ParentId,
						TempId = x.Id,
						NodeName = x.NodeName
					}).ToList();
					var xNodesSelect = default(List<SubentryCollectSelectDto>);
					xNodesSelect = TemplateMge.NodeMge.Entities.Where(x => x.TypeId == xTypeId).Select(x => new SubentryCollectSelectDto
					{
						NodeId = x.NodeId,
						ParentId = x.ParentId,
						TempId = x.Id,
						NodeName = x.NodeName
					}).ToList();
					var xItems = new ObservableCollection<SubentryCollectSelectDto>();
					var xNodesKeyValue = new Dictionary<int, SubentryCollectSelectDto>();
					foreach (var item in xNodes)
					{
						if (xNodesKeyValue.Keys.Contains(item.NodeId) == false)
						{
							xNodesKeyValue.Add(item.NodeId, item);
						}
					}
					foreach (var xItem in xNodesSelect)
					{
						if (xNodesKeyValue.Keys.Contains(xItem.ParentId))
						{
							xItem.GroupSubSectionClassify = xItem.ParentId;
							xItem.SubSectiongroupName = xNodesKeyValue[xItem.ParentId].NodeName;
							// The group comes from the parent's parent. The indexer on the next
							// line throws KeyNotFoundException unless that grandparent NodeId is
							// also among the type 30/31 nodes.
							xItem.GroupSectionClassify = xNodesKeyValue[xItem.ParentId].ParentId;
							xItem.GroupName = xNodesKeyValue[xItem.GroupSectionClassify].NodeName;
						}
						xItems.Add(xItem);
					}
					xSectionClassifyView.ViewModel.SubentryCollectSelectItems = xItems;
					xParentId = model.SubSectionId;
					xTempId = (model.SubentryId == null ? Guid.Empty.ToString() : model.SubentryId);
					xSetId = (model.SubentryId == null ? Guid.Empty.ToString() : model.SubentryId);
					if (xParentId != Guid.Empty.ToString())
					{
						xParentId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == xParentId).Select(x => x.NodeId).SingleOrDefault();
					}
					if (xTempId != Guid.Empty.ToString())
					{
						xTempId = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == xTempId).Select(x => x.BindingNodeId).SingleOrDefault();
						xSectionClassifyView.ViewModel.SelectSubentryCollectItem = xNodesSelect.Where(x => x.TempId == xTempId).FirstOrDefault();
					}
				}
				else if (xFieldName == "")
				{
					// 条文编辑
					xTypeId = 33;
					xParentId = model.SubentryId;
					xSetId = (model.SubentryPartId == null ? Guid.Empty.ToString() : model.SubentryPartId);
				}
				else if (xFieldName == "")
				{
					xSetId = model.PartId;
					var xModifyTreeMessage = new ArchitetureModifyMessage();
					xModifyTreeMessage.PartId = xSetId;
					xModifyTreeMessage.PartName = model.PartName;
					// A part edit only broadcasts the new name so other views can update. It
					// returns before any dialog or catalog change.
					Messenger.Default.Send(xModifyTreeMessage, Constant.MessageTokens.ArchitetureModifyToken);
					return;
				}

				if (xTypeId == 33)
				{
					var xTreeModels = new List<CatalogTreeModel>();
					var xCatalog = ProjectMge.ArchitectureCatalogMge.Entities.Where(x => x.Id == xSetId).FirstOrDefault();
					var xListTypes = new List<int>()
					{
						30,
						31,
						33,
						489
					};
					var xTemplateNodes = TemplateMge.NodeMge.Entities.Where(x => xListTypes.Contains(x.TypeId)).ToList();
					var xNodeGuids = new Dictionary<int, Guid>();
					// Nodes are sorted by OrderId before Guids are assigned, so on a duplicate
					// NodeId the lowest-ordered node keeps the key. A fresh Guid is made for every
					// node on each call, so tree ids are not stable between calls.
					var xOrderedNodes = xTemplateNodes.OrderBy(x => x.OrderId).ToList();
					foreach (var item in xOrderedNodes)
					{
						var xGuid = Guid.NewGuid();
						if (xNodeGuids.Keys.Contains(item.NodeId) == false)
						{
							xNodeGuids.Add(item.NodeId, xGuid);
						}
					}
					foreach (var xNode in xOrderedNodes)
					{
						var xNodeGuid = xNodeGuids[xNode.NodeId];
						var xParentGuid = Guid.Empty;
						if (xNode.TypeId == 30)
						{
							xParentGuid = Guid.Empty;
						}
						else if (xNode.TypeId == 33)
						{
							// Both paths resolve to xNode.ParentId. The xNodeGuids indexer throws
							// KeyNotFoundException if that parent NodeId is not among the loaded
							// type 30/31/33/489 nodes.
							var xParentNodeId = xOrderedNodes.Where(x => x.NodeId == xNode.ParentId).Select(x => x.NodeId).FirstOrDefault();
							if (xParentNodeId != 0)
							{
								xParentGuid = xNodeGuids[xParentNodeId];
							}
							else
							{
								xParentGuid = xNodeGuids[xNode.ParentId];
							}
						}
						else
						{
							// Types 31 and 489 also require their parent NodeId to be present in
							// xNodeGuids.
							xParentGuid = xNodeGuids[xNode.ParentId];
						}
						var xTreeModel = new CatalogTreeModel()
						{
							NodeId = xNodeGuid,
							PackId = (xPackId == null ? Guid.Empty : new Guid(xPackId)),
							NodeName = xNode.NodeName,
							OrderId = xNode.OrderId,
							ParentId = xParentGuid,
							StructId = CommonHelp.GetStructIdByNode(xNode),
							BindingNode = xNode.Id,
							TemplateNodeId = new Guid(xNode.Id),
							TypeId = xNode.TypeId,
							IsSelected = false
						};
						// The node already bound to the edited row starts out checked in the tree.
						if (xCatalog?.BindingNodeId == xNode.Id)
						{
							xTreeModel.IsSelected = true;
						}
						xTreeModels.Add(xTreeModel);
					}
					var xSelectView = WindowsLoadManager.CreateWindow<SelectCldNodesView>(View);
					xSelectView._listCatalogTreeModels = xTreeModels;
					xSelectView.ViewModel.IsSet = true;
					var xFilterTypes = new List<int>();
					xFilterTypes.Add(33);
					// Only type-33 nodes are offered for selection in the tree dialog.
					xSelectView.mFilterTypes = xFilterTypes;
					var xSelectedModels = new List<CatalogTreeModel>();
					if (xSelectView.ShowDialog() == true)
					{
						var xListTypeIds = new List<int>();
						xListTypeIds.Add(33);
						xSelectedModels = xSelectView._listCatalogTreeModels.Where(x => x.IsSelected == true && xListTypeIds.Contains(x.TypeId)).ToList();
						// Exactly one selected type-33 node is accepted. Zero or several
						// selections show a warning and change nothing.
						if (xSelectedModels.Count != 1)
						{
							CommonHelp.ShowConfirmBox(MessageBoxType.Warning, "");
							return;
						}
						SetCatalog(xSelectedModels[0], xSetId);
					}
				}
				else
				{
					// The dialog uses this type to decide which of its item lists the selection is
					// read from.
					xSectionClassifyView.ViewModel.CurrentTemplateNodeType = xTypeId;
					if (xSectionClassifyView.ShowDialog() == true)
					{
						var xSelectModel = GetSelectModel(xTypeId, xParentId, xSectionClassifyView.ViewModel);
						// An empty-Guid xSetId means the row had no binding at this level, so a
						// new catalog node is inserted; otherwise the existing catalog row xSetId
						// is rebound to the chosen template node.
						if (xSetId.Equals(Guid.Empty.ToString()))
						{
							var xInsertModels = new List<CatalogTreeModel>();
							xInsertModels.Add(xSelectModel);
							InsertCatalog(xInsertModels, xPPID, xPackId, null, xSelectModel);
						}
						else
						{
							SetCatalog(xSelectModel, xSetId);
						}
					}
				}
			}
		}
	}
}
