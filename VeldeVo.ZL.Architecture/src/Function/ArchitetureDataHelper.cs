/*
 * Turns flat catalog and part lists into two views for an architecture editor: an ordered
 * collection of catalog models for a tree, and a flat table of Part rows. SetProjectTree converts
 * each catalog node into a model with parsed Guids. SetParts starts at the root's children and
 * walks down a fixed chain of private Convert methods, one per catalog level. Each level looks up
 * children of its type under the deepest ancestor that is real, and passes a placeholder item down
 * when none exist so every branch still reaches InitParts. InitParts emits one row per matching
 * part, or a single empty row, and SetParts then numbers all rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using VeldeVo.ZL.Cell.WinCell;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Architecture.Function
{
    /// <summary>
    /// 架构编辑器项目显示数据库操作
    /// </summary>
    public class ArchitetureDataHelper
    {
        //目录节点类型
        private const int SingleProjectTypeId = 2;
        /// <summary>
        /// SingleProjectTypeId is only checked for direct children of the root, and SectionTypeId
        /// only for children of a single project; the other four mark the levels the Convert chain
        /// descends, in the order SectionClassify, SubSection, Subentry, ParSubentry.
        /// </summary>
        private const int SectionTypeId = 3;
        private const int SectionClassifyTypeId = 30;
        private const int SubSectionTypeId = 31;
        private const int SubentryTypeId = 489;
        private const int ParSubentryTypeId = 33;

        /// <summary>
        /// Flat list of every catalog node; parent links are ParentId strings compared with NodeId
        /// strings, and every lookup below scans it in full.
        /// </summary>
        List<DbProjectArchitectureCatalog> _listcatalogs;
        /// <summary>
        /// Parts attached to catalog nodes, matched to a node in InitParts by comparing
        /// ArchitectureId with the node's Id.
        /// </summary>
        List<DbProjectArchitectureParts> _listcatalogsParts;
        /// <summary>
        /// Keeps references to both lists rather than copies, so each SetProjectTree or SetParts
        /// call reads their contents as they are at that moment.
        /// </summary>
        public ArchitetureDataHelper(List<DbProjectArchitectureCatalog> listcatalogs, List<DbProjectArchitectureParts> listcatalogsParts)
        {
            _listcatalogs = listcatalogs;
            _listcatalogsParts = listcatalogsParts;
        }
        /// <summary>
        /// 生成架构编辑器显示树
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<ArchitectureCatalogModel> SetProjectTree()
        {
            ObservableCollection<ArchitectureCatalogModel> list = new ObservableCollection<ArchitectureCatalogModel>();
            List<DbProjectArchitectureCatalog> lists = new List<DbProjectArchitectureCatalog>();
            // The root is the first catalog whose ParentId is the string form of Guid.Empty;
            // without one an empty collection is returned, and any further catalogs with that
            // ParentId are left out below.
            var proMainnode = _listcatalogs.FirstOrDefault(m => m.ParentId == Guid.Empty.ToString());
            if (proMainnode == null)
            {
                return list;
            }
            lists.Add(proMainnode);
            // Order matters for display: the root first, then its direct SectionClassify children
            // by OrderId, then every other non-root catalog by OrderId. The negated condition on
            // the next line keeps those root children from being added twice.
            lists.AddRange(_listcatalogs.Where(m => m.ParentId.Equals(proMainnode.NodeId.ToString()) && m.TypeId == SectionClassifyTypeId).OrderBy(m => m.OrderId).ToList());
            lists.AddRange(_listcatalogs.Where(m => m.ParentId != Guid.Empty.ToString() && !(m.ParentId.Equals(proMainnode.NodeId.ToString()) && m.TypeId == SectionClassifyTypeId)).OrderBy(m => m.OrderId).ToList());
            foreach (DbProjectArchitectureCatalog project in lists)
            {
                // new Guid throws on a null or malformed string, so TemplateNodeId, Id, NodeId and
                // ParentId must hold valid Guids; only StructId and TemplatePackId fall back to
                // Guid.Empty when null or empty.
                var model = new ArchitectureCatalogModel
                {
                    TemplateNodeId = new Guid(project.TemplateNodeId),
                    Id = new Guid(project.Id),
                    NodeId = new Guid(project.NodeId),
                    ParentId = new Guid(project.ParentId),
                    NodeName = project.NodeName,
                    OrderId = project.OrderId,
                    StructId = string.IsNullOrEmpty(project.StructId) ? Guid.Empty : new Guid(project.StructId),
                    TemplatePackId = string.IsNullOrEmpty(project.TemplatePackId) ? Guid.Empty : new Guid(project.TemplatePackId),
                    TypeId = (short)project.TypeId
                };
                list.Add(model);
            }
            return list;
        }


        #region 表格数据
        /// <summary>
        /// 生成项目、单项数据
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<Part> SetParts()
        {
            ObservableCollection<Part> list = new ObservableCollection<Part>();
            //初始化工程数据
            var proMainnode = _listcatalogs.FirstOrDefault(m => m.ParentId == Guid.Empty.ToString());
            // Without a root catalog nothing is produced and an empty collection is returned.
            if (proMainnode != null)
            {
                //工程下的单项数据
                var cldMainnode = _listcatalogs.Where(m => m.ParentId.Equals(proMainnode.NodeId.ToString()) && m.TypeId == SectionClassifyTypeId).OrderBy(m => m.OrderId).ToList();
                // Root children of SectionClassify type come first, then the remaining root
                // children, each group sorted by OrderId; this decides the row order of the table.
                cldMainnode.AddRange(_listcatalogs.Where(m => m.ParentId.Equals(proMainnode.NodeId.ToString()) && !(m.TypeId == SectionClassifyTypeId)).OrderBy(m => m.OrderId).ToList());
                if (cldMainnode != null && cldMainnode.Count > 0)
                {
                    List<Part> cldList = new List<Part>();
                    foreach (DbProjectArchitectureCatalog cldPro in cldMainnode)
                    {
                        // Only SingleProject and SectionClassify children produce rows; root
                        // children of any other type are skipped.
                        if (cldPro.TypeId == SingleProjectTypeId)
                        {
                            //单项下的分部数据
                            List<DbProjectArchitectureCatalog> Cldsection = GetCldCatalogsByTypeId(SectionTypeId, cldPro.NodeId);
                            // When the single project has Section children, SectionClassify nodes
                            // placed directly under the single project would be missed by the
                            // per-section loop, so the count check adds those rows first, passing
                            // a placeholder whose null Id makes ConvertSectionClassify search
                            // under the single project itself.
                            if (Cldsection.Count > 0)
                            {
                                var countCldSection = GetCountCldCatalogsByTypeId(SectionClassifyTypeId, cldPro.NodeId);
                                if (countCldSection > 0)
                                {
                                    ArchitectureItem sectionClassify = new ArchitectureItem { Id = null, NodeId = null, NodeName = "分项" };
                                    cldList.AddRange(ConvertSectionClassify(new ArchitectureItem { Id = cldPro.Id, NodeId = cldPro.NodeId, NodeName = cldPro.NodeName }, sectionClassify));
                                }
                                // Each Section goes into the second slot, so the chain searches
                                // under the section's NodeId while its rows keep the single
                                // project as ProjectName and the section as CldProName.
                                foreach (DbProjectArchitectureCatalog section in Cldsection)
                                {
                                    cldList.AddRange(ConvertSectionClassify(new ArchitectureItem { Id = cldPro.Id, NodeId = cldPro.NodeId, NodeName = cldPro.NodeName }, new ArchitectureItem { Id = section.Id, NodeId = section.NodeId, NodeName = section.NodeName }));
                                }
                            }
                            //直接绑定分部下分项
                            else
                            {
                                // With no sections, the placeholder's null Id makes the chain
                                // search directly under the single project.
                                ArchitectureItem sectionClassify = new ArchitectureItem { Id = null, NodeId = null, NodeName = "分项" };
                                cldList.AddRange(ConvertSectionClassify(new ArchitectureItem { Id = cldPro.Id, NodeId = cldPro.NodeId, NodeName = cldPro.NodeName }, sectionClassify));
                            }

                        }
                        //直接绑定单项下的分项数据
                        else if (cldPro.TypeId == SectionClassifyTypeId)
                        {
                            ArchitectureItem sectionClassify = new ArchitectureItem { Id = null, NodeId = null, NodeName = "分项" };
                            // The same placeholder object fills the first two slots, so these rows
                            // carry the placeholder name as ProjectName and CldProName with null
                            // ProjectId and CldProId; the real SectionClassify item in the third
                            // slot makes ConvertSubSection search under its NodeId.
                            cldList.AddRange(ConvertSubSection(sectionClassify, sectionClassify, new ArchitectureItem { Id = cldPro.Id, NodeId = cldPro.NodeId, NodeName = cldPro.NodeName }));
                        }
                    }
                    // Row indexes run 0, 1, 2 and so on in the order the rows were built across
                    // all root children; each row also gets a fresh random SearchId, so SearchIds
                    // differ from call to call.
                    int index = 0;
                    foreach (Part part in cldList)
                    {
                        part.Index = index;
                        index++;
                        part.SearchId = Guid.NewGuid();
                        list.Add(part);
                    }
                }
                //工程下无单项数据
                else
                {
                    List<Part> newlist = new List<Part>();
                    ArchitectureItem sectionClassify = new ArchitectureItem { Id = null, NodeId = null, NodeName = "分项" };
                    // Both slots are placeholders with a null NodeId, so every level searches for
                    // catalogs whose ParentId is null; unless such catalogs exist, the chain falls
                    // through to a single row built from placeholders with no part data.
                    newlist.AddRange(ConvertSectionClassify(new ArchitectureItem { Id = null, NodeId = null, NodeName = "分项" }, sectionClassify));
                    int index = 0;
                    foreach (Part part in newlist)
                    {
                        part.Index = index;
                        index++;
                        part.SearchId = Guid.NewGuid();
                        list.Add(part);
                    }
                }
            }
            return list;
        }

        #region 整合目录树与分部、分项、定额子目数据
        /// <summary>
        /// 第一次整合当前项目与单项的分部数据
        /// </summary>
        /// <param name="proName">当前工程名称</param>
        /// <param name="cldName">当前单项名称</param>
        private List<Part> ConvertSectionClassify(ArchitectureItem proName, ArchitectureItem cldName)
        {
            List<DbProjectArchitectureCatalog> Cldsection = new List<DbProjectArchitectureCatalog>();
            // A null Id marks the second argument as a placeholder, so the search moves up to the
            // first argument's NodeId.
            if (cldName.Id == null)
            {
                Cldsection = GetCldCatalogsByTypeId(SectionClassifyTypeId, proName.NodeId);
            }
            else
            {
                Cldsection = GetCldCatalogsByTypeId(SectionClassifyTypeId, cldName.NodeId);
            }
            // If no SectionClassify node is found, a placeholder is passed down instead so the
            // lower levels still run and the branch still yields at least one row.
            if (Cldsection.Count > 0)
            {
                List<Part> list = new List<Part>();
                foreach (DbProjectArchitectureCatalog section in Cldsection)
                {
                    // Each SectionClassify found becomes the real third argument, so the next
                    // level searches inside its own subtree.
                    list.AddRange(ConvertSubSection(proName, cldName, new ArchitectureItem { Id = section.Id, NodeId = section.NodeId, NodeName = section.NodeName }));
                }
                return list;
            }
            else
            {
                return ConvertSubSection(proName, cldName, new ArchitectureItem { Id = null, NodeId = null, NodeName = "分项" });
            }
        }

        /// <summary>
        /// 第二次整合当前项目与单项的子分部数据
        /// </summary>
        /// <param name="proName">当前工程名称</param>
        /// <param name="cldName">当前单项名称</param>
        /// <param name="sectionClassify">分部名称</param>
        private List<Part> ConvertSubSection(ArchitectureItem proName, ArchitectureItem cldName, ArchitectureItem sectionClassify)
        {
            List<DbProjectArchitectureCatalog> Cldsubsection = new List<DbProjectArchitectureCatalog>();
            // The SubSection search uses the deepest argument with a real Id: the section, else
            // the second argument, else the first. For example, with a placeholder section and a
            // real second argument, subsections are looked up under the second argument's NodeId.
            if (sectionClassify.Id == null)
            {
                if (cldName.Id == null)
                {
                    Cldsubsection = GetCldCatalogsByTypeId(SubSectionTypeId, proName.NodeId);
                }
                else
                {
                    Cldsubsection = GetCldCatalogsByTypeId(SubSectionTypeId, cldName.NodeId);
                }
            }
            else
            {
                Cldsubsection = GetCldCatalogsByTypeId(SubSectionTypeId, sectionClassify.NodeId);
            }
            if (Cldsubsection.Count > 0)
            {
                List<Part> list = new List<Part>();
                foreach (DbProjectArchitectureCatalog subSection in Cldsubsection)
                {
                    list.AddRange(ConvertSubentryClassify(proName, cldName, sectionClassify, new ArchitectureItem { Id = subSection.Id, NodeId = subSection.NodeId, NodeName = subSection.NodeName }));
                }
                return list;
            }
            else
            {
                // The placeholder leaves this level's slot empty in the rows while the next level
                // still searches under the same deepest real ancestor.
                return ConvertSubentryClassify(proName, cldName, sectionClassify, new ArchitectureItem { Id = null, NodeId = null, NodeName = "分项" });
            }
        }
        /// <summary>
        /// 第三次整合当前项目与单项的分项数据
        /// </summary>
        /// <param name="proName">当前工程名称</param>
        /// <param name="cldName">当前单项名称</param>
        /// <param name="sectionClassify">分部名称</param>
        /// <param name="subsectionClassify">分部中间名称</param>
        private List<Part> ConvertSubentryClassify(ArchitectureItem proName, ArchitectureItem cldName, ArchitectureItem sectionClassify, ArchitectureItem subsectionClassify)
        {
            List<DbProjectArchitectureCatalog> Cldsubentry = new List<DbProjectArchitectureCatalog>();
            // Same rule one level deeper: Subentry nodes are searched under the subsection,
            // section, second argument or first argument, whichever comes first with a non-null
            // Id.
            if (subsectionClassify.Id == null)
            {
                if (sectionClassify.Id == null)
                {
                    if (cldName.Id == null)
                    {
                        Cldsubentry = GetCldCatalogsByTypeId(SubentryTypeId, proName.NodeId);
                    }
                    else
                    {
                        Cldsubentry = GetCldCatalogsByTypeId(SubentryTypeId, cldName.NodeId);
                    }
                }
                else
                {
                    Cldsubentry = GetCldCatalogsByTypeId(SubentryTypeId, sectionClassify.NodeId);
                }
            }
            else
            {
                Cldsubentry = GetCldCatalogsByTypeId(SubentryTypeId, subsectionClassify.NodeId);
            }
            if (Cldsubentry.Count > 0)
            {
                List<Part> list = new List<Part>();
                foreach (DbProjectArchitectureCatalog subentry in Cldsubentry)
                {
                    // Each Subentry found is passed down as the real fifth argument, so
                    // ParSubentry nodes are searched directly under it.
                    list.AddRange(ConvertParSubentry(proName, cldName, sectionClassify, subsectionClassify, new ArchitectureItem { Id = subentry.Id, NodeId = subentry.NodeId, NodeName = subentry.NodeName }));
                }
                return list;
            }
            else
            {
                return ConvertParSubentry(proName, cldName, sectionClassify, subsectionClassify, new ArchitectureItem { Id = null, NodeId = null, NodeName = "分项" });
            }
        }
        /// <summary>
        /// 第四次整合当前项目与单项的子目数据
        /// </summary>
        /// <param name="proName">当前工程名称</param>
        /// <param name="cldName">当前单项名称</param>
        /// <param name="sectionClassify">分部名称</param>
        /// <param name="subsectionClassify">分部中间名称</param>
        /// <param name="subentryClassify">分项名称</param>
        private List<Part> ConvertParSubentry(ArchitectureItem proName, ArchitectureItem cldName,
                                                        ArchitectureItem sectionClassify, ArchitectureItem subsectionClassify, ArchitectureItem subentryClassify)
        {
            List<DbProjectArchitectureCatalog> parSubentry = new List<DbProjectArchitectureCatalog>();
            if (subentryClassify.Id == null)
            {
                // The nested conditional applies the same deepest-real-ancestor rule over the four
                // upper levels when the subentry itself is a placeholder.
                string subentryClassifyNode = subsectionClassify.Id == null ? (sectionClassify.Id == null ? (cldName.Id == null ? proName.NodeId : cldName.NodeId) : sectionClassify.NodeId) : subsectionClassify.NodeId;
                parSubentry = GetCldCatalogsByTypeId(ParSubentryTypeId, subentryClassifyNode);
            }
            else
            {
                parSubentry = GetCldCatalogsByTypeId(ParSubentryTypeId, subentryClassify.NodeId);
            }
            if (parSubentry.Count > 0)
            {

                List<Part> list = new List<Part>();
                foreach (DbProjectArchitectureCatalog parSubentryName in parSubentry)
                {
                    // Each ParSubentry node is handed to InitParts together with all five
                    // ancestors, so every row records the full path of Ids and names.
                    list.AddRange(InitParts(proName, cldName, sectionClassify, subsectionClassify, subentryClassify, new ArchitectureItem { Id = parSubentryName.Id, NodeId = parSubentryName.NodeId, NodeName = parSubentryName.NodeName }));
                }
                return list;
            }
            else
            {
                // With no ParSubentry node, InitParts receives null and produces one row with no
                // part and an empty SubentryPartName.
                return InitParts(proName, cldName, sectionClassify, subsectionClassify, subentryClassify, null);
            }
        }
        /// <summary>
        /// 根据当前父级数量值
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        private int GetCountCldCatalogsByTypeId(int typeId, string nodeId)
        {
            // Counts direct children only: ParentId must equal nodeId exactly, compared as
            // strings.
            return _listcatalogs.Where(m => m.TypeId == typeId && m.ParentId == nodeId).Count();
        }
        /// <summary>
        /// 根据当前父级数据
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        private List<DbProjectArchitectureCatalog> GetCldCatalogsByTypeId(int typeId, string nodeId)
        {
            // Direct children of one type under nodeId, sorted by OrderId; a null nodeId matches
            // catalogs whose ParentId is null. Each call scans the whole catalog list.
            return _listcatalogs.Where(m => m.TypeId == typeId && m.ParentId == nodeId).OrderBy(m => m.OrderId).ToList();
        }
        #endregion
        /// <summary>
        /// 将表数据整理为表格数据
        /// </summary>
        /// <param name="proName"></param>
        /// <param name="cldName"></param>
        /// <param name="sectionName"></param>
        /// <param name="subSectionName"></param>
        /// <param name="subentryName"></param>
        /// <param name="subentryPartName"></param>
        private List<Part> InitParts(ArchitectureItem proName, ArchitectureItem cldName,
                                     ArchitectureItem sectionName, ArchitectureItem subSectionName,
                                     ArchitectureItem subentryName, ArchitectureItem subentryPartName)
        {
            List<Part> list = new List<Part>();
            // In the callers above only subentryPartName can be null; the other arguments are at
            // worst placeholders, so placeholder names and null Ids reach the row through the
            // guards below.
            if (subentryPartName != null)
            {
                //根据子目节点查询相关的数据
                var parts = _listcatalogsParts.Where(m => m.ArchitectureId == subentryPartName.Id).OrderBy(m => m.OrderId).ToList();
                // Each part linked to the ParSubentry node by ArchitectureId becomes its own row,
                // ordered by OrderId, carrying every ancestor's Id and name; CapacityNote is
                // copied into CapacityJson.
                if (parts != null && parts.Count > 0)
                {
                    foreach (var part in parts)
                    {
                        list.Add(new Part
                        {
                            ProjectId = proName != null ? proName.Id : null,//汇总名称
                            CldProId = cldName != null ? cldName.Id : null,
                            CldProName = cldName != null ? cldName.NodeName : null,
                            ProjectName = proName != null ? proName.NodeName : null,
                            SectionName = sectionName != null ? sectionName.NodeName : null,
                            SubSectionName = subSectionName != null ? subSectionName.NodeName : null,
                            SubentryName = subentryName != null ? subentryName.NodeName : null,
                            SectionId = sectionName != null ? sectionName.Id : null,
                            SubSectionId = subSectionName != null ? subSectionName.Id : null,
                            SubentryId = subentryName != null ? subentryName.Id : null,
                            SubentryPartId = subentryPartName != null ? subentryPartName.Id : null,
                            SubentryPartName = subentryPartName != null ? subentryPartName.NodeName : null,
                            PartId = part.Id,
                            Capacity = part.Capacity,
                            PartName = part.PartName,
                            CapacityJson = part.CapacityNote
                        });
                    }
                }
                else
                {
                    // A ParSubentry node with no parts still gets one row so it appears in the
                    // table, with a null PartId and empty part text.
                    list.Add(new Part
                    {
                        ProjectId = proName != null ? proName.Id : null,//汇总名称
                        CldProId = cldName != null ? cldName.Id : null,
                        CldProName = cldName != null ? cldName.NodeName : null,
                        ProjectName = proName != null ? proName.NodeName : null,
                        SectionName = sectionName != null ? sectionName.NodeName : null,
                        SubSectionName = subSectionName != null ? subSectionName.NodeName : null,
                        SubentryName = subentryName != null ? subentryName.NodeName : null,
                        SectionId = sectionName != null ? sectionName.Id : null,
                        SubSectionId = subSectionName != null ? subSectionName.Id : null,
                        SubentryId = subentryName != null ? subentryName.Id : null,
                        SubentryPartId = subentryPartName != null ? subentryPartName.Id : null,
                        SubentryPartName = subentryPartName != null ? subentryPartName.NodeName : null,
                        PartId = null,
                        Capacity = string.Empty,
                        PartName = string.Empty,
                        CapacityJson = string.Empty
                    });

                }
            }
            else
            {
                // Here SubentryPartId is null and SubentryPartName is an empty string rather than
                // null.
                list.Add(new Part
                {
                    ProjectId = proName != null ? proName.Id : null,//汇总名称
                    CldProId = cldName != null ? cldName.Id : null,
                    CldProName = cldName != null ? cldName.NodeName : null,
                    ProjectName = proName != null ? proName.NodeName : null,
                    SectionName = sectionName != null ? sectionName.NodeName : null,
                    SubSectionName = subSectionName != null ? subSectionName.NodeName : null,
                    SubentryName = subentryName != null ? subentryName.NodeName : null,
                    SectionId = sectionName != null ? sectionName.Id : null,
                    SubSectionId = subSectionName != null ? subSectionName.Id : null,
                    SubentryId = subentryName != null ? subentryName.Id : null,
                    SubentryPartId = null,
                    SubentryPartName = "",
                    PartId = null,
                    Capacity = string.Empty,
                    PartName = string.Empty,
                    CapacityJson = string.Empty
                });
            }
            // The returned list is never empty: it holds exactly one row unless parts were found,
            // and then one row per part.
            return list;
        }
        #endregion
    }
}
