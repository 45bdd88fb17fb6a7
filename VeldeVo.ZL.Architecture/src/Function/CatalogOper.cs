/*
 * Walks the parent-child trees of template nodes, example catalogs and project architecture
 * catalogs held in two injected stores, the template store and the project store. The descendant
 * collectors each query one level, then recurse on every returned item, and flatten the results
 * into a single list. Upward checks go the other way: GetSelectProjectCatalog takes the project
 * catalogs bound to a template and uses IsExistsParentNode to climb parent Ids until it reaches
 * the given project node or a root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.Architecture.Function
{
    /// <summary>
    /// 目录处理
    /// </summary>
    public class CatalogOper
    {
        /// <summary>
        /// Template nodes and example catalogs are read from _templateMge, project catalogs from
        /// _projectMge; both are set once in the constructor.
        /// </summary>
        private IProjectMge _projectMge;
        private ITemplateMge _templateMge;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="ProjectMge"><see cref="IProjectMge"/></param>
        /// <param name="templateMge"><see cref="ITemplateMge"/></param>
        public CatalogOper(IProjectMge ProjectMge, ITemplateMge templateMge)
        {
            _projectMge = ProjectMge;
            _templateMge = templateMge;
        }

        /// <summary>
        /// 获取模板节点下的子模板节点
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <returns><see cref="List{DbTemplateNodes}"/></returns>
        public List<DbTemplateNodes> GetCldTemplateNodes(int nodeId)
        {
            // Only children of these four node types are returned, and recursion continues only
            // through them, so a child of any other type hides its whole subtree.
            List<int> listTypes = new List<int>()
            {
                 (int)NodeType.TemplateCatalog,
                 (int)NodeType.TemplateCell,
                (int)NodeType.TemplateComposite,
                (int)NodeType.TemplateView
            };

            var list = _templateMge.NodeMge.Entities.Where(d => d.ParentId == nodeId && listTypes.Contains(d.TypeId)).ToList();
            if (list.Count > 0)
            {
                var cldlist = new List<DbTemplateNodes>();
                foreach (var cnode in list)
                {
                    //查询子节点的子节点，直到把所有层次的子节点查询出来
                    cldlist.AddRange(GetCldTemplateNodes(cnode.NodeId));
                }
                // Descendants are appended after all direct children, so for children A, B where A
                // has A1 the result is [A, B, A1]; with no children the empty list is returned and
                // recursion stops.
                list.AddRange(cldlist);
            }
            return list;
        }

        /// <summary>
        /// 获取模版节点
        /// </summary>
        /// <param name="id">id</param>
        /// <returns><see cref="DbTemplateNodes"/></returns>
        public DbTemplateNodes GetTemplateNodes(string id)
        {
            return _templateMge.NodeMge.Entities.Where(d => d.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// 获取样例目录
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <returns><see cref="List{DbTemplateArchitectureCatalog}"/></returns>
        public List<DbTemplateArchitectureCatalog> GetExampleCatalogs(string nodeId)
        {
            // Each level is sorted by OrderId before recursing, but descendants still follow all
            // of their siblings, as in GetCldTemplateNodes.
            var list = _templateMge.ArchitectureCatalogMge.Entities.Where(d => d.ParentId == nodeId).OrderBy(d => d.OrderId).ToList();
            if (list.Count > 0)
            {
                var cldlist = new List<DbTemplateArchitectureCatalog>();
                foreach (var cnode in list)
                {
                    //查询子节点的子节点，直到把所有层次的子节点查询出来
                    cldlist.AddRange(GetExampleCatalogs(cnode.NodeId));
                }
                list.AddRange(cldlist);
            }
            return list;
        }

        /// <summary>
        /// 获取绑定到指定模板的样例目录
        /// </summary>
        /// <param name="tempId">模板Id</param>
        /// <returns><see cref="DbTemplateArchitectureCatalog"/></returns>
        public DbTemplateArchitectureCatalog GetSelectExampleCatalog(string tempId)
        {
            // If several example catalogs bind the same template, whichever the query yields first
            // is returned; null when none does.
            return _templateMge.ArchitectureCatalogMge.Entities.Where(d => d.BindingNodeId == tempId).FirstOrDefault();
        }

        /// <summary>
        /// 获取选择样例目录下的父节点目录
        /// </summary>
        /// <param name="proNodeId">当前工程模板节点Id</param>
        /// <param name="tempId">模板Id</param>
        /// <returns><see cref="DbProjectArchitectureCatalog"/></returns>
        public DbProjectArchitectureCatalog GetSelectProjectCatalog(string proNodeId, string tempId)
        {
            /*查看选择样例目录下的父节点目录
             * 先查询出相关节点
             * 如果父节点为第二层树下，那么选中的节点的父目录节点Id就是工程目录节点
             * 否则依次检查父节点是否为另外的节点
             */
            var bindingNodeIdlist = _projectMge.ArchitectureCatalogMge.Entities.Where(d => d.TemplateNodeId == tempId).ToList();
            DbProjectArchitectureCatalog node = null;
            foreach (var param in bindingNodeIdlist)
            {
                // Catalogs with no parent (null, empty or the all-zero Guid string) are top-level
                // and skipped, so a root catalog bound to the template is never chosen.
                if (string.IsNullOrEmpty(param.ParentId) || param.ParentId.Equals(Guid.Empty.ToString())) continue;
                if (IsExistsParentNode(proNodeId, param.ParentId))
                {
                    // The first bound catalog whose ancestry reaches proNodeId wins; null is
                    // returned if none does.
                    node = param;
                    break;
                }
            }
            return node;
        }

        /// <summary>
        /// 检查父节点目录是否为另外的节点，如果是，再递归查找父目录的的父目录
        /// 如果不是，就返回false
        /// </summary>
        /// <param name="proNodeId">当前工程模板节点Id</param>
        /// <param name="pid">父目录Id</param>
        /// <returns></returns>
        public bool IsExistsParentNode(string proNodeId, string pid)
        {
            // An empty or all-zero parent Id marks the top of a chain, so reaching it without
            // meeting proNodeId means false.
            if (string.IsNullOrEmpty(pid) || pid.Equals(Guid.Empty.ToString())) return false;
            if (pid == proNodeId) return true;
            // Example: a pid X whose ParentId equals proNodeId returns true on the next call; a
            // pid with no matching catalog ends the climb with false.
            var catalog = _projectMge.ArchitectureCatalogMge.Entities.Where(d => d.NodeId == pid).FirstOrDefault();
            if (catalog == null) return false;
            //说明当前目录的父节点也是当前工程的节点目录
            return IsExistsParentNode(proNodeId, catalog.ParentId);
        }

        /// <summary>
        /// 根据pid获取下面的所有子目录
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public List<DbProjectArchitectureCatalog> GetAllCldsByPid(string pid)
        {
            var cldList = new List<DbProjectArchitectureCatalog>();
            var list = _projectMge.ArchitectureCatalogMge.Entities.Where(d => d.ParentId == pid).ToList();
            // Unlike the other collectors this one is depth-first pre-order: children A, B where A
            // has A1 give [A, A1, B].
            foreach (var item in list)
            {
                cldList.Add(item);
                cldList.AddRange(GetAllCldsByPid(item.NodeId));
            }
            return cldList;
        }
    }
}
