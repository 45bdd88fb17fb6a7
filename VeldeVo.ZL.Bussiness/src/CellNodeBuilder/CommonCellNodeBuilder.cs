/*
 * Turns a template tree node and its bound children into project nodes. Build first asks the list
 * form of CreateParentNodes for the template ancestors. That method reuses project nodes already
 * matched by template id, project and type, creates the missing ones under remapped parents,
 * copies their cell files and renumbers sibling orders. Build then finds or creates the project
 * node for the template node itself and, for every part name, clones each bound child under it.
 * New nodes and data rows are stored in batches through ProjectMge, and cell files are posted to
 * Copier to replace files in the project's data path.
 */
using System.Linq;
using System.Collections.Generic;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using System;
using Model = VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Objects.Convert;
using DevExpress.XtraPrinting.Native;
using ProjectOper = VeldeVo.ZL.GARTEREL.Pack.ProjectOper;

namespace VeldeVo.ZL.Bussiness.CellNodeBuilder
{
    public class CommonCellNodeBuilder : CellNodeBuilderBase
    {
        public CommonCellNodeBuilder(IProjectMge projectMge, FileCopier copier, DbProjectNodes projectNode) : base(projectMge, copier, projectNode) { }

        /// <summary>
        /// Returns project nodes for the given template ancestors: reused matches in loop order,
        /// then the newly created ones. The id map is filled for every ancestor before any node is
        /// built, so a new node can point at a parent that is created in the same call or already
        /// exists.
        /// </summary>
        protected IEnumerable<DbProjectNodes> CreateParentNodes(List<TemplateTreeNode> parentNodes, DbProjectNodes projectNode, ITemplateMge tempMg)
        {
            var packInfo = tempMg.GetFirstPackInfo();

            var ret = new List<DbProjectNodes>();

            OrderNodes(parentNodes);

            // Keys are template NodeId strings; values are the project NodeId each maps to,
            // whether reused or newly generated.
            var nodeIdMapper = new Dictionary<string, string>();
            var noExistNodes = new List<TemplateTreeNode>();

            foreach (var node in parentNodes)
            {
                // A project node counts as existing only when template id, project and type all
                // match; the copy below keeps the template node's type, so that is the type
                // looked for.
                if (this.ProjectMge.NodesMge.Entities.Any(x => x.TemplateId == node.Id.ToString() && x.ProjectId == projectNode.ProjectId && x.TypeId == node.TypeId))
                {
                    var existNode = this.ProjectMge.NodesMge.Get(x => x.TemplateId == node.Id.ToString() && x.ProjectId == projectNode.ProjectId && x.TypeId == node.TypeId).FirstOrDefault();
                    if (existNode != null)
                    {
                        nodeIdMapper[node.NodeId.ToString()] = existNode.NodeId;
                        ret.Add(existNode);
                        continue;
                    }
                }

                // No match, so the project id is derived from type, template id and project, and
                // the node is queued for creation below.
                var nodeId = GetNodeId(node.TypeId, node.Id.ToString(), projectNode.ProjectId);
                nodeIdMapper[node.NodeId.ToString()] = nodeId;
                noExistNodes.Add(node);
            }

            var projectNodes = new List<DbProjectNodes>();
            var mappeDatas = new List<DbProjectDatas>();

            noExistNodes.ForEach(x =>
            {
                // Each template tree node carries its own template manager, which supplies the
                // template row, the data row and the source database file.
                var newProjectNode = AutoMapper.Mapper.Map<Model.DbTemplateNodes, DbProjectNodes>(x.TemplateMge.NodeMge.Get(x.Id.ToString()));
                newProjectNode.PackId = packInfo.PackGuid;
                newProjectNode.ProjectId = projectNode.ProjectId;
                newProjectNode.NodeId = nodeIdMapper[x.NodeId.ToString()];
                newProjectNode.Id = newProjectNode.NodeId;
                // The parent id copied from the template is swapped for its mapped project id when
                // that parent is among the given ancestors; otherwise the node hangs directly
                // under the passed project node.
                newProjectNode.ParentId = nodeIdMapper.ContainsKey(newProjectNode.ParentId) ? nodeIdMapper[newProjectNode.ParentId] : projectNode.NodeId;
                projectNodes.Add(newProjectNode);

                // An empty DataId means the template node has no data row, so no project data is
                // created and no cell file is copied.
                if (!x.DataId.Equals(Guid.Empty))
                {
                    var childData = x.TemplateMge.DataMge.Get(x.DataId.ToString());
                    var mappeData = this.CreateDatas(newProjectNode, childData);
                    mappeDatas.Add(mappeData);

                    // The source path is built from the template's database file and the template
                    // CellPath, the target from the project's database file and the new data row's
                    // CellPath.
                    Copier.PostOne(
                        ProjectOper.GetDataPath(x.TemplateMge.DbFile, x.CellPath),
                        ProjectOper.GetDataPath(this.ProjectMge.DbFile, mappeData.CellPath),
                        FileCopyOperation.Replace);
                }
            });

            // Sibling orders are adjusted before the new nodes are stored, so the child lists read
            // here hold only nodes already in the project.
            projectNodes.ForEach(x =>
            {
                if (x.ParentId == projectNode.NodeId)
                {
                    var childNodes = this.ProjectMge.NodesMge.GetChildNodes(x.ParentId);
                    // This start value is kept only when every existing child is of type 2 or 3.
                    int maxOrderId = this.ProjectMge.NodesMge.GetMaxOrderId(x.ParentId);
                    if (childNodes.Length != 0)
                    {

                        // Under the project root, children of type 2 and 3 are moved after all
                        // other children and after the new node. Example: other children top out
                        // at 5 and the new node has OrderId 7, so the type 2 and 3 children become
                        // 8, 9 and so on, in the order returned.
                        var topicNodes = childNodes.Where(m => m.TypeId != 2 && m.TypeId != 3).ToArray();
                        if (topicNodes.Length != 0)
                        {
                            maxOrderId = topicNodes.Max(m => m.OrderId);
                        }
                        maxOrderId = x.OrderId > maxOrderId ? x.OrderId : maxOrderId;
                        childNodes.Where(m => m.TypeId == 2 || m.TypeId == 3).ForEach(n =>
                        {
                            n.OrderId = ++maxOrderId;
                            this.ProjectMge.UpdateProjectNodeOrderId(n.Id, n.OrderId);
                        });
                    }
                }
                else
                {
                    var childNodes = this.ProjectMge.NodesMge.GetChildNodes(x.ParentId);
                    if (childNodes.Length != 0)
                    {
                        // Below any other parent, children of type 60 are renumbered after the
                        // highest order among all children and the new node's order, one step
                        // apart each.
                        if (childNodes.Where(m => m.TypeId == 60).ToArray().Length != 0)
                        {
                            int maxOrderId = childNodes.Max(m => m.OrderId);
                            maxOrderId = x.OrderId > maxOrderId ? x.OrderId : maxOrderId;
                            childNodes.Where(m => m.TypeId == 60).ForEach(n =>
                            {
                                n.OrderId = ++maxOrderId;
                                this.ProjectMge.UpdateProjectNodeOrderId(n.Id, n.OrderId);
                            });
                        }
                    }
                }
            });

            // Nodes and data rows are written in two batch calls after all mapping and renumbering
            // is done.
            this.ProjectMge.NodesMge.AddRange(projectNodes.ToArray());
            this.ProjectMge.DatasMge.AddRange(mappeDatas.ToArray());

            projectNodes.ForEach(x =>
            {
                ret.Add(x);
            });

            return ret;
        }

        /// <summary>
        /// Collects the ancestors of parentNode as TemplateTreeNode objects and passes them on with
        /// the builder's ProjectNode as the fallback parent.
        /// </summary>
        protected override IEnumerable<DbProjectNodes> CreateParentNodes(TemplateTreeNode parentNode, ITemplateMge templateMge)
        {
            var nodsParents = new List<TemplateTreeNode>();

            var templateNodes = templateMge.GetAncestorNodes(parentNode.NodeId);

            for (var i = 0; i < templateNodes.Length; i++)
            {
                var templateTreeNode = templateNodes[i];
                // Skips ancestors already collected by Id and the template root, whose ParentId is
                // -1, so the root gets no project node of its own.
                if (nodsParents.Exists(x => x.Id.ToString() == templateTreeNode.Id) || templateTreeNode.ParentId == -1)
                    continue;
                var nodeParent = AutoMapper.Mapper.Map<Model.DbTemplateTreeNode, TemplateTreeNode>(templateTreeNode);
                // The mapped ancestors take parentNode's managers, which CreateParentNodes later
                // reads for node, data and file lookups.
                nodeParent.TemplateMge = parentNode.TemplateMge;
                nodeParent.UserTemplateMge = parentNode.UserTemplateMge;
                nodsParents.Add(nodeParent);
            }

            return CreateParentNodes(nodsParents, ProjectNode, templateMge);
        }

        /// <summary>
        /// The result holds the ancestor nodes, then the node for parentNode.Node, then one new
        /// node per part and bound child.
        /// </summary>
        public override IEnumerable<DbProjectNodes> Build(TemplateTreeNodeBindingChildren parentNode, ITemplateMge templateMge, IEnumerable<string> parts)
        {
            var packInfo = templateMge.GetFirstPackInfo();

            var ret = new List<DbProjectNodes>();
            var tmp = new List<DbProjectNodes>();

            var templateTreeNode = parentNode.Node;
            ret.AddRange(CreateParentNodes(templateTreeNode, templateMge));

            // Same match rule as for ancestors: template id, project and type must all agree.
            var parentProjectNode = this.ProjectMge.NodesMge.Get(x => x.TemplateId == templateTreeNode.Id.ToString() && x.ProjectId == this.ProjectNode.ProjectId && x.TypeId == templateTreeNode.TypeId).FirstOrDefault();
            if (parentProjectNode == null)
            {
                parentProjectNode = AutoMapper.Mapper.Map<Model.DbTemplateNodes, DbProjectNodes>(templateTreeNode.TemplateMge.NodeMge.Get(templateTreeNode.Id.ToString()));
                parentProjectNode.Id = GetNodeId(templateTreeNode.TypeId, templateTreeNode.Id.ToString(), this.ProjectNode.ProjectId);
                parentProjectNode.NodeId = parentProjectNode.Id;
                parentProjectNode.ProjectId = this.ProjectNode.ProjectId;
                var firstParentNodes = templateTreeNode.TemplateMge.NodeMge.Get(m => m.NodeId == templateTreeNode.ParentId);
                // The new node goes under the project node built for its template parent when that
                // parent is in the ancestor results; otherwise it goes under the builder's
                // ProjectNode.
                parentProjectNode.ParentId = ret.Any(x => x.TemplateId == firstParentNodes[0].Id) ? ret.First(x => x.TemplateId == firstParentNodes[0].Id).NodeId : this.ProjectNode.NodeId;
                parentProjectNode.PackId = packInfo.PackGuid;
                this.ProjectMge.NodesMge.Add(parentProjectNode);
            }
            else
            {
                // An existing node is reused and only its PackId is set to the current pack.
                parentProjectNode.PackId = packInfo.PackGuid;
            }

            var bindingChildrenNodes = new Dictionary<Model.DbTemplateNodes, Model.DbTemplateDatas>();
            if (parentNode.Children != null)
            {
                foreach (var child in parentNode.Children)
                {
                    var childTemplateNodes = templateMge.NodeMge.Get(child.Id.ToString());
                    var childTemplateData = templateMge.DataMge.Get(child.DataId.ToString());
                    // Dictionary.Add throws if a child that compares equal to an earlier key is
                    // bound twice.
                    bindingChildrenNodes.Add(childTemplateNodes, childTemplateData);
                }
            }

            ret.Add(parentProjectNode);

            var mappeDatas = new List<DbProjectDatas>();

            // Children attach to the first entry in ret whose TemplateId matches the template
            // node.
            var parentProjectNode1 = ret.First(x => x.TemplateId == templateTreeNode.Id.ToString());

            // One counter runs across all parts and children. Example: a highest existing order of
            // 4, two parts and three bound children give the new nodes orders 5 through 10.
            var tmporder = this.ProjectMge.NodesMge.GetMaxOrderId(parentProjectNode1.NodeId) + 1;

            parts.ForEach(x =>
            {
                bindingChildrenNodes.ForEach(n =>
                {
                    var projectNode = AutoMapper.Mapper.Map<Model.DbTemplateNodes, DbProjectNodes>(n.Key);
                    // The type is converted with Functions.GetCldNodeType before GetNodeId is
                    // called, so the id is derived from the converted type.
                    projectNode.TypeId = Functions.GetCldNodeType((short)projectNode.TypeId);
                    projectNode.Id = GetNodeId(projectNode.TypeId, projectNode.TemplateId, ProjectNode.ProjectId);
                    // Each clone is named after the part, so one part name yields one node per
                    // bound child.
                    projectNode.NodeName = x;
                    projectNode.NodeId = projectNode.Id;
                    projectNode.ParentId = parentProjectNode1.NodeId;
                    projectNode.ProjectId = this.ProjectNode.ProjectId;
                    projectNode.OrderId = tmporder++;
                    projectNode.PackId = packInfo.PackGuid;

                    // A bound child without a data row still gets a node, but no data row and no
                    // file copy.
                    if (n.Value != null)
                    {
                        var projectData = this.CreateDatas(projectNode, n.Value);
                        List<CellDataConfig> cellDataConfigs = new List<CellDataConfig>();
                        cellDataConfigs.Add(new CellDataConfig { ConfigName = "TPL_PART_INFO", Content = x });
                        // CellData becomes a JSON list holding only the TPL_PART_INFO entry with
                        // the part name, replacing whatever CreateDatas put there.
                        projectData.CellData = Converter<List<CellDataConfig>>.JsonSerialize(cellDataConfigs);
                        mappeDatas.Add(projectData);
                        Copier.PostOne(
                            ProjectOper.GetDataPath(templateMge.DbFile, n.Value.CellPath),
                            ProjectOper.GetDataPath(this.ProjectMge.DbFile, projectData.CellPath),
                            FileCopyOperation.Replace);
                    }

                    tmp.Add(projectNode);
                });
            });

            // All clones and their data rows are stored in one batch each, after every part has
            // been processed.
            this.ProjectMge.NodesMge.AddRange(tmp.ToArray());
            this.ProjectMge.DatasMge.AddRange(mappeDatas.ToArray());
            ret.AddRange(tmp);
            return ret;
        }

        public override DbProjectNodes BuildFromPlan(TemplateTreeNodeBindingChildren parentNode,
            ITemplateMge templateMge, IEnumerable<string> parts, bool excludeSameIsCheck, string capacity, string capacityJson)
        {
            return new DbProjectNodes();
        }

        public override IEnumerable<DbProjectNodes> BuildBindingNode(DbProjectNodes parentNode,
            ITemplateMge templateMge, string part)
        {
            return new List<DbProjectNodes>();
        }
    }
}
