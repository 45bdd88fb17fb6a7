/*
 * Creates project subtrees under a parent project in the project database, either from scratch or
 * by copying an existing project. For each requested name it builds a DbProjectProjectTree row. It
 * clones info-store rows with fresh ids: from the system store for new projects, from the source
 * project for copies. It then builds root nodes for the new trees and writes everything inside one
 * _projectMge transaction. Copies also clone the source's nodes and data rows under every new root
 * and queue the matching data files on a FileCopier. The two public entry points choose between
 * new and copy by DataSourceType, and pair Project2020 with Cld or Project1410 with Project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.XtraPrinting.Native;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.Bussiness.CldProjectMan
{
    internal class CldProjectOperation
    {
        /// <summary>
        /// Text that joins several node ids inside a binding node's BindingNode value; the copy
        /// pass splits on it so each id can be remapped.
        /// </summary>
        private const string BindingNodeSeparator = "<separator>";

        /// <summary>
        /// Every read, insert and transaction in this class goes through this manager.
        /// CopyProjectTree returns false up front when it is null.
        /// </summary>
        private readonly IProjectMge _projectMge;

        public CldProjectOperation(IProjectMge projectMge)
        {
            _projectMge = projectMge;
        }

        /// <summary>
        /// 创建info节点
        /// </summary>
        /// <param name="projects"></param>
        /// <returns></returns>
        private  List<DbProjectNodes> CreateProjectNodes(IEnumerable<DbProjectProjectTree>  projects)
        {
            // The null-conditional yields null when ProjectOpetation is null. Callers call ToArray
            // on the result inside their try blocks, so that case ends in their catch and
            // rollback.
            return  ProjectService.Instance.ProjectOpetation?.CreateProjectNodes(projects);
        }

        /// <summary>
        /// 创建infostore
        /// </summary>
        /// <param name="infoStores"></param>
        private List<DbProjectInfoStore> CreateProjectInfoStore(List<DbSystemInfoStore> infoStores, DbProjectInfoStore parentInfoStoreRoot, DbProjectProjectTree tree, GridStyle gridStyle, ref int maxOrderId)
        {
            // Converts system info-store rows to the project entity type, then hands off to the
            // overload below, which does all re-keying.
            var newInfoStores = AutoMapper.Mapper.Map<List<DbSystemInfoStore>, List<DbProjectInfoStore>>(infoStores);
            return CreateProjectInfoStore(newInfoStores, parentInfoStoreRoot, tree, gridStyle, ref maxOrderId);
        }

        /// <summary>
        /// 创建infostore
        /// </summary>
        /// <param name="infoStores"></param>
        private List<DbProjectInfoStore> CreateProjectInfoStore(List<DbProjectInfoStore> infoStores, DbProjectInfoStore parentInfoStoreRoot, DbProjectProjectTree tree, GridStyle gridStyle, ref int maxOrderId)
        {
            // A local copy is needed because a ref parameter cannot be used inside the lambdas
            // below. The final value is written back to maxOrderId at the end.
            var maxInfoStoreOrderId = maxOrderId;
            // Works on a deep copy so the caller's list stays untouched. AddNewProjectTree and
            // CopyProjectTree reuse the same list for every new project, so each project must get
            // its own rows.
            var newInfoStores = DeepCopier.Copier.Copy(infoStores);
            // Maps each row's old NodeId to its new NodeId. The ParentId values of child rows are
            // rewired through it afterwards.
            var nodeIdMappe = new Dictionary<string, string>();

            // Root-level rows (All, Project2020 or Project1410) become this project's entry under
            // parentInfoStoreRoot. They take the target gridStyle, the project name, a new id and
            // consecutive OrderIds. Example: maxOrderId 5 and two such rows give OrderIds 5 and 6,
            // and the caller gets 7 back.
            newInfoStores.Where(m => m.GridStyle == (short)GridStyle.All || m.GridStyle == (short)GridStyle.Project2020 || 
            m.GridStyle == (short)GridStyle.Project1410).ForEach(n =>
            {
                var oldId = n.NodeId;
                n.GridStyle = (short)gridStyle;
                n.NodeName = tree.ProjectName;
                n.Id = Guid.NewGuid().ToString();
                n.NodeId = n.Id;
                n.ParentId = parentInfoStoreRoot.NodeId;
                n.OrderId = maxInfoStoreOrderId++;
                // Dictionary.Add throws on a duplicate old NodeId; the exception reaches the
                // caller's catch and rolls back.
                nodeIdMappe.Add(oldId, n.NodeId);
            });

            // Rows that carried the Project style are relabelled ProjectInstance for the new
            // project.
            newInfoStores.Where(m => m.GridStyle == (short)GridStyle.Project).ForEach(n =>
            {
                n.GridStyle = (short)GridStyle.ProjectInstance;
            });

            // Directory rows get the name that matches the target style and store the project name
            // in Content. For any other gridStyle only Content changes.
            newInfoStores.Where(m => m.NodeName == "项目目录" || m.NodeName == "智联项目目录" || m.NodeName == "智联平台1410项目目录").ForEach(n =>
            {
                if (gridStyle == GridStyle.Project1410)
                {
                    n.NodeName = "智联平台1410项目目录";
                }
                else if (gridStyle == GridStyle.Project2020)
                {
                    n.NodeName = "智联项目目录";
                }

                n.Content = tree.ProjectName;
            });

            // The return inside the lambda only ends the current row's iteration, so the 2020
            // branch is skipped for 1410.
            newInfoStores.Where(m => m.NodeName == "智联项目与厂区关联" || m.NodeName == "智联平台1410项目与厂区关联").ForEach(n =>
            {
                if (gridStyle == GridStyle.Project1410)
                {
                    n.NodeName = "智联平台1410项目与厂区关联";
                    return;
                }

                if (gridStyle == GridStyle.Project2020)
                {
                    n.NodeName = "智联项目与厂区关联";
                }
            });
            //维持 不改变一级节点的 gridstyle
            newInfoStores.Where(m => m.GridStyle != (int) gridStyle ).ForEach(x =>
            {
                var oldId = x.NodeId;
                x.Id = Guid.NewGuid().ToString();
                x.NodeId = x.Id;
                nodeIdMappe.Add(oldId, x.NodeId);
            });
            

            // Stamps every row with the new project id and a level taken from the tree's TypeId.
            // Non-root rows then have their ParentId rewritten through the map. A ParentId that is
            // missing from the map throws KeyNotFoundException.
            newInfoStores.ForEach(x =>
            {
                x.ProjectId = tree.Id;
                if (tree.TypeId == (short) InfoStoreLevel.Project)
                {
                    x.NLevel = (short) InfoStoreLevel.Project;
                }
                else if (tree.TypeId == (short) InfoStoreLevel.Cld)
                {
                    x.NLevel = (short) InfoStoreLevel.Cld;
                }

                if (x.GridStyle != (int)GridStyle.All && x.GridStyle != (int)GridStyle.Project2020 && x.GridStyle != (int)GridStyle.Project1410)
                {
                    x.ParentId = nodeIdMappe[x.ParentId];
                }
            });

            nodeIdMappe.Clear();
            // Returns the next free OrderId so the next project in the caller's loop continues the
            // numbering.
            maxOrderId = maxInfoStoreOrderId;
            // Row pruning happens last, after all ids have been rewired, so removal works on the
            // new NodeIds.
            RemoveProjectType(newInfoStores);
            return newInfoStores;
        }

        /// <summary>
        /// 移除公共目录/项目类型子节点
        /// </summary>
        /// <param name="projectInfoStores"></param>
        private void RemoveProjectType(List<DbProjectInfoStore> projectInfoStores)
        {
            // Only the first ScoreLevelChanges row and its direct children are dropped; rows
            // further down keep their place in the list.
            var projectTypeNode =
                projectInfoStores.FirstOrDefault(i => i.GridStyle == (int) GridStyle.ScoreLevelChanges);
            if (projectTypeNode != null)
            {
                projectInfoStores.Remove(projectTypeNode);
                projectInfoStores.RemoveAll(x => x.ParentId == projectTypeNode.NodeId);
            }
        }

        /// <summary>
        /// 添加智联项目树
        /// </summary>
        /// <param name="newProjects">新的项目</param>
        /// <param name="parentProject">父节点</param>
        /// <param name="gridStyle"></param>
        /// <param name="infoStoreLevel"></param>
        /// <returns></returns>
        private List<DbProjectProjectTree>  AddNewProjectTree(List<string> newProjects, ProjectTreeModel parentProject, GridStyle gridStyle,
            InfoStoreLevel infoStoreLevel)
        {
            // One transaction covers trees, info stores, nodes and the order update. Any exception
            // rolls it back, is logged, and makes the method return null, which the wrappers turn
            // into false.
            _projectMge.BeginTransation();
            try
            {
                var projectInfoStoreMge = _projectMge.InfoStoreMge;
                // Finds the parent project's root info-store row. Every new project's root rows
                // are hung under it. If it is missing, the throw ends in the catch and the method
                // returns null.
                var infoStoreRoot = projectInfoStoreMge.Get(i => ((i.GridStyle == (int)GridStyle.All ||  i.GridStyle == (int)GridStyle.Project1410 || i.GridStyle == (int)GridStyle.Project2020) && i.ProjectId == parentProject.Id)).FirstOrDefault();
                if (infoStoreRoot == null)
                {
                    throw new ArgumentOutOfRangeException($"项目: {parentProject.Id} 根目录没找到");
                }

                var systemInfoStoreMge = SystemDbContextFactory.Instance.InfoStoreMge;
                // Loads every system info-store row once; each new project gets its own clone of
                // this set.
                var infoStores = systemInfoStoreMge.Get(i => true).ToList();

                var projects = new List<DbProjectInfoStore>();
                // New trees continue after the current highest OrderId under the parent node.
                // Example: a maximum of 3 gives the new projects 4, 5 and so on.
                var projectsCount = _projectMge.NodesMge.GetMaxOrderId(parentProject.NodeId)+1;
                var infoStoreCount = _projectMge.InfoStoreMge.GetMaxOrderId(infoStoreRoot.NodeId)+1; 
                var trees = new List<DbProjectProjectTree>();

                foreach (var newProject in newProjects)
                {
                    // Each tree starts as a mapped copy of the parent model. Then its type,
                    // parent, order, ids and name are overwritten, and NodeId is set equal to Id.
                    var tree = AutoMapper.Mapper.Map<ProjectTreeModel, DbProjectProjectTree>(parentProject);
                    tree.TypeId = (short)infoStoreLevel;
                    tree.ParentId = parentProject.Id;
                    tree.OrderId = projectsCount++;
                    tree.Id = Guid.NewGuid().ToString();
                    tree.NodeId = tree.Id;
                    tree.ProjectName = newProject;
                    trees.Add(tree);
                    // infoStoreCount is passed by ref so the root rows of successive projects keep
                    // consecutive OrderIds under infoStoreRoot.
                    projects.AddRange(CreateProjectInfoStore(infoStores, infoStoreRoot, tree, gridStyle, ref infoStoreCount));
                }

                var projectNodes = CreateProjectNodes(trees);

                // Trees, info stores and nodes are inserted before UpdateNodeOrder, because that
                // method reads each root's children back through NodesMge.
                _projectMge.ProjectTreeMge.AddRange(trees.ToArray());
                _projectMge.InfoStoreMge.AddRange(projects.ToArray());
                _projectMge.NodesMge.AddRange(projectNodes.ToArray());
                UpdateNodeOrder(projectNodes);

                _projectMge.Commit();
                return trees;
            }
            catch (Exception e)
            {
                _projectMge.RollBack();
                Core.Log.PmLogFactory.Instance.Fatal(e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// 更新属性项OrderId
        /// </summary>
        /// <param name="roots"></param>
        private void UpdateNodeOrder(List<DbProjectNodes> roots)
        {
            // For each root, loads its children, sorts them with ProjectNodeComparer and rewrites
            // their OrderIds as 1, 2, 3… Example: children with OrderIds 7, 2 and a filtered type
            // end up as 1 (was 2), 2 (was 7), 3 (filtered).
            roots.ForEach(x =>
            {
                var children = _projectMge.NodesMge.GetChildNodes(x.NodeId).ToList();
                children.Sort(new ProjectNodeComparer());
                var orderid = 1;
                children.ForEach(m => _projectMge.UpdateProjectNodeOrderId(m.Id, orderid++));
            });
        }

        /// <summary>
        /// 从指定项目拷贝模型
        /// </summary>
        /// <param name="source">来源项目树</param>
        /// <param name="roots"></param>
        /// <returns></returns>
        private bool CopyNodeAndDatasFromProject(ProjectTreeModel source, List<DbProjectNodes> roots, FileCopier copier)
        {
            // Loads all nodes and data rows of the source project once. Each new root receives its
            // own deep copy of them.
            var nodes = _projectMge.NodesMge.Get(i => i.ProjectId == source.Id).ToList();
            var datas = _projectMge.GetDatasByProjectId(source.Id);

            var copies = new List<DbProjectNodes>();
            var copyDatas = new List<DbProjectDatas>();

            // The source root is the first node of a product-folder type. The source's direct
            // children of it are re-parented to each new root, and the root itself is not copied.
            var root = nodes.FirstOrDefault(x => x.TypeId == (int)TreeNodeType.CldProjectProductFolder || x.TypeId == (int)TreeNodeType.FolderProject || x.TypeId == (int)TreeNodeType.Cld3DProjectProductFolder);
            var nodeIdMappe = new Dictionary<string, string>();
            var nodeNodeIdMappe = new Dictionary<string, string>();
            var dataIdMappe = new Dictionary<string, string>();
            // These fixed folder nodes are taken out of the copy set along with the root, so they
            // are not duplicated under the new roots.
            var cldproductFolder = nodes.Where(x => x.TypeId == (int)TreeNodeType.CldProductFolder ||
                                                    x.TypeId == (int)TreeNodeType.CldStationFolder ||
                                                    x.TypeId == (int)TreeNodeType.CldLineFolder ||
                                                    x.TypeId == (int)TreeNodeType.CldPlantFolder ||
                                                    x.TypeId == (int)TreeNodeType.CldProcessFolder ||
                                                    x.TypeId == (int)TreeNodeType.CldWeldingFolder ||
                                                    x.TypeId == (int)TreeNodeType.CldWheelFolder ||
                                                    x.TypeId == (int)TreeNodeType.CldWeldingGunFolder ||
                                                    x.TypeId == (int)TreeNodeType.CldRobotFolder ||
                                                    x.TypeId == (int)TreeNodeType.CldMachineFolder ||
                                                    x.TypeId == (int)TreeNodeType.CldLayoutFolder ||
                                                    x.TypeId == (int)TreeNodeType.CldModelFolder)?.ToList();
            // A source without a root node throws. The wrapper logs the exception, rolls back the
            // file task and returns false.
            if (root == null)
            {
                throw new KeyNotFoundException($"指定项目根节点找不到 sourceId:{source.Id}");
            }

            nodes.Remove(root);
            if (cldproductFolder != null)
            {
                foreach (var t in cldproductFolder)
                {
                    nodes.Remove(t);
                }
            }

            // Each new root gets a fresh deep copy of the remaining nodes. The three maps are
            // cleared so ids from one root never leak into the next.
            foreach (var items in roots)
            {
                nodeNodeIdMappe.Clear();
                nodeIdMappe.Clear();
                dataIdMappe.Clear();
                var copyItems = DeepCopier.Copier.Copy(nodes);
                // This runs before ids are re-keyed, so it matches on the source root's old
                // NodeId.
                copyItems.Where(x => x.ParentId == root.NodeId).ForEach(m => { m.ParentId = items.NodeId; });
                copyItems.ForEach(x =>
                {
                    // The new id comes from Functions.GetNodeId using the node type, a key and the
                    // target project. For the listed folder and file types the key is built from
                    // the current ParentId and TemplateId. Example: ParentId "P" and TemplateId
                    // "T" give "P_T", and an empty TemplateId gives "P".
                    var oid = x.TemplateId;
                    if (x.TypeId == (int) TreeNodeType.FolderInfoStore ||
                        x.TypeId == (int) TreeNodeType.ModelFolder || 
                        x.TypeId == (int)TreeNodeType.LayoutFileFolder || 
                        x.TypeId == (int)TreeNodeType.WeldingFile || 
                        x.TypeId == (int)TreeNodeType.WheelFile || 
                        x.TypeId == (int)TreeNodeType.WeldingGun || 
                        x.TypeId == (int)TreeNodeType.RobotFile
                        )
                    {
                        if (!string.IsNullOrEmpty(x.TemplateId))
                        {
                            oid = $"{x.ParentId}_{x.TemplateId}";
                        }
                        else
                        {
                            oid = $"{x.ParentId}";
                        }
                    }
                    var newId = Functions.GetNodeId(x.TypeId, oid, items.ProjectId);
                    // nodeIdMappe maps old Id to new Id and is used later for data rows.
                    // nodeNodeIdMappe maps old NodeId to the same new Id, so NodeId ends up equal
                    // to Id. A repeated key throws.
                    nodeIdMappe.Add(x.Id, newId);

                    x.ProjectId = items.ProjectId;
                    x.Id = nodeIdMappe[x.Id];
                    nodeNodeIdMappe.Add(x.NodeId, x.Id);
                    x.NodeId = nodeNodeIdMappe[x.NodeId];
                });
                // Parents are remapped in a second pass, because a child may come before its
                // parent in the list and the parent's new id would not yet be known.
                copyItems.ForEach(x =>
                {
                    // Parents that are not in the map keep their value. This includes children of
                    // the new root, which were already set above.
                    if (nodeNodeIdMappe.ContainsKey(x.ParentId))
                    {
                        x.ParentId = nodeNodeIdMappe[x.ParentId];
                    }

                    if (x.TypeId == (int)TreeNodeType.BindingProduct ||
                        x.TypeId == (int)TreeNodeType.BindingModel ||
                        x.TypeId == (int)TreeNodeType.BindingLayout)
                    {
                        // For binding nodes, BindingNode holds NodeIds joined by the separator.
                        // Each id that was copied is replaced inside the whole string with its new
                        // id, and ids that are not found stay as they are.
                        if (!string.IsNullOrEmpty(x.BindingNode))
                        {
                            var bindingIds = Functions.SplitString(x.BindingNode, BindingNodeSeparator);
                            for (var index = 0; index < bindingIds.Count; index++)
                            {
                                if (nodeNodeIdMappe.ContainsKey(bindingIds[index]))
                                {
                                    x.BindingNode = x.BindingNode.Replace(bindingIds[index], nodeNodeIdMappe[bindingIds[index]]);
                                }
                            }
                        }
                    }
                });
                copies.AddRange(copyItems);

                List<string> nodeIdList = new List<string>();
                foreach (var node in copies)
                {
                    if (!nodeIdList.Contains(node.Id))
                    {
                        nodeIdList.Add(node.Id);
                    }
                }
                // Data rows are cloned per root. Each clone gets a new Guid id, a CellPath derived
                // from that id, fresh timestamps and the new Id of its node. A data row whose
                // NodeId is not among the copied nodes' old Ids throws KeyNotFoundException.
                var copyDatasTemp = DeepCopier.Copier.Copy(datas);
                copyDatasTemp.ForEach(x =>
                {
                    dataIdMappe.Add(x.Id,Guid.NewGuid().ToString());
                    x.Id = dataIdMappe[x.Id];
                    var oldPath = x.CellPath;
                    x.CellPath = ProjectOper.CreateProjectDataPath(x.Id);
                    x.CreatedTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    x.ModifyTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    x.NodeId = nodeIdMappe[x.NodeId];
                    copyDatas.Add(x);
                    // STEP and COPY19 are added only when the bit is not already set, so the
                    // addition cannot carry into other flags. Example: 0 becomes STEP, while a
                    // value that already contains STEP is unchanged.
                    if ((x.DataUpdateType & (int)DataUpdateType.STEP) != (int)DataUpdateType.STEP)
                    {
                        x.DataUpdateType += (int)DataUpdateType.STEP;
                    }

                    if ((x.DataUpdateType & (int)DataUpdateType.COPY19) != (int)DataUpdateType.COPY19)
                    {
                        x.DataUpdateType += (int)DataUpdateType.COPY19;
                    }
                    // Queues a copy of the data file from the old CellPath to the new one, both
                    // resolved against the project database file. It runs when the caller commits
                    // the FileCopier.
                    copier.PostOne(ProjectOper.GetDataPath(_projectMge.DbFile, oldPath), ProjectOper.GetDataPath(_projectMge.DbFile, x.CellPath), FileCopyOperation.Copy);
                });
                
            }

            // Nodes and data rows for all roots are inserted in one batch after the loop. Reaching
            // here returns true, and failures arrive as exceptions instead.
            _projectMge.NodesMge.AddRange(copies.ToArray());
            _projectMge.DatasMge.AddRange(copyDatas.ToArray());
            return true;
        }

        /// <summary>
        /// 从指定项目拷贝模型
        /// </summary>
        /// <param name="source">来源项目树</param>
        /// <param name="roots"></param>
        /// <returns></returns>
        private bool CopyNodeAndDatasFromProject(ProjectTreeModel source, List<DbProjectNodes> roots)
        {
            // Wraps the copy in a file task. Queued file copies are committed only when the copy
            // returns true; a false result or an exception rolls them back, and an exception also
            // makes this return false. This commit happens inside CopyProjectTree's still-open
            // database transaction.
            var copier = new FileCopier();
            copier.BeginTask();
            try
            {
                var isCopy = CopyNodeAndDatasFromProject(source, roots, copier);
                if (isCopy)
                {
                    copier.Commit();
                }
                else
                {
                    copier.RollBack();
                }
                return isCopy;
                
            }
            catch (Exception e)
            {
                Core.Log.PmLogFactory.Instance.Fatal(e.Message, e);
                copier.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Same flow as AddNewProjectTree, but the info-store rows come from the source project,
        /// and that project's nodes and data are cloned under each new root.
        /// </summary>
        private bool CopyProjectTree(List<string> newProjects, ProjectTreeModel parentProject, ProjectTreeModel source, GridStyle gridStyle,
            InfoStoreLevel infoStoreLevel)

        {
            if (_projectMge == null)
            {
                return false;
            }

            _projectMge.BeginTransation();
            try
            {
                var projectInfoStoreMge = _projectMge.InfoStoreMge;
                var infoStoreRoot = projectInfoStoreMge.Get(i => ((i.GridStyle == (int)GridStyle.All || i.GridStyle == (int)GridStyle.Project1410 || i.GridStyle == (int)GridStyle.Project2020) && i.ProjectId == parentProject.Id))?.FirstOrDefault();
                if (infoStoreRoot == null)
                {
                    throw new ArgumentOutOfRangeException($"项目: {parentProject.Id} 根目录没找到");
                }



                // Uses the source project's own info-store rows as the template instead of the
                // system store.
                var infoStores = projectInfoStoreMge.Get(i => i.ProjectId == source.Id).ToList();
                var projects = new List<DbProjectInfoStore>();

                var projectsCount = _projectMge.NodesMge.GetMaxOrderId(parentProject.NodeId)+1;
                var infoStoreCount = _projectMge.InfoStoreMge.GetMaxOrderId(infoStoreRoot.NodeId)+1;

                var trees = new List<DbProjectProjectTree>();
                foreach (var newProject in newProjects)
                {
                    var tree = AutoMapper.Mapper.Map<ProjectTreeModel, DbProjectProjectTree>(parentProject);
                    tree.TypeId = (short)infoStoreLevel;
                    tree.ParentId = parentProject.Id;
                    tree.OrderId = projectsCount++;
                    tree.Id = Guid.NewGuid().ToString();
                    tree.NodeId = tree.Id;
                    tree.ProjectName = newProject;
                    trees.Add(tree);
                    projects.AddRange(CreateProjectInfoStore(infoStores, infoStoreRoot, tree, gridStyle, ref infoStoreCount));
                }

                var projectNodes = CreateProjectNodes(trees);

                _projectMge.ProjectTreeMge.AddRange(trees.ToArray());
                _projectMge.InfoStoreMge.AddRange(projects.ToArray());
                _projectMge.NodesMge.AddRange(projectNodes.ToArray());
                // A failed copy is turned into an exception so the catch below rolls back the
                // database transaction.
                if (!CopyNodeAndDatasFromProject(source, projectNodes))
                {
                    throw new Exception($"从指定模型拷贝模型失败，sourceId: {source.Id}");
                }
                // Ordering runs after the copied nodes are inserted, so their OrderIds are
                // renumbered together with the roots' other children.
                UpdateNodeOrder(projectNodes);

                _projectMge.Commit();
                return true;
            }
            catch (Exception e)
            {
                _projectMge.RollBack();
                Core.Log.PmLogFactory.Instance.Fatal(e.Message, e);
                return false;
            }
        }

        /// <summary>
        /// 添加智联项目树, 用户第一次创建
        /// </summary>
        /// <param name="newProjects">新的项目</param>
        /// <param name="parentProject">父节点</param>
        /// <returns></returns>
        private bool AddNewCldProject(List<string> newProjects, ProjectTreeModel parentProject)
        {
            // New Cld projects use the Project2020 style and the Cld level; a null result from
            // AddNewProjectTree means failure.
            return AddNewProjectTree(newProjects, parentProject, GridStyle.Project2020, InfoStoreLevel.Cld) != null;
        }

        /// <summary>
        /// 添加智联项目树, 用户第一次创建1410
        /// </summary>
        /// <param name="newProjects">新的项目</param>
        /// <param name="parentProject">父节点</param>
        /// <returns></returns>
        private bool AddNewProject(List<string> newProjects, ProjectTreeModel parentProject)
        {
            // New projects of this kind use the Project1410 style and the Project level.
            return AddNewProjectTree(newProjects, parentProject, GridStyle.Project1410, InfoStoreLevel.Project) != null;
        } 

       

        /// <summary>
        /// 拷贝智联项目
        /// </summary>
        /// <param name="newProjects"></param>
        /// <param name="parentProject"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        private bool CopyCldProject(List<string> newProjects, ProjectTreeModel parentProject, ProjectTreeModel source)
        {
            // Copies into the Project2020 style at the Cld level.
            return CopyProjectTree(newProjects, parentProject, source, GridStyle.Project2020, InfoStoreLevel.Cld);
        }

        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="newProjects"></param>
        /// <param name="parentProject"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        private bool CopyProject(List<string> newProjects, ProjectTreeModel parentProject, ProjectTreeModel source) 
        {
            // Copies into the Project1410 style at the Project level.
            return CopyProjectTree(newProjects, parentProject, source, GridStyle.Project1410, InfoStoreLevel.Project);
        }

        /// <summary>
        /// 添加智联项目树
        /// </summary>
        /// <param name="newProjects">新的项目</param>
        /// <param name="parentProject">父节点</param>
        /// <param name="source"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool AddCldProjectTree(List<string> newProjects, ProjectTreeModel parentProject,
            ProjectTreeModel source, DataSourceType type)
        {
            // All three copy sources take the same path and need a non-null source. Any other
            // value throws ArgumentOutOfRangeException instead of returning false.
            switch (type)
            {
                case DataSourceType.New:
                    return AddNewCldProject(newProjects, parentProject);
                case DataSourceType.BasePathCopy:
                case DataSourceType.TmplatePathCopy:
                case DataSourceType.OtherProjectCopy:
                    return CopyCldProject(newProjects, parentProject, source);
                default:
                    throw new ArgumentOutOfRangeException("未知数据来源", type, null);
            }
        }

        /// <summary>
        /// 添加智联项目树
        /// </summary>
        /// <param name="newProjects">新的项目</param>
        /// <param name="parentProject">父节点</param>
        /// <param name="source"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool AddProjectTree(List<string> newProjects, ProjectTreeModel parentProject,
            ProjectTreeModel source, DataSourceType type)
        {
            // Same dispatch as AddCldProjectTree, routed to the Project1410 variants.
            switch (type)
            {
                case DataSourceType.New:
                    return AddNewProject(newProjects, parentProject);
                case DataSourceType.BasePathCopy:
                case DataSourceType.TmplatePathCopy:
                case DataSourceType.OtherProjectCopy:
                    return CopyProject(newProjects, parentProject, source);
                default:
                    throw new ArgumentOutOfRangeException("未知数据来源", type, null);
            }
        }

        /// <summary>
        /// 属性节点排序
        /// </summary>
        private class ProjectNodeComparer : IComparer<DbProjectNodes>
        {
            /// <summary>
            /// Nodes whose TypeId is in ProjectNodeFilter sort after all other nodes. Within each
            /// group, nodes are ordered by OrderId. A null argument throws ArgumentException.
            /// </summary>
            public int Compare(DbProjectNodes x, DbProjectNodes y)
            {
                if (x != null && y != null)
                {
                    if (VeldeVo.ZL.Entity.Constant.Variable.ProjectNodeFilter.Contains(x.TypeId) && !VeldeVo.ZL.Entity.Constant.Variable.ProjectNodeFilter.Contains(y.TypeId))
                    {
                        return 1;
                    }
                    else if (!VeldeVo.ZL.Entity.Constant.Variable.ProjectNodeFilter.Contains(x.TypeId) && VeldeVo.ZL.Entity.Constant.Variable.ProjectNodeFilter.Contains(y.TypeId))
                    {
                        return -1;
                    }

                    return x.OrderId.CompareTo(y.OrderId);
                }
                else
                {
                    throw new ArgumentException();
                }
            }
        }
    }
}
