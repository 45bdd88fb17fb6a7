/*
 * Keeps template pack database files open and builds the template tree view from them.
 * OpenTemplate opens a file, registers the pack's authority entry, stores the context under its
 * pack GUID, pairs it with a user sample database through ConvertToUserTemplateMge, and caches
 * every tree node row per context in AllTemplateTreeNodes. Child-node queries read that cache when
 * an entry exists and fall back to the database otherwise, then map rows to TemplateTreeNode with
 * AutoMapper and attach both contexts to each result. The expand, locate and load methods push
 * these nodes into the INodeTree, while UnloadPacks, UnloadPack and CloseTemplate undo each
 * registration. The remaining methods read or switch the reports, formulas and data items of a
 * pack that is already open.
 */
using AutoMapper;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting.Native;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.UserConfig;
using VeldeVo.ZL.Library.Helper;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Authority;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using VeldeVo.ZL.Bussiness.TreeListBestFit;
using VeldeVo.ZL.Bussiness.TreeListOper;
using VeldeVo.ZL.Bussiness.CloudTemplate;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// Dispose releases only the template contexts held in _templatePacks. User sample contexts,
    /// authority entries and the node cache are released by UnloadPacks, UnloadPack and
    /// CloseTemplate.
    /// </summary>
    public class TemplateOperation : IDisposable
    {
        /// <summary>
        /// Keyed by the PackGuid read from the file's first pack info row. If a GUID is already
        /// present, OpenTemplate keeps the earlier context, and the newly opened one is not stored
        /// here.
        /// </summary>
        private Dictionary<string, ITemplateMge> _templatePacks;
        /// <summary>
        /// Keyed by the template file path (DbFile), not by pack GUID. ConvertToUserTemplateMge
        /// fills it, so each template file path maps to one open user sample context.
        /// </summary>
        private Dictionary<string, IUserTemplateMge> _userTemplatePacks;
        /// <summary>
        /// This is the tree that loading, locating and unloading work on. LoadTemplateTree,
        /// LocateNode, UnloadPack, LoadChildNodes and the other tree methods dereference it
        /// directly, so it must be set before they are called. SetTemplateNodesData and UnloadPacks
        /// accept a null tree.
        /// </summary>
        public INodeTree<TemplateTreeNode> TemplateTree
        {
            get { return _nodeTree; }
            set { _nodeTree = value; }
        }
        private INodeTree<TemplateTreeNode> _nodeTree;

        /// <summary>
        /// 所有树结构节点
        /// </summary>
        Dictionary<ITemplateMge, List<DbTemplateTreeNode>> AllTemplateTreeNodes;


        #region  Constructor

        /// <summary>
        /// Without a node tree, TemplateTree stays null until it is assigned through the property.
        /// </summary>
        public TemplateOperation() : this(null, null) { }
        public TemplateOperation(ITemplateMge context) : this(context, null) { }

        public TemplateOperation(ITemplateMge context, INodeTree<TemplateTreeNode> nodeTree)
        {
            // All three dictionaries are created here, so every method can use them without null
            // checks. The tree itself may still be null.
            AllTemplateTreeNodes = new Dictionary<ITemplateMge, List<DbTemplateTreeNode>>();
            _nodeTree = nodeTree;
            _templatePacks = new Dictionary<string, ITemplateMge>();
            _userTemplatePacks = new Dictionary<string, IUserTemplateMge>();
        }

        #endregion

        #region 打开 关闭 

        /// <summary>
        /// 验证模板授权
        /// </summary>
        /// <param name="templateFile"></param>
        /// <returns></returns>
        public bool CheckTemplateAuthority(string templateFile)
        {
            // A missing file yields false without opening anything.
            if (File.Exists(templateFile))
            {
                // The context is opened only for this check and the using block disposes it, so
                // nothing is registered or cached, unlike OpenTemplate.
                using (var templateDbContext = new TemplateDbContext(templateFile))
                {
                    templateDbContext.Open();
                    DbTemplatePackInfo packInfo = templateDbContext.GetFirstPackInfo();
                    if (packInfo != null)
                    {
                        // The privilege is checked with the software, spec and area IDs of the
                        // first pack info row. A file with no such row is treated as not
                        // authorised.
                        return LockManager.Instance.HasModulePrivilege(packInfo.SoftId, packInfo.SpecId, packInfo.AreaId, false);
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 打开模板文件
        /// </summary>
        /// <param name="templateFile"></param>
        /// <returns>templatePackId</returns>
        public string OpenTemplate(string templateFile)
        {
            // Returns string.Empty both for a missing file and for a file without pack info, so
            // callers can test the result with IsNullOrEmpty.
            if (File.Exists(templateFile))
            {
                // The context stays open after return. Ownership passes to _templatePacks, and the
                // context is released by CloseTemplate, UnloadPack, UnloadPacks or Dispose.
                ITemplateMge templateMge = new TemplateDbContext(templateFile);
                templateMge.Open();
                DbTemplatePackInfo packInfo = templateMge.GetFirstPackInfo();
                if (packInfo == null)
                {
                    // A file with no pack row is closed at once, so it leaves no open context
                    // behind.
                    templateMge.Dispose();
                    return string.Empty;
                }

                if (packInfo != null)
                {
                    // Registers an authority entry under the pack GUID. CloseTemplate, UnloadPack
                    // and UnloadPacks remove it by the same GUID.
                    PackAuthorityMan.Instance.AddPack(packInfo.PackGuid, packInfo.SoftId, packInfo.AreaId, packInfo.SpecId);
                }

                if (!_templatePacks.ContainsKey(packInfo.PackGuid))
                {
                    _templatePacks.Add(packInfo.PackGuid, templateMge);
                }
                // Creates or reuses the user sample database next to the template file, and the
                // return value is ignored here. The pair then exists before any node lookup asks
                // for it by file path.
                ConvertToUserTemplateMge(templateMge);

                // Only contexts whose roots are already shown in TemplateTree get cached here. For
                // a pack that is not yet in the tree, GetCldTreeNodes reads its database until a
                // later SetTemplateNodesData or SearchTemplateNode call caches it.
                SetTemplateNodesData();

                return packInfo.PackGuid;
            }
            else
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Walks every root of the tree, since each root carries both contexts of one pack. For
        /// each root, the pack info and DbFile are read before either context is disposed, because
        /// the authority entry and the user-pack key depend on them.
        /// </summary>
        public void UnloadPacks()
        {
            // This tree part runs only when a tree view exists. The dictionaries and caches below
            // are cleared either way.
            if (_nodeTree?.TreeList != null)
            {
                foreach (var item in _nodeTree.GetRoots())
                {
                    var nodeInfo = _nodeTree.GetNodeInfo(item);
                    var packInfo = nodeInfo?.TemplateMge?.GetFirstPackInfo();
                    if (packInfo != null)
                    {
                        PackAuthorityMan.Instance.RemovePack(packInfo.PackGuid);
                    }
                    var filePath = nodeInfo?.TemplateMge?.DbFile;
                    if (!string.IsNullOrEmpty(filePath) && _userTemplatePacks.ContainsKey(filePath))
                    {
                        _userTemplatePacks.Remove(filePath);
                    }

                    nodeInfo?.UserTemplateMge?.Dispose();
                    nodeInfo?.TemplateMge?.Dispose();

                    // Child nodes of each root are cleared first, and DeleteAllNode then removes
                    // the roots themselves.
                    item.Nodes.Clear();
                }

                _nodeTree.DeleteAllNode();
            }

            // Drops the per-pack building-structure and formula caches by GUID. This has to happen
            // before _templatePacks is cleared, because its keys supply the GUIDs.
            foreach (string item in _templatePacks.Keys)
            {
                TemplateBuildingStructManager.RemoveTemplateBuildingStructCache(item.ToString());
                TemplateFormulaManager.RemoveTemplateFormulaCache(item.ToString());
            }
            _templatePacks.Clear();
            AllTemplateTreeNodes.Clear();
        }

        /// <summary>
        /// Finds the tree root whose context's first pack info has this GUID and undoes that pack's
        /// registration. Only the first matching root is handled. The building-structure cache is
        /// dropped even when no root matches, and TemplateTree must be set.
        /// </summary>
        public void UnloadPack(string packGuid)
        {
            TemplateBuildingStructManager.RemoveTemplateBuildingStructCache(packGuid);
            foreach (var item in _nodeTree.GetRoots())
            {
                var temInfo = _nodeTree.GetNodeInfo(item);
                var packInfo = temInfo?.TemplateMge?.GetFirstPackInfo();
                // The null-conditional chain makes roots without contexts compare as null, so they
                // never match a non-null GUID.
                if (packInfo?.PackGuid == packGuid)
                {
                    if (packInfo != null)
                    {
                        PackAuthorityMan.Instance.RemovePack(packInfo.PackGuid);
                    }
                    // The user context is removed by file path, matching how
                    // ConvertToUserTemplateMge keys it.
                    _userTemplatePacks.Remove(temInfo?.TemplateMge?.DbFile);

                    // The cache entry is removed through the same context object that keys it,
                    // before that context is disposed.
                    AllTemplateTreeNodes.Remove(temInfo?.TemplateMge);
                    temInfo?.TemplateMge?.Dispose();
                    temInfo?.UserTemplateMge?.Dispose();

                    item.Nodes.Clear();
                    _nodeTree.DeleteNode(item);
                    // The return ends the walk right after the matching root is deleted from the
                    // tree.
                    _templatePacks.Remove(packGuid);
                    return;
                }
            }



        }

        /// <summary>
        /// 是否已经打开
        /// </summary>
        /// <param name="templateFile"></param>
        /// <returns></returns>
        public bool Opened(string templateFile)
        {
            // A linear scan compares DbFile with the given path as an ordinal, case-sensitive
            // string. A path that differs only in case or separators counts as not opened.
            foreach (KeyValuePair<string, ITemplateMge> item in _templatePacks)
            {
                if (item.Value.DbFile == templateFile)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 关闭模板文件
        /// </summary>
        /// <param name="packGuid"></param>
        public void CloseTemplate(string packGuid)
        {

            // An unknown GUID does nothing. Tree nodes are not touched here, whereas UnloadPack
            // also deletes the tree root.
            if (_templatePacks.ContainsKey(packGuid))
            {
                ITemplateMge templateMge = _templatePacks[packGuid];
                AllTemplateTreeNodes.Remove(templateMge);
                // The path is read before Dispose, because the user-pack lookup below still needs
                // it after the context is closed.
                string templateMgePath = templateMge.DbFile;
                templateMge.Dispose();
                _templatePacks.Remove(packGuid);
                PackAuthorityMan.Instance.RemovePack(packGuid);

                if (_userTemplatePacks.ContainsKey(templateMgePath))
                {
                    _userTemplatePacks[templateMgePath].Dispose();
                    _userTemplatePacks.Remove(templateMgePath);
                }
            }
        }

        /// <summary>
        /// 获取模板数据库管理者
        /// </summary>
        /// <param name="templatePackId"></param>
        /// <returns></returns>
        public ITemplateMge GetTemplateMge(string templatePackId)
        {
            // Returns null for an unknown ID. Most callers below rely on this null to return null
            // or an empty result.
            if (_templatePacks.ContainsKey(templatePackId))
            {
                return _templatePacks[templatePackId];
            }
            return null;
        }

        /// <summary>
        /// 获取默认模板数据库管理者
        /// </summary>
        /// <returns></returns>
        public ITemplateMge GetDefTemplateMge()
        {
            // Returns whichever entry the dictionary enumerates first. With a single pack open,
            // that is the only pack.
            if (_templatePacks.Count > 0)
            {
                return _templatePacks.First().Value;
            }
            return null;
        }

        /// <summary>
        /// 获取树结构节点
        /// </summary>
        /// <returns></returns>
        public DbTemplateTreeNode GetRootNode(string packGuid)
        {
            var context = GetTemplateMge(packGuid);
            if (context != null)
            {
                // ParentId -1 marks top-level nodes, and the first of them is taken as the pack's
                // root.
                return GetCldTreeNodes(context, -1).FirstOrDefault();
            }
            else
            {
                return null;
            }
        }

        #endregion


        #region  样板操作

        /// <summary>
        /// 删除样板文件
        /// </summary>
        /// <param name="templateExampleId"></param>
        /// <returns></returns>
        public bool DeleteExample(IUserTemplateMge userTemplateMge, string templateExampleId, string nodeId)
        {
            // Deletes, in one transaction, the mapping row linking the example to this node (if
            // one exists) and then the example row itself. Any exception rolls back both deletes
            // and returns false.
            try
            {
                userTemplateMge.BeginTransation();
                DbTemplateExampleMappe dbTemplateExampleMappe = userTemplateMge.ExampleMappeMge.Entities
                    .FirstOrDefault(m => m.ExampleId == templateExampleId &&
                                         m.NodeId == nodeId);
                if (dbTemplateExampleMappe != null)
                {
                    userTemplateMge.ExampleMappeMge.Delete(dbTemplateExampleMappe.Id);
                }

                // The example row is deleted by its ID alone, whether or not a mapping for this
                // node was found.
                userTemplateMge.ExampleMge.Delete(templateExampleId);

                userTemplateMge.Commit();
                return true;
            }
            catch
            {
                userTemplateMge.RollBack();
                return false;
            }
        }

        public bool UpdateExampleName(IUserTemplateMge userTemplateMge, string templateExampleId, string newExampleName, string userName)
        {
            // Passes the user context's result straight through.
            return userTemplateMge.ExampleMge.UpdateName(templateExampleId, newExampleName, userName);
        }

        public string Add(IUserTemplateMge userTemplateMge, string nodeId, int orderId, string examplateName,
            string examplePath, ExamplateType examplateType, string userName)
        {
            // Returns the string produced by the user context's Add, unchanged.
            return userTemplateMge.Add(nodeId, orderId, examplateName, examplePath, examplateType, userName);
        }

        /// <summary>
        /// 通过模板节点获取模板
        /// </summary>
        /// <returns></returns>
        public List<DbTemplateExample> GetTemplateByTemplateNodeId(string templateNodeId, string packId)
        {
            // The pack is matched by the first pack info of each root's context. The method
            // returns null, not an empty list, when no root matches, unlike GetExamplePath.
            foreach (var item in _nodeTree.GetRoots())
            {
                var itemContent = _nodeTree.GetNodeInfo(item);
                if (itemContent.TemplateMge.GetFirstPackInfo().PackGuid == packId)
                {
                    return itemContent.UserTemplateMge.GetExamplePath(templateNodeId);
                }
            }
            return null;
        }

        public List<DbTemplateExample> GetExamplePath(IUserTemplateMge mg, string nodeId)
        {
            // Never returns null: a null manager or a null result both become an empty list.
            if (mg == null)
            {
                return new List<DbTemplateExample>();
            }

            return mg.GetExamplePath(nodeId) ?? new List<DbTemplateExample>();
        }

        #region  Cell  template example operation

        /// <summary>
        /// 删除样板文件
        /// </summary>
        /// <param name="templateExampleId"></param>
        /// <returns></returns>
        public bool DeleteExample(ITemplateMge exampleMge, string templateExampleId, string nodeId)
        {
            // Opens a separate, short-lived TemplateDbContext on the same file as exampleMge, so
            // the passed context supplies only the path. The using block disposes the new context
            // after commit or rollback.
            using (var userTemplateMge = new TemplateDbContext(exampleMge.DbFile))
            {
                try
                {
                    userTemplateMge.BeginTransation();
                    DbTemplateExampleMappe dbTemplateExampleMappe = userTemplateMge.ExampleMappeMge.Entities
                        .FirstOrDefault(m => m.ExampleId == templateExampleId &&
                                             m.NodeId == nodeId);
                    if (dbTemplateExampleMappe != null)
                    {
                        userTemplateMge.ExampleMappeMge.Delete(dbTemplateExampleMappe.Id);
                    }

                    userTemplateMge.ExampleMge.Delete(templateExampleId);
                    userTemplateMge.Commit();
                    return true;
                }
                catch
                {
                    userTemplateMge.RollBack();
                    return false;
                }
            }
        }

        public bool UpdateExampleName(ITemplateMge exampleMge, string templateExampleId, string newExampleName, string userName)
        {
            // Each rename also opens and disposes its own context on exampleMge's file.
            using (var userTemplateMge = new TemplateDbContext(exampleMge.DbFile))
            {
                return userTemplateMge.ExampleMge.UpdateName(templateExampleId, newExampleName, userName);
            }
        }

        /// <summary>
        /// Same contract as the IUserTemplateMge overload, reading examples from the template
        /// context instead.
        /// </summary>
        public List<DbTemplateExample> GetExamplePath(ITemplateMge mg, string nodeId)
        {
            if (mg == null)
            {
                return new List<DbTemplateExample>();
            }

            return mg.GetExamplePath(nodeId) ?? new List<DbTemplateExample>();
        }

        #endregion

        #endregion

        #region 获取子节点
        /// <summary>
        /// 获取所有模板树结构节点信息
        /// </summary>
        /// <returns></returns>
        public void SetTemplateNodesData()
        {
            // Returns at once when there is no tree. Each root's context is cached only once, and
            // existing entries are never refreshed, so rows added to the database later stay
            // invisible through the cache until the entry is removed.
            var roots = TemplateTree?.GetRoots();
            if (roots == null)
            {
                return;
            }
            foreach (var item in roots)
            {
                var content = (TemplateTreeNode)item.Content;
                if (!AllTemplateTreeNodes.ContainsKey(content.TemplateMge))
                {
                    DbTemplateTreeNode[] templateTreeNodes = GetAllChildren(content.TemplateMge);
                    AllTemplateTreeNodes.Add(content.TemplateMge, templateTreeNodes.ToList());
                }
            }
        }

        /// <summary>
        /// On a cache hit, the cached list is filtered in memory by ParentId. On a miss, the
        /// database is asked. A null context returns null rather than an empty array, and
        /// GetBackstageTemplateTreeNodeByTypeId checks for that null.
        /// </summary>
        public DbTemplateTreeNode[] GetCldTreeNodes(ITemplateMge templateMge, int parentId)
        {
            if (templateMge == null)
            {
                return null;
            }
            if (AllTemplateTreeNodes.ContainsKey(templateMge))
            {
                return AllTemplateTreeNodes[templateMge].Where(i => i.ParentId == parentId).ToArray();
            }
            return templateMge.GetCldTreeNodes(parentId);
        }

        /// <summary>
        /// 获取parentId下所有孩子节点
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        public List<TemplateTreeNode> GetChildNodes(TemplateTreeNode parentNode)
        {
            // Delegates with the parent's NodeId and both of its contexts, so the children inherit
            // the same pair.
            return GetChildNodes(parentNode.NodeId, parentNode.TemplateMge, parentNode.UserTemplateMge);
        }

        /// <summary>
        /// 获取parentId下所有孩子节点
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public List<TemplateTreeNode> GetChildNodes(int parentId, ITemplateMge templateMge, IUserTemplateMge userTemplateMge)
        {
            List<TemplateTreeNode> returnNodes = new List<TemplateTreeNode>();
            // A null context yields an empty list.
            if (templateMge != null)
            {
                // The mapped rows carry only database fields, so the loop below attaches both
                // contexts to every node. Later calls on these nodes depend on them.
                returnNodes = Mapper.Map<DbTemplateTreeNode[], List<TemplateTreeNode>>(GetCldTreeNodes(templateMge, parentId));
                foreach (var item in returnNodes)
                {
                    item.TemplateMge = templateMge;
                    item.UserTemplateMge = userTemplateMge;
                }
            }
            return returnNodes;
        }

        /// <summary>
        /// 获取parentId下所有孩子节点
        /// </summary>
        /// <returns></returns>
        public List<TemplateTreeNode> GetChildNodes(TemplateTreeNode parentNode, DbTemplateTreeNode[] cldNodes)
        {
            // Maps the given rows without any query. A null or empty array yields an empty list.
            // LocateNode feeds it rows taken from the cache.
            List<TemplateTreeNode> returnNodes = new List<TemplateTreeNode>();
            if (cldNodes != null && cldNodes.Length > 0)
            {
                returnNodes = Mapper.Map<DbTemplateTreeNode[], List<TemplateTreeNode>>(cldNodes);
                foreach (var item in returnNodes)
                {
                    item.TemplateMge = parentNode.TemplateMge;
                    item.UserTemplateMge = parentNode.UserTemplateMge;
                }
            }
            return returnNodes;
        }

        /// <summary>
        /// 获取树结构节点
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        public TemplateTreeNode[] GetCldTreeNodes(TemplateTreeNode parentNode, Expression<Func<DbTemplateTreeNode, bool>> filter)
        {
            if (parentNode?.TemplateMge == null)
            {
                return new TemplateTreeNode[] { };
            }
            // Reads children directly from the database, bypassing the cache. It keeps only nodes
            // whose TypeId is not ParSubentryNode and whose DataId is not the empty-GUID string. A
            // null parent or context returns an empty array.
            TemplateTreeNode[] templateTreeNodes = Mapper.Map<DbTemplateTreeNode[], TemplateTreeNode[]>(parentNode.TemplateMge.GetCldTreeNodes(parentNode.NodeId, x => x.TypeId != Constant.NodeType.ParSubentryNode && !x.DataId.Equals(Guid.Empty.ToString())));
            templateTreeNodes.ForEach(x => { x.TemplateMge = parentNode.TemplateMge; x.UserTemplateMge = parentNode.UserTemplateMge; });
            return templateTreeNodes;
        }

        /// <summary>
        /// Resolves both contexts from the GUID. On first use, ConvertToUserTemplateMge may create
        /// the user sample file. An unknown GUID gives a null context, so the result is an empty
        /// list.
        /// </summary>
        public List<TemplateTreeNode> GetChildNodes(int parentId, string packGuid)
        {
            List<TemplateTreeNode> returnNodes = new List<TemplateTreeNode>();
            var templateMge = GetTemplateMge(packGuid);
            var userTemplateMge = ConvertToUserTemplateMge(templateMge);
            if (templateMge != null)
            {
                returnNodes = Mapper.Map<DbTemplateTreeNode[], List<TemplateTreeNode>>(GetCldTreeNodes(templateMge, parentId));
                foreach (var item in returnNodes)
                {
                    item.TemplateMge = templateMge;
                    item.UserTemplateMge = userTemplateMge;
                }
            }
            return returnNodes;
        }

        /// <summary>
        /// Reads rows by template ID through GetTreeNodesByTemplateId, which never touches
        /// AllTemplateTreeNodes.
        /// </summary>
        public List<TemplateTreeNode> GetNodesByTemplateId(string templateId, string packGuid)
        {
            var templateMge = GetTemplateMge(packGuid);
            var userTemplateMge = ConvertToUserTemplateMge(templateMge);
            List<TemplateTreeNode> returnNodes = new List<TemplateTreeNode>();
            if (templateMge != null)
            {
                returnNodes = Mapper.Map<DbTemplateTreeNode[], List<TemplateTreeNode>>(templateMge.GetTreeNodesByTemplateId(templateId));
                foreach (var item in returnNodes)
                {
                    item.TemplateMge = templateMge;
                    item.UserTemplateMge = userTemplateMge;
                }
            }
            return returnNodes;
        }


        #endregion

        /// <summary>
        /// Removes back-stage nodes from the caller's list in place. A collapsed node always
        /// reloads its children. An expanded node reloads only when its current child count differs
        /// from the filtered count: with 3 shown and 3 filtered nothing happens, with 3 shown and 4
        /// filtered the children are reloaded.
        /// </summary>
        public void ExpandTemplateTreeChildNodes(TreeListNode tempNode, List<TemplateTreeNode> childNodes)
        {
            bool needReload = false;
            if (childNodes != null && childNodes.Count > 0)
            {
                childNodes?.RemoveAll(x => x.TypeId == Constant.NodeType.BackStateNode);
                if (tempNode.IsExpanded)
                {
                    if (tempNode.Nodes.Count != childNodes.Count)
                    {
                        needReload = true;
                    }
                }
                else
                {
                    needReload = true;
                }
                // The count is checked again because RemoveAll may have emptied the list. Both
                // operands are bool, so the single & gives the same result as &&.
                if (childNodes.Count > 0 & needReload)
                {
                    TemplateTree.LoadTree(tempNode, childNodes);
                }
            }
        }

        public void ExpandTemplateTreeChildNodes(TreeListNode tempNode, TemplateTreeNode tempContent)
        {
            // Fetches the children of tempContent through the cache-aware path, then applies the
            // reload rule above.
            List<TemplateTreeNode> childNodes = GetChildNodes(tempContent);
            ExpandTemplateTreeChildNodes(tempNode, childNodes);
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="templateMge"></param>
        /// <param name="userTemplateMge"></param>
        /// <param name="keyWord"></param>
        /// <param name="isBackStateNode"></param>
        /// <returns></returns>
        public List<TemplateTreeNode> SearchTemplateNode(ITemplateMge templateMge, IUserTemplateMge userTemplateMge, string keyWord, bool isBackStateNode)
        {
            // Fills the cache for this context if it is absent, then scans every node. Candidates
            // are nodes that are not back-stage, have DataType 0 or 2, and have a DataId that is
            // neither empty nor the empty-GUID text. Sorting by ParentId and then OrderId groups
            // results by parent in display order.
            List<TemplateTreeNode> resultNodes = new List<TemplateTreeNode>();
            if (!AllTemplateTreeNodes.ContainsKey(templateMge))
            {
                var result = GetAllChildren(templateMge);
                AllTemplateTreeNodes.Add(templateMge, result.ToList());
            }
            var allNodes = AllTemplateTreeNodes[templateMge];
            foreach (var item in allNodes.Where(x => x.TypeId != Constant.NodeType.BackStateNode && (x.DataType == 0 ||
                                                                            x.DataType == 2) && !string.IsNullOrEmpty(x.DataId) && x.DataId != Guid.Empty.ToString()).OrderBy(x => x.ParentId).ThenBy(x => x.OrderId))
            {
                // The keyword test runs first, so the ancestor walk runs only for nodes whose name
                // matches.
                if (CommonHelper.IsContainKeyWord(keyWord, item.NodeName) && (!ParentIsBackStateNode(allNodes, item)))
                {
                    // Each hit is mapped on its own and given both passed contexts, so the result
                    // nodes can load children like tree nodes.
                    var tmpNode = Mapper.Map<DbTemplateTreeNode, TemplateTreeNode>(item);
                    tmpNode.TemplateMge = templateMge;
                    tmpNode.UserTemplateMge = userTemplateMge;
                    resultNodes.Add(tmpNode);
                }
            }
            return resultNodes;
        }

        /// <summary>
        /// Climbs from the node's parent through NodeId lookups in the flat list and stops at the
        /// first node whose ParentId is -1, without testing that top node. For C under B under A,
        /// where A has ParentId -1, only B is tested. Each step is a linear search.
        /// </summary>
        private bool ParentIsBackStateNode(List<DbTemplateTreeNode> allNodes, DbTemplateTreeNode currentNode)
        {
            var parentNode = allNodes
                .FirstOrDefault(x => x.NodeId == currentNode.ParentId);
            while (parentNode.ParentId != -1)
            {
                if (parentNode.TypeId == Constant.NodeType.BackStateNode)
                {
                    return true;
                }
                parentNode = allNodes
                    .FirstOrDefault(x => x.NodeId == parentNode.ParentId);
            }
            return false;
        }

        /// <summary>
        /// Starts at the root above TemplateTree.CurNode and descends through the ancestors that
        /// GetAncestorNodes returns for lastNode. It loads and expands each level on the way, then
        /// picks the child whose NodeId equals lastNode's. The return value is always that root,
        /// and the target is only focused. The target's context must already have a cache entry.
        /// </summary>
        public TreeListNode LocateNode(TemplateTreeNode lastNode, bool needFocused = true)
        {
            if (lastNode == null)
            {
                return null;
            }

            var root = TemplateTree.CurNode;

            while (root.ParentNode != null)
            {
                root = root.ParentNode;
            }

            var templateMgeForLocate = lastNode.TemplateMge;
            List<DbTemplateTreeNode> allNodes = AllTemplateTreeNodes[lastNode.TemplateMge];
            var parentNodeList = templateMgeForLocate.GetAncestorNodes(lastNode.NodeId);

            // resultNode stays at the root when the loop never runs, for example when the root's
            // NodeId is not among the ancestors.
            TreeListNode resultNode = root;
            TreeListNode tempNode = root;
            while (tempNode != null && IsParentNode(parentNodeList, tempNode))
            {
                // Loading is lazy: a node gets children from the cache only when it has none
                // loaded yet, so existing child nodes are kept.
                if (tempNode.Nodes.Count == 0)//加载树孩子节点
                {
                    TemplateTreeNode indexContent = tempNode.Content as TemplateTreeNode;
                    var cldNodes = allNodes.Where(item => item.ParentId == indexContent.NodeId).ToList();
                    if (cldNodes.Count > 0)
                    {
                        // The current node's children are cleared before loading.
                        tempNode.Nodes.Clear();
                        TemplateTree.LoadTree(tempNode, GetChildNodes(indexContent, cldNodes.ToArray()));
                    }
                }

                if (tempNode.Nodes.Count == 0)
                {
                    tempNode = null;
                }

                bool hasParentNode = false;
                // ExpandParentNode returns the first child that is an ancestor and expands it. The
                // flag tells the loop whether to descend one more level.
                var tempParentNode = ExpandParentNode(parentNodeList, tempNode, ref hasParentNode);
                if (hasParentNode)
                {
                    tempNode = tempParentNode;
                    continue;
                }
                else
                {
                    // No child here is an ancestor, so the target must be a direct child of this
                    // node and is matched by NodeId.
                    resultNode = tempNode.Nodes.FirstOrDefault(i => (i.Content as TemplateTreeNode).NodeId == lastNode.NodeId);
                    tempNode = null;
                }
            }

            if (needFocused)
            {
                TemplateTree.FocusNode(resultNode, true);
            }

            return root;

        }

        /// <summary>
        /// Expands only the first child found in the ancestor list and reports the match through
        /// the ref flag. When nothing matches, the flag keeps the caller's value and null is
        /// returned.
        /// </summary>
        private TreeListNode ExpandParentNode(DbTemplateTreeNode[] parentNodeList, TreeListNode indexNode, ref bool isParentNode)
        {
            foreach (TreeListNode tempNode in indexNode.Nodes)
            {
                if (IsParentNode(parentNodeList, tempNode))
                {
                    tempNode.IsExpanded = true;
                    isParentNode = true;
                    return tempNode;
                }
            }
            return null;
        }

        /// <summary>
        /// This matches by NodeId only, against the ancestor list returned by GetAncestorNodes.
        /// </summary>
        private bool IsParentNode(DbTemplateTreeNode[] parentNodeList, TreeListNode node)
        {
            TemplateTreeNode content = node.Content as TemplateTreeNode;
            return parentNodeList.Any(item => item.NodeId == content.NodeId);
        }

        /// <summary>
        /// 加载模板树
        /// </summary>
        /// <returns></returns>
        public void LoadTemplateTree(string packGuid)
        {
            // Loads the pack's top-level nodes (ParentId -1) with a null parent, then expands and
            // focuses the first root whose PackGuid matches. If none matches, the first root is
            // only expanded. Column widths are best-fitted afterwards in every case.
            if (TemplateTree.TreeList != null)
            {
                List<TemplateTreeNode> templatetree = GetChildNodes(-1, packGuid);
                TemplateTree.LoadTree(null, templatetree);
                if (TemplateTree.TreeList.View.Nodes.Count > 0)
                {
                    bool packFound = false;
                    foreach (var item in TemplateTree.TreeList.View.Nodes)
                    {
                        if ((item as TreeListNode)?.Content is TemplateTreeNode content)
                        {
                            if (content.PackGuid == packGuid)
                            {
                                packFound = true;
                                (item as TreeListNode).IsExpanded = true;
                                TemplateTree.FocusNode(item, true);
                                break;
                            }
                        }
                    }
                    if (!packFound)
                    {
                        TemplateTree.TreeList.View.Nodes[0].IsExpanded = true;
                    }
                }
                TreeListBestFitColumns.BestFitColumns(TemplateTree.TreeList);
            }
        }

        /// <summary>
        /// 通过模板ID加载树节点
        /// </summary>
        /// <returns></returns>
        public TemplateTreeNode LoadTemplateTreeByNodeId(string templateId, string packGuid)
        {
            // Nodes are fetched before the tree check, so the return value is computed even when
            // there is no tree view.
            List<TemplateTreeNode> templatetree = GetNodesByTemplateId(templateId, packGuid);
            if (TemplateTree.TreeList != null)
            {
                TemplateTree.LoadTree(null, templatetree);
                if (TemplateTree.TreeList.View.Nodes.Count > 0)
                {
                    // The first root is selected and expanded, whichever pack it belongs to.
                    TemplateTree.TreeList.SelectItem(TemplateTree.TreeList.View.Nodes[0]);
                    TemplateTree.TreeList.View.Nodes[0].IsExpanded = true;
                }
            }

            // Matches Id.ToString() against templateId, so the ID text must have the same form as
            // Id's ToString output. Returns null when no node matches.
            return templatetree.Find(item => item.Id.ToString() == templateId);
        }

        /// <summary>
        /// 加载孩子节点
        /// </summary>
        /// <param name="node"></param>
        public void LoadChildNodes(TreeListNode node)
        {
            // A null node, or a node without a template context, is ignored.
            if (node == null)
            {
                return;
            }
            var content = TemplateTree.GetNodeInfo(node);
            if (content?.TemplateMge != null)
            {
                List<TemplateTreeNode> childNodes = GetChildNodes(content);
                // Back-stage children are hidden from the tree. If none remain, the node is marked
                // as not expandable rather than loaded empty.
                childNodes?.RemoveAll(x => x.TypeId == Constant.NodeType.BackStateNode);
                if (childNodes != null && childNodes.Count > 0)
                {
                    TemplateTree.LoadTree(node, childNodes);
                }
                else
                {
                    TemplateTree.SetAllowExpand(node, false);
                }
            }
        }

        /// <summary>
        /// 通过节点获取模板的ids
        /// </summary>
        /// <param name="key"></param>
        /// <param name="templateMge"></param>
        /// <returns></returns>
        public TemplateTreeNode[] GetTreeNodes(string[] key, ITemplateMge templateMge)
        {
            // Only TemplateMge is attached here, and UserTemplateMge stays as the mapping left it.
            TemplateTreeNode[] templateTreeNodes = Mapper.Map<DbTemplateTreeNode[], TemplateTreeNode[]>(templateMge.GetTreeNodes(key));
            templateTreeNodes.ForEach(x => x.TemplateMge = templateMge);
            return templateTreeNodes;
        }

        public List<TemplateTreeNode> GetChildNodesForNewCell(int parentId, ITemplateMge dbContext)
        {
            List<TemplateTreeNode> returnNodes = new List<TemplateTreeNode>();
            if (dbContext != null)
            {
                // Reads from the database, bypassing the cache. It keeps nodes with no DataId, an
                // empty-GUID DataId, or a DataId on a ParSubentryNode. The next line then drops
                // types in the back-stage and collect filters as well as CollectSateNode.
                returnNodes = Mapper.Map<DbTemplateTreeNode[], List<TemplateTreeNode>>(dbContext.GetCldTreeNodes(parentId, x => string.IsNullOrEmpty(x.DataId) || x.DataId == Guid.Empty.ToString() || (!string.IsNullOrEmpty(x.DataId) && x.DataId != Guid.Empty.ToString() && x.TypeId == Constant.NodeType.ParSubentryNode)));
                returnNodes.RemoveAll(x => Variable.BackStateNodeFilter.Contains(x.TypeId) || Variable.CollectNodeFilter.Contains(x.TypeId) | x.TypeId == Constant.NodeType.CollectSateNode);
                foreach (var item in returnNodes)
                {
                    item.TemplateMge = dbContext;
                    // After the first item, ConvertToUserTemplateMge returns the cached user
                    // context.
                    item.UserTemplateMge = ConvertToUserTemplateMge(dbContext);
                    // Counts a child when it has no default mapping row or is a ParSubentryNode.
                    // One count query runs per returned node, and HasChildren is true when the
                    // count is at least 1.
                    item.HasChildren = dbContext.NodeMge.GetChildCount(item.NodeId, x => !dbContext.NodeMappeMge.Entities.Any(m => m.NodeId == x.Id && m.IsDefault) || (dbContext.NodeMappeMge.Entities.Any(m => m.NodeId == x.Id && m.IsDefault) && x.TypeId == Constant.NodeType.ParSubentryNode)) > 0;
                }
            }
            return returnNodes;
        }

        /// <summary>
        /// 加载孩子节点
        /// </summary>
        /// <param name="node"></param>
        public void LoadChildNodesForCreateCell(TreeListNode node)
        {
            if (node == null)
            {
                return;
            }
            var content = TemplateTree.GetNodeInfo(node);
            if (content?.TemplateMge != null)
            {
                // Uses the new-cell filter. Back-stage types are already removed by
                // GetChildNodesForNewCell, so no extra RemoveAll is needed here.
                List<TemplateTreeNode> childNodes = GetChildNodesForNewCell(content.NodeId, content.TemplateMge);
                if (childNodes != null && childNodes.Count > 0)
                {
                    TemplateTree.LoadTree(node, childNodes);
                }
                else
                {
                    TemplateTree.SetAllowExpand(node, false);
                }
            }
        }

        public DbTemplatePackInfo GetTemplatePackInfo(string packGuid)
        {
            var templateMge = GetTemplateMge(packGuid);
            if (templateMge == null)
            {
                return null;
            }
            // Returns the first pack info row, or null when the GUID is not open.
            return templateMge.PackInfoMge.Get(i => true).FirstOrDefault();
        }

        /// <summary>
        /// 获取本地缓存的模板
        /// </summary>
        /// <returns>返回包含模板文件的文件列表</returns>
        public static FileInfo[] GetLocalTemplates(string root)
        {
            // A static, recursive search under root for files matching the template extension. A
            // missing root yields an empty array, not an exception.
            var fileInfoLst = new List<FileInfo>();

            if (Directory.Exists(root))
            {
                var directoryLst = Directory.GetFiles(root, $"*{FileExtension.EXigPmt}", SearchOption.AllDirectories);
                foreach (var file in directoryLst)
                {
                    fileInfoLst.Add(new FileInfo(file));
                }
            }

            return fileInfoLst.ToArray();
        }

        /// <summary>
        /// Looks up by the string ID. Returns null when the GUID is unknown or no row matches, and
        /// otherwise attaches both contexts.
        /// </summary>
        public TemplateTreeNode GetTemplateTreeNodeById(string id, string packGuid)
        {
            var templateMge = GetTemplateMge(packGuid);
            TemplateTreeNode returnNode = null;
            DbTemplateTreeNode result = templateMge?.GetTreeNode(id);
            if (result != null)
            {
                returnNode = Mapper.Map<DbTemplateTreeNode, TemplateTreeNode>(result);
                returnNode.TemplateMge = templateMge;
                returnNode.UserTemplateMge = ConvertToUserTemplateMge(templateMge);
            }
            return returnNode;
        }

        public TemplateTreeNode GetTemplateTreeNodeByNodeId(int nodeId, string packGuid)
        {
            var templateMge = GetTemplateMge(packGuid);
            TemplateTreeNode returnNode = null;
            // Same as the string overload, but looks up by the integer NodeId.
            DbTemplateTreeNode result = templateMge?.GetTreeNode(nodeId);
            if (result != null)
            {
                returnNode = Mapper.Map<DbTemplateTreeNode, TemplateTreeNode>(result);
                returnNode.TemplateMge = templateMge;
                returnNode.UserTemplateMge = ConvertToUserTemplateMge(templateMge);
            }
            return returnNode;
        }

        public TemplateTreeNode GetTemplateTreeNodeByTypeId(int typeId, string packGuid)
        {
            var templateMge = GetTemplateMge(packGuid);
            TemplateTreeNode returnNode = null;
            // Takes the first of possibly several nodes with this TypeId, and null when there are
            // none.
            DbTemplateTreeNode result = templateMge?.GetTreeNodeByTypeId(typeId)?.FirstOrDefault();
            if (result != null)
            {
                returnNode = Mapper.Map<DbTemplateTreeNode, TemplateTreeNode>(result);
                returnNode.TemplateMge = templateMge;
                returnNode.UserTemplateMge = ConvertToUserTemplateMge(templateMge);
            }
            return returnNode;
        }

        /// <summary>
        /// This navigates from the first root of the pack given by packId (the first opened pack
        /// when packId is empty), to that root's first child,
        /// then to the child with TypeId 16, and finally to the first child of that node with the
        /// requested typeId. A null is returned as soon as any step finds nothing.
        /// </summary>
        public TemplateTreeNode GetBackstageTemplateTreeNodeByTypeId(int typeId, string packId)
        {
            // With an empty packId, GetDefTemplateMge picks whichever pack the dictionary
            // enumerates first.
            var templateMge = string.IsNullOrEmpty(packId) ? GetDefTemplateMge() : GetTemplateMge(packId);
            TemplateTreeNode returnNode = null;
            var templates = GetCldTreeNodes(templateMge, -1);
            if (templates != null)
            {
                var projectNode = GetCldTreeNodes(templateMge, templates[0].NodeId);
                if (projectNode != null)
                {
                    var fctNode = projectNode.FirstOrDefault(x => x.TypeId == Constant.NodeType.BackStateNode);
                    if(fctNode != null)
                    {
                        var targetNodes = GetCldTreeNodes(templateMge, fctNode.NodeId);
                        if (targetNodes != null)
                        {
                            var resultNode = targetNodes.FirstOrDefault(m => m.TypeId == typeId);
                            if (resultNode != null)
                            {
                                returnNode = Mapper.Map<DbTemplateTreeNode, TemplateTreeNode>(resultNode);
                                // Only TemplateMge is attached, and UserTemplateMge stays as the
                                // mapping left it.
                                returnNode.TemplateMge = templateMge;
                            }
                        }
                    }

                }
            }
            return returnNode;
        }

        /// <summary>
        /// 根据数据项ID获取数据项的名称
        /// </summary>
        /// <param name="bId"></param>
        /// <returns></returns>
        public string GetBuildingStructName(string bId, string packGuid)
        {
            // Returns null when the pack is not open.
            return GetTemplateMge(packGuid)?.BuildingStructMge.GetNodeNameById(bId);
        }

        /// <summary>
        /// 获取数据项列表
        /// </summary>
        /// <returns></returns>
        public DbTemplateBuildingStruct[] GetBuildingStruct(string packGuid)
        {
            // Returns every building-structure row of the pack, or null when the pack is not open.
            var templateMge = GetTemplateMge(packGuid);
            if (templateMge == null)
            {
                return null;
            }
            var mge = templateMge.BuildingStructMge;
            return mge.Get(i => true);
        }

        /// <summary>
        /// 获取模板的公式
        /// </summary>
        /// <returns></returns>
        public DbTemplateFormula[] GetTemplateFormulas(string packGuid)
        {
            // Returns every formula row of the pack, or null when the pack is not open.
            var templateMge = GetTemplateMge(packGuid);
            if (templateMge == null)
            {
                return null;
            }
            var mge = templateMge.FormulaMge;
            return mge.Get(i => true);
        }

        public List<DbTemplateTreeNodeInfor> GetAllChildren(string templateId, string packId)
        {
            // packId must name an open pack, because the context is used without a null check.
            var templateMge = GetTemplateMge(packId);

            return templateMge.GetAllChildren(templateId);
        }

        public DbTemplateTreeNode[] GetAllChildren(ITemplateMge templateMge)
        {
            // This full node list is what SetTemplateNodesData and SearchTemplateNode store in
            // AllTemplateTreeNodes.
            return templateMge.GetAllChildren();
        }

        public bool IsTableNode(TemplateTreeNode node)
        {
            if (node == null)
            {
                return false;
            }

            // DataId is a Guid here, so the result is decided by the comparison with Guid.Empty.
            return node.DataId != Guid.Empty && !string.IsNullOrEmpty(node.DataId.ToString());
        }

        public bool IsTableNode(DbTemplateTreeNode node)
        {
            if (node == null)
            {
                return false;
            }

            // The database row stores DataId as text, so both an empty string and the empty-GUID
            // text mean the node is not a table node.
            return !string.IsNullOrEmpty(node.DataId) && node.DataId != Guid.Empty.ToString();
        }

        /// <summary>
        /// 查询所选数据项
        /// </summary>
        /// <param name="templateTreeNode"></param>
        /// <param name="parts"></param>
        /// <returns></returns>
        public List<SelectedObject> GetSelectedObjects(TemplateTreeNode templateTreeNode, ObservableCollection<string> parts)
        {
            // Builds one SelectedObject with every node preselected. A ParSubentryNode contributes
            // the nodes listed in its BindingNode text. Any other node contributes its direct
            // children read from the database. The node itself is always appended last.
            SelectedObject selObj = new SelectedObject();
            List<SelectedObject> selObjs = new List<SelectedObject>();

            if (templateTreeNode.TypeId == Constant.NodeType.ParSubentryNode)
            {
                var id = templateTreeNode.TemplateMge.NodeMge.Get(templateTreeNode.Id.ToString()).BindingNode;
                // Splitting on commas with RemoveEmptyEntries turns "a,b,,c" into the keys a, b
                // and c.
                string[] templateTreeNodes = id?.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var item in GetTreeNodes(templateTreeNodes, templateTreeNode.TemplateMge))
                {
                    selObj.Nodes.Add(new SelectableTreeNode(item) { Selected = true });
                }

            }
            else
            {
                // Children come from the database through the TemplateTreeNode overload of
                // GetCldTreeNodes, with both contexts attached.
                var childNodes = GetCldTreeNodes(templateTreeNode, m => m.TypeId != Constant.NodeType.ParSubentryNode && m.DataId != Guid.Empty.ToString());
                if (childNodes.Length > 0)
                {
                    foreach (var item in childNodes)
                    {
                        selObj.Nodes.Add(new SelectableTreeNode(item) { Selected = true });
                    }
                }
            }

            selObj.Nodes.Add(new SelectableTreeNode(templateTreeNode) { Selected = true });

            selObj.TemplateNode = templateTreeNode;
            selObj.Parts = parts;
            selObjs.Add(selObj);

            return selObjs;
        }

        /// <summary>
        /// 获取说明路径
        /// </summary>
        /// <param name="templateTree"></param>
        /// <returns></returns>
        public string GetExplainPathByTemplateNode(TemplateTreeNode templateTree)
        {
            // Finds the default mapping row for this node's Id, then the data row with that
            // DataId. Its ExplainPath is returned with each "-" replaced by ">>", so "A-B-C"
            // becomes "A>>B>>C". With no default mapping, the result is an empty string.
            var dataId = templateTree?.TemplateMge.NodeMappeMge.Entities.Where(m => m.NodeId == templateTree.Id.ToString()).FirstOrDefault(x => x.IsDefault)?.DataId;
            if (string.IsNullOrEmpty(dataId)) return string.Empty;
            return templateTree?.TemplateMge.DataMge.Entities.FirstOrDefault(m => m.Id == dataId)?.ExplainPath?.Replace("-",">>");
        }


        /// <summary>
        /// 获取模板包报表模型
        /// </summary>
        /// <returns></returns>
        public PackReportModel GetPackReportModel(string packGuid, string packName)
        {
            // Returns null unless the pack is open and has a default report. The new model starts
            // unchanged, with its popup closed.
            var templateMge = GetTemplateMge(packGuid);
            if (templateMge != null)
            {
                var reportManagement = templateMge.ReportManagementMge.GetDefaultReportManagement();
                if (reportManagement != null)
                {
                    return new PackReportModel()
                    {
                        PackGuid = packGuid,
                        PackName = packName,
                        IsPopupOpen = false,
                        IsChanged = false,
                        ReportId = reportManagement.Id,
                        ReportName = reportManagement.Name
                    };
                }

            }
            return null;
        }

        /// <summary>
        /// 获取报表列表
        /// </summary>
        /// <returns></returns>
        public List<ReportModel> GetPackReportList(string packGuid)
        {
            // Each report becomes a ReportModel whose PackGuid comes from the report row itself.
            // Returns null when the pack is not open or the list is null.
            var templateMge = GetTemplateMge(packGuid);
            if (templateMge != null)
            {
                var reportManagementList = templateMge.ReportManagementMge.GetReportManagementList();
                if (reportManagementList != null)
                {
                    List<ReportModel> extendModels = new List<ReportModel>();
                    foreach (var item in reportManagementList)
                    {
                        var extendModel = new ReportModel();
                        extendModel.PackGuid = item.PackGuid;
                        extendModel.ReportId = item.Id;
                        extendModel.ReportName = item.Name;
                        extendModels.Add(extendModel);
                    }
                    return extendModels;
                }
            }
            return null;
        }

        /// <summary>
        /// 打开本地保存的切换默认报表配置
        /// </summary>
        /// <returns></returns>
        public void SavePackReportSwithInfo(string packGuid)
        {
            // Reconciles the pack's default report with the locally saved switch record for that
            // pack. If there is no record but a default exists, the default is saved locally. If
            // the record differs from the default, that report becomes the default when it still
            // exists; otherwise the record is overwritten with the current default.
            var templateMge = GetTemplateMge(packGuid);
            if (templateMge != null)
            {
                var reportManagementList = templateMge.ReportManagementMge.GetReportManagementList();
                if (reportManagementList != null && reportManagementList.Count > 0)
                {
                    var currentDefaultReport = reportManagementList.FirstOrDefault(m => m.IsDefault);
                    var localReport = TemplateReportSwitchOper.Current.GetReportSwitchInfoList()?.FirstOrDefault(i => i.PackGuid == packGuid);

                    if (localReport == null && currentDefaultReport != null)
                    {
                        TemplateReportSwitchOper.Current.SaveTemplateReportSwitchInfo(new TemplateReportSwitchInfo()
                        {
                            PackGuid = currentDefaultReport?.PackGuid,
                            ReportId = currentDefaultReport?.Id,
                            ReportName = currentDefaultReport?.Name
                        });
                    }
                    else if (localReport?.ReportId != currentDefaultReport?.Id)
                    {
                        // localReport cannot be null here: a null record with a non-null default
                        // takes the first branch, and with both null the IDs compare equal.
                        var targetTemplateReport = reportManagementList.FirstOrDefault(i => i.Id == localReport.ReportId);
                        if (targetTemplateReport != null)
                        {
                            // The IsDefault flags are changed on the loaded report objects only,
                            // and no Update call is made in this method.
                            reportManagementList.ForEach(l => l.IsDefault = false);
                            targetTemplateReport.IsDefault = true;
                        }
                        else
                        {
                            localReport.ReportId = currentDefaultReport?.Id;
                            localReport.ReportName = currentDefaultReport?.Name;
                            TemplateReportSwitchOper.Current.SaveTemplateReportSwitchInfo(localReport);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置报表映射
        /// </summary>
        /// <returns></returns>
        public bool SetPackReportMapper(string packGuid, string reportId)
        {
            // In one transaction, each mapping row of the report moves its node's default mapping
            // to the row with the matching DataId, and then the pack's default report moves to
            // reportId. An exception rolls back, logs and returns false. An unknown pack returns
            // false without starting a transaction.
            var result = false;
            var templateMge = GetTemplateMge(packGuid);
            if (templateMge != null)
            {
                templateMge.BeginTransation();
                try
                {

                    var reportManageMapperList = templateMge.ReportManageMapperMge.GetReportManageMapperList(reportId) ?? new List<DbTemplateReportManageMapper>();

                    if (reportManageMapperList.Count > 0)
                    {
                        // Node mappings are loaded once before the loop and filtered per mapper
                        // row in memory.
                        var nodes = templateMge.NodeMappeMge.Entities?.ToList();
                        foreach (var item in reportManageMapperList)
                        {
                            var node = nodes?.Where(m => m.NodeId == item.NodeId)?.ToList();
                            var oldDefaultNode = node?.FirstOrDefault(m => m.IsDefault);
                            var newDefaultNode = node?.FirstOrDefault(m => m.DataId == item.DataId);

                            // The comparison is by object reference within the loaded list.
                            // Nothing changes when the matching row is already the default or when
                            // no row has the mapped DataId.
                            if (oldDefaultNode != newDefaultNode && newDefaultNode != null)
                            {
                                if (oldDefaultNode != null)
                                {
                                    oldDefaultNode.IsDefault = false;
                                    templateMge.NodeMappeMge.Update(oldDefaultNode);
                                }
                                newDefaultNode.IsDefault = true;
                                templateMge.NodeMappeMge.Update(newDefaultNode);
                            }
                        }
                    }

                    var reportManagementList = templateMge.ReportManagementMge.GetReportManagementList();
                    var oldDefaultReport = reportManagementList?.FirstOrDefault(m => m.IsDefault);
                    var newDefaultReport = reportManagementList?.FirstOrDefault(m => m.Id == reportId);


                    // The same rule applies to reports: an unknown reportId leaves the current
                    // default report untouched.
                    if (oldDefaultReport != newDefaultReport && newDefaultReport != null)
                    {
                        if (oldDefaultReport != null)
                        {
                            oldDefaultReport.IsDefault = false;
                            templateMge.ReportManagementMge.Update(oldDefaultReport);
                        }
                        newDefaultReport.IsDefault = true;
                        templateMge.ReportManagementMge.Update(newDefaultReport);
                    }

                    templateMge.Commit();
                    result = true;
                }
                catch (Exception ex)
                {
                    templateMge.RollBack();
                    PmLogFactory.Instance.Error("修改报表映射错误" + ex.Message);
                }
            }

            return result;
        }
        /// <summary>
        /// 获取模板的数据项
        /// </summary>
        /// <returns></returns>
        public DbTemplateBuildingStruct[] GetTemplateBuildingStruct(string packGuid)
        {
            // Returns every building-structure row of the pack, or null when the pack is not open.
            var templateMge = GetTemplateMge(packGuid);

            if (templateMge != null)
            {
                var mge = templateMge.BuildingStructMge;
                return mge.Get(i => true);
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// 获取项目数据项构造
        /// </summary>
        /// <param name="packGuid"></param>
        /// <returns></returns>
        public List<DbProjectBuildingStruct> GetDbProjectBuildingStructByTemplate(string packGuid)
        {
            // Maps template rows to project rows, stamps packGuid on each, and gives each a fresh
            // GUID Id, so every call yields new IDs. An unknown pack yields an empty list.
            List<DbProjectBuildingStruct> dbProjectBuildingStructs = new List<DbProjectBuildingStruct>();
            var templateBuildingStructs = GetTemplateBuildingStruct(packGuid)?.ToList();
            if (templateBuildingStructs != null)
            {
                dbProjectBuildingStructs = Mapper.Map<List<DbTemplateBuildingStruct>, List<DbProjectBuildingStruct>>(templateBuildingStructs);
                dbProjectBuildingStructs.ForEach(x =>
                {
                    x.PackGuid = packGuid;
                    x.Id = Guid.NewGuid().ToString();
                });
            }
            return dbProjectBuildingStructs;
        }

        /// <summary>
        /// 转换为本地模板数据库 只能读取不能修改
        /// </summary>
        /// <param name="templateMge"></param>
        /// <returns></returns>
        public IUserTemplateMge ConvertToUserTemplateMge(ITemplateMge templateMge)
        {
            // Returns the cached user context for the template's file path. Otherwise it opens
            // <template folder>\<CellFileRootFolder>\<LOCAL_SAMPLE_PACK_NAME>, creating the folder
            // when missing, and caches the context under the template path. Templates in the same
            // folder therefore get separate context objects that point at the same sample file.
            if (templateMge == null)
            {
                return null;
            }

            string templateFilePath = templateMge?.DbFile;
            if (_userTemplatePacks.ContainsKey(templateFilePath))
            {
                return _userTemplatePacks[templateFilePath];
            }
            string directoryPath = FileHelper.GetDirectoryByPath(templateMge.DbFile);
            // Backslash separators are written into the path text directly.
            string localCellTemplatePackPath = $"{directoryPath}\\{GlobalVariable.CellFileRootFolder}";
            string targetPath = $"{localCellTemplatePackPath}\\{TemplatePackFileName.LOCAL_SAMPLE_PACK_NAME}";
            if (!Directory.Exists(localCellTemplatePackPath))
            {
                Directory.CreateDirectory(localCellTemplatePackPath);
            }
            IUserTemplateMge userTemplateMge = new UserTemplateDbContext(targetPath);
            userTemplateMge.Open();
            _userTemplatePacks.Add(templateFilePath, userTemplateMge);
            return userTemplateMge;
        }

        #region IDisposable Support
        /// <summary>
        /// Shared by both Dispose methods. Once it is set, neither of them does anything.
        /// </summary>
        private bool disposedValue = false;
        protected virtual void Dispose(bool disposing, string packGuid)
        {
            // Disposes only the context registered for packGuid, which stays in _templatePacks. It
            // then sets the same flag that Dispose() checks.
            var templateMge = GetTemplateMge(packGuid);
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (templateMge != null)
                    {
                        templateMge.Dispose();
                    }
                    templateMge = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            if (!this.disposedValue)
            {
                // Disposes every template context in _templatePacks, and only on the first call.
                // The dictionaries themselves are left as they are.
                _templatePacks.ForEach(item => item.Value.Dispose());
            }
            disposedValue = true;
        }
        #endregion
    }
}
