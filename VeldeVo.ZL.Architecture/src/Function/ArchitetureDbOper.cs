/*
 * Manages a tree of architecture catalog rows reached through the injected project manager. Each
 * row has an Id, a NodeId, a ParentId that holds its parent's NodeId, an OrderId among siblings
 * and a TypeId. Deleting a catalog row gathers all descendant node ids with recursive queries,
 * removes their parts and catalog rows, and returns the Id of a nearby row to select next. A
 * separate recursive check looks for a section-classify node among the descendants. Each call
 * queries the entities again and nothing is cached.
 */
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VeldeVo.ZL.Architecture.Function
{
    public class ArchitetureDbOper
    {
        /// <summary>
        /// Every query and delete in this class goes through this manager, which is set once in the
        /// constructor.
        /// </summary>
        private IProjectMge _projectMge;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ProjectMge">项目数据库操作对象</param>
        public ArchitetureDbOper(IProjectMge ProjectMge)
        {
            _projectMge = ProjectMge;
        }

        /// <summary>
        /// 删除指定tra节点对应的tra基本信息数据
        /// </summary>
        /// <param name="id">指定tra节点对应的tra基本信息id</param>
        /// <returns>删除后应选中的节点id</returns>
        public string DeleteCatalog(string id)
        {
            if (!string.IsNullOrEmpty(id)
                && id != Guid.Empty.ToString())
            {
                // The lookup is by row Id, not NodeId, so an id that matches no row falls through
                // and returns an empty string.
                var catalog = _projectMge.ArchitectureCatalogMge.Entities.Where(o => o.Id == id).FirstOrDefault();
                if (catalog != null)
                {
                    //查找当前选中节点的下一个兄弟
                    var preNode = _projectMge.ArchitectureCatalogMge.Entities.Where(o => o.ParentId == catalog.ParentId
                                                                                      && o.OrderId > catalog.OrderId).FirstOrDefault();
                    //如果后一个兄弟为空，则查找前一个
                    if (preNode == null)
                    {
                        //查找当前选中节点的上一个兄弟
                        preNode = _projectMge.ArchitectureCatalogMge.Entities.Where(o => o.ParentId == catalog.ParentId
                                                                                      && o.OrderId < catalog.OrderId).FirstOrDefault();
                        //如果还为空，则查找父节点
                        if (preNode == null)
                        {
                            // The parent is found by matching its NodeId against ParentId. The
                            // sibling queries above take the first matching row in query order,
                            // with no sort by OrderId.
                            preNode = _projectMge.ArchitectureCatalogMge.Entities.Where(o => o.NodeId == catalog.ParentId).FirstOrDefault();
                        }
                    }

                    //定义项目目录节点id集合,查找当前删除的tra基本信息顯示数据
                    var nids = GetAllCldNIds(catalog.NodeId);
                        // Descendant NodeIds are mapped to row Ids, and the row's own id is added
                        // because GetAllCldNIds leaves out the starting node. For example, with A
                        // having children B and C, and B having child D, nids is [D, B, C] and ids
                        // ends up as their Ids plus A's.
                        var ids = _projectMge.ArchitectureCatalogMge.Entities.Where(o => nids.Contains(o.NodeId)).Select(o => o.Id).ToList();
                        ids.Add(id);
                        //删除项目信息零件、删除项目目录树节点
                        _projectMge.ArchitecturePartsMge.Delete(o => ids.Contains(o.ArchitectureId));
                        // Parts are deleted first; their ArchitectureId holds a catalog row's Id.
                        // Only then are the catalog rows removed.
                        _projectMge.ArchitectureCatalogMge.Delete(o => ids.Contains(o.Id));
                        if (preNode != null)
                        {
                            return preNode.Id;
                        }
                        else
                        {
                            // This is reached when the row has no sibling and no parent row, such
                            // as a lone root.
                            return string.Empty;
                        }
                  
                }
            }
            // An empty id, the Guid.Empty string and an unknown id all end here with the same
            // empty result as having no neighbour.
            return string.Empty;

        }

        /// <summary>
        /// 获得指定节点所有子孙节点的节点ID(不包括自己)
        /// </summary>
        /// <param name="nodeId">指定节点ID</param>
        /// <returns>节点ID列表</returns>
        public List<string> GetAllCldNIds(string nodeId)
        {
            if (!string.IsNullOrEmpty(nodeId))
            {
                List<string> list = _projectMge.ArchitectureCatalogMge.Entities.Where(o => o.ParentId == nodeId)
                                                                               .Select(o => o.NodeId).ToList();
                List<string> TmpList = new List<string>();
                foreach (var tmp in list)
                {
                    // The search is depth-first, and each child's descendants are added before the
                    // direct children. For A with children B and C, where B has D, the result is
                    // [D, B, C].
                    TmpList.AddRange(GetAllCldNIds(tmp));
                }

                TmpList.AddRange(list);
                return TmpList;
            }
            else
            {
                // A null or empty nodeId yields an empty list, which also stops the recursion.
                return new List<string>();
            }

        }

        /// <summary>
        /// 检测指定节点是否包含分段分类节点节点
        /// </summary>
        /// <param name="nodeId">指定节点ID</param>
        /// <returns>true(存在)/false(不存在)</returns>
        public bool CheckExistSectionClassifyNode(string nodeId)
        {
            //节点ID为null的时候直接返回false
            if (!string.IsNullOrEmpty(nodeId))
            {
                var list = _projectMge.ArchitectureCatalogMge.Entities.Where(o => o.ParentId == nodeId).ToList();
                foreach (var tmp in list)
                {
                    //30代表节段分类节点类型
                    if (tmp.TypeId == (int)TreeNodeType.SectionClassify)
                    {
                        // A child's own type is checked before descending into it, and the first
                        // match anywhere ends the search.
                        return true;
                    }
                    else if (CheckExistSectionClassifyNode(tmp.NodeId))
                    {
                        return true;
                    }
                }
                // A leaf, or a subtree with no section-classify node, returns false.
                return false;
            }
            else
            {
                return false;
            }

        }
    }
}
