/*
 * Converts a template tree node and its bound children into project tree nodes, one part node per
 * requested name. Build and BuildFromPlan first create the template's ancestor nodes, find or
 * create the project node for the template node itself, and copy in missing type-489 nodes that
 * share its Section, SubSection and Subentry. Each part is then a deep copy of that node, with the
 * bound children mapped under it, their data records created and their cell files copied. New
 * nodes and data are stored in one batch at the end, and BuildPart adds only missing bound
 * children to an existing project node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.TreeListOper;
using DevExpress.XtraPrinting.Native;
using System.IO;
using AutoMapper;
using System.Windows;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Objects.Convert;

namespace VeldeVo.ZL.Bussiness.CellNodeBuilder
{
    using Common = VeldeVo.ZL.GARTEREL.Pack.StaticCommon;
    /// <summary>
    /// 分本
    /// </summary>
    public class PartSubentryNodeBuilder : CommonCellNodeBuilder
    {
        /// <summary>
        ///  构造
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="copier"></param>
        /// <param name="projectNode"></param>
        public PartSubentryNodeBuilder(IProjectMge projectMge, FileCopier copier, DbProjectNodes projectNode)
            : base(projectMge, copier, projectNode)
        {
        }

        /// <summary>
        /// 创建分本结点
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="templateMge">模板库管理操作</param>
        /// <param name="parts">关联分本</param>
        /// <returns>生成的结点</returns>
        public override IEnumerable<DbProjectNodes> Build(TemplateTreeNodeBindingChildren parentNode, ITemplateMge templateMge, IEnumerable<string> parts)
        {
            // The result lists the ancestor nodes first, then the source node, then, for each
            // part, its bound child nodes followed by the part node itself. Every node created
            // here is stamped with this pack's PackGuid.
            DbTemplatePackInfo packInfo = templateMge.GetFirstPackInfo();
            List<DbProjectNodes> result = new List<DbProjectNodes>();
            // Collects the new part and child nodes so they can be stored with one AddRange after
            // the loop and then appended to the result.
            var tmp = new List<DbProjectNodes>();
            var templateTreeNode = parentNode.Node;
            // Ancestors are created first so the parent lookup below can find the project node
            // that mirrors the template parent.
            result.AddRange(CreateParentNodes(templateTreeNode, templateMge));
            // Reuses the project node already made from this template node, matched on template
            // id, project and type, so repeated calls do not create it twice.
            var source = ProjectMge.NodesMge.Get(q => q.TemplateId == templateTreeNode.Id.ToString() && q.ProjectId == ProjectNode.ProjectId && q.TypeId == templateTreeNode.TypeId).FirstOrDefault();
            if (source == null)
            {
                // Not yet in the project, so the template node's fields are copied and it gets a
                // project-scoped id. NodeId is kept equal to Id.
                source = Mapper.Map<DbTemplateNodes, DbProjectNodes>(templateTreeNode.TemplateMge.NodeMge.Get(templateTreeNode.Id.ToString()));
                source.Id = GetNodeId(templateTreeNode.TypeId, templateTreeNode.Id.ToString(), ProjectNode.ProjectId);
                source.NodeId = source.Id;
                source.ProjectId = ProjectNode.ProjectId;
                source.PackId = packInfo.PackGuid;
                // Indexing [0] below requires the template store to hold at least one node whose
                // NodeId equals this node's ParentId.
                var firstParentNodes = templateTreeNode.TemplateMge.NodeMge.Get(q => q.NodeId == templateTreeNode.ParentId);
                // Hangs the node under the ancestor created for its template parent, or directly
                // under ProjectNode when no ancestor in the result matches.
                source.ParentId = result.Any(x => x.TemplateId == firstParentNodes[0].Id) ? result.First(x => x.TemplateId == firstParentNodes[0].Id).NodeId : ProjectNode.NodeId;
                // The source node is stored at once, unlike the part nodes, which wait for the
                // batch at the end.
                ProjectMge.NodesMge.Add(source);
                // Template type-489 nodes are copied only when the project has none with the same
                // Section and Subentry and a matching SubSection. An empty SubSection on the
                // source matches only empty or null SubSections, so source "" matches null but not
                // "2".
                if (!ProjectMge.NodesMge.RecordExists(q => q.TypeId == 489 && q.ProjectId == ProjectNode.ProjectId && q.Section == source.Section && (string.IsNullOrEmpty(source.SubSection) ? string.IsNullOrEmpty(q.SubSection) : q.SubSection == source.SubSection) && q.Subentry == source.Subentry))
                {
                    // Same filter as above, applied to the template store instead of the project.
                    var tmps = templateMge.NodeMge.Get(q => q.TypeId == 489 && q.Section == source.Section && (string.IsNullOrEmpty(source.SubSection) ? string.IsNullOrEmpty(q.SubSection) : q.SubSection == source.SubSection) && q.Subentry == source.Subentry);
                    if (tmps != null && tmps.Length > 0)
                    {
                        // Each copied type-489 node becomes a sibling of the source, sharing its
                        // ParentId, and is stored straight away.
                        var projectTmps = Mapper.Map<DbTemplateNodes[], DbProjectNodes[]>(tmps);
                        projectTmps.ForEach(x =>
                        {
                            x.Id = GetNodeId(x.TypeId, x.TemplateId.ToString(), ProjectNode.ProjectId);
                            x.ProjectId = ProjectNode.ProjectId;
                            x.NodeId = x.Id;
                            x.ParentId = source.ParentId;
                            x.PackId = packInfo.PackGuid;
                        });
                        ProjectMge.NodesMge.AddRange(projectTmps);
                    }
                }
            }
            else
            {
                // An existing source node is left as found except that its PackId is set to the
                // current pack.
                source.PackId = packInfo.PackGuid;
            }
            // Maps each bound template child to its template data record; the value may be null
            // when the child has no data. Dictionary.Add throws if a looked-up node is null or the
            // same key is added twice.
            var bindingChildrenNodes = new Dictionary<DbTemplateNodes, DbTemplateDatas>();
            if (parentNode.Children != null)
            {
                foreach (var child in parentNode.Children)
                {
                    var cnode = templateMge.NodeMge.Get(child.Id.ToString());
                    var cdata = templateMge.DataMge.Get(child.DataId.ToString());
                    bindingChildrenNodes.Add(cnode, cdata);
                }
            }

            // Adding the source here guarantees that the parentProjectNode lookup below finds a
            // match.
            result.Add(source);
            // Part order numbers continue after the largest OrderId under the source, so with a
            // maximum of 5 the parts "A" and "B" get 6 and 7.
            var maxOrderId = ProjectMge.NodesMge.GetMaxOrderId(source.NodeId);
            var mappeDatas = new List<DbProjectDatas>();
            // Part nodes attach to the first node in the result carrying this template node's id,
            // which exists at least as the source just added.
            var parentProjectNode = result.First(x => x.TemplateId == templateTreeNode.Id.ToString());
            parts.ForEach(x =>
            {
                // A deep copy keeps the source's Section and other fields. The part then gets type
                // 490, its own id, the part name as NodeName and the parent found above.
                var partNode = DeepCopier.Copier.Copy(source);
                partNode.TypeId = 490;
                partNode.Id = GetNodeId(partNode.TypeId, partNode.TemplateId, ProjectNode.ProjectId);
                partNode.NodeId = partNode.Id;
                partNode.ParentId = parentProjectNode.NodeId;
                partNode.NodeName = x;
                partNode.OrderId = ++maxOrderId;
                partNode.ProjectId = ProjectNode.ProjectId;
                partNode.PackId = packInfo.PackGuid;
                // Child order numbers restart at 1 for every part.
                var tmporder = 1;
                // Children are created in the order SubentryComparer gives to their template
                // TypeId, read before GetCldNodeType converts it.
                bindingChildrenNodes.OrderBy(q => q.Key.TypeId, new SubentryComparer()).ForEach(n =>
                {
                    var bindingNode = Mapper.Map<DbTemplateNodes, DbProjectNodes>(n.Key);
                    bindingNode.TypeId = Functions.GetCldNodeType((short)bindingNode.TypeId);
                    bindingNode.Id = GetNodeId(bindingNode.TypeId, bindingNode.TemplateId, ProjectNode.ProjectId);
                    bindingNode.NodeId = bindingNode.Id;
                    bindingNode.ParentId = partNode.NodeId;
                    bindingNode.OrderId = tmporder++;
                    bindingNode.ProjectId = ProjectNode.ProjectId;
                    // Child names combine part and template names, e.g. part "A" and child
                    // "Sheet1" give "A--Sheet1".
                    bindingNode.NodeName = string.Format("{0}--{1}", partNode.NodeName, n.Key.NodeName);
                    bindingNode.PackId = packInfo.PackGuid;
                    if (n.Value != null)
                    {
                        // Only children that have a data record get a project data entry and a
                        // file copy. CellData is replaced by a JSON list holding one PartName
                        // setting with the part name.
                        var data = CreateDatas(bindingNode, n.Value);
                        var configs = new List<CellDataConfig>()
                        {
                            new CellDataConfig()
                            {
                                ConfigName="PartName",
                                Content =x
                            },
                        };
                        data.CellData = Converter<List<CellDataConfig>>.JsonSerialize(configs);
                        mappeDatas.Add(data);
                        //源文件
                        var oldFile = ProjectOper.GetDataPath(templateMge.DbFile, n.Value.CellPath);
                        //目标文件
                        var newFile = ProjectOper.GetDataPath(ProjectMge.DbFile, data.CellPath);
                        // The cell file is copied from the template's data folder to the
                        // project's, each path resolved against its own database file. A copy is
                        // posted for every child of every part as it is built, before the nodes
                        // are stored.
                        Copier.PostOne(oldFile, newFile, FileCopyOperation.Copy);
                    }
                    tmp.Add(bindingNode);
                });
                // The part node is added after its children, so in the stored batch and the
                // returned list each part's children come before it.
                tmp.Add(partNode);
            }
            );
            // Nodes are stored before their data records, all in a single call per table.
            ProjectMge.NodesMge.AddRange(tmp.ToArray());
            ProjectMge.DatasMge.AddRange(mappeDatas.ToArray());
            result.AddRange(tmp);
            return result;
        }

        /// <summary>
        /// 创建分本结点
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="templateMge">模板库管理操作</param>
        /// <param name="parts">分本表格</param>
        /// <param name="excludeSameIsCheck">表格名是否排重(此处对应 "检查是否在导入的分本里，是否已存在同名同子项分本"));</param>
        /// <param name="capacity">分本体积(列表形式)</param>
        /// <param name="capacityJson">分本体积（json格式）</param>
        /// <returns>生成的结点</returns>
        public override DbProjectNodes BuildFromPlan(TemplateTreeNodeBindingChildren parentNode,
                                                               ITemplateMge templateMge,
                                                               IEnumerable<string> parts,
                                                               bool excludeSameIsCheck,
                                                               string capacity, string capacityJson)
        {
            // Source value written on every node this method creates. An existing source node
            // found below keeps whatever Source it had.
            short sourceType = 2;
            DbTemplatePackInfo packInfo = templateMge.GetFirstPackInfo();
            List<DbProjectNodes> result = new List<DbProjectNodes>();
            var tmp = new List<DbProjectNodes>();
            var templateTreeNode = parentNode.Node;
            result.AddRange(CreateParentNodes(templateTreeNode, templateMge));
            // Finds or creates the source node as Build does, with Source set on new nodes.
            var source = ProjectMge.NodesMge.Get(q => q.TemplateId == templateTreeNode.Id.ToString() && q.ProjectId == ProjectNode.ProjectId && q.TypeId == templateTreeNode.TypeId).FirstOrDefault();
            if (source == null)
            {
                source = Mapper.Map<DbTemplateNodes, DbProjectNodes>(templateTreeNode.TemplateMge.NodeMge.Get(templateTreeNode.Id.ToString()));
                source.Id = GetNodeId(templateTreeNode.TypeId, templateTreeNode.Id.ToString(), ProjectNode.ProjectId);
                source.NodeId = source.Id;
                source.ProjectId = ProjectNode.ProjectId;
                source.PackId = packInfo.PackGuid;
                source.Source = sourceType;
                var firstParentNodes = templateTreeNode.TemplateMge.NodeMge.Get(q => q.NodeId == templateTreeNode.ParentId);
                source.ParentId = result.Any(x => x.TemplateId == firstParentNodes[0].Id) ? result.First(x => x.TemplateId == firstParentNodes[0].Id).NodeId : ProjectNode.NodeId;
                ProjectMge.NodesMge.Add(source);
                if (!ProjectMge.NodesMge.RecordExists(q => q.TypeId == 489 && q.ProjectId == ProjectNode.ProjectId && q.Section == source.Section && (string.IsNullOrEmpty(source.SubSection) ? string.IsNullOrEmpty(q.SubSection) : q.SubSection == source.SubSection) && q.Subentry == source.Subentry))
                {
                    var tmps = templateMge.NodeMge.Get(q => q.TypeId == 489 && q.Section == source.Section && (string.IsNullOrEmpty(source.SubSection) ? string.IsNullOrEmpty(q.SubSection) : q.SubSection == source.SubSection) && q.Subentry == source.Subentry);
                    if (tmps != null && tmps.Length > 0)
                    {
                        var projectTmps = Mapper.Map<DbTemplateNodes[], DbProjectNodes[]>(tmps);
                        projectTmps.ForEach(x =>
                        {
                            x.Id = GetNodeId(x.TypeId, x.TemplateId.ToString(), ProjectNode.ProjectId);
                            x.ProjectId = ProjectNode.ProjectId;
                            // These copied type-489 nodes get a fresh GUID as NodeId, so their
                            // NodeId differs from their Id.
                            x.NodeId = Guid.NewGuid().ToString();
                            x.ParentId = source.ParentId;
                            x.PackId = packInfo.PackGuid;
                            x.Source = sourceType;
                        });
                        ProjectMge.NodesMge.AddRange(projectTmps);
                    }
                }
            }
            else
            {
                // An existing source node only has its PackId set to the current pack.
                source.PackId = packInfo.PackGuid;
            }
            // Bound children are loaded as in Build; a null node or a key added twice makes
            // Dictionary.Add throw.
            var bindingChildrenNodes = new Dictionary<DbTemplateNodes, DbTemplateDatas>();
            if (parentNode.Children != null)
            {
                foreach (var child in parentNode.Children)
                {
                    var cnode = templateMge.NodeMge.Get(child.Id.ToString());
                    var cdata = templateMge.DataMge.Get(child.DataId.ToString());
                    bindingChildrenNodes.Add(cnode, cdata);
                }
            }

            result.Add(source);
            // New part nodes continue numbering after the largest OrderId under the source.
            var maxOrderId = ProjectMge.NodesMge.GetMaxOrderId(source.NodeId);
            var mappeDatas = new List<DbProjectDatas>();
            var parentProjectNode = result.First(x => x.TemplateId == templateTreeNode.Id.ToString());
            // Existing children are read once before the loop, so part nodes created earlier in
            // this call are not in it; two identical names in parts each produce a new part node.
            var cldNodes = ProjectMge.NodesMge.GetChildNodes(parentProjectNode.NodeId);
            // Overwritten by every child built or reused, so it ends as the one from the last part
            // processed. It stays null when parts is empty, or when no child is built and no
            // existing type-34 child is reused.
            DbProjectNodes hasPartNode = null;
            parts.ForEach(x =>
            {
                // With the check on, a part whose trimmed name equals an existing child's trimmed
                // name reuses that child instead of getting a new part node, so " A" matches an
                // existing "A ".
                if (excludeSameIsCheck)//排重
                {
                    var selectNode = cldNodes.FirstOrDefault(m => m.NodeName.Trim() == x.Trim());//有重名
                    if (selectNode != null)
                    {
                        //分本下有子表，直接引用
                        var subEntry = ProjectMge.NodesMge.GetChildNodes(selectNode.NodeId).FirstOrDefault(m => m.TypeId == 34);
                        // When the reused part has no type-34 child, the bound children are built
                        // directly under it. Their names and PartName use the incoming name x, not
                        // the stored node name.
                        if (subEntry == null)
                        {
                            var tmporder = 1;
                            bindingChildrenNodes.OrderBy(q => q.Key.TypeId, new SubentryComparer()).ForEach(n =>
                            {
                                var bindingNode = Mapper.Map<DbTemplateNodes, DbProjectNodes>(n.Key);
                                bindingNode.TypeId = Functions.GetCldNodeType((short)bindingNode.TypeId);
                                bindingNode.Id = GetNodeId(bindingNode.TypeId, bindingNode.TemplateId, ProjectNode.ProjectId);
                                bindingNode.NodeId = bindingNode.Id;
                                bindingNode.ParentId = selectNode.NodeId;
                                // Order numbers start at 1 here, even though the reused part may
                                // already hold other children.
                                bindingNode.OrderId = tmporder++;
                                bindingNode.ProjectId = ProjectNode.ProjectId;
                                bindingNode.NodeName = string.Format("{0}--{1}", x, n.Key.NodeName);
                                bindingNode.PackId = packInfo.PackGuid;
                                bindingNode.Source = sourceType;
                                if (n.Value != null)
                                {
                                    var data = CreateDatas(bindingNode, n.Value);
                                    // The data records carry three settings: PartName, Capacity
                                    // and CapacityJson, stored together as one JSON list in
                                    // CellData.
                                    var configs = new List<CellDataConfig>()
                                    {
                                        new CellDataConfig()
                                        {
                                            ConfigName="PartName",
                                            Content =x
                                        },
                                        new CellDataConfig()
                                        {
                                            ConfigName="Capacity",
                                            Content =capacity
                                        },
                                        new CellDataConfig()
                                        {
                                            ConfigName="CapacityJson",
                                            Content =capacityJson
                                        },
                                    };
                                    data.CellData = Converter<List<CellDataConfig>>.JsonSerialize(configs);
                                    mappeDatas.Add(data);
                                    //源文件
                                    var oldFile = ProjectOper.GetDataPath(templateMge.DbFile, n.Value.CellPath);
                                    //目标文件
                                    var newFile = ProjectOper.GetDataPath(ProjectMge.DbFile, data.CellPath);
                                    // A failed copy is logged and skipped. The node and its data
                                    // entry are still stored, and the remaining children go on.
                                    try
                                    {
                                        System.IO.File.Copy(oldFile, newFile, true);
                                    }
                                    catch (Exception ex)
                                    {
                                        PmLogFactory.Instance.Error(string.Format("导入分本复制研究区文件{0}错误,{1}。", ex.Message, bindingNode.NodeName));
                                    }
                                }
                                tmp.Add(bindingNode);
                                hasPartNode = bindingNode;
                            });
                        }
                        else
                        {
                            // An existing type-34 child is returned as it is, and nothing new is
                            // created for this part.
                            hasPartNode = subEntry;
                        }
                        // This return only ends the lambda for the current part; ForEach goes on
                        // with the next name.
                        return;
                    }
                    else
                    {
                        // No name match: a new part node is built exactly as in the branch where
                        // the check is off.
                        var partNode = DeepCopier.Copier.Copy(source);
                        partNode.TypeId = 490;
                        partNode.Id = GetNodeId(partNode.TypeId, partNode.TemplateId, ProjectNode.ProjectId);
                        partNode.NodeId = partNode.Id;
                        partNode.ParentId = parentProjectNode.NodeId;
                        partNode.NodeName = x;
                        partNode.OrderId = ++maxOrderId;
                        partNode.ProjectId = ProjectNode.ProjectId;
                        partNode.PackId = packInfo.PackGuid;
                        partNode.Source = sourceType;
                        var tmporder = 1;
                        bindingChildrenNodes.OrderBy(q => q.Key.TypeId, new SubentryComparer()).ForEach(n =>
                        {
                            var bindingNode = Mapper.Map<DbTemplateNodes, DbProjectNodes>(n.Key);
                            bindingNode.TypeId = Functions.GetCldNodeType((short)bindingNode.TypeId);
                            bindingNode.Id = GetNodeId(bindingNode.TypeId, bindingNode.TemplateId, ProjectNode.ProjectId);
                            bindingNode.NodeId = bindingNode.Id;
                            bindingNode.ParentId = partNode.NodeId;
                            bindingNode.OrderId = tmporder++;
                            bindingNode.ProjectId = ProjectNode.ProjectId;
                            bindingNode.NodeName = string.Format("{0}--{1}", partNode.NodeName, n.Key.NodeName);
                            bindingNode.PackId = packInfo.PackGuid;
                            bindingNode.Source = sourceType;
                            if (n.Value != null)
                            {
                                var data = CreateDatas(bindingNode, n.Value);
                                var configs = new List<CellDataConfig>()
                                {
                                    new CellDataConfig()
                                    {
                                        ConfigName="PartName",
                                        Content =x
                                    },
                                    new CellDataConfig()
                                    {
                                        ConfigName="Capacity",
                                        Content =capacity
                                    },
                                    new CellDataConfig()
                                    {
                                        ConfigName="CapacityJson",
                                        Content =capacityJson
                                    },
                                };
                                data.CellData = Converter<List<CellDataConfig>>.JsonSerialize(configs);
                                mappeDatas.Add(data);
                                //源文件
                                var oldFile = ProjectOper.GetDataPath(templateMge.DbFile, n.Value.CellPath);
                                //目标文件
                                var newFile = ProjectOper.GetDataPath(ProjectMge.DbFile, data.CellPath);
                                try
                                {
                                    System.IO.File.Copy(oldFile, newFile, true);
                                }
                                catch (Exception ex)
                                {
                                    PmLogFactory.Instance.Error(string.Format("导入分本复制研究区文件{0}错误,{1}。", ex.Message, bindingNode.NodeName));
                                }
                            }
                            tmp.Add(bindingNode);
                            hasPartNode = bindingNode;
                        });
                        tmp.Add(partNode);
                    }
                }
                else
                {
                    // With the check off, every name gets a new part node, even if a child with
                    // that name already exists.
                    var partNode = DeepCopier.Copier.Copy(source);
                    partNode.TypeId = 490;
                    partNode.Id = GetNodeId(partNode.TypeId, partNode.TemplateId, ProjectNode.ProjectId);
                    partNode.NodeId = partNode.Id;
                    partNode.ParentId = parentProjectNode.NodeId;
                    partNode.NodeName = x;
                    partNode.OrderId = ++maxOrderId;
                    partNode.ProjectId = ProjectNode.ProjectId;
                    partNode.PackId = packInfo.PackGuid;
                    partNode.Source = sourceType;
                    // Child order numbers restart at 1 for every part.
                    var tmporder = 1;
                    bindingChildrenNodes.OrderBy(q => q.Key.TypeId, new SubentryComparer()).ForEach(n =>
                    {
                        var bindingNode = Mapper.Map<DbTemplateNodes, DbProjectNodes>(n.Key);
                        bindingNode.TypeId = Functions.GetCldNodeType((short)bindingNode.TypeId);
                        bindingNode.Id = GetNodeId(bindingNode.TypeId, bindingNode.TemplateId, ProjectNode.ProjectId);
                        bindingNode.NodeId = bindingNode.Id;
                        bindingNode.ParentId = partNode.NodeId;
                        bindingNode.OrderId = tmporder++;
                        bindingNode.ProjectId = ProjectNode.ProjectId;
                        bindingNode.NodeName = string.Format("{0}--{1}", partNode.NodeName, n.Key.NodeName);
                        bindingNode.PackId = packInfo.PackGuid;
                        bindingNode.Source = sourceType;
                        if (n.Value != null)
                        {
                            var data = CreateDatas(bindingNode, n.Value);
                            var configs = new List<CellDataConfig>()
                            {
                                new CellDataConfig()
                                {
                                    ConfigName="PartName",
                                    Content =x
                                },
                                new CellDataConfig()
                                {
                                    ConfigName="Capacity",
                                    Content =capacity
                                },
                                new CellDataConfig()
                                {
                                    ConfigName="CapacityJson",
                                    Content =capacityJson
                                },

                            };
                            data.CellData = Converter<List<CellDataConfig>>.JsonSerialize(configs);
                            mappeDatas.Add(data);
                            //源文件
                            var oldFile = ProjectOper.GetDataPath(templateMge.DbFile, n.Value.CellPath);
                            //目标文件
                            var newFile = ProjectOper.GetDataPath(ProjectMge.DbFile, data.CellPath);
                            try
                            {
                                System.IO.File.Copy(oldFile, newFile, true);
                            }
                            catch (Exception ex)
                            {
                                PmLogFactory.Instance.Error(string.Format("导入分本复制研究区文件{0}错误,{1}。", ex.Message, bindingNode.NodeName));
                            }
                        }
                        tmp.Add(bindingNode);
                        hasPartNode = bindingNode;
                    });
                    tmp.Add(partNode);
                }
            });
            //子项和数据项的工程Id已经生成了，开始添加
            ProjectMge.NodesMge.AddRange(tmp.ToArray());
            // Data records are stored after all nodes.
            ProjectMge.DatasMge.AddRange(mappeDatas.ToArray());
            // Returns one node rather than the list of created nodes; see hasPartNode for which
            // one.
            return hasPartNode;
        }

        #region

        /// <summary>
        /// Orders type ids by a rank: 51 first, 487 second and 33 third, while every other id is
        /// ranked by its own value. Ids 33, 51, 487 and 100 get ranks 3, 1, 2 and 100, giving 51,
        /// 487, 33, 100. Unmapped ids from 1 to 3 share a rank with a mapped one, and OrderBy is
        /// stable, so tied ids keep their dictionary order.
        /// </summary>
        class SubentryComparer : IComparer<int>
        {
            /// <summary>
            /// Maps a type id to its sort rank; ids missing from the table are ranked by their own
            /// value.
            /// </summary>
            private Dictionary<int, int> _orderInts;

            /// <summary>
            /// The rank table is built for each instance, and every OrderBy call above creates a
            /// new comparer.
            /// </summary>
            public SubentryComparer()
            {
                this._orderInts = new Dictionary<int, int>
                {
                    {51,1},
                    {487,2},
                    {33,3}
                };
            }

            /// <summary>
            /// Compares the ranks instead of the raw ids, so 487 (rank 2) sorts before 33 (rank 3)
            /// even though 487 is larger.
            /// </summary>
            public int Compare(int x, int y)
            {
                var x1 = _orderInts.ContainsKey(x) ? _orderInts[x] : x;
                var y1 = _orderInts.ContainsKey(y) ? _orderInts[y] : y;
                return x1.CompareTo(y1);
            }
        }

        #endregion

        /// <summary>
        /// 构建分本
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="templateMge"></param>
        /// <param name="curProjectNode"></param>
        /// <returns></returns>
        public IEnumerable<DbProjectNodes> BuildPart(TemplateTreeNodeBindingChildren parentNode, ITemplateMge templateMge, ProjectTreeNode curProjectNode)
        {
            // Adds to an existing project node only the bound children whose template id it lacks,
            // and returns just the nodes added. The list is empty when curProjectNode's id is not
            // found or every bound child is already present.
            DbTemplatePackInfo packInfo = templateMge.GetFirstPackInfo();
            List<DbProjectNodes> result = new List<DbProjectNodes>();
            var tmp = new List<DbProjectNodes>();
            var bindingChildrenNodes = new Dictionary<DbTemplateNodes, DbTemplateDatas>();
            // Bound children are loaded as in Build; Dictionary.Add throws on a null node or a key
            // added twice.
            if (parentNode.Children != null)
            {
                foreach (var child in parentNode.Children)
                {
                    var cnode = templateMge.NodeMge.Get(child.Id.ToString());
                    var cdata = templateMge.DataMge.Get(child.DataId.ToString());
                    bindingChildrenNodes.Add(cnode, cdata);
                }
            }
            var mappeDatas = new List<DbProjectDatas>();
            var partNode = ProjectMge.NodesMge.GetProjectNodeById(curProjectNode.Id.ToString());
            if (partNode != null)
            {
                // Children are read before any are added, so the checks and the numbering below
                // see only nodes that were there before this call.
                var cldNodes = ProjectMge.NodesMge.GetChildNodes(partNode.NodeId);
                var tmporder = 1;
                // Numbering starts at the largest existing OrderId, or at 1 when the node has no
                // children.
                if (cldNodes.Length > 0)
                    tmporder = cldNodes.Max(m => m.OrderId);
                // Existing type-34 children are kept aside so they can be renumbered after the new
                // nodes.
                var cellNodes = cldNodes.Where(m => m.TypeId == 34).ToArray();
                bindingChildrenNodes.OrderBy(q => q.Key.TypeId, new SubentryComparer()).ForEach(n =>
                {
                    var bindingNode = Mapper.Map<DbTemplateNodes, DbProjectNodes>(n.Key);
                    // A child already present with this template id is skipped, so repeated calls
                    // add only what is missing.
                    if (!cldNodes.Any(m => m.TemplateId == bindingNode.TemplateId))
                    {
                        bindingNode.TypeId = Functions.GetCldNodeType((short)bindingNode.TypeId);
                        bindingNode.Id = GetNodeId(bindingNode.TypeId, bindingNode.TemplateId, ProjectNode.ProjectId);
                        bindingNode.NodeId = bindingNode.Id;
                        bindingNode.ParentId = partNode.NodeId;
                        // A converted type 52 is given OrderId 0 and does not advance the counter,
                        // which keeps it ahead of the numbered children.
                        if (bindingNode.TypeId == 52)
                        {
                            bindingNode.OrderId = 0;
                        }
                        else
                            bindingNode.OrderId = tmporder++;
                        bindingNode.ProjectId = ProjectNode.ProjectId;
                        bindingNode.NodeName = string.Format("{0}--{1}", partNode.NodeName, n.Key.NodeName);
                        bindingNode.PackId = packInfo.PackGuid;
                        if (n.Value != null)
                        {
                            // CellData holds one PartName setting with the existing node's name,
                            // and the cell file is copied as in Build.
                            var data = CreateDatas(bindingNode, n.Value);
                            var configs = new List<CellDataConfig>()
                            {
                                new CellDataConfig()
                                {
                                    ConfigName="PartName",
                                    Content =partNode.NodeName
                                },
                            };
                            data.CellData = Converter<List<CellDataConfig>>.JsonSerialize(configs);
                            mappeDatas.Add(data);
                            //源文件
                            var oldFile = ProjectOper.GetDataPath(templateMge.DbFile, n.Value.CellPath);
                            //目标文件
                            var newFile = ProjectOper.GetDataPath(ProjectMge.DbFile, data.CellPath);
                            Copier.PostOne(oldFile, newFile, FileCopyOperation.Copy);
                        }
                        tmp.Add(bindingNode);
                    }
                });
                var reorder = false;
                // Existing type-34 children move after the new nodes, but only when something was
                // added. With a starting number of 3 and two new non-52 children, the new ones get
                // 3 and 4 and the type-34 children then get 5, 6 and so on.
                if (tmp.Count > 0 && cellNodes.Length > 0)
                {
                    reorder = true;
                    foreach (var node in cellNodes)
                    {
                        node.OrderId = tmporder++;
                    }
                }
                // New nodes are inserted before the renumbered type-34 nodes are updated, and both
                // happen before the data records are stored.
                ProjectMge.NodesMge.AddRange(tmp.ToArray());
                if (reorder)
                    ProjectMge.NodesMge.UpdateRange(cellNodes);
                ProjectMge.DatasMge.AddRange(mappeDatas.ToArray());
                result.AddRange(tmp);
                // The delayed-node lookup works only on the nodes added in this call, so earlier
                // children keep their update type.
                var selectTmp = Common.GetDelayedNodeList(ProjectMge, tmp, false);
                //更新数据项更新方式为读取
                if (selectTmp.Length > 0)
                {
                    List<DataUpdateType> updateTypes = new List<DataUpdateType>();
                    updateTypes.Add(DataUpdateType.Read);
                    ProjectMge.UpdateDataUpdateType(selectTmp, updateTypes);
                }
            }
            // Holds only the nodes added here; the existing part node is not included.
            return result;
        }
    }
}
