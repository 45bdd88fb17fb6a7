/*
 * Builds, refreshes and shows a project's architecture catalog: a tree of catalog rows for the
 * project, its unit projects and sub-unit projects, followed by rows and parts copied from a
 * template. The entry methods first load the project's catalog rows into _listcatalogs. If none
 * exist, InitProArchitectureCatalog builds and stores both the rows and the parts from the project
 * nodes and the template. EditArchitetureCatalog instead runs SyncArchitetureCatalogProInfo on an
 * existing catalog to match names and membership with the current node tree. ArchitetureDataHelper
 * then turns the two lists into view models for a modal window. The two fields are shared between
 * calls, so every entry method must fill them before any helper that reads them runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.IModule;
using System.Collections.ObjectModel;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Architecture.Views;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Architecture.Function;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Library.CommonParam;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Objects.Convert;
using DevExpress.Xpf.Grid;

namespace VeldeVo.ZL.Architecture
{
    /// <summary>
    /// MEF exports this class under the IArchiteture contract, so it is reached through that
    /// interface rather than constructed directly.
    /// </summary>
    [Export(typeof(IArchiteture))]
    public class ArchitetureImpl : IArchiteture
    {
        /// <summary>
        /// Always reports support; no condition is checked.
        /// </summary>
        public bool Support
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Catalog rows of the project currently being edited. Each public entry method loads or
        /// rebuilds this list first. SyncArchitetureCatalogProInfo, GetSubParentId and
        /// InitProArchitectureCatalog all read it and append to it in memory.
        /// </summary>
        private List<DbProjectArchitectureCatalog> _listcatalogs;
        /// <summary>
        /// Part rows that match _listcatalogs. They are loaded from the project, or built by
        /// InitProArchitectureCatalog when the catalog is first created.
        /// </summary>
        private List<DbProjectArchitectureParts> _listcatalogsParts;


        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="project"></param>
        /// <param name="templateMge"></param>
        public void EditArchitetureCatalog(IProjectMge project, ITemplateMge templateMge)
        {
            // ToList takes an in-memory snapshot, so later database updates through the manager do
            // not show up in this list until it is read again.
            _listcatalogs = project.ArchitectureCatalogMge.Entities.ToList();

            // A non-empty catalog means the project was set up before, so it is synced with the
            // node tree instead of being rebuilt from the template. An empty catalog goes to
            // InitProArchitectureCatalog, which creates and saves everything.
            if (_listcatalogs != null && _listcatalogs.Count > 0)
            {
                // The sync writes renames and deletions only to the database and appends new rows
                // to the in-memory list. The list is therefore read again afterwards so the window
                // shows the stored state.
                SyncArchitetureCatalogProInfo(project);
                _listcatalogs = new List<DbProjectArchitectureCatalog>();
                //刷新
                _listcatalogs = project.ArchitectureCatalogMge.Entities.ToList();
                // Parts are loaded only on this branch; on the other branch
                // InitProArchitectureCatalog fills _listcatalogsParts itself.
                _listcatalogsParts = project.ArchitecturePartsMge.Entities.ToList();
            }
            else
            {
                // Fills both fields and saves the new rows, so the code below sees the same data
                // on either branch.
                InitProArchitectureCatalog(project, templateMge.ArchitectureCatalogMge.Entities.ToList(),
                   templateMge.ArchitecturePartsMge.Entities.ToList());
            }

            #region 组装好数据

            //架构独立窗体

            var window = WindowsLoadManager.CreateWindow<ArchitectureCatalogView>();

            #region 数据初始化

            // The view model keeps a reference to its own window.
            window.ViewModel.View = window;
            // The tree collection and the parts collection come from two separate helper instances
            // built over the same two lists.
            var nproject = new ArchitetureDataHelper(_listcatalogs, _listcatalogsParts).SetProjectTree();
            window.ViewModel.ProjectTree = nproject;
            window.ViewModel.ProjectPart = new ArchitetureDataHelper(_listcatalogs, _listcatalogsParts).SetParts();
            //初始化选中窗体PS-50000
            var curModel = GetSelectProjectTree(nproject);
            // Nothing is focused when the tree has no Project-type node, because
            // GetSelectProjectTree returns null in that case.
            if (curModel != null)
            {
                var curOper = new OtherTree(window.TlcGeneral);
                // The tree list node is found by its row content. curModel is taken from nproject,
                // so it is the same object reference the helper produced.
                TreeListNode curNode = window.TlcGeneral.View.GetNodeByContent(curModel);
                curOper.FocusNode(curNode, true);
            }
            // The window title uses the first Project-type node's name, or null if the project has
            // no such node.
            window.ViewModel.ProjectName = project.NodesMge.Entities.Where(r => r.TypeId == (int)TreeNodeType.Project).Select(m => m.NodeName).FirstOrDefault();
            // StandardProjectPart points to the very same collection as ProjectPart; assigning a
            // reference makes no copy.
            window.ViewModel.StandardProjectPart = window.ViewModel.ProjectPart;

            //数据库实体
            window.ViewModel.ProjectMge = project;
            // The view model receives both managers, so any saving done in the window goes through
            // them directly.
            window.ViewModel.TemplateMge = templateMge;
            // The grid control is handed to the view model so it can work on the grid from code.
            window.ViewModel.GridControl = window.vGridControl;
            #endregion
            // Stored in a static holder so other code can reach the open catalog window.
            CommonHelp.CatalogView = window;

            // ShowDialog blocks until the window closes. The true branch is empty, so the dialog
            // result changes nothing here.
            var res = window.ShowDialog();
            if (res == true)
            {

            }

            #endregion
        }

        /// <summary>
        /// 选中工程树窗体位置
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private ArchitectureCatalogModel GetSelectProjectTree(ObservableCollection<ArchitectureCatalogModel> list)
        {
            // Walks down the first branch in collection order, not by OrderId: first Project, then
            // its first UnitProject, then that unit's first SubUnitProject. It returns the deepest
            // one found. Example: project P with units U1 and U2, where U1 has sub-unit S1,
            // returns S1; if U1 had no sub-unit it would return U1.
            var main = list.Where(m => m.TypeId == (int)TreeNodeType.Project).FirstOrDefault();
            if (main != null)
            {
                var project = list.Where(m => m.ParentId == main.NodeId && m.TypeId == (int)TreeNodeType.UnitProject).FirstOrDefault();
                if (project != null)
                {
                    var pro = list.Where(m => m.ParentId == project.NodeId && m.TypeId == (int)TreeNodeType.SubUnitProject).FirstOrDefault();
                    if (pro != null)
                    {
                        return pro;
                    }
                    else
                    {
                        return project;
                    }
                }
                else
                {
                    return main;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 同步项目架构数据与项目同步
        /// </summary>
        /// <param name="project"></param>
        public void SyncArchitetureCatalogProInfo(IProjectMge project)
        {
            // Used here only to delete catalog rows whose node has disappeared.
            var opreator = new ArchitetureDbOper(project);
            //排除掉Part
            var listTypes = new List<int> { (int)TreeNodeType.Project, (int)TreeNodeType.UnitProject, (int)TreeNodeType.SubUnitProject };
            //查找所有类型
            var projectId = project.NodesMge.Entities.Select(r => r.ProjectId).FirstOrDefault();
            // Only Project, UnitProject and SubUnitProject nodes count; part nodes and other types
            // are left out.
            var TmpNodes = project.NodesMge.Entities.Where(r => listTypes.Contains(r.TypeId)).ToList();
            //主工程Node
            var mainNodes = TmpNodes.Where(m => m.TypeId == (int)TreeNodeType.Project).FirstOrDefault();
            // Unit project nodes, and on the next line sub-unit nodes. These two lists drive
            // renames, deletions and additions below.
            var project1s = TmpNodes.Where(m => m.TypeId == (int)TreeNodeType.UnitProject).ToList();
            var pros = TmpNodes.Where(m => m.TypeId == (int)TreeNodeType.SubUnitProject).ToList();
            //获取需要更新的5E项目数据
            //package不可更新
            //1主工程2经济专业3其他专业
            var listModifyIds = new List<string>();
            // Unit and sub-unit node ids whose catalog rows may need a new name; the main project
            // row is handled on its own above.
            listModifyIds.AddRange(project1s.Select(m => m.Id).ToList());
            listModifyIds.AddRange(pros.Select(m => m.Id).ToList());
            //主工程
            var maincatalog = mainNodes == null ? null : _listcatalogs.Where(m => m.TemplateNodeId == mainNodes.Id).SingleOrDefault();
            // Writes only when the name differs. The update expression sets only NodeName,
            // matching the row by Id, and the in-memory row keeps its old name.
            if (maincatalog != null && maincatalog.NodeName != mainNodes.NodeName)
            {
                project.ArchitectureCatalogMge.Update(r => r.Id == maincatalog.Id, r => new DbProjectArchitectureCatalog()
                {
                    NodeName = mainNodes.NodeName
                });
            }
            //更新目录数据
            var modifys = _listcatalogs.Where(m => listModifyIds.Contains(m.TemplateNodeId)).ToList();
            foreach (var modify in modifys)
            {
                // Looks up the node's current name by Id; if the node is gone the name comes back
                // null.
                var nodeName = TmpNodes.Where(m => m.Id == modify.TemplateNodeId).Select(m => m.NodeName).SingleOrDefault();
                if (modify.NodeName != nodeName)
                {
                    // Same single-column rename as for the main row, done per catalog row that has
                    // changed.
                    project.ArchitectureCatalogMge.Update(r => r.Id == modify.Id, r => new DbProjectArchitectureCatalog()
                    {
                        NodeName = nodeName
                    });
                }
            }
            //5E项目ids
            var listProIds = project1s.Select(m => m.Id).ToList();
            //架构目录删除掉的5E数据
            var delPro = _listcatalogs.Where(m => m.TypeId == (int)TreeNodeType.UnitProject && !listProIds.Contains(m.TemplateNodeId)).Select(r => r.Id).ToList();
            // Deletes UnitProject catalog rows whose TemplateNodeId no longer matches any unit
            // node. Deleted rows stay in _listcatalogs in memory until the caller reloads it.
            foreach (var item in delPro)
            {
                opreator.DeleteCatalog(item);
            }
            //counts
            var listCldIds = pros.Select(m => m.Id).ToList();
            // Same cleanup for SubUnitProject rows whose sub-unit node no longer exists.
            var delChild = _listcatalogs.Where(m => m.TypeId == (int)TreeNodeType.SubUnitProject && !listCldIds.Contains(m.TemplateNodeId)).Select(r => r.Id).ToList();
            foreach (var child in delChild)
            {
                opreator.DeleteCatalog(child);
            }

            //------------------------存在5E的项目时-------------
            //5E存在的ids
            var listProCatalogExistsIds = _listcatalogs.Where(m => m.TypeId == (int)TreeNodeType.UnitProject).Select(m => m.TemplateNodeId).ToList();
            //获取目录中尚不存在的5E数据
            var existPro = project1s.Where(m => !listProCatalogExistsIds.Contains(m.Id)).ToList();
            // New rows are gathered here and saved in a single AddRange at the end.
            List<DbProjectArchitectureCatalog> AddListCatalog = new List<DbProjectArchitectureCatalog>();

            // New unit rows continue the order of the main row's children. Example: children with
            // OrderId 1, 2, 3 make the next value 4, so two new units get 4 and 5. Without any
            // unit rows, or without a main row, numbering starts at 1.
            var maxPro = (listProCatalogExistsIds.Count > 0 && maincatalog != null) ? _listcatalogs.Where(m => m.ParentId == maincatalog.NodeId).Max(m => m.OrderId) + 1 : 1;
            //构架目录中增加5E
            foreach (var pro in existPro)
            {
                // A node's ParentId refers to another node's NodeId. The parent node's Id is then
                // matched against catalog BindingNodeId to find the parent catalog row.
                var proNode = project.NodesMge.Entities.FirstOrDefault(m => m.NodeId == pro.ParentId);

                var BindingNodeId = proNode == null ? null : proNode.Id;
                var parentId = _listcatalogs.Where(m => m.BindingNodeId == BindingNodeId).Select(m => m.NodeId).SingleOrDefault();
                // A unit whose parent has no catalog row is skipped and no row is created for it.
                if (string.IsNullOrEmpty(parentId)) continue;
                DbProjectArchitectureCatalog pmsocatalog = new DbProjectArchitectureCatalog()
                {
                    Id = Guid.NewGuid().ToString(),
                    NodeId = Guid.NewGuid().ToString(),
                    ParentId = parentId,
                    NodeName = pro.NodeName,
                    OrderId = maxPro,
                    ProjectId = pro.ProjectId,
                    StructId = string.Empty,
                    TemplateNodeId = pro.Id,
                    TemplatePackId = pro.PackId,
                    BindingNodeId = pro.Id,
                    TypeId = pro.TypeId
                };
                // Added to the in-memory list as well, so the sub-unit loop below can find a newly
                // added unit as a parent through BindingNodeId.
                _listcatalogs.Add(pmsocatalog);
                AddListCatalog.Add(pmsocatalog);
                // Each added unit takes the next order value in turn.
                maxPro++;
            }
            //------------------------存在count-------------------------------
            //存在的counts
            var listCldCatalogExistsIds = _listcatalogs.Where(m => m.TypeId == (int)TreeNodeType.SubUnitProject).Select(m => m.TemplateNodeId).ToList();
            //获取目录中尚不存在的counts节点
            var existCld = TmpNodes.Where(m => m.TypeId == (int)TreeNodeType.SubUnitProject).Where(m => !listCldCatalogExistsIds.Contains(m.Id)).ToList();
            // Sub-unit order continues from the highest OrderId across all sub-unit rows, not per
            // parent. Example: orders 1 and 2 under U1 and 1 under U2 make new sub-units start at
            // 3.
            var maxCld = (listCldCatalogExistsIds.Count > 0) ? _listcatalogs.Where(m => m.TypeId == (int)TreeNodeType.SubUnitProject).Max(m => m.OrderId) + 1 : 1;
            //构架目录增加Counts
            foreach (var cld in existCld)
            {
                // The parent is resolved the same way as for units; here the parent is normally a
                // unit row, possibly one added just above.
                var proNode = project.NodesMge.Entities.FirstOrDefault(m => m.NodeId == cld.ParentId);
                var BindingNodeId = proNode == null ? null : proNode.Id;
                var parentId = _listcatalogs.Where(m => m.BindingNodeId == BindingNodeId).Select(m => m.NodeId).SingleOrDefault();
                if (string.IsNullOrEmpty(parentId)) continue;
                DbProjectArchitectureCatalog pmsocatalog = new DbProjectArchitectureCatalog()
                {
                    Id = Guid.NewGuid().ToString(),
                    NodeId = Guid.NewGuid().ToString(),
                    ParentId = parentId,
                    NodeName = cld.NodeName,
                    OrderId = maxCld,
                    ProjectId = cld.ProjectId,
                    StructId = string.Empty,
                    TemplateNodeId = cld.Id,
                    TemplatePackId = cld.PackId,
                    BindingNodeId = cld.Id,
                    TypeId = cld.TypeId
                };
                // Kept in memory for consistency with the unit loop and saved with the batch
                // below.
                _listcatalogs.Add(pmsocatalog);
                AddListCatalog.Add(pmsocatalog);
                maxCld++;
            }

            // A single insert of all new rows; it receives an empty array when nothing was added.
            project.ArchitectureCatalogMge.AddRange(AddListCatalog.ToArray());
        }


        /// <summary>
        /// 创建工程时与详细单元时
        /// </summary>
        /// <param name="project"></param>
        /// <param name="templateMge"></param>
        public void EditPlanCreateCell(IProjectMge project, ITemplateMge templateMge)
        {

            // Same loading step as EditArchitetureCatalog, but an existing catalog is not synced
            // with the node tree here.
            _listcatalogs = project.ArchitectureCatalogMge.Entities.ToList();

            if (_listcatalogs != null && _listcatalogs.Count > 0)
            {
                //刷新
                _listcatalogsParts = project.ArchitecturePartsMge.Entities.ToList();
            }
            else
            {
                // Creates and saves the catalog and parts from the template when the project has
                // none yet.
                InitProArchitectureCatalog(project, templateMge.ArchitectureCatalogMge.Entities.ToList(), templateMge.ArchitecturePartsMge.Entities.ToList());
            }

            #region 组装好数据

            //架构独立窗体
            var window = WindowsLoadManager.CreateWindow<PlanCreateCellView>();

            #region 数据初始化

            // Tree and parts models are built by two helper instances over the same lists, as in
            // EditArchitetureCatalog.
            var nproject = new ArchitetureDataHelper(_listcatalogs, _listcatalogsParts).SetProjectTree();
            var projectPart = new ArchitetureDataHelper(_listcatalogs, _listcatalogsParts).SetParts();

            // Loads the view model with the tree and parts; the third argument is passed as null.
            window.ViewModel.InitLoadFromArchitecture(nproject, projectPart, null);

            #endregion

            // The selected options and section are read only when the dialog returns true; any
            // other result does nothing.
            var res = window.ShowDialog();
            if (res == true)
            {
                //创建工程默认选中选项
                var isEx = window.ViewModel.ExcludeSameIsCheck;
                //策划审核表选项
                var isPS = window.ViewModel.CreatedPSAuditIsCheck;
                //架构中所有创建选中的数据
                var model = window.ViewModel.CurSelectSection;
                // Without a selected section nothing is sent.
                if (model != null && project != null)
                {
                    //向上index回溯到第一层取出packid
                    var mainModel = nproject?.FirstOrDefault(m => m.NodeId.ToString() == model.ParentId.ToString());
                    //除去部件和工程中的所有选择项
                    var items = projectPart.Where(m => m.SectionId == model.Id.ToString() && !string.IsNullOrEmpty(m.PartId))?.ToList() ?? new List<Part>();
                    var collect = new List<PlanCreateCellInfo>();
                    foreach (var item in items)
                    {
                        //向下子数下取目录模板ID
                        var part = nproject.FirstOrDefault(m => m.Id.ToString() == item.SubentryPartId);
                        // Carries the part's name and capacity data together with the template ids
                        // of its matching tree model.
                        var planCreateCell = new PlanCreateCellInfo()
                        {
                            PartTemplateId = part?.TemplateNodeId.ToString(),
                            TemplatePackId = part?.TemplatePackId.ToString(),
                            PartName = item.PartName,
                            CapacityJson = item.CapacityJson,
                            Capacity = item.Capacity
                        };
                        // One entry per matched part, kept in the order of the projectPart
                        // collection.
                        collect.Add(planCreateCell);
                    }

                    // Sends the collected list, serialized to JSON, through the MVVM Light
                    // messenger. Only recipients registered with StartPlanCreateCellToken receive
                    // it.
                    Messenger.Default.Send<PlanCreateCellMessage>(new PlanCreateCellMessage
                    {
                        planCreateCellMessage = Converter<List<PlanCreateCellInfo>>.JsonSerialize(collect),
                        ProjectId = mainModel.TemplateNodeId.ToString(),
                        ExcludeSameIsCheck=isEx,
                        CreatedPSAuditIsCheck=isPS
                    }, Constant.MessageTokens.StartPlanCreateCellToken);

                }
            }


            #endregion
        }

        /// <summary>
        /// 得到5E项目下的子项
        /// </summary>
        /// <returns></returns>
        private string GetSubParentId()
        {
            // Chooses where template type-1 rows are attached. By OrderId it takes the first
            // SubUnitProject under the first UnitProject under the main row; otherwise that unit;
            // otherwise the main row. It must run after those rows are in _listcatalogs.
            var mainNode = _listcatalogs.Where(m => m.TypeId == (int)TreeNodeType.Project).FirstOrDefault();
            if (mainNode != null)
            {
                var firstProNode = _listcatalogs.Where(m => m.TypeId == (int)TreeNodeType.UnitProject && m.ParentId == mainNode.NodeId).OrderBy(m => m.OrderId).FirstOrDefault();
                if (firstProNode != null)
                {
                    //查找是否存在Count节点
                    var fistcountNode = _listcatalogs.Where(m => m.TypeId == (int)TreeNodeType.SubUnitProject && m.ParentId == firstProNode.NodeId).OrderBy(m => m.OrderId).FirstOrDefault();
                    if (fistcountNode != null)
                    {
                        return fistcountNode.NodeId;
                    }
                    // The unit itself is the parent when it has no sub-unit rows.
                    return firstProNode.NodeId;
                }
                else
                {
                    return mainNode.NodeId;
                }
            }
            else
            {
                // With no main row, the parent becomes the empty-Guid string, the same ParentId
                // the main row uses, so the attached rows become roots.
                return Guid.Empty.ToString();
            }

        }


        /// <summary>
        /// 初始化目录架构
        /// </summary>
        /// <param name="project"></param>
        /// <param name="listTempCatalog"></param>
        /// <param name="listParts"></param>
        private void InitProArchitectureCatalog(IProjectMge project, List<DbTemplateArchitectureCatalog> listTempCatalog, List<DbTemplateArchitectureParts> listParts)
        {
            // Discards whatever was loaded before, because the whole catalog is rebuilt here.
            _listcatalogs = new List<DbProjectArchitectureCatalog>();

            //排除掉Part
            var listTypes = new List<int> { (int)TreeNodeType.Project, (int)TreeNodeType.UnitProject, (int)TreeNodeType.SubUnitProject };
            //查找所有类型
            var TmpNodes = project.NodesMge.Entities.Where(r => listTypes.Contains(r.TypeId)).ToList();
            //主工程Node
            var mainNodes = TmpNodes.Where(m => m.TypeId == (int)TreeNodeType.Project).FirstOrDefault();
            //project下项目
            var projectProNodes = TmpNodes.Where(m => m.TypeId == (int)TreeNodeType.UnitProject).ToList();
            //项目下设备（辅助工程）
            var counterProNodes = TmpNodes.Where(m => m.TypeId == (int)TreeNodeType.SubUnitProject).ToList();

            //------------------主工程目录-----------------
            //项目id
            var projectId = project.NodesMge.Entities.Select(r => r.ProjectId).FirstOrDefault();
            // Order counter for the main row; it is reset before each level, so numbering restarts
            // at 1 for every level.
            var max = 1;
            if (mainNodes != null)
            {
                // The main row is a root (empty-Guid ParentId). Both BindingNodeId and
                // TemplateNodeId hold the node's Id, which is how children find it.
                var main = new DbProjectArchitectureCatalog()
                {
                    Id = Guid.NewGuid().ToString(),
                    NodeId = Guid.NewGuid().ToString(),
                    ParentId = Guid.Empty.ToString(),
                    NodeName = mainNodes.NodeName,
                    OrderId = max,
                    ProjectId = mainNodes.ProjectId,
                    StructId = string.Empty,
                    BindingNodeId = mainNodes.Id,
                    TemplateNodeId = mainNodes.Id,
                    TemplatePackId = mainNodes.PackId,
                    TypeId = mainNodes.TypeId
                };
                max++;
                _listcatalogs.Add(main);
            }
            // Unit order runs across all units, not per parent: two units under the main row get 1
            // and 2.
            max = 1;

            //----------------------添加5E的目录---------
            foreach (var item in projectProNodes)
            {
                // A parent catalog row is found only if it is already in _listcatalogs. This is
                // why the main row is added first, then units, then sub-units.
                var proNode = project.NodesMge.Entities.FirstOrDefault(m => m.NodeId == item.ParentId);
                var BindingNodeId = proNode == null ? null : proNode.Id;
                var parentId = _listcatalogs.Where(m => m.BindingNodeId == BindingNodeId).Select(m => m.NodeId).SingleOrDefault();
                // Units whose parent node has no catalog row are skipped.
                if (string.IsNullOrEmpty(parentId)) continue;
                DbProjectArchitectureCatalog project1 = new DbProjectArchitectureCatalog()
                {
                    Id = Guid.NewGuid().ToString(),
                    NodeId = Guid.NewGuid().ToString(),
                    ParentId = parentId,
                    NodeName = item.NodeName,
                    OrderId = max,
                    ProjectId = item.ProjectId,
                    StructId = string.Empty,
                    TemplateNodeId = item.Id,
                    TemplatePackId = item.PackId,
                    BindingNodeId = item.Id,
                    TypeId = item.TypeId
                };
                max++;
                _listcatalogs.Add(project1);
            }

            //添加5E下的Count辅助工程
            max = 1;
            //添加一个辅助工程目录
            foreach (var item in counterProNodes)
            {
                // Sub-units find their unit row through the unit's node Id, which the loop above
                // stored as BindingNodeId.
                var proNode = project.NodesMge.Entities.FirstOrDefault(m => m.NodeId == item.ParentId);
                var BindingNodeId = proNode == null ? null : proNode.Id;
                var parentId = _listcatalogs.Where(m => m.BindingNodeId == BindingNodeId).Select(m => m.NodeId).SingleOrDefault();
                // Sub-units whose parent unit was skipped or is missing are also skipped.
                if (string.IsNullOrEmpty(parentId)) continue;
                DbProjectArchitectureCatalog counter = new DbProjectArchitectureCatalog()
                {
                    Id = Guid.NewGuid().ToString(),
                    NodeId = Guid.NewGuid().ToString(),
                    ParentId = parentId,
                    NodeName = item.NodeName,
                    OrderId = max,
                    ProjectId = item.ProjectId,
                    StructId = string.Empty,
                    TemplateNodeId = item.Id,
                    TemplatePackId = item.PackId,
                    BindingNodeId = item.Id,
                    TypeId = item.TypeId
                };
                // Sub-unit order is numbered across all sub-units, not per unit.
                max++;
                _listcatalogs.Add(counter);

            }
            //-------------------------------------添加一个5E下-------------------------

            //查找目录中5E的目录
            var listTypeOneitem = GetCatalogByTypeId(1, listTempCatalog);
            // Called only after all project, unit and sub-unit rows have been added, because it
            // searches _listcatalogs for them.
            var parentId1 = GetSubParentId();
            _listcatalogs.AddRange(ConvertArchitectureCatalog(listTypeOneitem, parentId1, projectId));
            //查找目录中初始化数据不为5E的目录

            var listOtheritem = listTempCatalog.Where(m => m.TypeId != 1).ToList();
            // The remaining template rows keep their template ParentId. This works because
            // ConvertArchitectureCatalog copies each template NodeId unchanged, so links between
            // template rows stay valid.
            _listcatalogs.AddRange(ConvertArchitectureCatalog(listOtheritem, null, projectId));
            // All catalog rows, both node-based and template-based, are saved in one batch.
            int page = project.ArchitectureCatalogMge.AddRange(_listcatalogs.ToArray());
            _listcatalogsParts = new List<DbProjectArchitectureParts>();
            //查找所有的part列表节点
            foreach (var parts in listParts)
            {
                // A part points to a template row by that row's Id. The Id is turned into the
                // row's NodeId, and then into the Id of the project row with the same NodeId.
                // Example: template row Id T1 with NodeId N1 maps to project row P1 with NodeId
                // N1, so ArchitectureId becomes P1. With no match it is null.
                var tmparchitectureId = listTempCatalog.Where(r => r.Id == parts.ArchitectureId).Select(m => m.NodeId).SingleOrDefault();
                var architectureId = _listcatalogs.Where(r => r.NodeId == tmparchitectureId).Select(m => m.Id).SingleOrDefault();
                var newParts = new DbProjectArchitectureParts()
                {
                    Capacity = parts.Capacity,
                    CapacityNote = parts.CapacityNote,
                    OrderId = parts.OrderId,
                    PartName = parts.PartName,
                    Id = Guid.NewGuid().ToString(),
                    ArchitectureId = architectureId,

                };
                _listcatalogsParts.Add(newParts);

            }
            // The parts are saved in one batch after the catalog rows they refer to.
            project.ArchitecturePartsMge.AddRange(_listcatalogsParts.ToArray());
        }

        /// <summary>
        /// 目录模板导入进来
        /// </summary>
        /// <param name="listTemp"></param>
        /// <returns></returns>
        private List<DbProjectArchitectureCatalog> ConvertArchitectureCatalog(List<DbTemplateArchitectureCatalog> listTemp, string parentId, string projectId)
        {
            // Copies template rows into new project rows: a new Id, while NodeId and StructId stay
            // as they are.
            var listNew = new List<DbProjectArchitectureCatalog>();
            foreach (var item in listTemp)
            {
                // Template types 1 to 4 map to the four section types; any other value falls back
                // to SectionClassify.
                int typeIdTmp = (int)TreeNodeType.SectionClassify;
                switch (item.TypeId)
                {
                    case 1: typeIdTmp = (int)TreeNodeType.SectionClassify; break;
                    case 2: typeIdTmp = (int)TreeNodeType.SubSectionClassify; break;
                    case 3: typeIdTmp = (int)TreeNodeType.Subentry; break;
                    case 4: typeIdTmp = (int)TreeNodeType.ParSubentry; break;
                }
                // A non-null parentId overrides the template parent, which places type-1 rows
                // under GetSubParentId's node. TemplateNodeId takes the template's BindingNodeId,
                // and BindingNodeId takes the template row's Id.
                DbProjectArchitectureCatalog pmsocatalog = new DbProjectArchitectureCatalog()
                {
                    Id = Guid.NewGuid().ToString(),
                    NodeId = item.NodeId,
                    ParentId = parentId == null ? item.ParentId : parentId,
                    NodeName = item.NodeName,
                    OrderId = item.OrderId,
                    ProjectId = projectId,
                    StructId = item.StructId,
                    TemplateNodeId = item.BindingNodeId,
                    BindingNodeId = item.Id,
                    TemplatePackId = item.TemplatePackId,
                    TypeId = typeIdTmp
                };
                listNew.Add(pmsocatalog);
            }
            return listNew;
        }

        /// <summary>
        /// 根据typeid获取内容
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="listTempCatalog"></param>
        /// <returns></returns>
        private List<DbTemplateArchitectureCatalog> GetCatalogByTypeId(int typeId, List<DbTemplateArchitectureCatalog> listTempCatalog)
        {
            // Returns a new filtered list; the template list passed in is not changed.
            return listTempCatalog.Where(m => m.TypeId == typeId).ToList();
        }

        /// <summary>
        /// 工程模板生成项目文件
        /// 将与模板相关的部件信息和一体化(构件)项目下的部件信息转移到项目中(等同于主工程)
        /// 所有类型都是主工程（【分部分项】、【量价费】、【表格编制】、【报表编制】、【工料机汇总】、【打印预览】输输入的任一内容都写在主工程的对应部分内）
        /// </summary>
        /// <param name="project"></param>
        /// <param name="templateMge"></param>
        public void CreateCellByArchiteture(IProjectMge project, ITemplateMge templateMge)
        {
        
        }

    }
}
