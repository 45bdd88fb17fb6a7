/*
 * Loads a project database into a tree view as it is expanded, one level at a time.
 * OpenExampleProject sets the shared project context, and LoadProjectTree fills the top level from
 * it. LoadChildNodes fetches the children of an expanded node. Each node returned by GetChildNodes
 * carries the context it came from, and LoadChildNodes switches _projectMge back to that context
 * before querying. So child loading depends on the nodes loaded before it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using System.IO;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using DevExpress.Xpf.Grid;

namespace VeldeVo.ZL.Bussiness
{
    public partial class ExampleProjectOperation : IDisposable
    {
        private IProjectMge _projectMge;

        #region IDisposable Support
        /// <summary>
        /// Set on the first Dispose call so that later calls do nothing.
        /// </summary>
        private bool disposedValue = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // Only flips the flag; the project context and node tree are not released here.
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDbContext(IProjectMge projectMge)
        {
            _projectMge = projectMge;
        }

        /// <summary>
        /// Leaves both the context and the tree null, so ProjectTree must be assigned before
        /// LoadProjectTree, and a project opened before any data loads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExampleProjectOperation()
            :this(null, null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExampleProjectOperation(IProjectMge context, VeldeVo.ZL.GARTEREL.Pack.INodeTree<ProjectTreeNode> nodeTree)
        {
            _projectMge = context;
            _nodeTree = nodeTree;
        }

        private VeldeVo.ZL.GARTEREL.Pack.INodeTree<ProjectTreeNode> _nodeTree;

        /// <summary>
        /// 工程树，用来加载树型菜单
        /// </summary>
        public VeldeVo.ZL.GARTEREL.Pack.INodeTree<ProjectTreeNode> ProjectTree
        { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _nodeTree;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _nodeTree = value;
        }

        /// <summary>
        /// 打开详细设计工程
        /// </summary>
        /// <param name="projectFile"></param>
        /// <returns>1:打开成功 -2:工程文件不存在</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int OpenExampleProject(string projectFile)
        {
            if (File.Exists(projectFile))
            {
                // Replaces whatever context was held before, so nodes loaded later use this file.
                _projectMge = new ProjectDbContext(projectFile);
                _projectMge.Open();
                return 1;
            }
            return -2;
        }

        /// <summary>
        /// 获取子节点列表
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ProjectTreeNode> GetChildNodes(string parentId)
        {
            List<ProjectTreeNode> detlNodes = new List<ProjectTreeNode>();
            if (_projectMge != null)
            {
                // Maps the database rows for this parent into tree nodes through AutoMapper's
                // static mapper, which must already be configured for these two types.
                detlNodes = AutoMapper.Mapper.Map<Entity.Entities.Project.DbProjectTreeNode[], List<ProjectTreeNode>>(_projectMge.GetCldTreeNodes(parentId));
                foreach(var node in detlNodes)
                {
                    // Each node keeps a reference to its source context so a later expansion can
                    // query the same database.
                    node.ProjectMge = _projectMge;
                }
            }
            return detlNodes;
        }

        /// <summary>
        /// 装载树型菜单
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadProjectTree()
        {
            if (_nodeTree.TreeList != null)
            {
                // Top-level nodes are those whose parent id is the empty GUID string.
                List<ProjectTreeNode> nodeds = GetChildNodes(Guid.Empty.ToString());
                _nodeTree.LoadTree(null, nodeds);
                // Expands only the first top-level node, so its children show without a click.
                if (_nodeTree.TreeList.View.Nodes.Count > 0)
                {
                    _nodeTree.TreeList.View.Nodes[0].IsExpanded = true;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadChildNodes(TreeListNode node)
        {
            if(node != null)
            {
                var parentInfo = _nodeTree.GetNodeInfo(node);
                if(parentInfo?.ProjectMge != null)
                {
                    // Makes the expanded node's own context current, since it may differ from the
                    // one set by the last open.
                    SetDbContext(parentInfo.ProjectMge);
                    var nodes = GetChildNodes(parentInfo.NodeId);
                    // Nodes with TypeId 16 are dropped before display, so a parent whose only
                    // children have that type counts as having none.
                    nodes?.RemoveAll(x => x.TypeId == 16);
                    if(nodes != null && nodes.Count > 0)
                    {
                        _nodeTree.LoadTree(node, nodes);
                    }
                    else
                    {
                        // With no children left, the node is marked as not expandable.
                        _nodeTree.SetAllowExpand(node, false);
                    }
                }
            }
        }
    }
}
