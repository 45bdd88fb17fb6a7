/*
 * Supports the architecture catalog screen's view model. It maps parts between the grid DTO and
 * the database entity, and saves catalog tree nodes and parts through ProjectMge. After any save
 * it reloads both tables, rebuilds the tree and part list, and restores focus in the tree and
 * grid. It also orders checked tree nodes by their ancestor path and decides which adjacent grid
 * cells merge. It maps catalog node types to their classification or collection types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VeldeVo.ZL.Architecture.Function;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using VeldeVo.ZL.Architecture.Model;
using GalaSoft.MvvmLight;
using DevExpress.Xpf.Grid;
using System.Windows;
using VeldeVo.ZL.Entity.EntityFrameworkBase;
using System.Data;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public partial class ArchitetureCatalogViewModel : ViewModelBase
    {
        #region 私有方法

        /// <summary>
        /// DbPart转换为Part
        /// </summary>
        /// <param name="part"></param>
        /// <returns></returns>
        private PartViewDto ConvertPartViewDto(DbProjectArchitectureParts part)
        {
            // Builds a grid DTO from a database part, copying the six data fields. The DTO always
            // starts unselected, whatever was selected before.
            var partViewDto = new PartViewDto();
            partViewDto.IsSelected = false;
            partViewDto.Id = part.Id;
            partViewDto.OrderId = part.OrderId;
            partViewDto.PartName = part.PartName;
            partViewDto.ArchitectureId = part.ArchitectureId;
            partViewDto.Capacity = part.Capacity;
            partViewDto.CapacityNote = part.CapacityNote;

            return partViewDto;
        }

        /// <summary>
        /// Part转换为DbPart
        /// </summary>
        /// <param name="part"></param>
        /// <returns></returns>
        private DbProjectArchitectureParts ConvertDbPart(PartViewDto part)
        {
            // Reverse of ConvertPartViewDto: copies the same six fields back, so IsSelected is
            // never carried into the database entity.
            var dbPart = new DbProjectArchitectureParts();
            dbPart.Id = part.Id;
            dbPart.OrderId = part.OrderId;
            dbPart.PartName = part.PartName;
            dbPart.ArchitectureId = part.ArchitectureId;
            dbPart.Capacity = part.Capacity;
            dbPart.CapacityNote = part.CapacityNote;

            return dbPart;
        }

        /// <summary>
        /// 插入节点并刷新界面
        /// </summary>
        /// <param name="listTrees"></param>
        /// <param name="projectId"></param>
        /// <param name="tempPackId"></param>
        /// <param name="listparts"></param>
        /// <param name="stmodel"></param>
        private void InsertCatalog(List<CatalogTreeModel> listTrees, string projectId, string tempPackId, List<DbProjectArchitectureParts> listparts, CatalogTreeModel stmodel)
        {
            // Saving comes before refreshing so the reload in ReflashView already contains the new
            // rows; stmodel.Id is then used to pick the row and node to focus.
            InsetProjectCatalog(listTrees, projectId, tempPackId, listparts);
            ReflashView(stmodel.Id);
        }

        /// <summary>
        /// 改变节点并刷新界面
        /// </summary>
        /// <param name="listTrees"></param>
        /// <param name="setId"></param>
        private void SetCatalog(CatalogTreeModel listTrees, string setId)
        {
            // Precondition: exactly one catalog row must have setId. SingleOrDefault throws on
            // several matches, and with none the assignments below run against null.
            var dbCatalogTree = ProjectMge.ArchitectureCatalogMge.Entities.Where(p => p.Id == setId).SingleOrDefault();
            dbCatalogTree.NodeName = listTrees.NodeName;
            dbCatalogTree.OrderId = listTrees.OrderId;
            // StructId, BindingNode and TemplateNodeId are stored as text via ToString, matching
            // how InsetProjectCatalog stores the id fields.
            dbCatalogTree.StructId = listTrees.StructId.ToString();
            dbCatalogTree.BindingNodeId = listTrees.BindingNode.ToString();
            dbCatalogTree.TemplateNodeId = listTrees.TemplateNodeId.ToString();

            ProjectMge.ArchitectureCatalogMge.Update(dbCatalogTree);
            // Refreshing with the updated row's Id keeps the edited node focused after the tree is
            // rebuilt.
            ReflashView(dbCatalogTree.Id);
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void ReflashView(string selectId)
        {
            // Both lists are reloaded in full on every refresh, so the view always reflects what
            // is currently stored.
            List<DbProjectArchitectureCatalog> catalogs = GetCatalogs();
            List<DbProjectArchitectureParts> parts = GetParts();

            // The copy is taken before ProjectTree is replaced, so the previously selected node's
            // Id is still available for restoring focus afterwards.
            ArchitectureCatalogModel architectureCatalogModel = DeepCopier.Copier.Copy(SelectedNode);

            // Tree and part list come from two separate helper instances built from the same two
            // lists.
            ProjectTree = new ArchitetureDataHelper(catalogs, parts).SetProjectTree();
            ProjectPart = new ArchitetureDataHelper(catalogs, parts).SetParts();

            if (!string.IsNullOrEmpty(selectId))
            {
                // selectId is matched against PartId; when it is a catalog node id instead, no
                // part matches and CurSelectItem becomes null.
                CurSelectItem = ProjectPart.Where(x => x.PartId == selectId).FirstOrDefault();

                // Scrolls to whichever row the grid has focused, then gives the grid keyboard
                // focus.
                GridControl.View.ScrollIntoView(GridControl.View.FocusedRowHandle);
                GridControl.Focus();
            }

            // Restores focus to the node that was selected before the rebuild by looking it up by
            // Id in the new tree.
            if (architectureCatalogModel != null)
            {
                OtherTree treeHelper = new OtherTree(TreeListControl);
                ArchitectureCatalogModel model = ProjectTree.FirstOrDefault(x => x.Id == architectureCatalogModel.Id);
                TreeListNode selectNode = TreeListControl.View.GetNodeByContent(model);
                treeHelper.FocusNode(selectNode, true);
            }
            // When selectId parses as a Guid and matches a node, that node is focused after the
            // restore above, so it wins over the earlier selection.
            if (Guid.TryParse(selectId, out Guid sId))
            {

                OtherTree treeHelper = new OtherTree(TreeListControl);
                var model = ProjectTree.FirstOrDefault(x => x.Id == sId);

                if (model != null)
                {
                    TreeListNode selectNode = TreeListControl.View.GetNodeByContent(model);
                    treeHelper.FocusNode(selectNode, true);
                }
            }

            // StandardProjectPart receives the same list reference as ProjectPart, not a separate
            // list.
            StandardProjectPart = ProjectPart;
        }

        /// <summary>
        /// 获取工程层级树
        /// </summary>
        private List<DbProjectArchitectureCatalog> GetCatalogs()
        {
            // Loads every catalog row with no project filter.
            return ProjectMge.ArchitectureCatalogMge.Entities.ToList();
        }

        /// <summary>
        /// 获取工程部件
        /// </summary>
        /// <returns></returns>
        private List<DbProjectArchitectureParts> GetParts()
        {
            // Loads every part row with no project filter.
            return ProjectMge.ArchitecturePartsMge.Entities.ToList();
        }

        #endregion



        #region 公共方法




        /// <summary>
        /// 插入项目工程树
        /// </summary>
        /// <param name="list"></param>
        /// <param name="projectId"></param>
        /// <param name="packId"></param>
        public void InsetProjectCatalog(List<CatalogTreeModel> list, string projectId, string packId, List<DbProjectArchitectureParts> listparts)
        {
            // Each tree model becomes one catalog row stamped with the given projectId and packId.
            // NodeId, ParentId, StructId and TemplateNodeId are stored as strings. All rows are
            // added in a single AddRange call.
            List<DbProjectArchitectureCatalog> tree = new List<DbProjectArchitectureCatalog>();

            foreach (var item in list)
            {
                var dbItemTree = new DbProjectArchitectureCatalog();
                dbItemTree.BindingNodeId = item.BindingNode;
                dbItemTree.Id = item.Id;
                dbItemTree.NodeId = item.NodeId.ToString();
                dbItemTree.ParentId = item.ParentId.ToString();
                dbItemTree.OrderId = item.OrderId;
                dbItemTree.NodeName = item.NodeName;
                dbItemTree.ProjectId = projectId;
                dbItemTree.StructId = item.StructId.ToString();
                dbItemTree.TemplateNodeId = item.TemplateNodeId.ToString();
                dbItemTree.TypeId = item.TypeId;
                dbItemTree.TemplatePackId = packId;

                tree.Add(dbItemTree);
            }

            ProjectMge.ArchitectureCatalogMge.AddRange(tree.ToArray());
            // Parts are optional: a null list saves only the catalog rows, while an empty list
            // passes an empty array.
            if (listparts != null)
            {
                ProjectMge.ArchitecturePartsMge.AddRange(listparts.ToArray());
            }
        }

        /// <summary>
        /// 生成唯一坐标
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<CatalogTreeModel> SrotCheckNodes(List<CatalogTreeModel> list)
        {
            // Orders nodes by a path key from GetParentsIndex so each parent comes before its
            // children. Example: root A at index 0, child B at 1, root C at 2 give keys "0",
            // "0;1", "2", so the order is A, B, C. Keys sort as text, so "10" comes before "2".
            List<CatalogTreeModel> rowsLIst = new List<CatalogTreeModel>();

            SortedDictionary<string, CatalogTreeModel> sort = new SortedDictionary<string, CatalogTreeModel>();

            foreach (var item in list)
            {
                // SortedDictionary.Add throws if two nodes produce the same key. This happens when
                // the same node appears twice in the list, because each key ends with the node's
                // own IndexOf position.
                sort.Add(GetParentsIndex(list, item), item);
            }

            foreach (var item in sort)
            {
                rowsLIst.Add(item.Value);
            }

            return rowsLIst;
        }

        /// <summary>
        /// Recursively builds a node's key from the list positions of its ancestors down to itself.
        /// Example: grandparent at 0, parent at 3, node at 5 gives "0;3;5". A node whose ParentId
        /// matches no NodeId in the list is treated as a root. The recursion has no depth limit, so
        /// parent links must not form a cycle.
        /// </summary>
        public string GetParentsIndex(List<CatalogTreeModel> list, CatalogTreeModel node)
        {
            StringBuilder strIndex = new StringBuilder();
            //目的得到以分号区分的父子节点的位置
            var model = list.SingleOrDefault(p => p.NodeId == node.ParentId);

            // SingleOrDefault throws if two nodes in the list share the parent's NodeId.
            if (model != null)
            {
                strIndex.Append(GetParentsIndex(list, model) + ";");
                strIndex.Append(list.IndexOf(node));
            }
            else
            {
                strIndex.Append(list.IndexOf(node));
            }
            return strIndex.ToString();
        }

        /// <summary>
        /// 单元格合并事件
        /// </summary>
        /// <param name="e"></param>
        private void OnCellMergeEvent(CellMergeEventArgs e)
        {
            // Only these six hierarchy columns get custom merging; the grid merges any other
            // column by its default rule.
            if (e.Column.FieldName == "ProjectName"
            || e.Column.FieldName == "SectionName(分部)" || e.Column.FieldName == "SubSectionName(分项)"
            || e.Column.FieldName == "SubentryName(子目)" || e.Column.FieldName == "SubentryPartName(子目构件)"
            || e.Column.FieldName == "PartName(部件)")
            {
                // When the view is not a TableView, the event is left unhandled and default
                // merging applies.
                TableView tv = GridControl?.View as TableView;

                var dataController = tv?.DataControl;
                if (dataController != null)
                {
                    Part info1 = dataController.GetRow(e.RowHandle1) as Part;
                    Part info2 = dataController.GetRow(e.RowHandle2) as Part;

                    // Two adjacent rows merge in a column only when every id from the project
                    // level down to that column's level matches. Deeper columns therefore never
                    // merge across a change at a higher level.
                    if (e.Column.FieldName == "ProjectName")
                    {
                        e.Merge = info1.ProjectId == info2.ProjectId && info1.CldProId == info2.CldProId;
                        e.Handled = true;
                    }
                    if (e.Column.FieldName == "SectionName(分部)")
                    {
                        e.Merge = info1.CldProId == info2.CldProId && info1.SectionId == info2.SectionId;
                        e.Handled = true;
                    }
                    else if (e.Column.FieldName == "SubSectionName(分项)")
                    {
                        e.Merge = (info1.CldProId == info2.CldProId && info1.SectionId == info2.SectionId && info1.SubSectionId == info2.SubSectionId);
                        e.Handled = true;
                    }
                    else if (e.Column.FieldName == "SubentryName(子目)")
                    {
                        e.Merge = (info1.CldProId == info2.CldProId && info1.SectionId == info2.SectionId && info1.SubSectionId == info2.SubSectionId &&
                                   info1.SubentryId == info2.SubentryId);
                        e.Handled = true;
                    }
                    else if (e.Column.FieldName == "SubentryPartName(子目构件)")
                    {
                        e.Merge = (info1.CldProId == info2.CldProId && info1.SectionId == info2.SectionId && info1.SubSectionId == info2.SubSectionId &&
                                   info1.SubentryId == info2.SubentryId && info1.SubentryPartId == info2.SubentryPartId);
                        e.Handled = true;
                    }
                    else if (e.Column.FieldName == "PartName(部件)")
                    {
                        e.Merge = (info1.CldProId == info2.CldProId && info1.SectionId == info2.SectionId && info1.SubSectionId == info2.SubSectionId &&
                                   info1.SubentryId == info2.SubentryId && info1.SubentryPartId == info2.SubentryPartId && info1.PartId == info2.PartId);
                    }
                    // Setting Handled for every listed column, including PartName, stops the grid
                    // from applying its own value-based merge.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 定义
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        private CatalogTreeModel GetSelectModel(int typeId, string parentId, CatalogOperViewModel viewModel)
        {
            // Only Stage, Department and Subentry are supported; any other type, or no selected
            // item in the dialog, returns null.
            CatalogTreeModel model = null;
            switch (typeId)
            {
                case (int)TreeNodeType.Stage:
                    if (viewModel.SelectedSectionClassifyItem != null)
                    {
                        model = ConvertSelectModel(typeId, parentId, viewModel.SelectedSectionClassifyItem);
                        // A null from ConvertSelectModel is reported to the user as the node type
                        // already existing among siblings, and null is returned to the caller.
                        if (model == null)
                        {
                            CommonHelp.ShowConfirmBox(MessageBoxType.Error, "同级中已存在此节点类型!");
                        }
                    }
                    break;
                case (int)TreeNodeType.Department:
                    if (viewModel.SelectSubSectionClassifyItem != null)
                    {
                        model = ConvertSelectModel(typeId, parentId, viewModel.SelectSubSectionClassifyItem);
                        if (model == null)
                        {
                            CommonHelp.ShowConfirmBox(MessageBoxType.Error, "同级中已存在此节点类型!");
                        }
                    }
                    break;
                case (int)TreeNodeType.Subentry:
                    if (viewModel.SelectSubentryCollectItem != null)
                    {
                        model = ConvertSelectModel(typeId, parentId, viewModel.SelectSubentryCollectItem);
                        if (model == null)
                        {
                            CommonHelp.ShowConfirmBox(MessageBoxType.Error, "同级中已存在此节点类型!");
                        }
                    }
                    break;
            }
            return model;
        }

        /// <summary>
        /// 同步TypeId关系
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        private int ConvertType(int typeId)
        {
            // Maps a structural node type to its classification or collection counterpart.
            // SubDepartment and any unlisted type return 0.
            int result = 0;
            switch (typeId)
            {
                case (int)TreeNodeType.Stage:
                    result = (int)TreeNodeType.SectionClassify;
                    break;
                case (int)TreeNodeType.Department:
                    result = (int)TreeNodeType.SubSectionClassify;
                    break;
                case (int)TreeNodeType.Subentry:
                    result = (int)TreeNodeType.SubentryCollect;
                    break;
                case (int)TreeNodeType.SubentryPart:
                    result = (int)TreeNodeType.SubentryPartCollect;
                    break;
                case (int)TreeNodeType.SubDepartment:
                    break;
            }

            return result;
        }

        #endregion
    }
}
