/*
 * Reads template nodes linked to an architecture catalog. GetTemplateTypeNodes resolves a catalog
 * id to its single linked template node, and GetTemplateCldNodes lists the nodes with a given
 * parent id and type id, sorted by OrderId. Both map template node entities into
 * SubentryCollectSelectDto the same way, putting the entity's Id into TempId while NodeId and
 * ParentId keep the node's own numbering.
 */
using System.Linq;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public partial class ArchitetureCatalogViewModel : ViewModelBase
    {
        /// <summary>
        /// 获取顶级模版节点
        /// </summary>
        /// <returns></returns>
        private SubentryCollectSelectDto GetTemplateTypeNodes(string catalogId)
        {
            // FirstOrDefault gives null when no catalog has this id.
            var catalog = ProjectMge.ArchitectureCatalogMge.Entities.Where(e => e.Id == catalogId).FirstOrDefault();
            // A missing catalog and a catalog with no template node link both return null, so
            // callers must handle null.
            if (catalog == null || string.IsNullOrEmpty(catalog.TemplateNodeId))
                return null;

            // Matches on the template entity Id, not on NodeId; if several rows match, only the
            // first is returned.
            return TemplateMge.NodeMge.Entities.Where(e => e.Id == catalog.TemplateNodeId).Select(e => new SubentryCollectSelectDto
            {
                NodeId = e.NodeId,
                ParentId = e.ParentId,
                TempId = e.Id,
                OrderId = e.OrderId,
                TypeId = e.TypeId,
                NodeName = e.NodeName
            }).FirstOrDefault();
        }

        /// <summary>
        /// 根据父级Id获取节点列表
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="typeId"></param>
        /// <returns></returns>
        private System.Collections.Generic.List<SubentryCollectSelectDto> GetTemplateCldNodes(int parentId, int typeId)
        {
            // Both filters must hold. No match gives an empty list, not null. Sorting runs after
            // the mapping, on the copied OrderId.
            return TemplateMge.NodeMge.Entities.Where(e => e.ParentId == parentId && e.TypeId == typeId).Select(e => new SubentryCollectSelectDto
            {
                NodeId = e.NodeId,
                ParentId = e.ParentId,
                TempId = e.Id,
                OrderId = e.OrderId,
                TypeId = e.TypeId,
                NodeName = e.NodeName
            }).OrderBy(e => e.OrderId).ToList();
        }
    }
}
