/*
 * Handles unit-project tree nodes: adding nodes, creating nodes from another node's children,
 * checking for duplicate names, and writing backup copies of a unit's subtree. Each add method
 * passes the insert to `_projectMge`. Only when the insert succeeds does it send
 * `UpdateUnitNodeItems` through `Mediator` and write a user operation log. The backup routine
 * makes two passes over a unit's nodes. The first pass renames each node, queues a copy of its
 * data archive and adds a new data record. The second pass rebuilds parent links among the new
 * keys and saves the nodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AutoMapper;
using DevExpress.Data.Extensions;
using VeldeVo.ZL.DBSqlite.DbContexts;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.UserConfig;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.TreeListOper;
using System.Text.RegularExpressions;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 单位工程操作类
    /// </summary>
    public partial class ProjectOperation : IDisposable
    {
        #region 空间下节点新增
        /// <summary>
        /// 新增节点对象
        /// </summary>
        /// <param name="projectTreeNode">父节点對象</param>
        /// <param name="nodeId">新增节点对象的ID</param>
        /// <param name="nodeName">新增节点对象的名称</param>
        /// <returns></returns>
        public bool AddRowNodesBelow(TreeNodeContent projectTreeNode, string nodeId, string nodeName)
        {
            // The insert is done by `_projectMge`. Listeners are notified and the log is written
            // only when it reports success, so a failed insert leaves the UI and the log
            // unchanged.
            var result = _projectMge.AddTreeNodesBelow(projectTreeNode, nodeId, nodeName);
            if (result)
            {
                Mediator.SendMessage(ProjectEvent.UpdateUnitNodeItems, new object());
                PublicEntry.Instance.RecordUserOperationLog($@"新增节点：【{nodeName}】");
            }
            return result;
        }

        /// <summary>
        /// 新增次级节点对象
        /// </summary>
        /// <param name="projectTreeNode">父节點對象</param>
        /// <param name="nodeId">新增节点对象的ID</param>
        /// <param name="nodeName">新增节点对象的名称</param>
        /// <returns></returns>
        public bool AddSubRowNodesBelow(TreeNodeContent projectTreeNode, string nodeId, string nodeName)
        {
            // This is the child-node variant. The flow is the same as `AddRowNodesBelow`; only the
            // `_projectMge` call and the log text differ.
            var result = _projectMge.AddSubTreeNodesBelow(projectTreeNode, nodeId, nodeName);
            if (result)
            {
                Mediator.SendMessage(ProjectEvent.UpdateUnitNodeItems, new object());
                PublicEntry.Instance.RecordUserOperationLog($@"新增子节点：【{nodeName}】");
            }
            return result;
        }

        /// <summary>
        /// 新增节点对象(同级下创建)
        /// </summary>
        /// <param name="projectTreeNode">父节點對象</param>
        /// <param name="nodeId">新增节点对象的工程节点的ID</param>
        /// <param name="nodeName">新增节点对象的工程节点的名称</param>
        /// <returns></returns>
        public bool AddCreateNodesSameLevel(ProjectTreeNode projectTreeNode, string nodeId, string nodeName)
        {
            var result = false;

            // A node that is neither 空间 nor 子分部 uses `AddUnitCreateNodesSameLevel`, and a 空间 node
            // uses `AddSubRowpace`. A 子分部 node matches neither branch, so `result` stays false and
            // nothing is sent or logged.
            if (projectTreeNode.TypeId != (int)NodeTypeEnum.空间 && projectTreeNode.TypeId != (int)NodeTypeEnum.子分部)
            {
                result = _projectMge.AddUnitCreateNodesSameLevel(projectTreeNode, nodeId, nodeName);
            }
            else if (projectTreeNode.TypeId != (int)NodeTypeEnum.子分部)
            {
                result = _projectMge.AddSubRowpace(projectTreeNode, nodeId, nodeName);
            }

            if (result)
            {
                Mediator.SendMessage(ProjectEvent.UpdateUnitNodeItems, new object());
                PublicEntry.Instance.RecordUserOperationLog($@"新增节点：【{nodeName}】");
            }

            return result;
        }
        #endregion

        #region 空间下模板创建
        #region 节点创建
        /// <summary>
        /// 空间下创建节点.
        /// </summary>
        /// <param name="projectTreeNode">参考节点</param>
        /// <param name="nodeId">节点Id</param>
        /// <param name="nodeName">节点名称</param>
        /// <returns></returns>
        public bool CreateNodesBelow(ProjectTreeNode projectTreeNode, string nodeId, string nodeName)
        {
            // The children of `nodeId`, ordered by `OrderId` and paired with their template pack
            // Guid, are the nodes passed on to `CreateNodesBelow`.
            var treeNodes = this.GetOtherRowTreeNodes(nodeId);

            var projectMge = DbContextAccess.ProjectUnitMge;
            // The search session is chosen by the reference node's type. After the call, both
            // refresh messages are sent and the method returns true.
            var result = projectMge.CreateNodesBelow(projectTreeNode, treeNodes, this.NodeSearchSession[projectTreeNode.GetNodeType()], nodeId, nodeName);

            Mediator.SendMessage(ProjectEvent.UpdateUnitNodeItems, new object());
            Mediator.SendMessage(ProjectEvent.LoadProjectElementItems, new LoadTreeEntity
            {
                ParentIndex = -1
            });

            return true;
        }


        /// <summary>
        /// 检查指定节点名称是否已存在.
        /// </summary>
        /// <param name="projectTreeNode">节点对象</param>
        /// <param name="nodeName">节点名称</param>
        /// <returns></returns>
        public bool FindExistSameName(ProjectTreeNode projectTreeNode, string nodeName)
        {
            // A name counts as taken only among nodes with the same `ParentId` and the same
            // `SubSection` as the given node. The same name under another parent or subsection is
            // allowed.
            var treeNodes = DbContextAccess.ProjectUnitMge.NodesMge.OtherGet(m => m.NodeName == nodeName
                                                            && m.ParentId == projectTreeNode.ParentId
                                                            && m.SubSection == projectTreeNode.SubSection, m => m.Id);
            return treeNodes.FirstOrDefault() != null;
        }

        private List<ProjectTreeNode> GetOtherRowTreeNodes(string nodeId)
        {
            var otherRowNodes = DbContextAccess.ProjectUnitMge.NodesMge.OtherGet(m => m.ParentId == nodeId, m => m.OrderId).ToList();
            // `GroupJoin` works as a left outer join here. Every child yields exactly one
            // `ProjectTreeNode`. With several matching links the first `TemplatePackGuid` is used,
            // and with none it is an empty string.
            return otherRowNodes.GroupJoin(_templateMge.LinkPacksMge.TableSource, m => m.PackId, m => m.TemplateGuid, (m, n) =>
            {
                var packLink = n.FirstOrDefault();
                return new ProjectTreeNode
                {
                    Data = m,
                    TemplatePackGuid = packLink == null ? "" : packLink.TemplatePackGuid,
                };
            }).ToList();
        }
        #endregion
        #region 模板创建导入工程功能

        public void CreateTemplateGenerationProject(PackFileModel template, ProjectTreeNode treeNode)
        {
        }


        #endregion

        #endregion
        #region 备份单位工程功能
        /// <summary>
        /// 单位工程目录节点列表
        /// </summary>
        /// <param name="companyNodeId"></param>
        /// <returns></returns>
        public List<DbProjectTreeNodeInfor> GetProjectUnitNodes(string companyNodeId)
        {
            return DbContextAccess.ProjectUnitMge.NodesMge.GetUnitTreeNodeList(companyNodeId);
        }

        #region 备份时生成通用单位工程数据文件
        /// <summary>
        /// 递归所有节点
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="nodeId"></param>
        /// <param name="nodeName"></param>
        /// <param name="copier"></param>
        /// <returns></returns>
        public string GenerateCompanyCommonDataFiles(string dir, string nodeId, string nodeName, FileCopier copier)
        {
            // The pattern matches a name ending in 的第 followed by digits and 升, and the group
            // keeps the digits with 升. For "X的第3升" the value is "3升".
            Regex reg = new Regex(@"的第(?<value>\d+升)$");

            // Maps each generated key to the source node's (`NodeId`, `ParentId`), so parent links
            // can be rebuilt among new keys in the second pass. `Add` throws if two source nodes
            // produce the same key.
            Dictionary<string, Tuple<string, string>> dirKey = new Dictionary<string, Tuple<string, string>>();

            // The callback's return value is `LastId`, the `Id` of the last node saved, or an
            // empty string if the subtree yields no nodes.
            return copier.AddCacheDir((_copier) =>
            {
                var listProjectNodes = new List<DbProjectNodes>();
                var maxOrderId = 0;
                string LastId = "";
                // 获取通用单位工程相关节点
                this.CanonicalTree(DbContextAccess.ProjectUnitMge.NodesMge.GetUnitTreeNodeList(nodeId), (item) =>
                {
                    // The root keeps `nodeName` unchanged. A descendant gets a suffix only when
                    // its own name matches, so a child named "A的第2升" becomes `nodeName` + "的2升".
                    // Non-matching descendants also take plain `nodeName`.
                    var itemName = nodeName;
                    // 获取通用单位工程相关节点数据
                    if (item.NodeId != nodeId)
                    {
                        var m = reg.Match(item.NodeName);
                        if (m.Success)
                        {
                            var n = m.Result("${value}");
                            if (n != string.Empty)
                            {
                                itemName += $@"的{n}";
                            }
                        }
                    }

                    var templateNodes = _projectMge.NodesMge.Get(m => m.NodeId == item.NodeId).FirstOrDefault();
                    // The new key is derived from the source node's `TypeId`, `TemplateId` and
                    // `ProjectId`, not from its `NodeId`.
                    var key = Functions.GetNodeId(templateNodes.TypeId, templateNodes.TemplateId, templateNodes.ProjectId);
                    dirKey.Add(key, new Tuple<string, string>(item.NodeId, item.ParentId));
                    listProjectNodes.Add(new DbProjectNodes
                    {
                        Id = key,
                        NodeId = key,
                        OrderId = templateNodes.OrderId,
                        TemplateId = templateNodes.TemplateId,
                        PackId = templateNodes.PackId,
                        NodeName = itemName,
                        TypeId = templateNodes.TypeId,
                        ProjectId = templateNodes.ProjectId,
                        Section = templateNodes.Section,
                        SubSection = templateNodes.SubSection,
                        Subentry = templateNodes.Subentry,
                        InspectionLot = templateNodes.InspectionLot,
                        BindingNode = templateNodes.BindingNode,
                        InspectionLotNumber = templateNodes.InspectionLotNumber,
                        InsideName = templateNodes.InsideName,
                        Print = false,
                        Recycle = false
                    });

                    // 为各节点创建数据文件
                    if (item.CellPath != null)
                    {
                        // One Guid names both the copied archive and the new data record, which
                        // ties the file to the record.
                        var newKey = Guid.NewGuid().ToString();
                        var projectTemplate = _projectMge.DatasMge.Get(m => m.NodeId == item.Id).FirstOrDefault();
                        // Queues a copy of the node's archive, named by its `DataId`, to a file
                        // named by the new Guid in the same `Datas` folder.
                        _copier.PostOne(Path.Combine(dir, "Datas", $@"{item.DataId}.zip").Replace(@"\", @"\\"), Path.Combine(dir, "Datas", $@"{newKey}.zip"), FileCopyOperation.CreateTask);
                        var allDataUpdateTypes = Functions.GetAllDataUpdateTypes(item.TypeId == (int)NodeTypeEnum.子分部, true);
                        // The full flag set for the node type is taken. The 会审 bit is then
                        // subtracted when the source data lacks it, so the copy does not gain that
                        // flag.
                        if ((projectTemplate.DataUpdateType & (byte)ProjectDataUpdateTypeEnum.会审) != (byte)ProjectDataUpdateTypeEnum.会审)
                        {
                            allDataUpdateTypes -= (byte)ProjectDataUpdateTypeEnum.会审;
                        }

                        // Missing or null `CellData` becomes an empty list. The 名称 entry is added
                        // or overwritten with `nodeName`, not with the suffixed `itemName`.
                        var cellDatas = (projectTemplate?.CellData != null ? Converter<List<CellDataConfig>>.JsonDeserialize(projectTemplate.CellData) : null) ?? new List<CellDataConfig>();
                        var elementConfig = cellDatas.FirstOrDefault(m => m.ConfigName == @"名称");
                        if (elementConfig == null)
                            cellDatas.Add(new CellDataConfig { ConfigName = @"名称", Content = nodeName });
                        else if (elementConfig.Content != nodeName)
                            elementConfig.Content = nodeName;
                        var newCellData = Converter<List<CellDataConfig>>.JsonSerialize(cellDatas);

                        // Both times are written as text in the same format. `NodeId` is the new
                        // key, so this record attaches to the node added in the second pass.
                        _projectMge.DatasMge.Add(new DbProjectDatas
                        {
                            Id = newKey,
                            DataName = projectTemplate.DataName,
                            CreatedTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            ModifyTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            CellPath = ProjectOper.CreateProjectDataPath(newKey),
                            ExplainPath = projectTemplate.ExplainPath,
                            DataUpdateType = allDataUpdateTypes,
                            NodeId = key,
                            CellData = newCellData,
                            TraitId = projectTemplate.TraitId
                        });
                    }
                });
                // Parents are resolved only after every key is in `dirKey`, because a node's
                // parent may appear later in the list.
                foreach (var item in listProjectNodes)
                {
                    // Only the backed-up root itself takes this branch. Its parent is taken from
                    // the 中间数据 node, and it gets `OrderId` values counting up from 1.
                    if (dirKey[item.NodeId].Item1 == nodeId)
                    {
                        var middleNode = listProjectNodes.FirstOrDefault(m => m.TypeId == (byte)NodeTypeEnum.中间数据);
                        // `middleNode.ParentId` is set only if this loop already handled that
                        // node. Otherwise the parent is the new key whose source `NodeId` equals
                        // the middle node's source parent.
                        item.ParentId = middleNode.ParentId ?? dirKey.Where(it => it.Value.Item1 == dirKey[middleNode.NodeId].Item2).FirstOrDefault().Key;
                        item.OrderId = ++maxOrderId;
                    }
                    else
                    {
                        // Finds the new key whose source `NodeId` equals this node's source
                        // parent. If none exists, the default pair's `Key` is null, which leaves
                        // the node without a parent.
                        item.ParentId = dirKey.Where(it => it.Value.Item1 == dirKey[item.NodeId].Item2).FirstOrDefault().Key;
                    }
                    // Overwritten on each pass, so it ends as the `Id` of the last node in list
                    // order.
                    LastId = item.Id;
                    _projectMge.NodesMge.Add(item);
                }
                return LastId;
            });
        }
        #endregion
        #endregion
    }
}
