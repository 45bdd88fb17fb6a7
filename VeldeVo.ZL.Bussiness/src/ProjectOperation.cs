/*
 * ProjectOperation links one project database, reached through IProjectMge, to a DevExpress tree
 * list wrapped in INodeTree. OpenProject creates and opens the database context, clears the
 * project's temp data folder and registers this instance with ProjectService. LoadProjectTree then
 * fills and expands the tree, and UnloadProject sends a dispose message, turns off lock and
 * project authority, empties the tree and disposes the database. CreateProjectNodes turns project
 * tree rows into node rows, resolving each parent and order id, and the static CreateProject lays
 * out a new database file and its folders. Most members need _projectMge set first, by a
 * constructor or OpenProject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AutoMapper;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Bussiness.TreeListBestFit;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.UserConfig;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.Bussiness
{
    public partial class ProjectOperation : IDisposable
    {
        /// <summary>
        /// Null until a constructor or OpenProject sets it, and set back to null by UnloadProject;
        /// Opened() checks for that null state.
        /// </summary>
        private IProjectMge _projectMge;
        private INodeTree<ProjectTreeNode> _projectTree; //项目目录树
        private List<NodeStateInfo> _projectTreeNodeState = new List<NodeStateInfo>();//项目树方法保存状态
        /// <summary>
        /// OpenProject resets this to true each time a project is opened.
        /// </summary>
        public bool IsFirstTemplatefocuseRowEvent = true;//模板树是否是第一次选中

        /// <summary>
        /// Static, so every instance shares it. Only LoadProjectTree sets it, and only around
        /// LoadTree when isCreatedProject is false.
        /// </summary>
        private static bool _excuteing;

        /// <summary>
        /// 项目目录树
        /// </summary>
        public INodeTree<ProjectTreeNode> ProjectTree { get => _projectTree; set => _projectTree = value; }
        /// <summary>
        /// 项目数据管理对象
        /// </summary>
        public IProjectMge ProjectMge => _projectMge;

        /// <summary>
        /// 获得默认的树节点文件保存路径
        /// </summary>
        public string DefaultTreeNodePath
        {
            // Like DefaultTreeNodeStateFilePath, this checks ProjectRootNode for null, so an
            // empty node list gives an empty string.
            get
            {
                if (ProjectRootNode == null) return string.Empty;
                string rootId = _projectTree.GetNodeInfo(ProjectRootNode).NodeId;
                // The parts are joined with a literal backslash, not Path.Combine. For example,
                // folder F and root id abc give F\abc\ followed by the node file extension.
                return string.Format(@"{0}\{1}\{2}", Variable.UserDefaultNodePathFloder, rootId, Variable.UserDefaultNodeFileExtText);
            }
        }
        /// <summary>
        /// 获得默认的树节点文件保存路径
        /// </summary>
        public string DefaultTreeNodeStateFilePath
        {
            get
            {
                if (ProjectRootNode == null) return string.Empty;
                string rootId = _projectTree.GetNodeInfo(ProjectRootNode).NodeId;
                // Built the same way as DefaultTreeNodePath, but it ends in the JSON extension, so
                // one root id maps to two sibling files.
                return string.Format(@"{0}\{1}\{2}", Variable.UserDefaultNodePathFloder, rootId, Variable.UserDefaultNodeFileExtJson);
            }
        }
        /// <summary>
        /// 获得项目树根节点
        /// </summary>
        public TreeListNode ProjectRootNode => _projectTree?.TreeList?.View.Nodes.Count == 0 ? null : _projectTree?.TreeList?.View.Nodes[0];

        /// <summary>
        /// 获得项目树最后一个节点
        /// </summary>
        public TreeListNode ProjectLastNode
        {
            get
            {
                if (ProjectRootNode == null) return null;
                var treeNode = ProjectRootNode;
                // Follows the last child at each level until it reaches a leaf. If the root has
                // children A and B, and B has B1 and B2, the result is B2: the last node in
                // display order. A root with no children returns the root itself.
                while (treeNode.Nodes.Count != 0)
                {
                    treeNode = treeNode.Nodes[treeNode.Nodes.Count - 1];
                }
                return treeNode;
            }
        }

        /// <summary>
        /// The parameterless and one-argument forms leave the tree, and also the manager, null. The
        /// tree must be assigned through ProjectTree before LoadProjectTree is called, because
        /// _projectTree is dereferenced without a null check.
        /// </summary>
        public ProjectOperation() : this(null, null) { }
        public ProjectOperation(IProjectMge projectMge) : this(projectMge, null) { }
        public ProjectOperation(IProjectMge projectMge, INodeTree<ProjectTreeNode> projectTree)
        {
            _projectMge = projectMge;
            _projectTree = projectTree;
        }

        /// <summary>
        /// 加载项目树
        /// </summary>
        /// <param name="parentTreeModel">父级项目目录数据</param>
        /// <param name="isCreatedProject">是否是创建项目</param>
        public void LoadProjectTree(ProjectTreeModel parentTreeModel, bool isCreatedProject = false)
        {
            // When the wrapper has no TreeList, nothing is loaded, focused or resized.
            if (_projectTree.TreeList != null)
            {
                // Asks GetChildNodes for the nodes under a null parent, which is the top level,
                // and then replaces the tree content with them.
                var newNodes = GetChildNodes(null);
                if (!isCreatedProject)
                {
                    _excuteing = true;
                }
                _projectTree.LoadTree(null, newNodes);
                if (_projectTree.TreeList.View.Nodes.Count > 0)
                {
                    // Only the root is expanded, so its direct children are visible while deeper
                    // levels stay collapsed.
                    _projectTree.TreeList.View.Nodes[0].IsExpanded = true;
                }

                if (!isCreatedProject)
                {
                    _excuteing = false;
                }
                // Focus is reset after the load, because the loaded nodes are new objects. When a
                // project is being created, the focus then moves to the node located from
                // parentTreeModel.
                FocusedNodeDefaultState();

                if (isCreatedProject)
                {
                    SetEndNodeAndLocate(parentTreeModel);
                }
                
                // Column widths are fitted last, so they match the text that was just loaded.
                BestFitColumns();
            }
            
        }
        private void BestFitColumns()
        {
            TreeListBestFitColumns.BestFitColumns(_projectTree.TreeList);
        }

        public int OpenProject(string projectFile)
        {
            // Returns 1 whenever it finishes; failures come out as exceptions. The temp folder
            // path comes from DbFile, so it can only be cleared after the new manager exists.
            _projectMge = new ProjectDbContext(projectFile);
            _projectMge.Open();
            FileHelper.DeleteDirectoryAll(GetProjectDataTmpDir());

            // From here on, ProjectService can reach this instance. UnloadProject sets the value
            // back to null.
            ProjectService.Instance.ProjectOpetation = this;
            IsFirstTemplatefocuseRowEvent = true;
            return 1;
        }

        public string GetProjectDataDir()
        {
            // The data folder sits next to the database file. For a DbFile of D:\p\a.db, the
            // result is D:\p combined with PathConst.DataResource.
            return Path.Combine(Path.GetDirectoryName(_projectMge.DbFile), PathConst.DataResource);
        }


        public string GetProjectDataTmpDir()
        {
            return Path.Combine(GetProjectDataDir(), PathConst.DataTmp);
        }


        public bool Opened(string projectFile)
        {
            // Ordinal string equality, so the same file written with different case or separators
            // does not count as opened.
            return _projectMge != null && _projectMge.DbFile == projectFile;
        }
        public bool Opened()
        {
            return _projectMge != null && !string.IsNullOrEmpty(_projectMge.DbFile);
        }
        public void UnloadProject()
        {
            // The message and the authority changes happen even when no project is open. The tree
            // and the database are cleared only when Opened() is true.
            Messenger.Default.Send(new DisposeOpenedFileMessage(),
                Entity.Constant.Constant.MessageTokens.DisposeOpenedFileMessageToken);
            ProjectService.Instance.ProjectOpetation = null;
            AuthorityController.Instance.EnableLockAuthority(false);
            AuthorityController.Instance.EnableProjectAuthority(false);
            if (Opened())
            {
                _projectTree.DeleteAllNode();
                _projectMge.Dispose();
                _projectMge = null;
            }
        }
        #region 项目节点操作
        /// <summary>
        /// 创建项目树
        /// </summary>
        /// <param name="projects">项目数据</param>
        /// <returns>最后创建的节点数据</returns>
        public DbProjectNodes CreateProjectNodes(IEnumerable<ProjectTreeModel> projects)
        {

            // The mapped rows keep their ids, so CreateProjectNodes can link each node to its row
            // through ProjectId. Nodes are stored before tree rows. The result is null for empty
            // input; otherwise it is the node built from the last model.
            var projectTreeDb = Mapper.Map<List<ProjectTreeModel>, List<DbProjectProjectTree>>(projects.ToList());
            var projectNodesDb = CreateProjectNodes(projectTreeDb);
            ProjectMge.NodesMge.AddRange(projectNodesDb.ToArray());
            ProjectMge.ProjectTreeMge.AddRange(projectTreeDb.ToArray());
            return projectNodesDb.Count > 0 ? projectNodesDb[projectNodesDb.Count - 1] : null;
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="currentNode"></param>
        public void DeleteProjectNode(ProjectTreeNode currentNode)
        {
            // Project-type nodes first lose their direct child rows, one level deep, and each
            // child's info store, then the project's own row and store.
            if (currentNode.TypeId == NodeType.ExpProject || currentNode.TypeId == NodeType.Project ||
                currentNode.TypeId == NodeType.TemplateProject)
            {
                var childNodeInfo = ProjectMge.ProjectTreeMge.Get(x => x.ParentId == currentNode.ProjectId);//子节点
                foreach (var child in childNodeInfo)
                {
                    ProjectMge.DeleteProjectInfoStore(child.Id);
                    ProjectMge.ProjectTreeMge.Delete(child.Id);
                }
                ProjectMge.DeleteProjectInfoStore(currentNode.ProjectId);
                ProjectMge.ProjectTreeMge.Delete(currentNode.ProjectId);
            }
            //删除的数据是采集数据通过节点Id
            List<DbProjectDatas> projectDatas = new List<DbProjectDatas>();
            // Cell nodes pass true to GetAllProjectDataByNodeId; every other type passes false.
            if (currentNode.TypeId == NodeType.Cell)//采集数据
            {
                projectDatas = ProjectMge.GetAllProjectDataByNodeId(currentNode.Id.ToString(), true);
            }
            else
            {//数据表格
                projectDatas = ProjectMge.GetAllProjectDataByNodeId(currentNode.Id.ToString(), false);
            }
            // Info is removed by the id of each data row, and after that by the node's own id.
            projectDatas.ForEach(dbBook =>
            {
                ProjectMge.DeleteInforWithNodeId(dbBook.Id);
            });
            ProjectMge.DeleteInforWithNodeId(currentNode.Id.ToString());
        }
        /// <summary>
        /// 创建目录树节点数据
        /// </summary>
        /// <param name="projects">项目目录数据集</param>
        /// <returns>统一主键生成节点数据，返回值和projectTree顺序一一对应</returns>
        public List<DbProjectNodes> CreateProjectNodes(IEnumerable<DbProjectProjectTree> projects)
        {
            var nodes = new List<DbProjectNodes>();
            // Keeps the last order id given to each parent during this call, so several new
            // siblings get consecutive numbers without querying again. If parent P has a stored
            // maximum of 4, the first new child gets 5 and the next gets 6.
            var projectNodeMaxOrderIdMap = new Dictionary<string, int>();

            foreach (var model in projects)
            {
                var node = new DbProjectNodes()
                {
                    Id = Guid.NewGuid().ToString(),
                    NodeName = model.ProjectName,
                    ProjectId = model.Id,
                    TypeId = Functions.GetNodeType(model.TypeId),
                    NodeId = model.NodeId
                };

                //step 1、在术语目录树增加或编辑的节点
                var findNodes = ProjectMge.GetProjectNodeByProject(model.ParentId);
                // Step 1 uses the first node bound to the parent project. It inherits that node's
                // PackId, and that node's NodeId becomes the ParentId.
                if (findNodes != null && findNodes.Length > 0)
                {
                    node.PackId = findNodes[0].PackId;
                    node.ParentId = findNodes[0].NodeId;

                    if (projectNodeMaxOrderIdMap.ContainsKey(node.ParentId))
                    {
                        projectNodeMaxOrderIdMap[node.ParentId] += 1;
                        node.OrderId = projectNodeMaxOrderIdMap[node.ParentId];
                    }
                    else
                    {
                        // Step 1 starts from the stored maximum OrderId plus one, while step 2
                        // starts from the child count plus one.
                        var maxOrder = ProjectMge.NodesMge.GetMaxOrderId(node.ParentId) + 1;
                        node.OrderId = maxOrder;
                        projectNodeMaxOrderIdMap.Add(node.ParentId, maxOrder);
                    }
                }
                else
                {
                    //step 2、当新节点父节点是项目节点最后一个，则当前子节点
                    var nodeParentFind = nodes.FirstOrDefault(n => n.ProjectId == model.ParentId && (n.TypeId == NodeType.ExpProject
                        || n.TypeId == NodeType.Project || n.TypeId == NodeType.TemplateProject));
                    // A parent built earlier in this same batch is found before the database is
                    // asked. So a parent project must come before its children in the input, or it
                    // is not found at that point.
                    if (nodeParentFind == null)
                    {
                        nodeParentFind = _projectMge.NodesMge.Get(n => n.ProjectId == model.ParentId && (n.TypeId == NodeType.ExpProject
                                              || n.TypeId == NodeType.Project || n.TypeId == NodeType.TemplateProject)).FirstOrDefault();
                    }

                    // Parent lookup in step 2 is restricted to project-type nodes. If none is
                    // found, the method throws and nothing from this batch is returned.
                    if (nodeParentFind != null)
                    {
                        node.PackId = nodeParentFind.PackId;
                        node.ParentId = nodeParentFind.NodeId;
                        if (projectNodeMaxOrderIdMap.ContainsKey(node.ParentId))
                        {
                            projectNodeMaxOrderIdMap[node.ParentId] += 1;
                            node.OrderId = projectNodeMaxOrderIdMap[node.ParentId];
                        }
                        else
                        {
                            var maxOrder = ProjectMge.NodesMge.GetChildNodeCount(node.ParentId) + 1;
                            node.OrderId = maxOrder;
                            projectNodeMaxOrderIdMap.Add(node.ParentId, maxOrder);
                        }
                    }
                    else
                    {
                        //step 3、未查找到父节点，抛出异常
                        throw new Exception($"查找父节点ParentId{model.ParentId}失败，请检查数据库目录表是否存在");
                    }

                }


                // Output order matches input order, which
                // CreateProjectNodes(IEnumerable<ProjectTreeModel>) relies on to return the last
                // node.
                nodes.Add(node);
            }
            return nodes;
        }
        #endregion
        //Temp 目录
        private Dictionary<string, DbProjectTemplatePacks> _tempPackDic = new Dictionary<string, DbProjectTemplatePacks>();
        /// <summary>
        /// 创建项目
        /// </summary>
        /// <param name="projectFile"></param>
        public static int CreateProject(string projectFile)
        {
            // An existing file is left untouched and -1 is returned; success returns 1.
            if (File.Exists(projectFile))
            {
                return -1;
            }
            var projectDir = Path.GetDirectoryName(projectFile);
            if (!Directory.Exists(projectDir))
            {
                // GetDirectoryName returns null for a root path, and that case becomes an
                // InvalidOperationException.
                Directory.CreateDirectory(Path.GetDirectoryName(projectFile) ?? throw new InvalidOperationException());
            }
            // The context is opened and queried once inside using, so it is disposed before the
            // folder layout is created.
            using (IProjectMge dbContext = new ProjectDbContext(projectFile))
            {
                dbContext.Open();
                IProjectPackInfoMge packInfoMge = dbContext.PackInfoMge;
                packInfoMge.Get(ps => true);
            }

            //创建所有数据文件夹
            Directory.CreateDirectory(Path.Combine(projectDir, PathConst.DataResource));
            // These folders are created directly under the project directory, next to the database
            // file.
            Directory.CreateDirectory(Path.Combine(projectDir, PathConst.DataHistory));
            Directory.CreateDirectory(Path.Combine(projectDir, PathConst.DataTmp));
            Directory.CreateDirectory(Path.Combine(projectDir, PathConst.DataImage));
            return 1;
        }

        /// <summary>
        /// 获取节点列表内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetInfoContent(string id)
        {
            // SingleOrDefault gives null when no entry has this id and throws when more than one
            // does.
            return _projectMge.InfoStoreMge.Entities.Where(e => e.Id.Equals(id)).Select(e => e.Content)
                .SingleOrDefault();
        }

        #region 项目目录管理

        /// <summary>
        /// 获取项目所有信息
        /// </summary>
        /// <returns>ProjectTreeModel 集合</returns>
        public List<DbProjectProjectTree> GetProjectTree()
        {
            // Returns null when no project is open, instead of throwing.
            var projectMge = _projectMge;
            return projectMge?.ProjectTreeMge.Get(p => true).ToList();
        }
        #endregion
        #region IDisposable Support
        private bool disposedValue = false;
        #endregion
    }
}
