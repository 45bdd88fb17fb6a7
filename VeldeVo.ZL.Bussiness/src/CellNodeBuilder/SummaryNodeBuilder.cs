/*
 * Builds summary project nodes one at a time through SummaryBuild; the four inherited build
 * methods return empty results. SummaryBuild derives a node id from the parent node, the optional
 * template node and the project. It adds nothing when a node with that Id or NodeId already
 * exists. Otherwise it creates a bare node, maps the template node into a node, or maps it and
 * also creates a data record and copies its cell file into the project.
 */
using System;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service.TreeListOper;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting.Native;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Core.Log;
namespace VeldeVo.ZL.Bussiness.CellNodeBuilder
{
    public class SummaryNodeBuilder : CellNodeBuilderBase
    {
        /// <summary>
        /// Returns an empty list; this builder makes its nodes through SummaryBuild instead.
        /// </summary>
        public override IEnumerable<DbProjectNodes> Build(TemplateTreeNodeBindingChildren parentNode,
            ITemplateMge templateMge, IEnumerable<string> parts)
        {
            return new List<DbProjectNodes>();
        }

        public override DbProjectNodes BuildFromPlan(TemplateTreeNodeBindingChildren parentNode,
            ITemplateMge templateMge, IEnumerable<string> parts, bool excludeSameIsCheck, string capacity, string capacityJson)
        {
            // Returns a new, unsaved node with default values rather than null.
            return new DbProjectNodes();
        }

        protected override IEnumerable<DbProjectNodes> CreateParentNodes(TemplateTreeNode parentNode,
            ITemplateMge templateMge)
        {
            return new List<DbProjectNodes>();
        }

        public override IEnumerable<DbProjectNodes> BuildBindingNode(DbProjectNodes parentNode, ITemplateMge templateMge,
            string part)
        {
            return new List<DbProjectNodes>();
        }

        /// <summary>
        /// Returns false when the derived id already exists or the template data is missing. The id
        /// is set before either check, so after a false result the caller can still find the
        /// existing node. onlyNewNode is tested first and takes precedence over onlyAddNode.
        /// </summary>
        public bool SummaryBuild(DbProjectNodes parentNode, string nodeName, int typeId,
            DbTemplateNodes templateNode,
            ITemplateMge templateMge, bool onlyAddNode, bool onlyNewNode, int orderId, out string id)
        {
            string sourceId;
            //生成节点Id
            if (templateNode != null)
            {
                // Example: parent Id "P1" and template node Id "T9" give the source id "P1T9", so
                // the same template node under another parent yields a different id.
                sourceId = $"{parentNode.Id}{templateNode.Id}";
            }
            else
            {
                sourceId = parentNode.Id.ToString();
            }
            id = GetNodeId(typeId, sourceId, parentNode.ProjectId);
            // A lambda cannot capture an out parameter, so the query uses this local copy.
            var curId = id;

            // The check covers both Id and NodeId because the bare-node path stores the derived id
            // only in NodeId, while the template paths store it in both fields.
            if (!ProjectMge.NodesMge.Entities.Any(n => n.Id == curId || n.NodeId == curId))
            {
                // templateMge may be null, and then pack is null as well.
                var pack = templateMge?.GetFirstPackInfo();
                //生成工程模板节点
                if (onlyNewNode)
                {
                    var pn = ProjectMge.NodesMge.GetProjectNodeById(parentNode.Id.ToString());
                    // With no pack found, PackId falls back to the parent's pack. ParentId takes
                    // the parent's NodeId, which is the field children use to reference their
                    // parent.
                    var pNode = new DbProjectNodes()
                    {
                        NodeName = nodeName,
                        ProjectId = ProjectNode.ProjectId,
                        TypeId = typeId,
                        NodeId = id,
                        ParentId = parentNode.NodeId,
                        PackId = pack?.PackGuid ?? parentNode.PackId,
                        OrderId = orderId
                    };
                    // The record Id is a fresh Guid, while NodeId carries the derived id used by
                    // the existence check.
                    pNode.Id = Guid.NewGuid().ToString();


                    // An orderId of 0 puts the new node first. Every existing child of the parent
                    // moves down by one, so siblings at 1 and 2 become 2 and 3, and the new node
                    // takes 1.
                    if (orderId == 0)
                    {
                        //只处理一般插入操作  回填 不处理
                        ProjectMge.NodesMge.GetChildNodes(parentNode.NodeId).ForEach(n =>
                        {
                            ProjectMge.UpdateProjectNodeOrderId(n.Id, n.OrderId + 1);
                        });
                        pNode.OrderId = 1;
                    }
                    ProjectMge.NodesMge.Add(pNode);

                }
                else
                {
                    if (templateNode != null)
                    {

                        if (onlyAddNode)
                        {
                            // Maps the template node into a project node with no data record and
                            // no file copy. Unlike the bare-node path, PackId stays null when no
                            // pack was found.
                            var tpn = AutoMapper.Mapper.Map<DbProjectNodes>(templateNode);
                            tpn.Id = id;
                            tpn.NodeName = nodeName;
                            tpn.NodeId = id;
                            tpn.ParentId = parentNode.NodeId;
                            tpn.ProjectId = ProjectNode.ProjectId;
                            tpn.OrderId = orderId;
                            tpn.TypeId = typeId;
                            tpn.PackId = pack?.PackGuid;
                            ProjectMge.NodesMge.Add(tpn);
                        }
                        else
                        {
                            //生成工程模板数据
                            var tpn = AutoMapper.Mapper.Map<DbProjectNodes>(templateNode);
                            tpn.Id = id;
                            tpn.NodeName = nodeName;
                            tpn.NodeId = id;
                            tpn.ParentId = parentNode.NodeId;
                            tpn.ProjectId = ProjectNode.ProjectId;
                            tpn.OrderId = orderId;
                            tpn.TypeId = typeId;
                            tpn.PackId = pack?.PackGuid;
                            // The template tree node is looked up by the template node's NodeId,
                            // and its DataId keys the template data record.
                            var tnode = templateMge.GetTreeNode(templateNode.NodeId);
                            var dataId = tnode.DataId;
                            var tData = templateMge.DataMge.Get(dataId);
                            // A missing template data object is logged, and nothing is built
                            // for the node.
                            if (tData == null)
                            {
                                PmLogFactory.Instance.Error( $"CreateParentNodes模板错误,当前模板节点{templateNode?.NodeName}没有模板单通数据对象");
                                return false;
                            }
                            // The data record is built from tpn, so its NodeId is the derived id.
                            var pd = CreateDatas(tpn, tData);
                            //传递文本数据
                            if (parentNode.TypeId == NodeType.Subentry)
                            {
                                // For a subentry parent, the cell data becomes JSON holding one
                                // TotalCellName entry with the parent's name.
                                List<CellDataConfig> list = new List<CellDataConfig>();
                                list.Add(new CellDataConfig()
                                {
                                    ConfigName = "TotalCellName",
                                    Content = parentNode.NodeName
                                });
                                pd.CellData = Objects.Convert.Converter<List<CellDataConfig>>.JsonSerialize(list);
                            }
                            // Copies the template cell file to the new data path in the project,
                            // overwriting any file already there, before either record is added.
                            Copier.PostOne(ProjectOper.GetDataPath(templateMge.DbFile, tData.CellPath),
                                ProjectOper.GetDataPath(ProjectMge.DbFile, pd.CellPath), FileCopyOperation.CoverFile);
                            // The node is added before its data record.
                            ProjectMge.NodesMge.Add(tpn);
                            ProjectMge.DatasMge.Add(pd);
                        }                      
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes its dependencies to the base class without further setup.
        /// </summary>
        public SummaryNodeBuilder(IProjectMge projectMge, FileCopier copier, DbProjectNodes projectNode) : base(projectMge, copier, projectNode)
        {
            
        }
    }
}
